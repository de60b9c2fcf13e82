/*
 * Plays the Level1 sniper mission through the host's commands: aiming by drag, firing, reloading,
 * zoom, pause, the clock, damage and explosions. It checks each way the mission ends through
 * texts, drawn textures, saved prefs and GameConstants. Angles become drag distances at 5 pixels a
 * degree, so an enemy at 15 degrees is Turn(75).
 */
using UnityEngine;
using Xunit;

// The sniper mission in Level1: five enemies 25 ahead at -30, -15, 0, 15 and 30 degrees, the civilian at
// -50, the police man at -65, the barrel at 40 and the jet at 60.
public class MissionTests : GameTest
{
    [Fact]
    public void MissionStartShowsTheObjectiveTheKillsAndTheClockCountingDown()
    {
        Start("Level1");
        Assert.Equal("Kill 5 Terrorists", Text("ObjectiveText"));
        Assert.Equal("0/5", Text("Text_Kill"));
        Assert.Equal("2:30", Text("Text_Time"));
        Assert.Equal(new[] { "crosshair", "Fire" }, Drawn());
        Assert.True(Named("PauseButton").activeSelf);
        Play("wait 2.1");
        Assert.Equal("2:28", Text("Text_Time"));
    }

    [Fact]
    public void DraggingTurnsThePlayerWithinItsPitchLimits()
    {
        Start("Level1");
        Transform player = Named("Player").transform;
        // A 75-pixel drag right is 15 degrees of yaw, which puts enemy 4 under the crosshair. drag
        // 475 2000 asks for 352 degrees upward, and the pitch stops at -70. With the limits set to
        // -10..10, it stops at -10.
        Play("press 400 240", "drag 475 240", "drag 475 240");
        Assert.Equal(15, player.localEulerAngles.y, 3);
        Assert.Contains("crosshair_enemy", Drawn());
        Play("drag 475 2000");
        Assert.Equal(-70, player.localEulerAngles.x, 3);
        Fps.SetPlayerLimits(0, 0, -10, 10);
        Play("drag 475 2100");
        Assert.Equal(-10, player.localEulerAngles.x, 3);
    }

    [Fact]
    public void CrosshairMarksLiveEnemiesAndVehiclesOnly()
    {
        Start("Level1");
        Fire();
        // Enemy 3, straight ahead, is already down after the first Fire, so aiming at it draws the
        // plain crosshair. 300 pixels right is 60 degrees, the jet, which draws the vehicle one.
        Play("press 400 240", "drag 400 240", "drag 400 240");
        Assert.Equal(new[] { "crosshair", "Fire" }, Drawn());
        Play("drag 700 240", "drag 700 240");
        Assert.Contains("crosshair_vehicle", Drawn());
    }

    [Fact]
    public void FiringKillsTheEnemyAheadCountsItOnceAndMarksTheDirt()
    {
        Start("Level1");
        Fire();
        Assert.True(Enemy(3).isHit);
        Assert.Equal("1/5", Text("Text_Kill"));
        // Space also fires: it takes the magazine from 29 to 28, and the dead enemy 3 gives no
        // second kill. Holding the fire button for 0.9 s fires four more, from 28 to 24.
        Play("key Space", "wait 0.3");
        Assert.Equal(28, Fps.bulletsPerMagazine);
        Assert.Equal("1/5", Text("Text_Kill"));
        Play("press 680 80", "wait 0.9", "release 680 80");
        Assert.Equal(24, Fps.bulletsPerMagazine);
        // 100 pixels down tilts the aim 20 degrees to the ground, which gives the dirt impact. Two
        // 450-pixel turns make 180 degrees, behind the player, where the impact is water.
        Turn(0, -100);
        Fire();
        Assert.NotNull(GameObject.Find("impactDirt(Clone)"));
        Turn(450);
        Turn(450);
        Fire();
        Assert.NotNull(GameObject.Find("impactWater2(Clone)"));
    }

    /// <summary>
    /// Starts facing enemy 3 at 0 degrees. Turns of 75, 75 and -225 pixels aim in turn at 15, 30
    /// and -15 degrees (enemies 4, 5 and 2). The last -75 leaves the aim at -30, on enemy 1,
    /// without firing.
    /// </summary>
    static void KillAllButEnemy1()
    {
        Fire();
        foreach (int turn in new[] { 75, 75, -225 })
        {
            Turn(turn);
            Fire();
        }
        Turn(-75);
    }

    [Fact]
    public void TheLastKillSendsTheSlowMotionBulletAndTheRewardIsAddedToTheSavedCash()
    {
        PlayerPrefs.SetInt("totalcash", 1000);
        Start("Level1");
        KillAllButEnemy1();
        Assert.Equal("4/5", Text("Text_Kill"));
        // release 0 0 lets the fire button go without Fire's 0.3 s wait, so the slow-motion bullet
        // is caught while it still flies. The 500 reward is then added to the saved 1000.
        Play("press 680 80", "release 0 0");
        Assert.True(GameConstants.isSlowMotionBullet);
        Assert.NotNull(GameObject.Find("SlowMotionBullet(Clone)"));
        Enemy last = Enemy(1);
        Assert.False(last.isHit);
        Play("wait 3");
        Assert.True(last.isHit);
        Assert.Equal("Game Over", Application.loadedLevelName);
        Assert.True(GameConstants.isMissionCompleted);
        Assert.Equal(1500, PlayerPrefs.GetInt("totalcash"));
        Assert.Equal(2, PlayerPrefs.GetInt("unlockedlevels"));
    }

    [Fact]
    public void AHeadshotThatIsNotTheLastKillsByTheBulletThenFireComesBack()
    {
        Start("Level1");
        // 10 pixels up raises the aim 2 degrees, onto enemy 3's head.
        Turn(0, 10);
        Play("press 680 80", "release 0 0");
        Assert.Equal("1/5", Text("Text_Kill"));
        Assert.Equal(1, GameConstants.totalHeadshots);
        Assert.False(Enemy(3).isHit);
        Assert.False(GameConstants.isFireEnabled);
        Play("wait 3");
        Assert.True(Enemy(3).isHit);
        Assert.True(GameConstants.isFireEnabled);
        Assert.Equal("Level1", Application.loadedLevelName);
    }

    [Fact]
    public void AnEmptyMagazineReloadsWithFireBlockedUntilTheClipsEvent()
    {
        Start("Level1");
        Fps.bulletsPerMagazine = 0;
        // With the magazine at 0, Space starts the Reload animation instead of firing. A second
        // Space 0.3 s later takes the count to -1 and hits nobody. The full 30 comes back only
        // after 1.3 s more.
        Play("key Space");
        Assert.True(Named("Gun").animation.IsPlaying("Reload"));
        Play("wait 0.3", "key Space");
        Assert.Equal(-1, Fps.bulletsPerMagazine);
        Assert.False(Enemy(3).isHit);
        Play("wait 1.3");
        Assert.Equal(30, Fps.bulletsPerMagazine);
        Fire();
        Assert.True(Enemy(3).isHit);
    }

    [Fact]
    public void ZoomButtonZoomsInThroughTheScopeAndOut()
    {
        Start("Level1", "AWM");
        Assert.Contains("Zoom", Drawn());
        Click(50, 50);
        Play("wait 0.3");
        // 0.3 s into the zoom, the field of view lies between the 60 it starts at and the 23 it
        // ends at. After a second in all, the scope shows and the gun model hides.
        Assert.InRange(Camera.main.fieldOfView, 24, 59);
        Play("wait 0.7");
        Assert.True(Named("ScopeChild").activeSelf);
        Assert.False(Named("GunModel").activeSelf);
        Assert.Equal(23, Camera.main.fieldOfView);
        Click(50, 50);
        Assert.Equal(60, Camera.main.fieldOfView);
        Assert.False(Named("ScopeChild").activeSelf);
    }

    [Fact]
    public void PauseShowsTheDialogAndResumeOrQuitLeavesIt()
    {
        Start("Level1");
        Play("key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Named("GamePauseDialog").activeSelf);
        Assert.Equal("Kill 5 Terrorists", Text("pause_objective_text"));
        Assert.Equal("1", Text("Text_Level"));
        Assert.Equal("0", Text("Text_Score"));
        // Screen points for the buttons: 400,260 resumes, 40,440 is the pause button, 400,140
        // quits to MainMenu and 400,200 restarts.
        Click(400, 260);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Named("GamePauseDialog").activeSelf);
        Click(40, 440);
        Click(400, 140);
        Play("wait 0.1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("ad_flag"));
        Assert.Equal(1, PlayerPrefs.GetInt("rateus"));
    }

    [Fact]
    public void RestartFromPauseLoadsTheLevelAnew()
    {
        Start("Level1");
        Fire();
        Click(70, 440);
        Assert.False(GameConstants.isGamePaused);
        Click(40, 440);
        Click(400, 200);
        Play("wait 0.1");
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal("0/5", Text("Text_Kill"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheClockStopsWhilePausedGoesOnAfterResumeAndRollsOverItsMinutes()
    {
        Start("Level1");
        Play("wait 2.1", "key Escape", "wait 5");
        Assert.Equal("2:28", Text("Text_Time"));
        Click(400, 260);
        Play("wait 28");
        // 28 s after the resume, the clock reaches the minute's end and shows 1:60 before 1:59.
        // The five paused seconds do not count.
        Assert.Equal("1:60", Text("Text_Time"));
        Play("wait 1");
        Assert.Equal("1:59", Text("Text_Time"));
    }

    [Fact]
    public void TimeRunningOutFailsTheMission()
    {
        Start("Level1");
        // 149 s leave about one second on the 150-second clock, and two more run it out.
        Play("wait 149");
        Assert.Equal("Level1", Application.loadedLevelName);
        Play("wait 2");
        Assert.Equal("Game Over", Application.loadedLevelName);
        Assert.True(GameConstants.isTimeUp);
        Assert.False(GameConstants.isMissionCompleted);
        Assert.Equal(0, GameConstants.currentObjectivePrice);
    }

    [Theory]
    [InlineData("Civilian", -250)]
    [InlineData("PoliceMan", -325)]
    public void ShootingACivilianOrAPoliceManFailsTheMission(string person, int turn)
    {
        Start("Level1");
        GameObject target = Named(person);
        // -250 pixels aims at the civilian at -50 degrees, and -325 at the police man at -65. The
        // hit switches the Animator off and makes the Rigidbody non-kinematic, and failure follows
        // within 1.3 s.
        Turn(turn);
        Fire();
        Assert.False(target.GetComponent<Animator>().enabled);
        Assert.False(target.rigidbody.isKinematic);
        Play("wait 1.3");
        AssertWrongKillFailed();
    }

    [Fact]
    public void EveryEnemyDeadWithoutTheHeadshotsAskedForFailsTheMission()
    {
        // The requirement is a static entry for level 1, so finally puts it back to 0 for the
        // tests that follow.
        LevelSelection.headshotKill[0] = 2;
        try
        {
            Start("Level1");
            KillAllButEnemy1();
            Assert.Equal("3/5", Text("Text_Kill"));
            Fire();
            Play("wait 1.5");
            AssertWrongKillFailed();
        }
        finally { LevelSelection.headshotKill[0] = 0; }
    }

    [Fact]
    public void ABodyKillBreaksTheHeadshotsInARow()
    {
        LevelSelection.headshotRowKill[0] = 3;
        try
        {
            Start("Level1");
            TextMesh reason = Named("over_objective_text").GetComponent<TextMesh>();
            // A plain Fire at enemy 3 is a body hit, which sets this failure reason at once when a
            // row of 3 headshots is asked for.
            Fire();
            Assert.Equal("Headshots in a row failed.", reason.text);
            Play("wait 1.5");
            AssertWrongKillFailed();
        }
        finally { LevelSelection.headshotRowKill[0] = 0; }
    }

    [Fact]
    public void DamageShrinksTheHealthBarFlashesTheOverlayAndAtZeroFailsTheMission()
    {
        Start("Level1");
        Fps.DoDamage();
        // Each DoDamage takes 0.1 off the bar's x scale, so nine more calls bring it to zero and
        // end the mission. The overlay's alpha reads 0.8 after ten frames.
        Assert.Equal(0.9f, Named("bar").transform.localScale.x, 3);
        Assert.True(Named("DamageEffect").activeSelf);
        Play("wait 0.34");
        Assert.Equal(0.8f, Named("DamageEffect").renderer.material.color.a, 3);
        for (int i = 0; i < 9; i++) Fps.DoDamage();
        Play("wait 0.1");
        AssertWrongKillFailed();
    }

    [Fact]
    public void ABarrelBlowsOnItsLastHitKillingTheEnemiesNearItAndAJetFallsToItsThird()
    {
        Start("Level1");
        // 200 pixels is 40 degrees, the barrel, which takes two shots. Its blast kills enemy 5 at
        // 30 degrees but not enemy 4 at 15. 100 pixels more is 60 degrees, the jet, which falls on
        // its third hit, as JetF16 starts from 3.
        Turn(200);
        Fire();
        Assert.True(Named("Barrel").activeSelf);
        Fire();
        Assert.False(Named("Barrel").activeSelf);
        var force = GameObject.Find("BarrelDetonator(Clone)").GetComponent<DetonatorForce>();
        Assert.Equal(new[] { 2100f, 10f }, new[] { force.power, force.radius });
        Assert.True(Enemy(5).isHit);
        Assert.False(Enemy(4).isHit);
        Assert.Equal("1/5", Text("Text_Kill"));
        Turn(100);
        Fire();
        Fire();
        Assert.NotNull(GameObject.Find("impactMetal(Clone)"));
        Assert.True(Named("JetBody").activeSelf);
        Fire();
        Assert.False(Named("JetBody").activeSelf);
        force = GameObject.Find("JetDetonator(Clone)").GetComponent<DetonatorForce>();
        Assert.Equal(new[] { 2400f, 15f }, new[] { force.power, force.radius });
    }

    [Fact]
    public void ABlastThatCatchesACivilianOrAPoliceManFailsTheMission()
    {
        Start("Level1");
        // -287 pixels is -57.4 degrees, between the civilian at -50 and the police man at -65. Two
        // shots there bring both of them down.
        Turn(-287);
        Fire();
        Fire();
        Assert.False(Named("Civilian").GetComponent<Animator>().enabled);
        Assert.False(Named("PoliceMan").GetComponent<Animator>().enabled);
        Play("wait 1.5");
        AssertWrongKillFailed();
    }

    [Fact]
    public void HelicopterShakeMovesThePlayerAndPutsItBack()
    {
        Start("Level1");
        Transform player = Named("Player").transform;
        Fps.shakeHelicopter();
        Play("wait 0.5");
        Assert.NotEqual(new Vector3(0, 1, 0), player.position);
        Play("wait 0.7");
        // The player starts at (0, 1, 0) and is back there 1.2 s after the shake.
        Assert.Equal(new Vector3(0, 1, 0), player.localPosition);
    }

    [Fact]
    public void ObjectiveDialogBeginNextMissionSavedKillsAndQuit()
    {
        Start("Level1");
        Assert.False(Fps.checkMissionTime());
        GameConstants.totalKills = 7;
        Fps.SetTotalKills(0);
        Assert.Equal(7, PlayerPrefs.GetInt("totalkills"));
        Play("wait 1.1");
        Fps.showObjective();
        Assert.True(GameConstants.isGamePaused);
        Assert.Equal("Kill 5 Terrorists", Text("objective_dialog_text"));
        Assert.Equal("500", Text("objective_dialog_reward"));
        // The open dialog pauses the game, so 2 s with it open leave the clock at 2:29. 2.1 s
        // after the button at 400,150 closes it, the clock reads 2:27.
        Play("wait 2");
        Assert.Equal("2:29", Text("Text_Time"));
        Click(400, 150);
        Assert.False(GameConstants.isGamePaused);
        Play("wait 2.1");
        Assert.Equal("2:27", Text("Text_Time"));
        Assert.False(Named("ObjectiveDialog").activeSelf);
        Fire();
        // The handler is called directly with null, and afterwards the kill count reads 0/5 again.
        Fps.nextMissionButton_OnClick(null);
        Play("wait 0.1");
        Assert.Equal("0/5", Text("Text_Kill"));
        Application.Quit();
        Assert.Contains("Flurry onEndSession", log.ToString());
    }
}
