using UnityEngine.UI;

public static class KeybindingHelper
{
	//Show the key on the button's label
	public static void UpdateButton(Button button, string key)
	{
		button.transform.FindChild("Text").GetComponent<Text>().text = key;
	}
}
