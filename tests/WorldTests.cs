/*
 * Checks the world scripts by building bare scene objects, driving trigger entries and exits
 * through Engine, and reading state after timed Scene.Wait steps. Each test starts from its own
 * Engine.Load or Play call, so objects and static values such as gameplay.count are set before
 * that call and read after it. TailLevel and Tail build level one's pick-up crates and a van
 * trigger that the two tail tests share. Showroom builds three painted vehicles and their button
 * groups for the vehicle-choice tests. The door tests follow a timeline measured from the moment
 * the character enters the trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using Utiltiy;
using Xunit;

/// <summary>Doors, vehicle tail, passenger pickup, vehicle choice, friend, camera and arrow.</summary>
public class WorldTests : GameTest
{
    [Fact]
    public void ADoorOpensLoadsTheNextRoomAndUnloadsThePreviousOneAfterItCloses()
    {
        Engine.Load(() => { });
        GameObject door = new GameObject("Door");
        Animator animator = door.AddComponent<Animator>();
        BoxCollider solid = door.AddComponent<BoxCollider>();
        Transform inside = Scene.Child(door, "Inside", new Vector3(0, 0, 2)).transform;
        InnerDoorOpenOutside trigger = Zone<InnerDoorOpenOutside>("Trigger", Vector3.zero, door);
        GameObject hall = new GameObject("Hall");
        GameObject shop = new GameObject("Shop");
        shop.SetActive(false);
        DoubleCheck check = Zone<DoubleCheck>("Check", new Vector3(0, 0, 5));
        check.RoomItems = shop;
        check.Tags = new[] { "Player" };
        // The check starts disabled so the test can show that opening the door is what turns it
        // on.
        check.enabled = false;
        trigger.previousRoomItems = hall;
        trigger.nextRoomItems = shop;
        trigger.doubleCheck = check.gameObject;
        trigger.Tags = new[] { "Player" };
        trigger.SimpleDoorTags = new string[0];
        GameObject mom = new GameObject("Mom") { tag = "Player" };
        Collider body = mom.AddComponent<CapsuleCollider>();
        // One short wait lets the new components run their start-up before any trigger event.
        Scene.Wait(0.05f);

        Engine.Enter(body, trigger.gameObject);
        Assert.True(animator.GetBool("openDoor"));
        Assert.False(inside.gameObject.activeSelf);
        Assert.False(trigger.GetComponent<BoxCollider>().enabled || solid.enabled);
        Assert.True(shop.activeSelf);
        Assert.True(check.enabled);
        // About two seconds after entering, the character has been moved through the doorway to
        // positive z.
        Scene.Wait(2.05f);
        Assert.True(mom.transform.position.z > 0);
        // By about five seconds the door has shut, and the blocking colliders and the inside
        // object are back. The previous room is off and the next one is still on.
        Scene.Wait(3);
        Assert.False(animator.GetBool("openDoor"));
        Assert.True(inside.gameObject.activeSelf);
        Assert.True(trigger.GetComponent<BoxCollider>().enabled && solid.enabled);
        Assert.False(hall.activeSelf);
        Assert.True(shop.activeSelf);
        // A second later the shop is switched off because the character never reached the check.
        // Entering the check afterwards turns the shop on again.
        Scene.Wait(1);
        Assert.False(shop.activeSelf);
        Engine.Enter(body, check.gameObject);
        Assert.True(shop.activeSelf);
    }

    [Fact]
    public void ASimpleDoorClosesAfterFiveSecondsAndARoomEnteredInTimeStaysOn()
    {
        Engine.Load(() => { });
        GameObject door = new GameObject("Door");
        Animator animator = door.AddComponent<Animator>();
        door.AddComponent<BoxCollider>();
        Scene.Child(door, "Inside", Vector3.zero);
        InnerDoorOpenOutside trigger = Zone<InnerDoorOpenOutside>("Trigger", Vector3.zero, door);
        // No full-door tags are set, so the guard only counts as a simple-door visitor. The door
        // opens, but the trigger collider is left enabled.
        trigger.Tags = new string[0];
        trigger.SimpleDoorTags = new[] { "Guard" };
        OutterDoubleCheck check = Zone<OutterDoubleCheck>("Check", Vector3.zero);
        check.RoomItems = new GameObject("Room");
        check.Tags = new[] { "Guard" };
        GameObject guard = new GameObject("Guard") { tag = "Guard" };
        Collider body = guard.AddComponent<CapsuleCollider>();
        Scene.Wait(0.05f);

        Engine.Enter(body, trigger.gameObject);
        Assert.True(animator.GetBool("openDoor"));
        Assert.True(trigger.GetComponent<BoxCollider>().enabled);
        // The room is sent the switch-off call, and the guard reaches the check three seconds
        // later. Even at about seven seconds, two seconds after the door has closed, the room is
        // still active.
        check.SwitchOffRoom();
        Scene.Wait(3);
        Engine.Enter(body, check.gameObject);
        Scene.Wait(2.05f);
        Assert.False(animator.GetBool("openDoor"));
        Scene.Wait(2);
        Assert.True(check.RoomItems.activeSelf);
    }

    /// <summary>Level one's specifics with the tail's pickup colliders at children 4 and 7.</summary>
    static (Scene, BoxCollider, BoxCollider) TailLevel()
    {
        Scene scene = Play(1);
        GameObject specifics = scene.levelManager.m_l1Specifics;
        // Adds crates 4 to 7 with disabled colliders. GetChild(4) and GetChild(7) return the first
        // and last crate only when the specifics start with exactly four children.
        for (int i = 4; i < 8; i++)
        {
            Scene.Child(specifics, "Crate" + i, Vector3.zero).AddComponent<BoxCollider>().enabled = false;
        }
        return (scene, specifics.transform.GetChild(4).GetComponent<BoxCollider>(), specifics.transform.GetChild(7).GetComponent<BoxCollider>());
    }

    static T Tail<T>(Scene scene) where T : TailOptions, new()
    {
        // The van sits at z = 30, away from other test objects. Its open and close buttons start
        // inactive, and it borrows the scene's shared PickUp button.
        T tail = Zone<T>("Van", new Vector3(0, 0, 30));
        tail.m_Animator = tail.gameObject.AddComponent<Animator>();
        tail.Tags = new[] { "Player" };
        tail.OpenTailButton = Scene.Child(tail.gameObject, "Open", Vector3.zero, false);
        tail.CloseTailButton = Scene.Child(tail.gameObject, "Close", Vector3.zero, false);
        tail.PickUpButton = scene.buttons["PickUp"].gameObject;
        return tail;
    }

    [Fact]
    public void TheOpenTailEnablesThePickupColliderWhileTheCharacterIsThere()
    {
        (Scene scene, BoxCollider crate, _) = TailLevel();
        TailOptions tail = Tail<TailOptions>(scene);
        Collider body = scene.Player.GetComponent<Collider>();
        Engine.Enter(body, tail.gameObject);
        Assert.True(tail.OpenTailButton.activeSelf);
        tail.OpenTail();
        Assert.False(tail.OpenTailButton.activeSelf);
        Assert.True(tail.CloseTailButton.activeSelf);
        // The crate collider follows the animator's open flag on the next frame rather than at
        // once.
        Scene.Wait(0.05f);
        Assert.True(crate.enabled);
        Engine.Leave(body, tail.gameObject);
        // Leaving clears the crate and the close button straight away. One frame later the
        // still-open animator turns the crate collider back on.
        Assert.False(crate.enabled || tail.CloseTailButton.activeSelf);
        Scene.Wait(0.05f);
        Assert.True(crate.enabled);
        scene.buttons["PickUp"].gameObject.SetActive(true);
        // Clearing the open flag directly disables the crate and hides PickUp within a frame.
        // CloseTail then resets both the flag and isChecking.
        tail.m_Animator.SetBool("open", false);
        Scene.Wait(0.05f);
        Assert.False(crate.enabled);
        Assert.False(scene.buttons["PickUp"].gameObject.activeSelf);
        tail.CloseTail();
        Assert.False(tail.m_Animator.GetBool("open") || tail.isChecking);
    }

    [Fact]
    public void TheLevelSpecificTailFallsBackToChildSevenKeepsThePickupButtonAndIsPulledShut()
    {
        (Scene scene, BoxCollider crate, BoxCollider fallback) = TailLevel();
        // With child 4 inactive, the level-specific tail falls back to child 7's collider.
        crate.gameObject.SetActive(false);
        TailOptionsLevelSpecific tail = Tail<TailOptionsLevelSpecific>(scene);
        tail.OpenTail();
        Scene.Wait(0.05f);
        Assert.True(fallback.enabled);
        tail.isChecking = false;
        // PullExit is sent while isChecking is false, and it disables the fallback collider.
        tail.gameObject.SendMessage("PullExit");
        Assert.False(fallback.enabled);
        tail.isChecking = true;
        scene.buttons["PickUp"].gameObject.SetActive(true);
        // Unlike the base tail, closing the animator here leaves the PickUp button active.
        tail.m_Animator.SetBool("open", false);
        Scene.Wait(0.05f);
        Assert.True(scene.buttons["PickUp"].gameObject.activeSelf);
    }

    [Fact]
    public void ACarPicksUpThePassengerAndTheBlackPanelFadesAwayInTwoSeconds()
    {
        Engine.Load(() => { });
        TakePassenger stop = Zone<TakePassenger>("Stop", Vector3.zero);
        stop.particles = Scene.Child(stop.gameObject, "Glow", Vector3.zero);
        stop.helpingMale = new GameObject("Waving");
        stop.male = new GameObject("Passenger");
        stop.male.SetActive(false);
        stop.endPosition = new GameObject("Destination");
        stop.endPosition.transform.position = new Vector3(50, 0, 50);
        stop.endPosition.SetActive(false);
        stop.startCanvas = new GameObject("Hint");
        stop.startCanvas.SetActive(false);
        stop.startText = stop.startCanvas.AddComponent<Text>();
        stop.BlackPanel = new GameObject("BlackPanel");
        stop.blackScreen = stop.BlackPanel.AddComponent<Image>();
        stop.BlackPanel.SetActive(false);

        // The bike is only on the player layer and has no PlayerCar tag. It gets the hint text,
        // and the stop stays active.
        GameObject bike = new GameObject("Bike") { layer = LevelManager.PLAYER };
        Engine.Enter(bike.AddComponent<BoxCollider>(), stop.gameObject);
        Assert.True(stop.startCanvas.activeSelf);
        Assert.Equal("Come with a bike or Car", stop.startText.text);
        Assert.True(stop.gameObject.activeSelf);

        GameObject car = new GameObject("Car") { tag = "PlayerCar" };
        Engine.Enter(car.AddComponent<BoxCollider>(), stop.gameObject);
        Assert.False(stop.gameObject.activeSelf);
        Assert.False(stop.helpingMale.activeSelf);
        Assert.True(stop.male.activeSelf && stop.endPosition.activeSelf);
        // The pickup points LevelState.pointer at the destination, (50, 0, 50).
        Near(new Vector3(50, 0, 50), LevelState.pointer);
        Scene.Wait(1);
        Assert.True(stop.BlackPanel.activeSelf);
        // One second into a two-second fade, the panel's alpha is expected near half, between 0.4
        // and 0.6.
        Assert.InRange(stop.blackScreen.alpha, 0.4f, 0.6f);
        Scene.Wait(1.05f);
        Assert.False(stop.BlackPanel.activeSelf);
    }

    static inAppPurchaseController Showroom()
    {
        inAppPurchaseController shop = null;
        // The vehicles are built inside the Load callback, so they already exist when the
        // controller's start-up reads gameplay.count on the following wait.
        Engine.Load(() =>
        {
            shop = new GameObject("Shop").AddComponent<inAppPurchaseController>();
            shop.PlayerCam = new GameObject("Camera");
            shop.PlayerCam.AddComponent<VehicleCamera>();
            shop.FirstChoice = new GameObject("Car");
            shop.SecondChoice = new GameObject("Bike");
            shop.ThirdChoice = new GameObject("Van");
            shop.buttonsForFC = new GameObject("CarButtons");
            shop.buttonsForSC = new GameObject("BikeButtons");
            shop.buttonsForTC = new GameObject("VanButtons");
            foreach (GameObject vehicle in new[] { shop.FirstChoice, shop.SecondChoice, shop.ThirdChoice })
            {
                vehicle.AddComponent<Renderer>().material = new Material { name = "Plain" };
                InAppSinglePlayerController paint = vehicle.AddComponent<InAppSinglePlayerController>();
                paint.firstChoice = new Material { name = "Red" };
                paint.SecondChoice = new Material { name = "Blue" };
                paint.ThirdChoice = new Material { name = "Green" };
            }
            foreach (GameObject buttons in new[] { shop.buttonsForFC, shop.buttonsForSC, shop.buttonsForTC })
            {
                buttons.SetActive(false);
            }
        });
        Scene.Wait(0.05f);
        return shop;
    }

    [Fact]
    public void TheChosenVehicleIsTheOneShownFollowedAndPainted()
    {
        // A count of 1 selects the second vehicle. Its buttons, the camera target and the second
        // material, Blue, all follow that choice.
        gameplay.count = 1;
        inAppPurchaseController shop = Showroom();
        Assert.True(shop.SecondChoice.activeSelf);
        Assert.False(shop.FirstChoice.activeSelf || shop.ThirdChoice.activeSelf);
        Assert.Same(shop.SecondChoice, shop.getCurrentChoice());
        Assert.Same(shop.SecondChoice.transform, shop.PlayerCam.GetComponent<VehicleCamera>().target);
        Assert.True(shop.buttonsForSC.activeSelf);
        Assert.Equal("Blue", shop.SecondChoice.GetComponent<Renderer>().material.name);
    }

    [Fact]
    public void AnUnknownChoiceShowsTheFirstVehicleUnfollowedAndUnpainted()
    {
        // A count of 5 matches no vehicle. The first vehicle and its buttons are shown, but there
        // is no current choice, no camera target, and the material stays Plain.
        gameplay.count = 5;
        inAppPurchaseController shop = Showroom();
        Assert.True(shop.FirstChoice.activeSelf && shop.buttonsForFC.activeSelf);
        Assert.Null(shop.getCurrentChoice());
        Assert.Null(shop.PlayerCam.GetComponent<VehicleCamera>().target);
        Assert.Equal("Plain", shop.FirstChoice.GetComponent<Renderer>().material.name);
    }

    [Fact]
    public void AFriendStopsWalkingWithinAMetreOfTheStopReadAtStart()
    {
        Engine.Load(() => { });
        GameObject stop = new GameObject("Stop");
        stop.transform.position = new Vector3(0, 0, 10);
        GameObject friend = new GameObject("Friend");
        Animator animator = friend.AddComponent<Animator>();
        FriendController walk = friend.AddComponent<FriendController>();
        walk.m_StoppingPoint = stop;
        Scene.Wait(0.05f);
        Assert.True(animator.GetBool("walk"));
        // The stop is read only at start, so moving it to z = 5 changes nothing. A friend at z = 5
        // is still 5 units from the original z = 10 and keeps walking.
        stop.transform.position = new Vector3(0, 0, 5);
        friend.transform.position = new Vector3(0, 0, 5);
        Scene.Wait(0.05f);
        Assert.True(animator.GetBool("walk"));
        // At z = 9.5 the friend is 0.5 units from the stop read at start, within a metre. It stops
        // walking and disables its own component.
        friend.transform.position = new Vector3(0, 0, 9.5f);
        Scene.Wait(0.05f);
        Assert.False(animator.GetBool("walk"));
        Assert.False(walk.enabled);
    }

    [Fact]
    public void TheCameraFollowsFromBehindAndAboveOrbitsAndTheArrowAims()
    {
        Engine.Load(() => { });
        GameObject car = new GameObject("Car");
        car.transform.SetPositionAndRotation(new Vector3(1, 0, 2), Quaternion.Euler(0, 90, 0));
        VehicleCamera follow = new GameObject("Camera").AddComponent<VehicleCamera>();
        follow.target = car.transform;
        follow.height = 2;
        follow.distance = 4;
        follow.Angle = 30;
        Scene.Wait(0.05f);
        // The car faces +x, so with distance 4 and height 2 the camera sits 4 behind and 2 above
        // at (1 - 4, 2, 2) = (-3, 2, 2). Its forward, (cos 30, -sin 30, 0), points along +x,
        // pitched 30 degrees down.
        Near(new Vector3(-3, 2, 2), follow.transform.position);
        Near(new Vector3(0.866f, -0.5f, 0), follow.transform.forward);

        // The follow camera is disabled so it cannot overwrite the orbit's position.
        follow.enabled = false;
        RotateAroundObject orbit = follow.gameObject.AddComponent<RotateAroundObject>();
        orbit.player = car.transform;
        orbit.axis = Vector3.up;
        orbit.angle = 90;
        Scene.Wait(0.05f);
        // The offset from the car, (-4, 2, 0), turned a quarter turn about up becomes (0, 2, 4).
        // Added to the car at (1, 0, 2), that puts the camera at (1, 2, 6).
        Near(new Vector3(1, 2, 6), follow.transform.position);

        Pointer arrow = new GameObject("Arrow").AddComponent<Pointer>();
        arrow.point = car.transform;
        Scene.Wait(0.05f);
        // The arrow is at the origin, so aiming at the car gives the unit direction of (1, 0, 2).
        Near(new Vector3(1, 0, 2).normalized, arrow.transform.forward);
    }
}
