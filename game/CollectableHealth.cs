using UnityEngine;

/// <summary>
/// Any object that is part of the collectable heal object class will heal the player by 'Hitpoints' whenever they enter the
/// collider on these objects
/// </summary>
public class CollectableHealth : Collectables {

    public int Hitpoints = 2;

    /// <summary>
    /// The base call also adds the pickup's coin value to the score.
    /// </summary>
    public override void ApplyCollectable() {
        base.ApplyCollectable();
        // Restores HP here
        GameMaster.instance.Localplayer.Health.RestoreHP(Hitpoints);
    }
}
