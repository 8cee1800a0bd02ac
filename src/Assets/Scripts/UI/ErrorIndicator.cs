/*
 * Shows one error message at a time in a UI text box and plays a warning sound when one is raised.
 * DisplayError stores the message and the time it was raised; Update rewrites the text every frame
 * and fades it out after displayTime seconds over fadeTime seconds. The constants are ready-made
 * messages for building placement and circuit errors. Start must run before DisplayError, since it
 * sets the static instance, audio source and clip.
 */
using UnityEngine;
using System;  //for DateTime
using UnityEngine.UI;

public class ErrorIndicator : MonoBehaviour
{
	//Static error strings
	public const String BUILDING_HEX_NOT_EMPTY = "Invalid structure placement: hex not empty";
	public const String BUILDING_HEX_NOT_OWNED = "Invalid structure placement: hex not owned";
	public const String BUILDING_HEX_NO_CIRCUITS = "Invalid structure placement: no adjacent circuits";
	public const String CIRCUIT_START_OWNER = "Invalid circuit: must own starting hex";
	public const String CIRCUIT_LENGTH = "Invalid circuit: requires at least two hexes";

	//Time display configuration variables (on screen)
    public Text errorText;
    public float displayTime;
    public float fadeTime;

    private string message;
    private DateTime messageTime;
    private Color startColor;
    private bool firstShow;

	//Audio source for system
	private static AudioSource audioSrc;
	//Error sound
	private static AudioClip errorSound;

    //Static reference frame global
    private static ErrorIndicator instance;

	// Use this for initialization
	public void Start ()
	{
        this.startColor = this.errorText.color;
        this.firstShow = false;
        instance = this;
        this.message = string.Empty;
        // With an empty message and the clock starting now, nothing visible shows until the first
        // error.
        this.messageTime = DateTime.Now;
		audioSrc = this.GetComponent<AudioSource>();
		errorSound = Resources.Load("error_warning") as AudioClip;
	}
	
	public void Update ()
	{
        //Update timer based on remaining time in alert of hiding
        float alpha = Mathf.Lerp(1, 0, (float)((DateTime.Now - this.messageTime).TotalSeconds - this.displayTime) / this.fadeTime);

        Color newColor = new Color(this.startColor.r, this.startColor.g, this.startColor.b, alpha);
        
        this.errorText.text = this.message;
        this.errorText.color = newColor;
	}

	public static void DisplayError(string message)
    {
        instance.message = message;
        instance.messageTime = DateTime.Now;
        instance.firstShow = true;
		// A new error replaces the old one at once and restarts its timer; the sound plays on
		// every call.
		audioSrc.PlayOneShot(errorSound);
    }
}
