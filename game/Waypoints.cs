/*
 * Draws scene-view lines in Color joining Points in array order, open at both ends, and draws
 * nothing with fewer than two points.
 */
using UnityEngine;

public class Waypoints : MonoBehaviour
{
    public Transform[] Points;
    [SerializeField]
    private Color Color = Color.green;

    private void OnDrawGizmos()
    {
        if (Points.Length < 2) { return; }

        Gizmos.color = Color;
        for (int i = 0; i < Points.Length - 1; i++)
        {
            Gizmos.DrawLine(Points[i].position, Points[i + 1].position);  
        }

    }
}
