/*
 * Draws a scene-view line in Color between fromOffset and toOffset, both added to this object's
 * world position, so the object's rotation and scale do not affect the line.
 */
using UnityEngine;

public class LineGizmo : MonoBehaviour
{
    [SerializeField]
    private Color Color = Color.red;
    [SerializeField]
    private Vector3 fromOffset = new Vector3(0, -1, 0);
    [SerializeField]
    private Vector3 toOffset = new Vector3(0, 1, 0);

    private void OnDrawGizmos()
    {
        Gizmos.color = Color;
        var gizmoPos = transform.position;
        var from = gizmoPos + fromOffset;
        var to = gizmoPos + toOffset;
        Gizmos.DrawLine(from, to);
    }
}
