/*
 * Collects every active Slave in the scene at Awake. TotalSlaves is the size of that array, and
 * Saved is true only when each slave in it is saved, which also holds when the array is empty.
 */
using UnityEngine;

public class SlavesController : MonoBehaviour
{
    [SerializeField]
    private Slave[] Slaves;

    public int TotalSlaves { get { return Slaves.Length; } }

    private void Awake()
    {
        Slaves = GameObject.FindObjectsOfType<Slave>();
    }

    void OnDestroy()
    {
        Slaves = null;
    }

    public bool Saved
    {
        get
        {
            for (int i = 0; i < Slaves.Length; i++)
            {
                if (!Slaves[i].Saved)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
