/*
 * Shows a score as decimal text through a UIText.
 */
using UnityEngine;

public class ScoreController : MonoBehaviour
{
    [SerializeField]
    private UIText ScoreText;

    public void UpdateScore(int newScore)
    {
        ScoreText.Text = newScore.ToString();
    }
}
