/*
 * Shows a player thumbnail chosen by index and a row of hitpoint images, one visible per remaining
 * hitpoint.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthbarController : MonoBehaviour {

    [SerializeField] private Image PlayerThumbnailImage;

    public Image[] CurrentHitpoints;
    public Sprite[] PlayerThumbnails;

    public void SetPlayer(int idx)
    {
        if (PlayerThumbnails.Length <= idx) { idx = 0; }
        PlayerThumbnailImage.sprite = PlayerThumbnails[idx];
    }

    public void SetHitpointsDisplay(int hitpoints)
    {
        if (hitpoints < 0) { hitpoints = 0; }
        // Clamped to the range 0 to the image count: with 5 images, 7 shows all five and -2 hides
        // them all.
        if (CurrentHitpoints.Length < hitpoints) { hitpoints = CurrentHitpoints.Length; }
        for (int i = 0; i  < CurrentHitpoints.Length; i++)
        {
            CurrentHitpoints[i].gameObject.SetActive(i < hitpoints);
        }
    }
}
