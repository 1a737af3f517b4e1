/*
 * Holds the label and scene loader of one list entry that Backdoor fills in.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackdoorButton : MonoBehaviour
{
    public Text Text;
    public GoToScene SeceneToLoad;
}
