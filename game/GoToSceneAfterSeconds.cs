/*
 * Calls the inherited Load once, Seconds after Start, through a coroutine started there.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;

public class GoToSceneAfterSeconds : GoToScene
{
    [SerializeField]
    private float Seconds = 10;

    private IEnumerator doSplash()
    {
        yield return new WaitForSeconds(Seconds);
        Load();
    }

    void Start()
    {
        StartCoroutine(doSplash());
    }
}
