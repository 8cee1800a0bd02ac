// Stands in for Unity's engine: namespaces the scripts name in `using` but whose members they don't call.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem { }
}
