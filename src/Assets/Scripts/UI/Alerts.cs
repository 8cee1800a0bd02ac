/*
 * Shows recent text alerts in one UI Text box, each fading out over alertDuration seconds and then
 * dropped. AddAlert pushes to the front of a linked list, OnGUI rebuilds the text from that list
 * on every GUI pass and removes expired entries, and LastAlertPosition reports the location of the
 * newest alert. Start must run before AddAlert, since it creates the list and sets the static
 * Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class Alerts : MonoBehaviour
{
	private class Alert
	{
		public string message;
		public Vector3 location;
		/// <summary>
		/// Wall-clock time of creation; age is measured against DateTime.Now, not game time.
		/// </summary>
		public DateTime time;

		public Alert(string msg, Vector3 loc)
		{
			this.message = msg;
			this.location = loc;
			this.time = DateTime.Now;
		}
	}

	public static Alerts Instance;
    public float alertDuration;
    public Text alertTextBox;

    LinkedList<Alert> alerts;
    Color startColor;

	// Use this for initialization
	public void Start ()
	{
        Instance = this;
		this.alerts = new LinkedList<Alert>();
        this.startColor = this.alertTextBox.color;
        this.alertTextBox.text = string.Empty;
	}
	
    string FormatMessage(string msg, float age)
    {
        // Mathf.Lerp clamps its factor to 0..1, so alpha falls linearly from 1 to 0 over
        // alertDuration; with alertDuration 5 and age 2.5 alpha is 0.5, which becomes (int)127.5 =
        // 127, written as 7f.
        float alpha = Mathf.Lerp(1,0,age/alertDuration);

        string hexColor = "#";
        hexColor += System.Convert.ToString((int)(255*this.startColor.r), 16).PadLeft(2,'0');
        hexColor += System.Convert.ToString((int)(255*this.startColor.g), 16).PadLeft(2,'0');
        hexColor += System.Convert.ToString((int)(255*this.startColor.b), 16).PadLeft(2,'0');
        hexColor += System.Convert.ToString((int)(255*alpha), 16).PadLeft(2,'0');

        // The tag is #RRGGBBAA, keeping the text box's starting colour and changing only the
        // alpha.
        return "<color="+hexColor+">"+msg+"</color>";
    }

    public void OnGUI()
    {
        if(alertTextBox != null)
        {
            this.alertTextBox.text = string.Empty;
            for(var it = this.alerts.First; it != null; it = it.Next)
            {
                var alert = it.Value;

                TimeSpan age = DateTime.Now - alert.time;
                if(age.TotalSeconds <= this.alertDuration)
                {
                    // The list runs newest first and each message is prepended, so the oldest
                    // surviving alert ends up at the top of the text and the newest at the bottom.
                    this.alertTextBox.text = FormatMessage(alert.message, (float)age.TotalSeconds) + "\n" + this.alertTextBox.text;
                }
                else
                {
                    this.alerts.Remove(it);
                }
            }
        }
    }

	public void AddAlert(string message, Vector3 location)
	{
        this.alerts.AddFirst(new Alert(message, location));
	}

	/// <summary>
	/// Returns false with Vector3.zero when no alert is held, otherwise the newest alert's
	/// location; expired alerts still count until OnGUI removes them.
	/// </summary>
	public bool LastAlertPosition(out Vector3 pos)
	{
		if(this.alerts.Count == 0)
		{
			pos = Vector3.zero;
			return false;
		}
		pos = this.alerts.First.Value.location;
		return true;
	}
}
