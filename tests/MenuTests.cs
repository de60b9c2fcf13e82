/*
 * Checks the Loading and MainMenu scenes and the missile's ignition in Level1 by running frames
 * through the host and then reading transforms, particle settings and a receiver's flag.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void LoadingPulsesItsBlocksInTurnThenLoadsTheMainMenu()
    {
        Start("Loading");
        // The start runs one frame and each wait 0.5 runs 15. Block1 is checked after 16 frames
        // and Block2 after 31. After 4.8 s of waits the scene is still Loading, and 0.3 s more
        // loads MainMenu.
        Play("wait 0.5");
        Assert.True(Named("Block1").transform.localScale.x > 1.1f);
        Assert.Equal(1, Named("Block2").transform.localScale.x, 3);
        Play("wait 0.5");
        Assert.True(Named("Block2").transform.localScale.x > 1.1f);
        Play("wait 3.8");
        Assert.Equal("Loading", Application.loadedLevelName);
        Play("wait 0.3");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void MainMenuVehiclesStartTurnedAtTheirSpawnPointsAndDriveForward()
    {
        Start("MainMenu");
        Transform car = GameObject.Find("Car(Clone)").transform, bus = GameObject.Find("Bus(Clone)").transform;
        Assert.Equal(90, car.localEulerAngles.y, 3);
        Assert.Equal(270, bus.localEulerAngles.y, 3);
        Vector3 carAt = car.position, busAt = bus.position;
        Play("wait 1");
        // Each vehicle goes 0.08 a frame along its own forward for the 30 frames of wait 1. Turned
        // 90 degrees, the car moves up x; turned 270, the bus moves down x.
        Assert.Equal(carAt.x + 30 * 0.08f, car.position.x, 3);
        Assert.Equal(busAt.x - 30 * 0.08f, bus.position.x, 3);
        Assert.Equal(5, bus.position.z, 3);
    }

    [Fact]
    public void ButtonRingsSpinOppositeWaysAboutZ()
    {
        Start("MainMenu");
        Play("wait 1");
        // One frame at Start plus 30 from wait 1 gives 31 steps of 1.5 degrees. FireRing1 turns
        // back to 360 - 46.5 = 313.5, and FireRing2 turns forward to 46.5.
        Assert.Equal(360 - 31 * 1.5f, Named("FireRing1").transform.localEulerAngles.z, 2);
        Assert.Equal(31 * 1.5f, Named("FireRing2").transform.localEulerAngles.z, 2);
    }

    /// <summary>
    /// SetMoveEnable is private and is reached only by name through SendMessage once the ignition's
    /// delay has run.
    /// </summary>
    class MoveReceiver : MonoBehaviour
    {
        public bool moving;
        void SetMoveEnable(bool enable) { moving = enable; }
    }

    [Fact]
    public void MissileIgnitionLetsGoStartsTheSmokeAndLaterEnablesTheMove()
    {
        Start("Level1");
        GameObject missile = Named("Missile");
        var receiver = missile.AddComponent<MoveReceiver>();
        ParticleSystem smoke = Named("Smoke").particleSystem;
        Assert.False(smoke.gameObject.activeSelf);
        missile.GetComponent<LauncherMissile>().StartIgnition();
        Assert.Null(missile.transform.parent);
        Assert.True(smoke.gameObject.activeSelf);
        Assert.Equal(-15, smoke.startSpeed);
        Play("wait 0.8");
        Assert.False(receiver.moving);
        Play("wait 0.4");
        Assert.True(receiver.moving);
        Assert.Equal(-1, smoke.startSpeed);
    }
}
