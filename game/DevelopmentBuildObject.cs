/*
 * Deactivates its game object on Awake unless this is a development build.
 */
using UnityEngine;

public class DevelopmentBuildObject : MonoBehaviour
{
    private void Awake()
    {
        gameObject.SetActive(Debug.isDebugBuild);
    }
}
