using UnityEngine;

public class CollectableLife : Collectables {

    public int NumberOfLives = 1;

    public override void ApplyCollectable() {
        base.ApplyCollectable();
        // Adds NumberOfLives lives and saves at once.
        SavedGame.Instance.Lives += NumberOfLives;
        SavedGame.Instance.Save();
    }

}
