/*
 * Counts down a ten-minute match and queues the end-of-game action once it runs out. Time advances
 * only through PassTime, not by frame time; Update turns the remaining milliseconds into mm:ss
 * each frame and, the first time the remainder is negative, compares the two teams' owned-hex
 * counts.
 */
using UnityEngine;
using UnityEngine.UI;
using ActionInterface;

public class TimeDisplay : MonoBehaviour {
	const int GAME_TIME = 10; //in minutes
	private static TimeDisplay instance;

	public Text timeText;
	private int msPassed;
	private bool gameOverSent;
	// Use this for initialization
	void Start () {
		instance = this; 
		timeText.text = "Time Remaining: ##:##";
		msPassed = 0;
	}
	
	// Update is called once per frame
	void Update () {
		int totalTime = GAME_TIME*60*1000;
		int remainingMs = totalTime - msPassed;
		int sec = remainingMs/1000;
		int min = sec/60;
		// With 65,500 ms passed, remaining is 534,500, so sec is 534, min 8, sec becomes 54 and
		// the text reads 08:54.
		sec -= min*60;
		string displayMin = (min).ToString().PadLeft(2, '0');
		string displaySec = (sec).ToString().PadLeft(2, '0');
		timeText.text = "Time Remaining: "+displayMin+":"+displaySec;

		if(totalTime - msPassed < 0 && !gameOverSent) {
			// Set first so later frames do not queue the action again.
			gameOverSent = true;
			int leftScore = GameManager.Instance.TeamFromNumber(TeamNumber.LeftTeam).OwnedHexes.Count;
			int rightScore = GameManager.Instance.TeamFromNumber(TeamNumber.RightTeam).OwnedHexes.Count;
			// When the left team owns fewer hexes the action carries the left team's colour, when
			// it owns more the right team's; equal counts queue a draw instead.
			if(leftScore < rightScore) {
				Color teamColor = GameManager.Instance.TeamFromNumber(TeamNumber.LeftTeam).TeamColor;
				LockStepManager.Instance.AddAction(new GameOverAction(teamColor));
			} else if(leftScore > rightScore) {
				Color teamColor = GameManager.Instance.TeamFromNumber(TeamNumber.RightTeam).TeamColor;
				LockStepManager.Instance.AddAction(new GameOverAction(teamColor));
			} else {
				LockStepManager.Instance.AddAction(new DrawGameAction());
			}
		}
	}

	public static void PassTime(int ms) {
		instance.msPassed += ms;
	}
}
