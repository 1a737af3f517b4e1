/*
 * Loads a scene either directly or by storing its name in a static field and adding the loader
 * scene. A SceneLoader instance, on Start, survives the scene change, frees unused assets and
 * memory, loads the stored scene asynchronously and then destroys itself.
 */
using UnityEngine;
using System.Collections;
using System;

public class SceneLoader : MonoBehaviour
{
    private static string loadSceneName;

    public static void Load(string nextSceneName, bool instant=false)
    {
        if (instant)
        {
            Application.LoadLevel(nextSceneName);
        }
        else
        {
            loadSceneName = nextSceneName;
            Application.LoadLevelAdditive("98SceneLoader");
        }
    }

    private IEnumerator loadScene()
    {
        // unload resources and force garbage collection
        Resources.UnloadUnusedAssets();
        yield return null;
        // the system needs several frames to clean up, so wait for it
        GC.Collect();
        yield return null;

        // Reads the static name set by the last non-instant Load call.
        AsyncOperation operation = Application.LoadLevelAsync(loadSceneName);
        while (!operation.isDone)
        {
            yield return null;
        }
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
        StartCoroutine(loadScene());
    }
}
