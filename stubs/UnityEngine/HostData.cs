// Stands in for Unity's HostData: one game registered with the master server.
namespace UnityEngine
{
    public sealed class HostData
    {
        public string gameName;
        public string[] ip;
        public int port;
    }
}
