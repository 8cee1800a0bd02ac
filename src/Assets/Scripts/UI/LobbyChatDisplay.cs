using UnityEngine;
using UnityEngine.UI;

//Shows the lobby's chat, one "from: message" line each
public class LobbyChatDisplay : MonoBehaviour
{
    private static LobbyChatDisplay instance;

    public Text chatText;

    public void Awake()
    {
        instance = this;
        chatText.text = string.Empty;
    }

    public static void AddMessage(string from, string message)
    {
        instance.chatText.text += from + ": " + message + "\n";
    }
}
