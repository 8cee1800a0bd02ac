/*
 * Shows the latest chat messages over the game and handles the chat input box. Messages arrive
 * through the static AddMessage, which timestamps them; Update redraws up to the four newest as
 * rich text each frame, tinting the sender's name with its team colour and fading lines after
 * messageDisplayTime over messageFadeTime unless the input is open. The Return key toggles the
 * input box, and closing it sends any non-empty trimmed text as a ChatAction through the lockstep
 * manager. The static methods rely on Awake having set the instance, and SetLocalTeam must have
 * been called before a message is sent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System;
using System.Collections.Generic;

public class ChatDisplay : MonoBehaviour
{
    private static ChatDisplay instance;
    private class ChatMessage
    {
        public Team from;
        public string message;
        public DateTime recvTime;

        public ChatMessage(Team from, string message, DateTime recvTime)
        {
            this.from = from;
            this.message = message;
            this.recvTime = recvTime;
        }
    }

    /// <summary>
    /// Never trimmed; every received message stays in the list and only the display is limited.
    /// </summary>
    private List<ChatMessage> messages;

    public Text chatText;
    public InputField chatInput;
    public Toggle muteChat;

    public float messageDisplayTime;
    public float messageFadeTime;

    /// <summary>
    /// True while the input box is shown; it also stops the fade so the history stays readable
    /// while typing.
    /// </summary>
    bool chatOpen;

    Team localTeam;

    bool chatMuted;

    // Use this for initialization
    public void Awake()
    {
        instance = this;
        this.messages = new List<ChatMessage>();
        this.chatOpen = false;
        this.chatText.text = string.Empty;
        this.muteChat.onValueChanged.AddListener(ChatMuteToggled);
    }

    void ChatMuteToggled(bool value)
    {
        Debug.Log("toggling chat mute to " + value);
        this.chatMuted = value;
    }

    
    /// <summary>
    /// Each channel is scaled to 0..255, truncated and written as two hex digits, giving
    /// &lt;color=#RRGGBBAA&gt;text&lt;/color&gt;; an alpha of 0.5 becomes 127, written 7f.
    /// </summary>
    string RichTextColorString(Color color, string str)
    {
        string hexColor = "<color=#";
        hexColor += System.Convert.ToString((int)(255*color.r), 16).PadLeft(2,'0');
        hexColor += System.Convert.ToString((int)(255*color.g), 16).PadLeft(2,'0');
        hexColor += System.Convert.ToString((int)(255*color.b), 16).PadLeft(2,'0');
        hexColor += System.Convert.ToString((int)(255*color.a), 16).PadLeft(2,'0');
        hexColor += ">" + str + "</color>";

        return hexColor;
    }

    // Update is called once per frame
    public void Update()
    {
        StringBuilder builder = new StringBuilder();
        // With 10 messages, num is 4 and the loop shows indices 6 to 9; with 2 messages it shows
        // both.
        int num = Math.Min(4, this.messages.Count);

        if(!this.chatMuted)
        {
            for(int i = this.messages.Count - num; i < this.messages.Count; ++i)
            {
                var cm = this.messages[i];
                TimeSpan age = DateTime.Now - cm.recvTime;
                float alpha = 1;
                //fade old chat only if the chat input isn't active
                if(!this.chatOpen)
                {
                    // Before messageDisplayTime the factor is negative and Lerp clamps it, so
                    // alpha stays 1; with display time 5, fade time 2 and age 6 the factor is 0.5
                    // and alpha 0.5; past 7 seconds alpha stays 0, though the line is still
                    // appended.
                    alpha = Mathf.Lerp(1, 0, ((float)age.TotalSeconds - this.messageDisplayTime) / this.messageFadeTime);
                }

                Color teamColor = new Color(cm.from.TeamColor.r, cm.from.TeamColor.g, cm.from.TeamColor.b, alpha);
                Color msgColor = new Color(1, 1, 1, alpha);

                builder.Append(RichTextColorString(teamColor, cm.from.Name) + RichTextColorString(msgColor, ": "+cm.message) + "\n");
            }
        }
        // Rewritten every frame, so muting empties the box at once.
        this.chatText.text = builder.ToString();

        if(Input.GetKeyDown(KeyCode.Return))
        {
            if(this.chatOpen)
            {
                this.chatOpen = false;
                string trimmed = this.chatInput.text.Trim();
                if(trimmed.Length > 0)
                {
                    // Sent as a lockstep action tagged with the local team's number; nothing is
                    // added to the message list here.
                    LockStepManager.Instance.AddAction(new ChatAction(this.localTeam.Number, trimmed));
                }
                this.chatInput.text = string.Empty;
                this.chatInput.gameObject.SetActive(false);
                this.muteChat.gameObject.SetActive(false);
            }
            else
            {
                this.chatOpen = true;
                this.chatInput.gameObject.SetActive(true);
                this.muteChat.gameObject.SetActive(true);
                // Selecting and activating the field gives it keyboard focus so typing can start
                // at once.
                this.chatInput.Select();
                this.chatInput.ActivateInputField();
            }
        }
    }

    //Interface with instance
    public static void AddMessage(Team team, string message)
    {
        instance.messages.Add(new ChatMessage(team, message, DateTime.Now));
    }

    public static void SetLocalTeam(Team team)
    {
        instance.localTeam = team;
    }

}
