using UnityEngine;

public class CollectableLife : Collectables {

    public int NumberOfLives = 1;

    public override void ApplyCollectable() {
        base.ApplyCollectable();
        // Adds exactly one life and saves at once.
        SavedGame.Instance.Lives++;
        SavedGame.Instance.Save();
    }

}
