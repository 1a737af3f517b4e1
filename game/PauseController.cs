/*
 * Pause sets the time scale to 0 and mutes and pauses all audio. Unpause restores a time scale of
 * 1 and the volume saved under "Volume". OnDestroy applies the same restore, so destroying this
 * while paused does not leave the game frozen.
 */
using UnityEngine;

public class PauseController : MonoBehaviour
{
    private bool _paused = false;

    public bool Paused { get { return _paused; } }

    public void Pause()
    {
        _paused = true;
        Time.timeScale = 0f;
        AudioListener.volume = 0.0f;
        AudioListener.pause = true;

    }

    public void Unpause()
    {
        _paused = false;
        Time.timeScale = 1f;
        // If the "Volume" key was never saved, GetFloat returns 0 and audio stays silent.
        AudioListener.volume = PlayerPrefs.GetFloat("Volume");
        AudioListener.pause = false;
    }

    void OnDestroy()
    {
        AudioListener.volume = PlayerPrefs.GetFloat("Volume");
        AudioListener.pause = false;
        Time.timeScale = 1;
    }
}
