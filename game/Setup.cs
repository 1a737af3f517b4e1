/*
 * Runs each action in Actions once, in array order, during Awake.
 */
using UnityEngine;

public class Setup : MonoBehaviour
{
    public SetupActionBase[] Actions;

    void Awake()
    {
        for (int i = 0; i < Actions.Length; i++)
        {
            Actions[i].Execute();
        }
    }
}
