/*
 * A collectable that, once applied, marks itself saved and asks the SlaveCounterController found
 * in Awake to refresh its count; a controller must therefore exist in the scene.
 */
using UnityEngine;

public class Slave : Collectables
{
    [SerializeField]
    private bool _saved;

    public bool Saved
    {
        get { return _saved; }
    }

    public SlaveCounterController SlaveCounterController { get; private set; }

    private void Awake()
    {
        SlaveCounterController = FindObjectOfType<SlaveCounterController>();
    }

    public override void ApplyCollectable()
    {
        base.ApplyCollectable();

        _saved = true;
        SlaveCounterController.UpdateSaved();
    }
}
