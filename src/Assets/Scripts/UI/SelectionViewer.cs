using UnityEngine;
using ActionInterface;
using UnityEngine.UI;

public class SelectionViewer : MonoBehaviour
{
	private static SelectionViewer instance;
	private HexComponent selection;

	//Panels
	public Image selectionPanel;
	public Image outline;

	//Kids...in tiny, TINY textspace...
	public Text hexName;
	public Text building;
	private bool underConstruction;
	public Text resistance;
	public Text maxDrain;
	public Text owner;

	// Use this for initialization
	void Awake ()
	{
		instance = this;
		this.selection = null;
	}

	public void OnGui()
	{
	}

	//Setter for view of selected hex
	public static void SetViewedHex(HexComponent hex)
	{
		instance.selection = hex;
	}

	//Updater
	public static void Update(HexComponent hex)
	{
		// A null hex is ignored, leaving the previous text.
		if(hex != null)
		{
			//For all aspects of display that must still be manually
			//updated, making it cleaner here instead of in code that
			//displays it inside command card or something
			SelectionViewer instance = SelectionViewer.instance;
			//Set text, above, something code doesn't need to access
			instance.hexName.text = hex.gameObject.name;
			// The names shown are GameObject names.
			if(hex.Building != null) instance.building.text = hex.Building.GameObject.name;
			else instance.building.text = "Unoccupied";
			if(hex.Owner != null) instance.owner.text = hex.Owner.Name;
			else instance.owner.text = "Neutral";
			instance.resistance.text = hex.Resistance.ToString();
			instance.maxDrain.text = hex.MaxDrain.ToString();
		}
	}
}
