/*
 * Draws a solid scene-view sphere of the given radius and Color at this object's position.
 */
using UnityEngine;

public class PointGizmo : MonoBehaviour
{
    [SerializeField]
    private Color Color = Color.red;
    [SerializeField]
    private float radius = 0.3f;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color;        
        Gizmos.DrawSphere(transform.position, radius);
    }
}
