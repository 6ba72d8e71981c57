/*
 * Checks level flow through the Scene helper. It covers how levels start (spawn, instruction text,
 * pop-up, thief or guard) and the countdown text with the fail window at zero. It also covers goal
 * and story zones that freeze the body and clear the level about three seconds later, and the
 * tutorial that pauses play when Scene.Load runs without Play. Results are read through
 * LevelState, the game and level managers and the scene's UI. Time is stepped with Scene.Wait so
 * timers, agents and the camera move.
 */
using UnityEngine;
using Utiltiy;
using Xunit;

/// <summary>Level start, countdown and fail, success, story zones, tutorial.</summary>
public class LevelTests : GameTest
{
    [Fact]
    public void TrolleyLevelStartsWithTheDadAtItsSpawnAndTheArrowOnTheGoal()
    {
        Scene scene = Play(1);
        GameObject dad = scene.characters[0];
        Assert.Same(dad, scene.Player);
        // The dad starts at the first child of the level-one player position.
        Near(scene.levelManager.m_l1PlayerPosition.transform.GetChild(0).position, dad.transform.position);
        Assert.Equal("Take Trolly and Buy One Mango Juice and Some Meat!", scene.insText.text);
        // The start pop-up repeats the level's instruction text.
        Assert.Equal(scene.insText.text, scene.startText.text);
        Assert.True(scene.gameManager.m_StartPopUp.activeSelf);
        Assert.True(scene.levelManager.m_l1Specifics.activeSelf);
        Assert.Same(scene.levelManager.m_l1Specifics, scene.levelManager.CLevelSpecifics);
        Assert.True(scene.levelManager.m_TrollyParticles.activeInHierarchy);
        Pointer arrow = dad.GetComponentInChildren<Pointer>(false);
        Assert.Same(arrow.transform, scene.levelManager.ManagerArrow);
        Scene.Wait(1);
        // After a second, the arrow found among the dad's active children points from itself
        // toward Goal1.
        Near((scene.zones["Goal1"].transform.position - arrow.transform.position).normalized, arrow.transform.forward);
        Assert.True(scene.levelManager.readytoGo && scene.levelManager.m_TimerPanel.activeSelf);
    }

    [Fact]
    public void ThiefLevelsRunTheThiefAndLevelSixSendsTheGuardAfterTheMom()
    {
        Scene scene = Play(2);
        Assert.Same(scene.characters[1], scene.Player);
        Assert.True(scene.theif.GetComponent<MapMarker>().isActive);
        Scene.Wait(1);
        Assert.True(scene.theif.GetComponent<Animator>().GetBool("run"));
        Assert.InRange(Vector3.Distance(new Vector3(30, 0, 20), scene.theif.transform.position), 3.5f, 4);

        // Level 6 hides the first thief and its map marker and runs theif2 instead.
        scene = Play(6);
        Assert.False(scene.theif.activeSelf);
        Assert.False(scene.theif.GetComponent<MapMarker>().isActive);
        Assert.True(scene.theif2.GetComponent<MapMarker>().isActive);
        Assert.True(scene.theif2.GetComponent<Animator>().GetBool("run"));
        Scene.Wait(20);
        // The third argument is a number of decimal places, not a tolerance, so the distance must
        // round to 3.00. The stub NavMeshAgent stops exactly stoppingDistance short of its
        // destination.
        Assert.Equal(3, Vector3.Distance(scene.guard.transform.position, scene.characters[1].transform.position), 2);
    }

    [Fact]
    public void TheCountdownShowsMinutesAndSecondsAndTheFailWindowOpensAtZero()
    {
        Scene scene = Play(3);
        // 125.75 s less the 0.05 s wait leaves about 125.7 s, shown as 2 minutes and 05. The
        // fraction is dropped and the seconds are padded to two digits.
        scene.levelManager.time = 125.75f;
        Scene.Wait(0.05f);
        Assert.Equal("2:05", scene.timeText.text);
        // From one second, a 1.1 s wait crosses zero, which opens the fail window and hides the
        // timer panel and joystick.
        scene.levelManager.time = 1;
        Scene.Wait(1.1f);
        Assert.True(scene.gameManager.m_FailWindow.activeSelf);
        Assert.False(scene.levelManager.m_TimerPanel.activeSelf);
        Assert.False(scene.joystick.gameObject.activeSelf);
    }

    [Fact]
    public void TheGoalZoneFreezesTheBodyOrbitsTheCameraAndClearsTheLevelAfterThreeSeconds()
    {
        Scene scene = Play(1);
        Vector3 cameraStart = scene.playerCamera.transform.position;
        // With one second left, the countdown would reach zero during the waits below. So the
        // final check that the fail window stays shut shows the goal keeps the level from failing.
        scene.levelManager.time = 1;
        scene.Enter("Goal1");
        Assert.Equal(RigidbodyConstraints.FreezeAll, scene.Player.GetComponent<Rigidbody>().constraints);
        Assert.False(scene.zones["Goal1"].transform.GetChild(0).gameObject.activeSelf);
        // Success plays SuccessAudio once on the level manager's AudioSource and turns the game
        // manager's audio down to 0.2.
        Assert.Same(scene.levelManager.SuccessAudio, scene.levelManager.GetComponent<AudioSource>().lastOneShot);
        Assert.Equal(0.2f, scene.gameManager.GetComponent<AudioSource>().volume);
        // At 2.9 s the arrow and secondary HUD are gone and the camera orbits on an axis with y of
        // -3, but the level is not cleared yet. By 3.1 s it is, with the complete window open.
        Scene.Wait(2.9f);
        Assert.False(scene.levelManager.ManagerArrow.gameObject.activeSelf);
        Assert.False(scene.levelManager.m_SecondaryHud.activeSelf);
        Assert.Equal(-3, scene.playerCamera.GetComponent<RotateAroundObject>().axis.y);
        Assert.NotEqual(cameraStart.x, scene.playerCamera.transform.position.x);
        Assert.False(LevelState.levelCleared());
        Scene.Wait(0.2f);
        Assert.True(LevelState.levelCleared());
        Assert.True(scene.gameManager.m_LevelCompleteWindow.activeSelf);
        Assert.False(scene.gameManager.m_FailWindow.activeSelf);
    }

    [Fact]
    public void AStoryZonePosesTheCharacterOpensTheDialogAndItsClosingSucceeds()
    {
        Scene scene = Play(2);
        TriggerLevelEnd zone = Zone<TriggerLevelEnd>("Counter", new Vector3(20, 0, 10));
        zone.callType = TriggerLevelEnd.CallType.LEVEL_MANAGER;
        zone.methodCall = TriggerLevelEnd.MethodCall.PLAYER_TWO_TRIGGER;
        zone.RequirePosition = true;
        zone.showDoingWrongInfo = true;
        zone.instructionsText = "Only the mom can ask the cashier";
        Transform pose = Scene.Child(zone.gameObject, "Pose", new Vector3(21, 0, 11)).transform;
        pose.rotation = Quaternion.Euler(0, 90, 0);

        // A new GameObject is Untagged. While the stranger is inside, the zone shows
        // instructionsText as a hint and does not open the dialog; leaving hides the hint.
        GameObject stranger = new GameObject("Stranger");
        Engine.Enter(stranger.AddComponent<CapsuleCollider>(), zone.gameObject);
        Assert.True(scene.hintText.gameObject.activeSelf);
        Assert.Equal("Only the mom can ask the cashier", scene.hintText.text);
        Engine.Leave(stranger.GetComponent<Collider>(), zone.gameObject);
        Assert.False(scene.hintText.gameObject.activeSelf);
        Assert.False(scene.levelManager.GetComponent<CutSceneManager>().m_Dialog.activeSelf);

        // The player is moved onto the Pose and faces +x, since Euler(0, 90, 0) turns forward to
        // right, and the body is frozen.
        Engine.Enter(scene.Player.GetComponent<Collider>(), zone.gameObject);
        Near(pose.position, scene.Player.transform.position);
        Near(Vector3.right, scene.Player.transform.forward);
        Assert.Equal(RigidbodyConstraints.FreezeAll, scene.Player.GetComponent<Rigidbody>().constraints);
        // DialogFinished closes the dialog, and the level is cleared about three seconds later.
        Assert.True(scene.Press("DialogFinished"));
        Assert.False(scene.levelManager.GetComponent<CutSceneManager>().m_Dialog.activeSelf);
        Scene.Wait(3.1f);
        Assert.True(LevelState.levelCleared());
    }

    [Fact]
    public void WithoutTheKeyTheGamePausesAfterTwoSecondsUntilTheTutorialCloses()
    {
        // Scene.Load without Play starts the tutorial path. Time scale stays 1 until somewhere
        // between 1.9 s and 2.1 s, then drops to 0 with the joystick hidden.
        Scene scene = Scene.Load();
        Scene.Wait(1.9f);
        Assert.Equal(1, Time.timeScale);
        Scene.Wait(0.2f);
        Assert.Equal(0, Time.timeScale);
        Assert.False(scene.joystick.gameObject.activeSelf);
        // Closing the tutorial restores time and the joystick within a frame. It also opens the
        // start pop-up for a kill level with m_totalKill 1 and no level specifics.
        Assert.True(scene.Press("CloseTutorial"));
        Scene.Wait(0.05f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(scene.joystick.gameObject.activeSelf);
        Assert.Equal(1, scene.levelManager.m_totalKill);
        Assert.True(scene.gameManager.m_StartPopUp.activeSelf);
        Assert.Equal("Find and kill a  bad guy patrolling around Shopping Mall!", scene.startText.text);
        Assert.Null(scene.levelManager.CLevelSpecifics);
    }

    [Fact]
    public void GoalZonesFreezeTheBodyAboveAColliderAndIgnoreOtherLayers()
    {
        Scene scene = Play(4);
        TriggerLevelEnd layered = Zone<TriggerLevelEnd>("Ramp", Vector3.zero, scene.levelManager.gameObject);
        // Entering this LAYER-detected zone does not start the end sequence: the arrow is still
        // needed.
        layered.detectionBase = TriggerLevelEnd.DetectionBase.LAYER;
        Engine.Enter(scene.Player.GetComponent<Collider>(), layered.gameObject);
        Assert.True(LevelState.isArrowNeeded());

        TransistionIntoState gate = Zone<TransistionIntoState>("Gate", Vector3.zero, scene.levelManager.gameObject);
        // The collider is on the Player-tagged seat and the Rigidbody on its parent bike, so the
        // gate must reach the body above the collider to freeze it.
        GameObject bike = new GameObject("Bike");
        Rigidbody body = bike.AddComponent<Rigidbody>();
        GameObject seat = Scene.Child(bike, "Seat", Vector3.zero);
        seat.tag = "Player";
        Engine.Enter(seat.AddComponent<BoxCollider>(), gate.gameObject);
        Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
        Assert.False(LevelState.isArrowNeeded());
        // The gate clears the level about three seconds later, like the goal zone.
        Scene.Wait(3.1f);
        Assert.True(LevelState.levelCleared());
    }
}
