// Stand-in for the Everyplay SDK, written here: the device's gameplay recording and sharing
// service. It stands for a device that supports recording and grants the face camera, keeps the
// states that the calls change and prints what the device would show. Nothing leaves the machine.
using System;

public static class Everyplay
{
    public enum FaceCamPreviewOrigin { TopLeft, TopRight, BottomLeft, BottomRight }

    public delegate void ReadyForRecordingDelegate(bool enabled);
    public delegate void FaceCamRecordingPermissionDelegate(bool granted);
    public delegate void RecordingStartedDelegate();

    static ReadyForRecordingDelegate ready;
    static FaceCamRecordingPermissionDelegate permission;
    static bool recording, paused, faceCamSession;

    /// <summary>The device is ready: each subscriber is told so at once.</summary>
    public static event ReadyForRecordingDelegate ReadyForRecording
    {
        add { ready += value; value(true); }
        remove { ready -= value; }
    }

    public static event FaceCamRecordingPermissionDelegate FaceCamRecordingPermission
    {
        add { permission += value; }
        remove { permission -= value; }
    }

    public static event RecordingStartedDelegate RecordingStarted;

    static void Show(string what) { Console.WriteLine("[everyplay] " + what); }

    public static bool IsSupported() { return true; }
    public static void SetDisableSingleCoreDevices(bool disable) { }
    public static void FaceCamSetPreviewOrigin(FaceCamPreviewOrigin origin) { }

    public static void FaceCamRequestRecordingPermission()
    {
        if (permission != null) permission(true);
    }

    public static bool IsRecording() { return recording; }
    public static bool IsPaused() { return paused; }

    public static void StartRecording()
    {
        recording = true;
        paused = false;
        Show("recording started");
        if (RecordingStarted != null) RecordingStarted();
    }

    public static void PauseRecording()
    {
        paused = true;
        Show("recording paused");
    }

    public static void ResumeRecording()
    {
        paused = false;
        Show("recording resumed");
    }

    public static void StopRecording()
    {
        recording = false;
        paused = false;
        Show("recording stopped");
    }

    public static bool FaceCamIsSessionRunning() { return faceCamSession; }

    public static void FaceCamStartSession()
    {
        faceCamSession = true;
        Show("face cam session started");
    }

    public static void FaceCamStopSession()
    {
        faceCamSession = false;
        Show("face cam session stopped");
    }

    public static void ShowSharingModal() { Show("sharing screen shown"); }
    public static void SetMetadata(string key, object value) { Show("metadata " + key + " = " + value); }
}
