/*
 * Applies a serialized sorting order to the MeshRenderer on the same object. This happens once in
 * Awake and again each time OrderInLayer is set.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class MeshRendererOrder : MonoBehaviour
{
    [SerializeField]
    private int _orderInLayer;

    public int OrderInLayer {
        get
        {
            return _orderInLayer;
        }

        set
        {
            _orderInLayer = value;
            Renderer.sortingOrder = value;
        }
    }

    public MeshRenderer Renderer { get; private set; }

    private void Awake()
    {
        Renderer = GetComponent<MeshRenderer>();
        Renderer.sortingOrder = _orderInLayer;
    }

    private void OnDestroy()
    {
        Renderer = null;
    }
}
