/*
 * A data asset that holds a single damage amount.
 */
using UnityEngine;

[System.Serializable]
public class SpikeSettings : ScriptableObject
{
    public int Damage;
}
