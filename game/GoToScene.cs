/*
 * Load passes SceneName to SceneLoader and skips null or empty names; Instant picks a direct load
 * over the loader scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GoToScene : MonoBehaviour
{
    [SerializeField]
    public string SceneName;
    [SerializeField]
    private bool Instant = true;

    public void Load()
    {
        if (!string.IsNullOrEmpty(SceneName))
        {
            Log.Message("{0}\t{1}.Load({2})", Time.time, name, SceneName);
            SceneLoader.Load(SceneName, Instant);
        }
    }
}
