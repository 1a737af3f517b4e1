/*
 * Wraps the Everyplay plugin in a single instance that survives scene loads and keeps only the
 * first copy. Awake either marks everything unavailable when the platform is unsupported, or
 * configures the plugin, subscribes to its events and asks for face cam permission. Those events
 * later set Initialized, RecordingAvailable, FaceCamAvailable and HasRecorded. The user's
 * recording and face cam choices are read lazily from PlayerPrefs and written back on change.
 * StartRecording and Resume act only when recording is both available and wanted. OnDestroy on the
 * live instance stops recording and removes the handlers.
 */
using UnityEngine;

public class EveryplayRecording : MonoBehaviour
{
    private static EveryplayRecording _instance;

    public static EveryplayRecording Instance { get { return _instance; } private set { _instance = value; } }

    public bool Initialized { get; private set; }

    private bool _recordingAvailable = false;
    public bool RecordingAvailable { get { return _recordingAvailable; } private set { _recordingAvailable = value; } }

    /// <summary>
    /// Null means the preference has not been read yet; the getter loads it on first use, and if
    /// the key is missing it stores 0, so the default is off.
    /// </summary>
    private bool? _UserWantsRecording = null;
    public bool UserWantsRecording
    {
        get
        {
            if (!_UserWantsRecording.HasValue)
            {
                if (!PlayerPrefs.HasKey("UserWantsRecording"))
                {
                    PlayerPrefs.SetInt("UserWantsRecording", 0);
                    PlayerPrefs.Save();
                }
                // Only a stored 1 reads as true; any other stored int reads as false.
                _UserWantsRecording = (PlayerPrefs.GetInt("UserWantsRecording").Equals(1) ? true : false);
            }

            return _UserWantsRecording.Value;
        }
        set
        {
            // PlayerPrefs is written and saved only on the first assignment or when the value
            // actually changes, so repeated sets with the same value cost nothing.
            if (!_UserWantsRecording.HasValue || (_UserWantsRecording.HasValue && _UserWantsRecording.Value != value))
            {
                _UserWantsRecording = value;

                PlayerPrefs.SetInt("UserWantsRecording", (_UserWantsRecording.Value ? 1 : 0));
                PlayerPrefs.Save();
            }
        }
    }

    public bool FaceCamAvailable { get; private set; }

    private bool? _UserWantsFaceCam = null;
    public bool UserWantsFaceCam
    {
        get
        {
            if (!_UserWantsFaceCam.HasValue)
            {
                if (!PlayerPrefs.HasKey("UserWantsFaceCam"))
                {
                    PlayerPrefs.SetInt("UserWantsFaceCam", 0);
                    PlayerPrefs.Save();
                }
                _UserWantsFaceCam = (PlayerPrefs.GetInt("UserWantsFaceCam").Equals(1) ? true : false);
            }

            return _UserWantsFaceCam.Value;
        }
        set
        {
            if (!_UserWantsFaceCam.HasValue || (_UserWantsFaceCam.HasValue && _UserWantsFaceCam.Value != value))
            {
                _UserWantsFaceCam = value;

                PlayerPrefs.SetInt("UserWantsFaceCam", (_UserWantsFaceCam.Value ? 1 : 0));
                PlayerPrefs.Save();

                // Turning the face cam off ends a running session at once instead of waiting for
                // StopRecording.
                if (!_UserWantsFaceCam.Value && Everyplay.FaceCamIsSessionRunning())
                {
                    Everyplay.FaceCamStopSession();
                }
            }
        }
    }

    public bool HasRecorded { get; private set; }

    private void Awake()
    {
        // A later copy destroys its whole game object and returns before touching the plugin, so
        // only one instance ever subscribes to the events.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        if (!Everyplay.IsSupported())
        {
            // No ReadyForRecording handler is attached on this path, so Initialized is set here
            // directly; the two preference setters also persist 0 for both choices.
            Initialized = true;
            RecordingAvailable = false;
            UserWantsRecording = false;
            UserWantsFaceCam = false;
            return;
        }
        Everyplay.SetDisableSingleCoreDevices(true);
        Everyplay.FaceCamSetPreviewOrigin(Everyplay.FaceCamPreviewOrigin.TopRight);
        Everyplay.ReadyForRecording += Everyplay_ReadyForRecording;
        Everyplay.FaceCamRecordingPermission += Everyplay_FaceCamRecordingPermission;
        Everyplay.RecordingStarted += Everyplay_RecordingStarted;

        // The answer arrives through FaceCamRecordingPermission, and until then FaceCamAvailable
        // stays false, so StartRecording records without the face cam.
        Everyplay.FaceCamRequestRecordingPermission();
    }

    private void Everyplay_RecordingStarted()
    {
        HasRecorded = true;
    }

    private void Everyplay_ReadyForRecording(bool enabled)
    {
        Initialized = true;
        RecordingAvailable = enabled;
    }

    private void Everyplay_FaceCamRecordingPermission(bool granted)
    {
        FaceCamAvailable = granted;
    }

    public void StartRecording()
    {
        if (!RecordingAvailable || !UserWantsRecording)
        {
            return;
        }

        if (Everyplay.IsRecording())
        {
            return;
        }

        // The face cam session is started before the recording, and only when permission was
        // granted and the user opted in; a session that is already running is reused.
        if (FaceCamAvailable && UserWantsFaceCam)
        {
            if (!Everyplay.FaceCamIsSessionRunning())
            {
                Everyplay.FaceCamStartSession();
            }
        }

        Everyplay.StartRecording();
    }

    public void Pause()
    {
        if (Everyplay.IsRecording())
        {
            Everyplay.PauseRecording();
        }
    }

    public void Resume()
    {
        // Uses the same gate as StartRecording, whereas Pause has no gate and pauses any running
        // recording.
        if (!RecordingAvailable || !UserWantsRecording)
        {
            return;
        }

        if (Everyplay.IsPaused())
        {
            Everyplay.ResumeRecording();
        }
    }

    public void StopRecording()
    {
        if (Everyplay.IsRecording())
        {
            Everyplay.StopRecording();
        }

        // The face cam session is stopped even when no recording was running.
        if (Everyplay.FaceCamIsSessionRunning())
        {
            Everyplay.FaceCamStopSession();
        }
    }

    public void Share()
    {
        // HasRecorded is set by the RecordingStarted event and is never cleared, so sharing stays
        // possible for the rest of this instance's life.
        if (HasRecorded)
        {
            Everyplay.ShowSharingModal();
        }
    }

    void OnDestroy()
    {
        // Only the registered instance cleans up, so a duplicate destroyed in Awake neither stops
        // recording nor removes handlers it never added.
        if (_instance != null && _instance.Equals(this))
        {
            _instance = null;

            StopRecording();

            Everyplay.ReadyForRecording -= Everyplay_ReadyForRecording;
            Everyplay.FaceCamRecordingPermission -= Everyplay_FaceCamRecordingPermission;
            Everyplay.RecordingStarted -= Everyplay_RecordingStarted;
        }
    }
}
