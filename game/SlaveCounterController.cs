using UnityEngine;

/// <summary>
/// HUD counter of rescued captives, shown as "saved/total".
/// </summary>
public class SlaveCounterController : MonoBehaviour
{
    [SerializeField]
    private UIText CounterText;

    private int saved;

    public SlavesController SlavesController { get; private set; }

    private void Start()
    {
        // Found at Start, once SlavesController has gathered the captives in its Awake.
        SlavesController = FindObjectOfType<SlavesController>();
        UpdateText();
    }

    public void UpdateSaved()
    {
        saved++;
        UpdateText();
    }

    private void UpdateText()
    {
        CounterText.Text = string.Format("{0}/{1}", saved, SlavesController.TotalSlaves);
    }
}
