/*
 * Awake moves GameMaster.instance.Localplayer to this object's position, and the scene view marks
 * the spot with a blue sphere one unit above it.
 */
using UnityEngine;

public class StartPosition : MonoBehaviour
{
    public bool IsTest = false;

    private void Awake()
    {
        GameMaster.instance.Localplayer.transform.position = transform.position;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(0f, 0f, 1f, 0.5f);
        Gizmos.DrawSphere(transform.position + new Vector3(0, 1, 0), 1f);

        Gizmos.color = new Color(0f, 0f, 1f, 0.9f);
        Gizmos.DrawWireSphere(transform.position + new Vector3(0, 1, 0), 1f);
    }
}
