/*
 * Plays every boss scene through typed commands and checks that the boss follows the player within
 * its limits, keeps its walk running, is hurt by shots, hurts the player, dies for 50 points and
 * opens the exit. A second test checks behaviours of single bosses. Each Start resets the engine
 * and game statics, so every boss begins fresh.
 */
using Example;
using UnityEngine;
using Xunit;

public class BossJobTests : GameTest
{
    [Fact]
    public void J16_Each_boss_follows_fights_is_hurt_and_dies()
    {
        // Bosses[i] pairs with Names[i + 4], so for i = 0 the scene started is Names[4].
        for (int i = 0; i < Scenes.Bosses.Length; i++)
        {
            string name = Scenes.Bosses[i];
            Start(Scenes.Names[i + 4]);
            Assert.False(Shown("BossDefeated") || Object.FindObjectOfType<EndLevelScript>() != null, name + " hides its EnableObjects");
            // RazorClaw waits for the player: a shot from the start doesn't reveal it, but walking
            // right for 1.7 s shows it and its Block.
            if (name == "RazorClaw")
            {
                Do("tap Right", "tap Stop", "tap Shoot", "wait 1");
                Assert.False(Shown("RazorClaw") || Shown("Block"), "a shot doesn't start the fight");
                Do("tap Right", "wait 1.7", "tap Stop");
                Assert.True(Shown("RazorClaw") && Shown("Block"));
                Do("tap Left", "wait 0.2", "tap Right", "tap Stop");
            }
            var boss = Object.FindObjectOfType<BossBase>();
            float startX = boss.transform.position.x, minX = startX;
            bool walkRunsOn = false;
            // Sixteen half-second steps cover eight seconds. walkRunsOn turns true once the
            // track-0 entry is the same object before and after a step.
            for (int t = 0; t < 16; t++)
            {
                var walk = boss.Animation.state.GetCurrent(0);
                Do("wait 0.5");
                walkRunsOn |= walk != null && walk == boss.Animation.state.GetCurrent(0);
                minX = System.Math.Min(minX, boss.transform.position.x);
                Assert.InRange(boss.transform.position.x, boss.LeftLimit.position.x - 0.1f, boss.RightLimit.position.x + 0.1f);
            }
            Assert.True(minX < startX - 1, name + " follows the player");
            Assert.True(walkRunsOn, name + "'s walk isn't restarted every step");
            Assert.NotEmpty(boss.Animation.state.Tracks);
            if (name == "Lunifer") Assert.Contains(boss.Animation.state.GetCurrent(1).Animation, new[] { "Attack1", "Attack2" });

            int hp = boss.Health.hp;
            Do("tap Right", "wait 0.8", "tap Stop");
            for (int shot = 0; shot < 20 && boss.Health.hp == hp; shot++) ShootAt(boss);
            Assert.True(boss.Health.hp < hp, name + " is hurt by a shot");
            Assert.Contains("[sound] boss-hit", Out.ToString());
            // Waits at most 60 × 0.5 s = 30 s for the player to drop below 10 hit points or 3
            // lives.
            for (int t = 0; t < 60 && Player.Health.Hitpoints == 10 && SavedGame.Instance.Lives == 3; t++) Do("wait 0.5");
            Assert.True(Player.Health.Hitpoints < 10 || SavedGame.Instance.Lives < 3, name + " hurts the player");
            // Forcing hp to 1 makes the next hit kill, and that kill must add exactly 50 to the
            // score.
            boss.Health.hp = 1;
            int score = GameMaster.instance.CurrentScore;
            for (int shot = 0; shot < 20 && Shown(name); shot++) ShootAt(boss);
            Assert.False(Shown(name), name + " dies");
            Assert.Equal(score + 50, GameMaster.instance.CurrentScore);
            Assert.True(Shown("BossDefeated"));
            Teleport(13);
            Do("wait 0.1");
            Assert.True(Shown("SuccessMsg"), name + "'s exit opens");
            if (name == "RazorClaw") Assert.False(Shown("Block"));
        }
    }

    /// <summary>Turns to the boss and shoots, as a player would.</summary>
    void ShootAt(BossBase boss)
    {
        // Only x is compared: a boss left of the player gives Left, otherwise Right. Stop keeps
        // the player from walking before the shot.
        Do(boss.transform.position.x < Player.transform.position.x ? "tap Left" : "tap Right", "tap Stop", "tap Shoot", "wait 0.5");
    }

    [Fact]
    public void Boss_specifics_fly_hook_speed_up_and_home()
    {
        Start("06ElectricMendoza");
        float highest = 0;
        for (int t = 0; t < 60; t++)
        {
            Do("wait 0.5");
            highest = System.Math.Max(highest, Object.FindObjectOfType<BossBase>().transform.position.y);
        }
        Assert.True(highest > 2, "ElectricMendoza flies its waypoints");

        Start("10Megalomania");
        var megalomania = Object.FindObjectOfType<BossBase>();
        // Up to 200 steps of 0.1 s wait for a vertically flipped skeleton while the boss is above
        // y = 5.
        megalomania.Health.hp = 5;
        bool hooked = false;
        for (int t = 0; t < 200 && !hooked; t++)
        {
            Do("wait 0.1");
            hooked = megalomania.Animation.skeleton.FlipY && megalomania.transform.position.y > 5;
        }
        Assert.True(hooked, "Megalomania shoots from its hook");

        Start("13TheClaw");
        Do("wait 0.1");
        var claw = Object.FindObjectOfType<BossBase>();
        float slow = claw.Speed;
        claw.Health.hp = 5;
        Do("wait 0.1");
        Assert.True(claw.Speed > slow && claw.Animation.timeScale > 1, "TheClaw speeds up");

        Start("05BabyMoon");
        Do("wait 0.1");
        Object.FindObjectOfType<BossBase>().Health.Damage(1);
        Do("wait 2");
        Assert.Contains(Object.FindObjectsOfType<BossShotFollow>(), shot => shot.transform.right.y != 0);

        // After 6 damage and a scene load, the player must arrive with all 10 hit points.
        Player.Health.ApplyDamage(6);
        SceneLoader.Load("07Hubbo", true);
        Do("wait 0.1");
        Assert.Equal(10, Player.Health.Hitpoints);
        Assert.False(Shown("TestBossObj"));
    }
}
