/*
 * On each enable, moves this object last among its siblings, so UI draws it above them.
 */
using UnityEngine;

public class ToFront : MonoBehaviour
{
    private void OnEnable()
    {
        transform.SetAsLastSibling();
    }
}
