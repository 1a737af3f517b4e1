/*
 * Holds the scene names that Backdoor turns into one load button each.
 */
using UnityEngine;

public class ReadSceneNames : MonoBehaviour
{
    public string[] scenes;

}
