/*
 * Shows the EveryplayRecording singleton's recording and facecam choices as yes/no panels and
 * writes new choices back to it. OnEnable reloads the choices each time the menu is shown, and the
 * facecam section appears only when facecam is available. SetRecording and SetFaceCam are the two
 * write paths, and each stores the value on the singleton before refreshing its panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class EveryplayMainMenuController : MonoBehaviour
{
    [SerializeField]
    private Button recordingEnabledYesButton;
    [SerializeField]   
    private Button recordingEnabledNoButton;

    [SerializeField]
    private GameObject recordingEnabledYesPanel;
    [SerializeField]
    private GameObject recordingEnabledNoPanel;

    [SerializeField]
    private GameObject facecCamPanel;

    [SerializeField]
    protected Button facecamEnabledYesButton;
    [SerializeField]
    private Button facecamEnabledNoButton;

    [SerializeField]
    private GameObject facecamEnabledYesPanel;
    [SerializeField]
    private GameObject facecamEnabledNoPanel;

    protected EveryplayRecording evrplyRec;

    protected void updateRecordingPanels(bool state)
    {
        recordingEnabledYesPanel.SetActive(state);
        recordingEnabledNoPanel.SetActive(!state);
        // Facecam choices can only be changed while recording is on.
        facecamEnabledYesButton.interactable = state;
        facecamEnabledNoButton.interactable = state;
    }

    protected void updateFaceCamPanels(bool state)
    {
        facecamEnabledYesPanel.SetActive(state);
        facecamEnabledNoPanel.SetActive(!state);
    }

    protected virtual void OnEnable()
    {

        evrplyRec = EveryplayRecording.Instance;

        updateFaceCamPanels(evrplyRec.UserWantsFaceCam);

        facecCamPanel.SetActive(evrplyRec.FaceCamAvailable);


        updateRecordingPanels(evrplyRec.UserWantsRecording);
    }

    /// <summary>
    /// True shows the yes panel and unlocks the facecam buttons, and false does the reverse.
    /// </summary>
    public void SetRecording(bool state)
    {
        EveryplayRecording.Instance.UserWantsRecording = state;
        updateRecordingPanels(state);
    }

    public void SetFaceCam(bool state)
    {
        EveryplayRecording.Instance.UserWantsFaceCam = state;
        updateFaceCamPanels(state);
    }

    private void OnDestroy()
    {
        evrplyRec = null;
    }



}
