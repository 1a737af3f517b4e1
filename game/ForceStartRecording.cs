/*
 * Starts recording in Awake through EveryplayRecording.Instance, which must already exist at that
 * point.
 */
using UnityEngine;

public class ForceStartRecording : MonoBehaviour
{
    private void Awake()
    {
        EveryplayRecording.Instance.StartRecording();
    }
}
