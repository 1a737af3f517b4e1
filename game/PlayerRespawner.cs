/*
 * Respawning switches GameMaster to the next character, refills that character's health, then asks
 * the LevelManager found in Awake to place it. NextCharacter must run first so that Localplayer
 * refers to the new character when its health is set.
 */
using UnityEngine;

public class PlayerRespawner : MonoBehaviour
{
    public LevelManager LevelManager { get; private set; }

    private void Awake()
    {
        LevelManager = FindObjectOfType<LevelManager>();
    }

    void OnDestroy()
    {
        LevelManager = null;
    }

    public void RespawnPlayer()
    {
        GameMaster.instance.NextCharacter();

        GameMaster.instance.Localplayer.Health.SetHitpoints(PlayerHealth.MaxHitpoints);

        LevelManager.RespawnPlayer();
    }
}
