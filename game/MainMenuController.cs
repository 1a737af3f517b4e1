using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    [SerializeField]
    private Button NewGameBtn;
    [SerializeField]
    private Button ContinueBtn;
    [SerializeField]
    private Button BackDoorBtn;
    [SerializeField]
    private GameObject Dialog;
    [SerializeField]
    private Button EveryPlayButton;
    [SerializeField]
    private GameObject EveryplayDialog;
    [SerializeField]
    private GameObject OptionsDialog;


    // Use this for initialization
    void Awake()
    {
        // Defaults volume to full on first launch, so GetFloat below always finds a stored value.
        if (!PlayerPrefs.HasKey("Volume"))
        {
            PlayerPrefs.SetFloat("Volume", 1f);
            PlayerPrefs.Save();
        }

        AudioListener.volume = PlayerPrefs.GetFloat("Volume");

        // Continue is usable only when a saved game exists.
        ContinueBtn.interactable = !SavedGame.Instance.IsNewGame;
        // The scene picker button appears only in development builds.
        BackDoorBtn.gameObject.SetActive(Debug.isDebugBuild);
        Dialog.SetActive(false);
        // The recording button stays hidden until Start confirms Everyplay is ready and can
        // record.
        EveryPlayButton.gameObject.SetActive(false);
        EveryplayDialog.SetActive(false);
        OptionsDialog.SetActive(false);
    }

    // Use this for initialization
    IEnumerator Start()
    {
        // Exit if the Everyplay is missing.
        if (EveryplayRecording.Instance == null)
            yield break;

        // Polls once per frame until Everyplay has initialised; the isPlaying check lets the loop
        // end when play stops.
        while (Application.isPlaying && !EveryplayRecording.Instance.Initialized)
        {
            yield return null;
        }

        EveryPlayButton.gameObject.SetActive(EveryplayRecording.Instance.RecordingAvailable);
    }

    public void NewGame()
    {
        // An existing save is never overwritten here; the confirm dialog leads to
        // OverrideSavedGame instead.
        if (!SavedGame.Instance.IsNewGame)
        {
            Dialog.SetActive(true);
            return;
        }

        SavedGame.Instance.NewGame();

        // Loads the save's last level directly, without the cleanup loader scene.
        SceneLoader.Load(SavedGame.Instance.LastLevelLoaded, true);
    }

    /// <summary>
    /// Called by the button on the override dialog menu
    /// </summary>
    public void OverrideSavedGame()
    {
        SavedGame.Instance.NewGame();
        SceneLoader.Load(SavedGame.Instance.LastLevelLoaded, true);
    }

    /// <summary>
    /// Called by the button on the override dialog to cancel overriding the game.
    /// </summary>
    public void CancelSaveDialog()
    {
        Dialog.SetActive(false);
    }
    /// <summary>
    /// Called by the continue button on the main menu.
    /// </summary>
    public void Continue()
    {
        // Repeats the button's guard, then loads through the cleanup loader scene.
        if (!SavedGame.Instance.IsNewGame)
        {
            SceneLoader.Load(SavedGame.Instance.LastLevelLoaded, false);
        }
    }


    /// <summary>
    /// Called by the button options on the main menu.
    /// </summary>
    public void ShowOptionsDialog()
    {
        OptionsDialog.SetActive(true);
    }

    /// <summary>
    /// Called from the music button on the options dialog.
    /// </summary>
    public void Music()
    {
        // Toggles between mute and full volume; any nonzero level counts as on and becomes mute.
        AudioListener.volume = AudioListener.volume == 0 ? 1 : 0;
        PlayerPrefs.SetFloat("Volume", AudioListener.volume);
        PlayerPrefs.Save();
    }

    public void OpenWebPage()
    {
        Application.OpenURL("http://studio.example/home");
    }

    public void CancelOptionsDialog()
    {
        OptionsDialog.SetActive(false);
    }

    public void ShowEveryplayDialog()
    {
        EveryplayDialog.SetActive(true);
    }

    public void CancelEveryplayDialog()
    {
        EveryplayDialog.SetActive(false);
    }
}
