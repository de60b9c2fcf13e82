/*
 * Drives the police level through the GameTest helpers, which start a scene, look up objects by
 * name and replay clicks, presses, drags, releases and waits, then checks scene state: pole
 * colliders, the sliding objective, pause and dialog flow, the joystick knob, and the police man's
 * movement and animations. Every test first calls Start("Police"), and each test that drives the
 * joystick after the begin button clicks it first.
 */
using UnityEngine;
using Xunit;

// The police-man level: the begin button at 400 150, the pause button at 40 440, the jump button at
// 720 80; after begin, any drag moves the joystick, whose knob rests at the middle of the screen.
public class PoliceTests : GameTest
{
    [Fact]
    public void PoliceLevelCollidesEveryPoleSlidesTheObjectiveAndRunsItsDialogs()
    {
        Start("Police");
        GameObject[] poles = GameObject.FindGameObjectsWithTag("LightPole");
        Assert.Equal(3, poles.Length);
        // All three tagged poles must share the same collider depth.
        foreach (GameObject pole in poles) Assert.Equal(0.2414495f, pole.GetComponent<BoxCollider>().size.z);
        Transform objective = Named("PoliceManObjective").transform;
        Play("wait 1.6");
        // The objective is checked mid-slide, then again 3 seconds later once it has reached x
        // -20.
        Assert.Equal(-0.4f, objective.localPosition.x, 3);
        Play("wait 3");
        Assert.Equal(-20, objective.localPosition.x, 3);
        Assert.False(Named("PauseButton").activeSelf);
        Click(400, 150);
        Assert.True(Named("PauseButton").activeSelf);
        Assert.False(Named("ObjectiveDialog").activeSelf);
        // Pausing sets timeScale to 0 and shows the pause dialog over hidden controls, and the
        // button at 400 260 restores both.
        Click(40, 440);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Named("PauseDialog").activeSelf);
        Assert.False(Named("Controls").activeSelf);
        Click(400, 260);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Named("Controls").activeSelf);
        Click(40, 440);
        // The dialog button at 400 200 leaves the pause button hidden, so begin is clicked again
        // before the next pause.
        Click(400, 200);
        Play("wait 0.1");
        Assert.False(Named("PauseButton").activeSelf);
        Click(400, 150);
        Click(40, 440);
        Click(400, 140);
        Play("wait 0.1");
        // Quitting from the pause dialog at 400 140 loads MainMenu and still leaves timeScale at
        // 1, although the pause had set it to 0.
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void JoystickKnobFollowsTheDragWithinItsRadiusAndReturnsOnRelease()
    {
        Start("Police");
        Click(400, 150);
        Transform knob = Named("Knob").transform;
        Play("press 400 240", "drag 400 300");
        // A 60-pixel drag raises the knob to y 1.44, while GetPosition reports half that, 0.72.
        Assert.Equal(1.44f, knob.position.y, 2);
        Assert.Equal(0.72f, knob.GetComponent<JoyStick>().GetPosition().y, 2);
        Play("drag 400 2000");
        // An overlong drag is clamped so the knob sits 3 units from the origin.
        Assert.Equal(3, knob.position.magnitude, 3);
        Play("release 400 2000");
        Assert.Equal(Vector3.zero, knob.position);
    }

    [Fact]
    public void AJoystickHeldToOneAxisMovesAlongItOnly()
    {
        Start("Police");
        Click(400, 150);
        Named("Knob").GetComponent<JoyStick>().isVertical = true;
        Play("press 400 240", "drag 460 300");
        // With isVertical set, a diagonal drag keeps x at 0 and gives the same y as a straight
        // drag.
        Assert.Equal(0, Named("Knob").transform.localPosition.x);
        Assert.Equal(1.44f, Named("Knob").transform.localPosition.y, 2);
    }

    [Fact]
    public void ThePoliceManRunsTurnsBacksJumpsAndSeesTheHurdle()
    {
        Start("Police");
        Transform man = Named("PoliceMan").transform;
        // Dragging before begin leaves the man at his start position.
        Play("press 400 240", "drag 400 340", "wait 1", "release 0 0");
        Assert.Equal(new Vector3(1000, 1, 0), man.position);
        Click(400, 150);
        var walker = man.GetComponent<JoyStickCharacter>();
        Animation model = Named("PoliceModel").animation;
        Assert.False(walker.CheckRaycasting());
        Play("press 400 240", "drag 400 340", "wait 1");
        Assert.True(man.position.z > 4);
        Assert.True(model.IsPlaying("RunnAimed"));
        Assert.True(walker.CheckRaycasting());
        Play("drag 460 340", "wait 0.5");
        Assert.True(man.localEulerAngles.y > 5);
        float z = man.position.z;
        // Dragging below the press point plays Backward and lowers z.
        Play("drag 400 220", "wait 0.5");
        Assert.True(model.IsPlaying("Backward"));
        Assert.True(man.position.z < z);
        Play("drag 400 140", "wait 1");
        Assert.True(model.IsPlaying("Backward"));
        Play("release 400 140");
        // The jump lifts him above 1.5 within 0.1 seconds, and he is back at y 1 a second later.
        Click(720, 80);
        Play("wait 0.1");
        Assert.True(man.position.y > 1.5f);
        Play("wait 1");
        Assert.Equal(1, man.position.y, 3);
    }

    [Fact]
    public void AGentlePushWalksAndTheJoystickAtRestIdles()
    {
        Start("Police");
        Click(400, 150);
        Animation model = Named("PoliceModel").animation;
        // A 20-pixel drag plays Walk, whereas the 100-pixel drag above plays RunnAimed.
        Play("press 400 240", "drag 400 260", "wait 0.2");
        Assert.True(model.IsPlaying("Walk"));
        Play("release 400 260", "wait 0.1");
        Assert.True(model.IsPlaying("Idle"));
    }
}
