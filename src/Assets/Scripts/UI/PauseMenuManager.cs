/*
 * Shows a pause panel with continue and exit buttons. Continue queues an UnpauseAction through the
 * lockstep manager instead of hiding the panel itself; the static SetPaused, which relies on Awake
 * having run, is what shows or hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseMenuManager : MonoBehaviour {

    private static PauseMenuManager instance;
    public Button continueButton;
    public Button exitButton;

    public Image pausePanel;

	// Use this for initialization
	public void Awake () {
        instance = this;
        this.continueButton.onClick.AddListener(ContinuePressed);
        this.exitButton.onClick.AddListener(ExitPressed);

        // Hidden at start until SetPaused(true) is called.
        this.pausePanel.gameObject.SetActive(false);
	}
	
    public void ContinuePressed()
    {
        LockStepManager.Instance.AddAction(new UnpauseAction());
    }

    public void ExitPressed()
    {
        Application.LoadLevel("MainMenuScene");
    }

    public static void SetPaused(bool paused)
    {
        instance.pausePanel.gameObject.SetActive(paused);
    }

}
