/*
 * Checks the rules below the jobs by starting scenes and poking single components, reading and
 * writing private state through reflection where needed. It covers saving and reloading, score
 * turning into lives, health immunity and clamps, character cycling and the health bar, boss
 * limits and heavy damage, boss shooting cooldowns, and stored recording preferences.
 */
using System.Collections.Generic;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, related cases grouped.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Walks from the runtime type up through each base type with DeclaredOnly, since GetField does
    /// not return private fields declared on a base class. It throws KeyNotFoundException with the
    /// name if no level has the field, and the cast fails if the stored type differs from T.
    /// </summary>
    static T Field<T>(object target, string name)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (f != null) return (T)f.GetValue(target);
        }
        throw new KeyNotFoundException(name);
    }

    [Fact]
    public void SavedGame_floors_lives_and_reads_back_what_it_saved()
    {
        Start("97Backdoor");
        var game = SavedGame.Instance;
        Assert.True(game.IsNewGame);
        Assert.Equal(3, game.Lives);
        // Lives below zero are floored: -2 stores 0.
        game.Lives = -2;
        Assert.Equal(0, game.Lives);
        game.Lives = 4;
        game.LastLevelLoaded = "07Hubbo";
        game.Save();
        Assert.False(game.IsNewGame);

        // Restarting builds a new SavedGame that reads back 4 lives and the level name, so these
        // values came through Save rather than the old instance.
        Start("97Backdoor");
        Assert.NotSame(game, SavedGame.Instance);
        Assert.Equal(4, SavedGame.Instance.Lives);
        Assert.Equal("07Hubbo", SavedGame.Instance.LastLevelLoaded);
        Assert.False(SavedGame.Instance.IsNewGame);
    }

    [Fact]
    public void Score_gives_one_life_per_assignment_and_never_goes_negative()
    {
        Start("04Level1");
        // Assigning 250 leaves 150 and adds one life. A negative score then clamps to 0 without
        // taking a life.
        GameMaster.instance.CurrentScore = 250;
        Assert.Equal(150, GameMaster.instance.CurrentScore);
        Assert.Equal(4, SavedGame.Instance.Lives);
        GameMaster.instance.CurrentScore = -5;
        Assert.Equal(0, GameMaster.instance.CurrentScore);
        Assert.Equal(4, SavedGame.Instance.Lives);
    }

    [Fact]
    public void PlayerHealth_immunity_damage_sign_and_clamps()
    {
        Start("04Level1");
        Do("wait 0.1");
        var health = Player.Health;
        var changes = new List<int>();
        health.HitpointsChanged += (idx, hp) => changes.Add(hp);
        health.ApplyDamage(-2);
        Assert.Equal(8, health.Hitpoints);
        // The hit just taken makes the player immune, so a plain 3 damage does nothing while
        // passing true still takes 8 down to 5.
        health.ApplyDamage(3);
        Assert.Equal(8, health.Hitpoints);
        health.ApplyDamage(3, true);
        Assert.Equal(5, health.Hitpoints);
        // From 5, RestoreHP(-8) gives 10, so the sign is dropped and the result capped at 10.
        health.RestoreHP(-8);
        Assert.Equal(10, health.Hitpoints);
        Do("wait 1.1");
        Assert.False(health.IsImmune);
        bool killed = false;
        health.Killed += () => killed = true;
        health.SetHitpoints(1);
        changes.Clear();
        // From 1 hitpoint, 2 damage raises the raw -1 first and then the clamped 0. Killed fires,
        // and the lethal hit leaves no immunity.
        health.ApplyDamage(2);
        Assert.Equal(new[] { -1, 0 }, changes);
        Assert.True(killed);
        Assert.False(health.IsImmune);
    }

    [Fact]
    public void Characters_wrap_around_and_the_healthbar_clamps()
    {
        Start("04Level1");
        Do("wait 0.1");
        var characters = Object.FindObjectOfType<ControllableCharacters>();
        // Starting from HeroA, GetNext cycles B, C, A, and index 3 wraps to 0.
        Assert.Equal("HeroB(Clone)", characters.GetNext().name);
        Assert.Equal("HeroC(Clone)", characters.GetNext().name);
        Assert.Equal("HeroA(Clone)", characters.GetNext().name);
        characters.CurrentCharacter = 3;
        Assert.Equal(0, characters.CurrentCharacter);

        var bar = Object.FindObjectOfType<HealthbarController>();
        // Out-of-range displays clamp: -3 hides every icon, 15 shows them all, and index 7 shows
        // HeroA's thumbnail.
        bar.SetHitpointsDisplay(-3);
        Assert.DoesNotContain(bar.CurrentHitpoints, i => i.gameObject.activeSelf);
        bar.SetHitpointsDisplay(15);
        Assert.All(bar.CurrentHitpoints, i => Assert.True(i.gameObject.activeSelf));
        bar.SetPlayer(7);
        Assert.Equal("HeroA-thumbnail", Get<UnityEngine.UI.Image>("Thumbnail").sprite.name);
    }

    [Fact]
    public void Bosses_stop_at_their_limits_and_answer_heavy_damage()
    {
        Start("06ElectricMendoza");
        Do("wait 0.1");
        var boss = Object.FindObjectOfType<ElectricMendoza>();
        var follow = typeof(BossBase).GetMethod("FollowPlayer", BindingFlags.Instance | BindingFlags.NonPublic);
        // Follow mode is switched on through the private field, and FollowPlayer is invoked
        // directly.
        typeof(BossBase).GetField("enableFollowPlayer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(boss, true);
        Teleport(-13);
        // With the player at -13 and the boss at -10.05, the boss is at its limit and stands
        // still. From 0 it moves left at full Speed.
        boss.transform.position = new Vector3(-10.05f, 0);
        follow.Invoke(boss, null);
        Assert.Equal(0, boss.Rigidbody.velocity.x);
        Assert.True(Field<bool>(boss, "atLimit"));
        boss.transform.position = new Vector3(0, 0);
        follow.Invoke(boss, null);
        Assert.Equal(-boss.Speed, boss.Rigidbody.velocity.x);

        // One damage leaves forceFly off, and a further 2 damage turns it on.
        boss.Health.Damage(1);
        Do("wait 1");
        Assert.False(Field<bool>(boss, "forceFly"));
        boss.Health.Damage(2);
        Do("wait 1");
        Assert.True(Field<bool>(boss, "forceFly"));
    }

    [Fact]
    public void A_boss_shooter_waits_out_its_cooldown_and_fires_a_burst()
    {
        Start("07Hubbo");
        // The shot prefab is borrowed from the scene's shooter and given to a fresh shooter, which
        // sets its fields in name/value pairs.
        var prefab = Field<BossShot>(Object.FindObjectOfType<BossShooter>(), "ShotPrefab");
        var shooter = new GameObject("Shooter").AddComponent<BossShooter>();
        Scenes.Set(shooter, "ShotPrefab", prefab, "FireSource", shooter.transform, "ShotForce", 5f);
        int shots = 0;
        shooter.Shooting += s => shots++;
        Assert.False(shooter.CanShoot);
        // A new shooter cannot fire until its cooldown passes, which is checked at 3.1 s. Starting
        // a burst clears CanShoot at once.
        Do("wait 3.1");
        Assert.True(shooter.CanShoot);
        shooter.StartCoroutine(shooter.Shoot(new ShotSettings { min = 2, max = 3, delay = 0 }));
        Assert.False(shooter.CanShoot);
        // With min 2, max 3 and no delay, the burst has fired 2 shots after 0.7 s.
        Do("wait 0.7");
        Assert.Equal(2, shots);
    }

    [Fact]
    public void Recording_preferences_are_written_and_the_opt_out_holds()
    {
        Start("04Level1");
        var recording = EveryplayRecording.Instance;
        // By default recording is off and the choice is already stored, and Share does nothing
        // while recording is off.
        Assert.False(recording.UserWantsRecording);
        Assert.True(PlayerPrefs.HasKey("UserWantsRecording"));
        Assert.False(Everyplay.IsRecording());
        recording.Share();
        Assert.DoesNotContain("sharing", Out.ToString());

        recording.UserWantsRecording = true;
        Assert.Equal(1, PlayerPrefs.GetInt("UserWantsRecording"));
        recording.StartRecording();
        Assert.True(Everyplay.IsRecording());
        Assert.False(Everyplay.FaceCamIsSessionRunning());
        recording.Pause();
        // Withdrawing the wish while paused makes Resume keep the recording paused.
        recording.UserWantsRecording = false;
        recording.Resume();
        Assert.True(Everyplay.IsPaused());

        recording.UserWantsRecording = true;
        recording.UserWantsFaceCam = true;
        // The face cam starts only when recording restarts with that wish set, and clearing the
        // wish stops the session at once.
        recording.StopRecording();
        recording.StartRecording();
        Assert.True(Everyplay.FaceCamIsSessionRunning());
        recording.UserWantsFaceCam = false;
        Assert.False(Everyplay.FaceCamIsSessionRunning());
    }
}
