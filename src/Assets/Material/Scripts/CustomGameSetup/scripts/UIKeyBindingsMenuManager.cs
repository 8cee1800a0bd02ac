using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rebinds three keys: clicking a button starts a wait, and the next key event in OnGUI sets the
/// binding.
/// </summary>
public class UIKeyBindingsMenuManager : MonoBehaviour {

	public Button CircuitCreationKeybindingButton;
	public Button ResetKeybindingButton;
	public Button DeleteKeybindingButton;

    bool waitingForInput = false;
	Button buttonWaitingForInput;
	Color waitingButtonColor = Color.blue;

	// Use this for initialization
	public void Start () {
		//initialize the image texts
		CircuitCreationKeybindingButton.transform.FindChild ("Text").GetComponent<Text>().text = GameSettings.circuitKey.ToString();
		CircuitCreationKeybindingButton.onClick.AddListener(() => KeyChange(CircuitCreationKeybindingButton));
		ResetKeybindingButton.transform.FindChild ("Text").GetComponent<Text> ().text = GameSettings.resetKey.ToString ();
		ResetKeybindingButton.onClick.AddListener(() => KeyChange(ResetKeybindingButton));
		DeleteKeybindingButton.transform.FindChild ("Text").GetComponent<Text> ().text = GameSettings.deleteKey.ToString ();
		DeleteKeybindingButton.onClick.AddListener(() => KeyChange(DeleteKeybindingButton));
    }

	//pass in the button that was given to the onClick
	public void KeyChange(Button btn)
	{
		//only if we aren't already waiting on something
		if (!waitingForInput)
		{
			waitingForInput = true;
			buttonWaitingForInput = btn;
			// Saved before highlighting white so the button's own color can be restored once a key
			// arrives.
			waitingButtonColor = btn.GetComponent<Image>().color;
			btn.GetComponent<Image>().color = Color.white;
		}
	}

	void OnGUI()
	{
		if (waitingForInput == true) 
		{
			Event e = Event.current;
			//is any key pressed
			if(e.isKey)
			{
				// Any key event ends the wait, including Escape, which cancels without changing
				// the binding.
				waitingForInput = !waitingForInput;
				buttonWaitingForInput.GetComponent<Image>().color = waitingButtonColor;
				//if the key pressed isn't escape then set the new binding
				if(e.keyCode != KeyCode.Escape)
				{
					KeyCode newBinding = e.keyCode;
					//update the respective key
					UpdateSettings(newBinding);
					//update the ui element
					KeybindingHelper.UpdateButton(buttonWaitingForInput, newBinding.ToString());
				}
			}
		}
	}

	private void UpdateSettings(KeyCode kc)
	{
		// Each button is checked separately; a button that matches none of the three changes no
		// setting.
		if (buttonWaitingForInput.Equals (CircuitCreationKeybindingButton)) 
		{
			GameSettings.circuitKey = kc;
			Debug.Log("New binding: " + GameSettings.circuitKey);
		}
		if (buttonWaitingForInput.Equals (ResetKeybindingButton)) 
		{
			GameSettings.resetKey = kc;
			Debug.Log("New binding: " + GameSettings.resetKey);
		}
		if (buttonWaitingForInput.Equals (DeleteKeybindingButton)) 
		{
			GameSettings.deleteKey = kc;
			Debug.Log("New binding: " + GameSettings.deleteKey);
		}
    }
}
