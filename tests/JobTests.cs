/*
 * Each test starts a scene, drives it with typed taps, touches and waits, and checks the result
 * through printed sound and browser lines, named objects, components and saved state. JobTests
 * covers the splash, menus, options, saving and basic play in the first level. LevelJobTests
 * covers enemies, hazards, checkpoints, deaths and the exit. The save folder survives Start, so
 * one run can save and the next can read it.
 */
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test a job of shared/JOBS.md, played through the example.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void J01_Splash_fades_the_logo_plays_music_and_goes_to_the_menu()
    {
        Start("01Splash");
        // Touching empty space must not skip the splash; the second run shows that a touch on
        // TouchArea does.
        Do("touch nothing", "wait 0.9");
        Assert.Equal("01Splash", Level);
        Assert.Contains("[sound] menu-music", Out.ToString());
        var logo = Get<Image>("Logo");
        float fadedIn = logo.color.a;
        // Alpha is read at 0.9 s and again at 1.5 s: it must have passed 0.8 and then begun to
        // fall. By 3.1 s in all, the menu has loaded.
        Do("wait 0.6");
        Assert.True(fadedIn > 0.8f && logo.color.a < fadedIn, "logo fades in then out");
        Do("wait 1.6");
        Assert.Equal("02Main Menu", Level);

        Start("01Splash");
        Do("touch TouchArea");
        Assert.Equal("02Main Menu", Level);
    }

    [Fact]
    public void J02_New_game_starts_the_story_or_asks_before_overriding_a_save()
    {
        // With no save, New game goes straight to the story with 3 lives. The 5 lives saved here
        // give the next run a save to protect.
        Start("02Main Menu");
        Do("tap NewGameBtn");
        Assert.Equal("03StoryBeginsCutscenes0a", Level);
        Assert.Equal(3, SavedGame.Instance.Lives);
        SavedGame.Instance.Lives = 5;
        SavedGame.Instance.Save();

        // With a save present, New game asks first. No keeps the saved 5 lives, while Yes restarts
        // the story with 3.
        Start("02Main Menu");
        Do("tap NewGameBtn");
        Assert.True(Shown("Dialog"));
        Do("tap NoBtn");
        Assert.False(Shown("Dialog"));
        Assert.Equal(5, SavedGame.Instance.Lives);
        Do("tap NewGameBtn", "tap YesBtn");
        Assert.Equal("03StoryBeginsCutscenes0a", Level);
        Assert.Equal(3, SavedGame.Instance.Lives);
    }

    [Fact]
    public void J03_Continue_loads_the_saved_level_through_the_loader()
    {
        Start("02Main Menu");
        // With no save, Continue refuses the tap, as the command's reply shows. Merely starting
        // 04Level1 leaves a save, so the next menu's Continue responds.
        Assert.Contains("can't be tapped", Do("tap ContinueBtn"));
        Start("04Level1");
        Start("02Main Menu");
        Do("tap ContinueBtn");
        // Continue goes through a SceneLoader object, which exists right after the tap and is gone
        // once the level has loaded 0.2 s later.
        Assert.NotNull(Object.FindObjectOfType<SceneLoader>());
        Do("wait 0.2");
        Assert.Equal("04Level1", Level);
        Assert.Null(Object.FindObjectOfType<SceneLoader>());
    }

    [Fact]
    public void J04_The_save_file_holds_level_and_lives_and_a_new_run_reads_it()
    {
        Start("04Level1");
        Do("wait 0.1");
        SavedGame.Instance.Lives = 2;
        SavedGame.Instance.Save();
        // Exactly one .game file must sit in the save folder. It is read as UTF-16
        // (Encoding.Unicode) and searched for the JSON fields.
        var file = Directory.GetFiles(Application.persistentDataPath, "*.game").Single();
        var json = File.ReadAllText(file, Encoding.Unicode);
        Assert.Contains("\"LastLevelLoaded\":\"04Level1\"", json);
        Assert.Contains("\"Lives\":2", json);

        Start("02Main Menu");
        // The next run reads that file: Continue is interactable, and the level shows the saved 2
        // life icons.
        Assert.True(Get<Button>("ContinueBtn").interactable);
        Start("04Level1");
        Do("wait 0.1");
        Assert.Equal(2, Object.FindObjectOfType<LivesController>().Icons.Count(i => i.activeSelf));
    }

    [Fact]
    public void J05_Options_mute_the_music_for_the_next_start_and_open_the_web_page()
    {
        Start("02Main Menu");
        Do("tap OptionsBtn", "tap MusicBtn", "tap WebBtn", "tap CloseOptionsBtn");
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("[browser] http://studio.example/home", Out.ToString());
        Assert.False(Shown("OptionsDialog"));

        // The mute survives a new run through PlayerPrefs. Tapping Music again restores volume 1
        // and stores 1 under Volume.
        Start("02Main Menu");
        Assert.Equal(0, AudioListener.volume);
        Do("tap OptionsBtn", "tap MusicBtn");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetFloat("Volume"));
    }

    [Fact]
    public void J06_Everyplay_settings_switch_panels_and_persist()
    {
        Start("02Main Menu");
        // The recording button appears only after a short wait. FaceCam's Yes is refused while
        // recording is off and works once RecordingYes is tapped.
        Assert.False(Shown("EveryPlayButton"));
        Do("wait 0.1", "tap EveryPlayButton");
        Assert.True(Shown("RecordingOff") && Shown("FaceCamPanel"));
        Assert.Contains("can't be tapped", Do("tap FaceCamYesBtn"));
        Do("tap RecordingYesBtn", "tap FaceCamYesBtn", "tap CloseEveryplayBtn");

        // Both choices persist into the next run. FaceCam off survives closing and reopening, and
        // RecordingNo stores 0 and disables FaceCam's Yes.
        Start("02Main Menu");
        Do("wait 0.1", "tap EveryPlayButton");
        Assert.True(Shown("RecordingOn") && Shown("FaceCamOn"));
        Do("tap FaceCamNoBtn", "tap CloseEveryplayBtn", "tap EveryPlayButton");
        Assert.True(Shown("FaceCamOff"));
        Do("tap RecordingNoBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("UserWantsRecording"));
        Assert.False(Get<Button>("FaceCamYesBtn").interactable);
    }

    [Fact]
    public void J07_Backdoor_lists_every_scene_in_development_builds()
    {
        Start("02Main Menu");
        // The back door button exists only when Start is given development: true.
        Assert.False(Shown("BackDoorBtn"));
        Start("02Main Menu", development: true);
        Do("tap BackDoorBtn", "wait 0.1");
        var buttons = Object.FindObjectsOfType<BackdoorButton>().Select(b => b.name).ToArray();
        // Each button is named b, the scene's two-digit index and its name, in Scenes.Names order;
        // b0304Level1 is index 03, scene 04Level1.
        Assert.Equal(Example.Scenes.Names.Select((s, i) => "b" + i.ToString("00") + s), buttons);
        Do("tap b0304Level1");
        Assert.Equal("04Level1", Level);
    }

    [Fact]
    public void J08_A_level_starts_with_player_camera_hud_and_save()
    {
        Start("04Level1");
        Do("wait 0.2");
        // Assert.Equal with a precision rounds to that many decimals. The player starts near x 0,
        // and camera and listener match its x to 3 decimals.
        Assert.Equal(3, Object.FindObjectOfType<ControllableCharacters>().ControllableCharacterPrefabs.Length);
        Assert.Equal("HeroA(Clone)", Player.name);
        Assert.Equal(0, Player.transform.position.x, 1);
        Assert.Equal(Player.transform.position.x, Camera.main.transform.position.x, 3);
        Assert.Equal(Player.transform.position.x, Object.FindObjectOfType<AudioListener>().transform.position.x, 3);
        Assert.Equal("HeroA-thumbnail", Get<Image>("Thumbnail").sprite.name);
        Assert.Equal(10, Object.FindObjectOfType<HealthbarController>().CurrentHitpoints.Count(i => i.gameObject.activeSelf));
        Assert.Equal("0", Get<Text>("ScoreText/Normal").text);
        Assert.Equal(3, Object.FindObjectOfType<LivesController>().Icons.Count(i => i.activeSelf));
        Assert.Contains("[sound] welcome", Out.ToString());
        Assert.Equal("04Level1", SavedGame.Instance.LastLevelLoaded);
    }

    [Fact]
    public void J09_The_player_walks_flips_jumps_and_shoots()
    {
        Start("04Level1");
        Do("wait 0.1", "tap Right", "wait 0.5");
        // The player is at about x 0 (see J08), so 0.5 s of walking ending between 2.4 and 2.7
        // means an average of 4.8 to 5.4 units a second.
        Assert.InRange(Player.transform.position.x, 2.4f, 2.7f);
        Assert.Equal("Walk", Player.GetComponent<SkeletonAnimation>().AnimationName);
        Do("wait 0.5", "tap Left", "wait 0.2");
        Assert.Equal(FacingDirection.Left, Player.Facing);
        Assert.Equal(-1, Player.transform.localScale.x);
        // Two quick shots leave a single ShotScript and one attack sound. The shot flies left
        // because the player faces left.
        Do("tap Stop", "tap Shoot", "tap Shoot");
        var shots = Object.FindObjectsOfType<ShotScript>();
        Assert.Single(shots);
        Assert.Equal(-1, shots[0].MoveScript.direction.x);
        Assert.Equal(1, Count("[sound] attack"));
        Assert.Equal("Attack1", Player.GetComponent<SkeletonAnimation>().state.GetCurrent(1).Animation);
        // The first Jump lifts the player above y 1 within 0.3 s. The second Jump in mid-air must
        // not print another jump sound, and 2 s later the player is Idle again.
        Do("tap Jump", "wait 0.3");
        Assert.True(Player.transform.position.y > 1);
        Assert.Equal("Jump2", Player.GetComponent<SkeletonAnimation>().AnimationName);
        Do("tap Jump", "wait 2");
        Assert.Equal(1, Count("[sound] jump"));
        Assert.Equal("Idle", Player.GetComponent<SkeletonAnimation>().AnimationName);
        Do("wait 4");
        // Standing still prints idle sounds. After a shot, 4.1 s of standing must add exactly one
        // more.
        int idle = Count("[sound] idle");
        Assert.NotEqual(0, idle);
        Do("tap Shoot", "wait 4.1");
        Assert.Equal(idle + 1, Count("[sound] idle"));
    }

    [Fact]
    public void J10_Pause_stops_time_and_controls_and_exit_goes_to_the_menu()
    {
        Start("02Main Menu");
        Start("04Level1");
        // Pause sets timeScale 0 and pauses the listener. A Right tap and 1 s of waiting then
        // leave the player at x 0, and unpausing restores timeScale and volume 1.
        Do("wait 0.1", "tap Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause && Shown("PauseDialog"));
        Do("tap Right", "wait 1");
        Assert.Equal(0, Player.transform.position.x, 1);
        Do("tap Pause");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Do("tap Exit");
        Assert.Equal("02Main Menu", Level);
    }

    [Fact]
    public void J11_Pickups_add_score_lives_and_hit_points()
    {
        Start("04Level1");
        Do("wait 0.1");
        // Score 95 and 5 hit points are set before a 2.5 s walk over the pickups. Afterwards the
        // test expects score 30, five lives, 7 hit points, a matching HUD text and every pickup
        // gone.
        Player.Health.SetHitpoints(5);
        GameMaster.instance.CurrentScore = 95;
        Do("tap Right", "wait 2.5");
        Assert.Equal(5 + 10 + 10 + 5, GameMaster.instance.CurrentScore);
        Assert.Equal(3 + 1 + 1, SavedGame.Instance.Lives);
        Assert.Contains("[sound] life-up", Out.ToString());
        Assert.Equal(7, Player.Health.Hitpoints);
        Assert.Equal("30", Get<Text>("ScoreText/Normal").text);
        Assert.False(Shown("Coin1") || Shown("Health") || Shown("ExtraLife") || Shown("CoinPickup"));
        Assert.Equal(5, Object.FindObjectOfType<LivesController>().Icons.Count(i => i.activeSelf));
    }
}

public class LevelJobTests : GameTest
{
    [Fact]
    public void J12_Enemies_patrol_hurt_die_spawn_and_shoot()
    {
        Start("04Level1");
        // Looked up right after Start, before the patrol has moved it.
        var enemy = Get<SimpleEnemyScript>("Enemy");
        Do("wait 2.5");
        Assert.True(enemy.velocity < 0, "turned at the right wall");
        Assert.InRange(enemy.transform.position.x, 19, 30);
        // Teleporting onto the patrolling enemy costs the player 2 hit points (10 to 8), kills the
        // enemy and scores 1.
        Teleport(26);
        Do("wait 0.5");
        Assert.Equal(8, Player.Health.Hitpoints);
        Assert.False(Shown("Enemy"));
        Assert.Equal(1, GameMaster.instance.CurrentScore);
        Assert.Contains("[sound] enemy-death", Out.ToString());

        // A spawned enemy and an enemy shot appear. Shooting from 3 units to its left kills it,
        // raising the score to 2 and leaving a coin effect.
        Do("wait 0.1");
        var spawned = Object.FindObjectOfType<SimpleEnemyScript>();
        Assert.Equal("SpawnedEnemy(Clone)", spawned.name);
        Assert.Contains(Object.FindObjectsOfType<ShotScript>(), s => s.isEnemyShot);
        Teleport(spawned.transform.position.x - 3);
        Do("tap Shoot", "wait 0.3");
        Assert.Null(Object.FindObjectOfType<SimpleEnemyScript>());
        Assert.Equal(2, GameMaster.instance.CurrentScore);
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "CoinEffect(Clone)");

        Do("wait 4.7");
        var walker = Object.FindObjectOfType<SimpleEnemyScript>();
        Assert.Equal("SpawnedEnemy(Clone)", walker.name);
        var enemyShot = Object.FindObjectsOfType<ShotScript>().Where(s => s.isEnemyShot).OrderBy(s => s.transform.position.x).Last();
        float shotAt = 0;
        // Follows the rightmost enemy shot in 0.02 s steps, for at most 100 steps, keeping its
        // last x before it is destroyed. That x must lie within 1 unit of the walker.
        for (int i = 0; i < 100 && enemyShot != null; i++, Do("wait 0.02")) shotAt = enemyShot.transform.position.x;
        Assert.InRange(shotAt - walker.transform.position.x, -1, 1);
        Assert.Equal(1, walker.GetComponent<EnemyHealthScript>().hp);
        Assert.True(Get<Transform>("Spin").right.y > 0, "Spin turns its body");
    }

    [Fact]
    public void J13_Checkpoints_spikes_moving_spikes_and_falls()
    {
        Start("04Level1");
        // Walking right for 2.9 s must pass Checkpoint1, which becomes the current checkpoint.
        Do("wait 0.1", "tap Right", "wait 2.9");
        Assert.Equal("Checkpoint1", Object.FindObjectOfType<LevelManager>().currentCheckpoint.name);
        // The spikes near x 33 cost 3 hit points (10 to 7) and make the player immune and flicker
        // at brightness 4. They also send the player back to x 13.5–15, by the checkpoint.
        Teleport(32.9f);
        bool flickered = false;
        for (int i = 0; i < 10; i++)
        {
            Do("wait 0.02");
            flickered |= Player.GetComponent<BrightableSkeleton>().Brightness == 4;
        }
        Do("tap Stop", "wait 0.1");
        Assert.Equal(7, Player.Health.Hitpoints);
        Assert.True(Player.Health.IsImmune && flickered);
        Assert.InRange(Player.transform.position.x, 13.5f, 15);
        // At x 34 the player loses 3 more (7 to 4) even though immunity was just asserted.
        // Immunity has ended 1 s later.
        Teleport(34);
        Do("wait 0.1");
        Assert.Equal(4, Player.Health.Hitpoints);
        Do("wait 1");
        Assert.False(Player.Health.IsImmune);

        // The moving spikes at 39.3 cost 1 hit point and push the player left. A second visit 1.1
        // s later costs nothing.
        Teleport(39.3f);
        Do("wait 0.1");
        Assert.Equal(3, Player.Health.Hitpoints);
        Assert.True(Player.transform.position.x < 39.3f, "pushed away");
        Do("wait 1.1");
        Teleport(39.3f);
        Do("wait 0.1");
        Assert.Equal(3, Player.Health.Hitpoints);

        // Dropping in at x 92 prints the fall sound and returns the player to x 14, rounded to
        // whole units.
        Teleport(92, 1);
        Do("wait 2.5");
        Assert.Contains("[sound] fell", Out.ToString());
        Assert.Equal(14, Player.transform.position.x, 0);
    }

    [Fact]
    public void J14_Death_hands_over_to_the_next_character_until_game_over()
    {
        Start("04Level1");
        Do("wait 0.1");
        // With 2 hit points, the 3-point spike at x 34 (see J13) is fatal: the hero is deactivated
        // and a life is lost (3 to 2).
        Player.Health.SetHitpoints(2);
        Teleport(34);
        Do("wait 0.1");
        Assert.False(Player.gameObject.activeSelf);
        Assert.Contains("[sound] death", Out.ToString());
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "Effect(Clone)");
        Assert.Equal(2, SavedGame.Instance.Lives);
        // After 1.6 s, HeroB takes over at x 0 with 10 hit points and its own thumbnail.
        Do("wait 1.6");
        Assert.Equal("HeroB(Clone)", Player.name);
        Assert.True(Player.gameObject.activeInHierarchy);
        Assert.Equal(10, Player.Health.Hitpoints);
        Assert.Equal(0, Player.transform.position.x, 0);
        Assert.Equal("HeroB-thumbnail", Get<Image>("Thumbnail").sprite.name);
        // HeroB's 10 − 3 = 7 hit points carry into 05BabyMoon, and GetHealth(0) must read 0.
        Player.Health.ApplyDamage(3);
        SceneLoader.Load("05BabyMoon", true);
        Do("wait 0.1");
        Assert.Equal("HeroB(Clone)", Player.name);
        Assert.Equal(7, Player.Health.Hitpoints);
        Assert.Equal(0, GameMaster.instance.PersistentData.GetHealth(0));

        // On the last life, a fatal hit leads to ZGameOver after 1.6 s and to the menu 3.1 s
        // later.
        SavedGame.Instance.Lives = 1;
        Player.Health.ApplyDamage(10);
        Do("wait 1.6");
        Assert.Equal("ZGameOver", Level);
        Do("wait 3.1");
        Assert.Equal("02Main Menu", Level);
    }

    [Fact]
    public void J15_The_exit_wants_every_captive_then_jump_goes_on()
    {
        Start("04Level1");
        Do("wait 0.1");
        // Reaching the exit at x 104 without the captives shows FailMsg and stops enemies.
        // Stepping back to x 100 hides the message and restarts them.
        Teleport(104);
        Do("wait 0.1");
        Assert.True(Shown("FailMsg") && !Shown("SuccessMsg"));
        Assert.False(SimpleEnemyScript.IsActive);
        Teleport(100);
        Do("wait 0.1");
        Assert.False(Shown("FailMsg"));
        Assert.True(SimpleEnemyScript.IsActive);
        Assert.Equal("0/2", Get<Text>("CaptiveText/Normal").text);

        // A 1.2 s walk from x 75 frees both captives, so the counter reads 2/2.
        Teleport(75);
        Do("tap Right", "wait 1.2", "tap Stop");
        Assert.Equal("2/2", Get<Text>("CaptiveText/Normal").text);
        var walking = Get<Transform>("Enemy");
        Do("wait 1"); // it walks between its walls
        Teleport(104);
        Do("wait 0.1");
        Assert.True(Shown("SuccessMsg"));
        Assert.Contains("[sound] exit-fanfare", Out.ToString());
        Assert.False(SimpleEnemyScript.IsActive);
        // After the exit succeeds, enemies stay stopped: the walker's x is the same 1 s and 1.5 s
        // later.
        Do("wait 1");
        float stoppedAt = walking.position.x;
        Do("wait 0.5");
        Assert.Equal(stoppedAt, walking.position.x);
        Do("tap Jump");
        Assert.Equal("05BabyMoon", Level);
    }
}
