/*
 * Draws a box in Color over the bounds of a Collider2D on the same object in the scene view,
 * skipping objects without one. Transform and collider lookups are cached on first use.
 */
using UnityEngine;

public class Gizmo : MonoBehaviour
{

    public Color Color = Color.red;
    private Transform _transform;
    public Transform CachedTransform
    {
        get
        {
            if (_transform == null)
                _transform = transform;
            return _transform;
        }
    }

    private Collider2D _collider;
    private Collider2D CachedCollider
    {
        get
        {
            if (_collider == null)
                _collider = GetComponent<Collider2D>();
            return _collider;
        }
    }


    private void OnDrawGizmos()
    {
        var coll = CachedCollider;
        if (coll == null) return;
        var origin = Gizmos.color;
        Gizmos.color = Color;
        Gizmos.DrawCube(coll.bounds.center, coll.bounds.size);
        // Restoring the previous colour keeps later gizmo drawing unaffected.
        Gizmos.color = origin;
    }
}
