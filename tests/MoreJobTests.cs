/*
 * Drives whole scenes through the GameTest helpers. Each test starts a scene with Start, feeds
 * scripted steps to Do (waits, taps, touches, messages sent to named objects, gizmo drawing) and
 * moves the player with Teleport. It then checks scene objects, Unity globals such as
 * Time.timeScale, and the log text gathered in Out.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MoreJobTests : GameTest
{
    [Fact]
    public void J17_Recording_in_a_level_follows_the_players_wish()
    {
        // The recording and face cam choices are made in the main menu before Start loads the
        // level, and the level then starts recording with face cam running without any further
        // step.
        Start("02Main Menu");
        Do("wait 0.1", "tap EveryPlayButton", "tap RecordingYesBtn", "tap FaceCamYesBtn");
        Start("04Level1");
        Assert.True(Everyplay.IsRecording() && Everyplay.FaceCamIsSessionRunning());
        Do("wait 0.1");
        Assert.True(Shown("RecIndicator"));
        // Opening the dialog freezes the game with timeScale 0, and closing it puts timeScale back
        // to 1.
        Do("tap EveryplayBtn");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("EveryPlayDialog"));
        Do("tap CloseRecBtn");
        Assert.Equal(1, Time.timeScale);
        Do("send EveryplayRecording Pause");
        Assert.True(Everyplay.IsPaused());
        // Resume clears the pause set just before, and Share shows up only as a log line.
        Do("send EveryplayRecording Resume", "send EveryplayRecording Share");
        Assert.False(Everyplay.IsPaused());
        Assert.Contains("[everyplay] sharing screen shown", Out.ToString());
        // After the moves from x 75 and x 104, the log carries the level name and a score of 0 as
        // recording metadata.
        Teleport(75);
        Do("tap Right", "wait 1.2", "tap Stop");
        Teleport(104);
        Do("wait 0.1", "tap Jump");
        Assert.Contains("[everyplay] metadata level_name = 04Level1", Out.ToString());
        Assert.Contains("[everyplay] metadata score = 0", Out.ToString());
        Do("send EveryplayRecording StopRecording", "wait 0.1");
        Assert.False(Everyplay.IsRecording() || Shown("RecIndicator"));
    }

    [Fact]
    public void J18_Music_and_sounds()
    {
        Start("01Splash");
        // Touching the splash screen starts menu music on exactly one SoundTrack, logged once.
        Do("touch TouchArea", "wait 0.1");
        Assert.Single(Object.FindObjectsOfType<SoundTrack>());
        Assert.Equal(1, Count("[sound] menu-music"));
        // A new game swaps the clip on that same single track to story-music instead of adding a
        // second track.
        Do("tap NewGameBtn", "wait 0.1");
        Assert.Equal("story-music", Object.FindObjectsOfType<SoundTrack>().Single().CachedAudioSource.clip.name);

        Start("04Level1");
        Do("wait 1");
        var wind = Get<AudioSource>("VolumeFader");
        // One second in, the wind volume sits between 0.4 and 0.6 while fading in.
        Assert.True(wind.isPlaying && wind.volume > 0.4f && wind.volume < 0.6f, "the wind plays on awake and fades in");
        // Two jump sounds sent back to back log only once, so the count goes 1, then 3 after two
        // taps 2.5 s apart.
        Do("send PlayerAudioScript PlayJumpSound", "send PlayerAudioScript PlayJumpSound");
        Assert.Equal(1, Count("[sound] jump"));
        Do("wait 1.5", "tap Jump", "tap Shoot", "wait 2.5", "tap Jump");
        Assert.Equal(3, Count("[sound] jump"));
        Assert.Equal(2, Object.FindObjectsOfType<SoundObject>().Length);
        Teleport(84);
        Do("wait 0.1");
        Assert.Contains("[sound] winner", Out.ToString());
        Assert.Equal("wind", Get<AudioSource>("TriggeredAudio").clip.name);
    }

    [Fact]
    public void J19_HUD_texts_and_effects()
    {
        Start("02Main Menu");
        Assert.Equal("Main Menu", Get<Text>("Title/Shadow").text);
        Assert.False(Shown("FPSCounter"));
        Do("tap OptionsBtn");
        // The options dialog is added as the Canvas's last child, which Unity UI draws on top.
        Assert.Equal("OptionsDialog", GameObject.Find("Canvas").transform.Children.Last().name);
        // The FPS counter is hidden in a normal start and shown only with development: true.
        Start("02Main Menu", development: true);
        Do("wait 0.6");
        Assert.Equal("50.0", Get<Text>("FPSCounter").text);
        Assert.Equal(Color.green, Get<Text>("FPSCounter").color);

        Start("03StoryBeginsCutscenes0a");
        Do("wait 2.5");
        // After 2.5 s the background texture offset x reads 0.25, to two decimals.
        Assert.Equal(0.25f, Get<MeshRenderer>("Background").material.mainTextureOffset.x, 2);
        Assert.Equal(-5, Get<MeshRenderer>("Background").sortingOrder);

        Start("04Level1");
        Do("wait 0.1");
        // Writing R 2 and brightness 3 makes the skeleton's R read 4.
        Set(Player.GetComponent<BrightableSkeleton>(), 2, 3);
        Do("wait 0.1");
        Assert.Equal(4, Player.GetComponent<SkeletonAnimation>().skeleton.R);
        // The camera follows 2 units above the player, to three decimals.
        Assert.Equal(Player.transform.position.y + 2, Camera.main.transform.position.y, 3);
    }

    static void Set(BrightableSkeleton tint, float r, float brightness)
    {
        tint.R = r;
        tint.Brightness = brightness;
    }

    [Fact]
    public void J20_The_door_opens_and_closes_on_a_scene_event()
    {
        Start("04Level1");
        // From x 67 the closed door keeps the player short of x 70, and toggling it open lets the
        // player pass x 71.
        Teleport(67);
        Do("tap Right", "wait 1");
        Assert.True(Player.transform.position.x < 70);
        Do("send DoorTrigger Toggle true", "wait 1");
        Assert.True(Player.transform.position.x > 71);
        // Toggling the door back closed switches its collider on again.
        Do("send DoorTrigger Toggle false");
        Assert.True(Get<BoxCollider2D>("Door").enabled);
    }

    [Fact]
    public void J21_Gizmos_draw_their_shapes()
    {
        Start("04Level1");
        // Expected strings use Unity's Vector3 format with one decimal and its Color format with
        // three.
        Do("gizmos");
        string drawn = Out.ToString();
        Assert.Contains("[gizmo] cube at (0.0, 5.0, 0.0) size (1.0, 1.0, 0.0) RGBA(1.000, 0.000, 0.000, 1.000)", drawn);
        Assert.Contains("[gizmo] sphere at (2.0, 5.0, 0.0) radius 0.3", drawn);
        Assert.Contains("[gizmo] line (4.0, 4.0, 0.0) to (4.0, 6.0, 0.0)", drawn);
        Assert.Contains("[gizmo] wire cube at (70.5, 3.0, 0.0) size (1.0, 6.0, 0.0) RGBA(1.000, 0.000, 0.000, 1.000)", drawn);
        Assert.Contains("[gizmo] wire cube at (68.0, 1.0, 0.0) size (1.0, 2.0, 0.0) RGBA(1.000, 1.000, 1.000, 1.000)", drawn);
        Assert.Contains("[gizmo] wire sphere at (0.0, 1.0, 0.0) radius 1 RGBA(0.000, 0.000, 1.000, 0.900)", drawn);
        Assert.Contains("[gizmo] line (24.0, 0.5, 0.0) to (24.8, 0.5, 0.0) RGBA(1.000, 0.000, 1.000, 1.000)", drawn);
        Start("06ElectricMendoza");
        Do("gizmos");
        Assert.Contains("[gizmo] line (8.0, 4.0, 0.0) to (0.0, 6.0, 0.0) RGBA(0.000, 1.000, 0.000, 1.000)", Out.ToString());
    }

    [Fact]
    public void J22_Library_calls()
    {
        // Lerp takes the output range first, then the input range and value, and clamps: 5 in
        // 0..10 gives 50, 20 gives 100. With the reversed input 20..1, 30 gives 0.5 and -3 gives
        // 5.
        Assert.Equal(50, Utility.Lerp(0, 100, 0, 10, 5));
        Assert.Equal(100, Utility.Lerp(0, 100, 0, 10, 20));
        Assert.Equal(0.5f, Utility.Lerp(0.5f, 5, 20, 1, 30));
        Assert.Equal(5, Utility.Lerp(0.5f, 5, 20, 1, -3));
        var a = new GameObject("a").AddComponent<Rigidbody2D>();
        var b = new GameObject("b").AddComponent<Rigidbody2D>();
        a.velocity = new Vector2(3, 1);
        b.velocity = new Vector2(1, 1);
        b.angularVelocity = 90;
        // The relative velocity is a's minus b's: 3 - 1 = 2.
        Assert.Equal(2, a.GetRelativeVelocity(b).x);
        // At point (1, 0), b's 90 deg/s (π/2 rad/s) adds 1.5708 to its y speed, so a - b = (2, 1 -
        // 2.5708). Comparing through ToString avoids exact float equality.
        Assert.Equal(new Vector3(2, -1.5708f, 0).ToString(), a.GetRelativeVelocityAtPoint(b, new Vector2(1, 0)).ToString());
        // Dividing by zero yields 0 rather than infinity.
        Assert.Equal(0, SpHelper.Divide(1, 0));
        Assert.Equal(0.5f, SpHelper.Divide(1, 2));
        var atlas = ScriptableObject.CreateInstance<SpAtlas>();
        Assert.True(atlas.Dirty && atlas.DefaultTrim);
        Assert.Equal(1, atlas.DefaultPadSize);
        Assert.Empty(atlas.Sources);
    }
}
