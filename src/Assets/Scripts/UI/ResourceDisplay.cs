/*
 * Shows a team's resource stockpile and rate every frame once a team is given through DisplayTeam,
 * and a placeholder before then.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourceDisplay : MonoBehaviour
{
	private static ResourceDisplay instance;

    private Team team;

    public Text resourceText;

    public string resourcePrefix;

	// Use this for initialization
	public void Awake ()
    {
        instance = this; 
        team = null;
	}
	
	// Update is called once per frame
	public void Update ()
    {
        if(team != null)
        {
            float resources = team.ResourceStockpile;
            float rate = team.ResourceRate;

            string sign = (rate >= 0 ? "+" : "-");
            // The sign is chosen first and the magnitude shown without it: with prefix R,
            // stockpile 120 and rate -3 the text is "R 120 (-3)", and a rate of 0 shows +0.
            resourceText.text = resourcePrefix + " " + (int)resources + " (" + sign + (int)Mathf.Abs(rate) + ")";
        }
        else
        {
            resourceText.text = "Team not set";
        }
	}

    public static Team DisplayTeam
    {
        set { instance.team = value; }
    }
}
