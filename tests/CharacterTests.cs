/*
 * Drives a loaded level through the shared Scene helper and checks how the character code
 * responds. It covers which character gets the joystick, camera and minimap, and how the stick
 * walks and turns that character. It also covers how the trolley hooks on and carries a picked
 * item, and what PickItem and pickItemAI zones do for a player pressing PickUp and for an AI
 * acting on entry. Each test starts from Play(level) and feeds input by setting JoystickAxis,
 * pressing named buttons or entering zones. It then advances time with Scene.Wait before
 * asserting, because movement, fades and deferred Destroy only show after frames have run.
 */
using UnityEngine;
using Utiltiy;
using Xunit;

/// <summary>Character switching, joystick walking, the trolley, item zones.</summary>
public class CharacterTests : GameTest
{
    [Fact]
    public void SwitchingHandsTheJoystickCameraAndMinimapToOneCharacter()
    {
        Scene scene = Play(1);
        Scene.Wait(1);
        VehicleCamera camera = scene.playerCamera.GetComponent<VehicleCamera>();
        Vector3 held = camera.transform.position;
        scene.switching.getMom();
        GameObject mom = scene.characters[1];
        Assert.Same(mom, scene.Player);
        Assert.Same(mom.transform, scene.joystick.XAxisTransform);
        Assert.Same(mom.transform, scene.joystick.YAxisTransform);
        Assert.Same(mom.transform, scene.minimap.playerTransform);
        Assert.Same(mom.transform, camera.target);
        Assert.Equal(3, camera.height);
        // Only the chosen character keeps an enabled JoystickEvent, so the stick cannot drive the
        // others.
        Assert.All(scene.characters, c => Assert.Equal(c == mom, c.GetComponent<JoystickEvent>().enabled));
        // The camera is still where it was after 0.45 s and sits 3 above and 5 behind mom by 0.55
        // s, which matches the height of 3 and a z offset of -5. So the camera moves somewhere
        // between the two waits.
        Scene.Wait(0.45f);
        Near(held, camera.transform.position);
        Scene.Wait(0.1f);
        Near(mom.transform.position + new Vector3(0, 3, -5), camera.transform.position);

        // getPlayer(6) followed by getNewPlayer is expected to hand control back to characters[0],
        // the dad.
        scene.switching.getPlayer(6);
        scene.switching.getNewPlayer();
        Assert.Same(scene.characters[0], scene.Player);
    }

    [Fact]
    public void TheStickWalksAndTurnsTheChosenCharacterRunSpeedsItUpAndStopHaltsIt()
    {
        Scene scene = Play(1);
        GameObject dad = scene.Player;
        Animator animator = dad.GetComponent<Animator>();
        Vector3 start = dad.transform.position;
        // With the stick straight up, one second moves the dad 3 units along +z, so walking covers
        // 3 units per second.
        scene.joystick.JoystickAxis = new Vector2(0, 1);
        Scene.Wait(1);
        Near(start + new Vector3(0, 0, 3), dad.transform.position);
        Assert.True(animator.GetBool("walk"));
        Assert.False(scene.characters[1].GetComponent<Animator>().GetBool("walk"));
        // Run adds 6 more units in the next second, so running covers 6 per second: 3 + 6 = 9 from
        // the start.
        Assert.True(scene.Press("Run"));
        Assert.True(animator.GetBool("run"));
        Scene.Wait(1);
        Near(start + new Vector3(0, 0, 9), dad.transform.position);

        // Pushing the stick right turns the dad toward +x. Half a second later he faces 40 degrees
        // off +z, a turn of 80 degrees per second, the same number the unhooked joystick speed.x
        // shows.
        scene.joystick.JoystickAxis = new Vector2(1, 0);
        Scene.Wait(0.5f);
        Near(Quaternion.Euler(0, 40, 0) * Vector3.forward, dad.transform.forward);
        dad.GetComponent<JoystickEvent>().Stop();
        Assert.False(animator.GetBool("walk") || animator.GetBool("run"));
        // After Stop the stick is pushed again, yet a second later he is still at start + (0, 0,
        // 9), so Stop keeps the stick from moving him.
        scene.joystick.JoystickAxis = new Vector2(0, 1);
        Scene.Wait(1);
        Near(start + new Vector3(0, 0, 9), dad.transform.position);
    }

    [Fact]
    public void TheHookedTrolleyFollowsTheCharacterAndTakesThePickedItem()
    {
        Scene scene = Play(1);
        GameObject dad = scene.Player;
        TrollyController trolley = scene.trolley.GetComponent<TrollyController>();
        // Standing in the Trolley zone shows Hook. Pressing it snaps the dad to m_PlayerPosition,
        // parents the trolley under his hooking point and shows UnHook.
        scene.Enter("Trolley");
        Assert.True(scene.Press("Hook"));
        Near(trolley.m_PlayerPosition.position, dad.transform.position);
        Assert.Same(dad.GetComponent<HookItem>().m_HookingPoint.transform, scene.trolley.transform.parent);
        // While hooked, the controller is 3.07 tall and speed.x is 40, half the 80 it returns to
        // on unhooking.
        Assert.Equal(3.07f, dad.GetComponent<CharacterController>().height);
        Assert.Equal(40, scene.joystick.speed.x);
        Assert.False(trolley.m_Particles.activeSelf);
        Assert.True(scene.buttons["UnHook"].gameObject.activeSelf);

        // The stick is released before the check, so the cart is measured where one second of
        // walking left it: 3 units along +z, the same pace as walking alone.
        Vector3 cart = scene.trolley.transform.position;
        scene.joystick.JoystickAxis = new Vector2(0, 1);
        Scene.Wait(1);
        scene.joystick.JoystickAxis = Vector2.zero;
        Near(cart + new Vector3(0, 0, 3), scene.trolley.transform.position);
        Animator animator = dad.GetComponent<Animator>();
        // While hooked, the left-hand IK goal has full weight 1 and points at the trolley's
        // LeftHand.
        Assert.Equal(1, animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
        Near(trolley.LeftHand.position, animator.GetIKPosition(AvatarIKGoal.LeftHand));

        // Picking while hooked records the scene item in PlayerCollection and hides it. The single
        // cart item under m_Items is a separate object, not the scene item.
        scene.Enter("MangoJuice");
        Assert.True(scene.Press("PickUp"));
        Assert.Contains(scene.item, PlayerCollection.ItemCollected);
        Assert.False(scene.item.activeSelf);
        Assert.Same(trolley.m_Items, Assert.Single(trolley.CartItems).parent);
        // Destroy in the stub acts at the end of a frame, so a short wait is needed before the
        // cart object's Rigidbody is gone. The hidden scene item keeps its own.
        Scene.Wait(0.05f);
        Assert.Null(trolley.CartItems[0].GetComponent<Rigidbody>());
        Assert.NotNull(scene.item.GetComponent<Rigidbody>());
        // The pick moves the dad to the first child of the MangoJuice zone.
        Near(scene.zones["MangoJuice"].transform.GetChild(0).position, dad.transform.position);

        // UnHook detaches the trolley, sets the controller center back to the capsule's and
        // restores speed.x to 80. The IK weight reaches 0 only after a frame has run.
        Assert.True(scene.Press("UnHook"));
        Assert.Null(scene.trolley.transform.parent);
        Assert.Equal(dad.GetComponent<CapsuleCollider>().center, dad.GetComponent<CharacterController>().center);
        Assert.Equal(80, scene.joystick.speed.x);
        Scene.Wait(0.05f);
        Assert.Equal(0, animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
    }

    [Fact]
    public void TheTrolleyIsOfferedOnlyToAFreeHandAndCheckAndLeaveNeedsAHook()
    {
        Scene scene = Play(1);
        HookItem hook = scene.Player.GetComponent<HookItem>();
        // CheckAndLeave with nothing hooked must return without throwing, since the test carries
        // on after it.
        hook.CheckAndLeave();
        scene.Enter("Trolley");
        Assert.True(scene.buttons["Hook"].gameObject.activeSelf);
        scene.Leave("Trolley");
        Assert.False(scene.buttons["Hook"].gameObject.activeSelf);
        // With b_PickedUp set, entering the zone again leaves Hook hidden.
        scene.Player.GetComponent<PlayerController>().b_PickedUp = true;
        scene.Enter("Trolley");
        Assert.False(scene.buttons["Hook"].gameObject.activeSelf);
    }

    /// <summary>
    /// Builds a PickItem zone at z with a Point one unit right and one ahead and a Glow used as its
    /// particles. The zone is tied to the shared PickUp button and to the Player tag.
    /// </summary>
    static PickItem ItemZone(Scene scene, PickItem.JOBTYPE job, GameObject item, float z)
    {
        PickItem zone = Zone<PickItem>(job.ToString(), new Vector3(0, 0, z));
        // Euler(0, 90, 0) turns forward (0, 0, 1) to (1, 0, 0), so whatever is placed at this
        // Point ends up facing Vector3.right.
        Scene.Child(zone.gameObject, "Point", new Vector3(1, 0, z + 1)).transform.rotation = Quaternion.Euler(0, 90, 0);
        zone.m_Particles = Scene.Child(zone.gameObject, "Glow", new Vector3(0, 1, z));
        zone.jobtype = job;
        zone.item = item;
        zone.pickup = scene.buttons["PickUp"];
        zone.Tags = new[] { "Player" };
        return zone;
    }

    [Fact]
    public void APlayerCarriesAnItemWithTheButtonAndPlacesItInTheNextStage()
    {
        Scene scene = Play(1);
        GameObject dad = scene.Player;
        Animator animator = dad.GetComponent<Animator>();
        GameObject box = new GameObject("Box");
        PickItem pick = ItemZone(scene, PickItem.JOBTYPE.PICKUP_ITEM, box, 30);
        // These values set carry 2 and Animation 2 on the animator once the box is picked up.
        pick.m_CarryAnimation = true;
        pick.m_CarryAnimations = 2;
        pick.m_Animation = 2;
        PickItem place = ItemZone(scene, PickItem.JOBTYPE.PLACE_ITEM, box, 40);
        // The place zone starts inactive. Picking up activates it as nextState and deactivates the
        // pick zone along with its Glow.
        place.gameObject.SetActive(false);
        pick.nextState = place.gameObject;

        // The box has no parent until PickUp is pressed, so entering alone only offers the pick.
        Engine.Enter(dad.GetComponent<Collider>(), pick.gameObject);
        Assert.Null(box.transform.parent);
        Assert.True(scene.Press("PickUp"));
        Transform hand = dad.GetComponent<PlayerController>().m_CarryPoint;
        Assert.Same(hand, box.transform.parent);
        Near(hand.position, box.transform.position);
        Assert.True(dad.GetComponent<PlayerController>().b_PickedUp);
        Assert.Equal(2, animator.GetInteger("carry"));
        Assert.Equal(2, animator.GetInteger("Animation"));
        Assert.False(pick.m_Particles.activeSelf);
        Assert.False(pick.gameObject.activeSelf);
        Assert.True(place.gameObject.activeSelf);

        Engine.Enter(dad.GetComponent<Collider>(), place.gameObject);
        Assert.True(scene.Press("PickUp"));
        Assert.Null(box.transform.parent);
        // Placing unparents the box at the place zone's Point, (1, 0, 40 + 1), facing +x because
        // of the Point's 90-degree turn.
        Near(new Vector3(1, 0, 41), box.transform.position);
        Near(Vector3.right, box.transform.forward);
        Assert.False(dad.GetComponent<PlayerController>().b_PickedUp);
    }

    [Fact]
    public void AnAIDoesEachJobAtOnceWithoutThePlayersButton()
    {
        Scene scene = Play(1);
        // The clerk is tagged Player to match each zone's Tags.
        GameObject clerk = new GameObject("Clerk") { tag = "Player" };
        Animator animator = clerk.AddComponent<Animator>();
        clerk.AddComponent<AIController>();
        Collider body = clerk.AddComponent<CapsuleCollider>();
        GameObject box = new GameObject("Box");
        GameObject lamp = new GameObject("Lamp");

        PickItem drop = ItemZone(scene, PickItem.JOBTYPE.DROP_ITEM, box, 30);
        PickItem toss = ItemZone(scene, PickItem.JOBTYPE.THROW_PARTICLES, null, 40);
        PickItem flip = ItemZone(scene, PickItem.JOBTYPE.SWITCH_ITEM_STATE, lamp, 50);
        PickItem wave = ItemZone(scene, PickItem.JOBTYPE.PLAY_ANIMATION, null, 60);
        foreach (PickItem zone in new[] { drop, toss, flip, wave })
        {
            zone.AI = true;
            // Animation is reset before every entry, so the final value of 1 can only come from
            // the last zone, the PLAY_ANIMATION one.
            animator.SetInteger("Animation", 0);
            Engine.Enter(body, zone.gameObject);
        }
        // DROP_ITEM leaves the box at the drop zone's Point, (1, 0, 30 + 1), and hides it.
        Near(new Vector3(1, 0, 31), box.transform.position);
        Assert.False(box.activeSelf);
        // Children 0 and 1 are the Point and Glow that ItemZone added, so child 2 is what
        // THROW_PARTICLES made. It is shown at that zone's Point (1, 0, 41) while the Glow is
        // hidden.
        Transform copy = toss.transform.GetChild(2);
        Near(new Vector3(1, 0, 41), copy.position);
        Assert.True(copy.gameObject.activeSelf);
        Assert.False(toss.m_Particles.activeSelf);
        // A new GameObject starts active, so SWITCH_ITEM_STATE turned the lamp off.
        Assert.False(lamp.activeSelf);
        Assert.Equal(1, animator.GetInteger("Animation"));
        // None of the AI jobs showed the PickUp button.
        Assert.False(scene.buttons["PickUp"].gameObject.activeSelf);
    }

    [Fact]
    public void UpdateNextStateHandsTheStageToTheLastEntrantAndTheShovelPlaysAnimationThree()
    {
        Scene scene = Play(1);
        PickItem wave = ItemZone(scene, PickItem.JOBTYPE.PLAY_ANIMATION, null, 30);
        GameObject stage = new GameObject("Stage");
        stage.SetActive(false);
        wave.nextState = stage;
        // Before anyone has entered, UpdateNextState leaves the stage off.
        wave.UpdateNextState();
        Assert.False(stage.activeSelf);

        Engine.Enter(scene.Player.GetComponent<Collider>(), wave.gameObject);
        // UseShovel in the zone sets Animation to 3 and deactivates the zone.
        scene.switching.UseShovel();
        Assert.Equal(3, scene.Player.GetComponent<Animator>().GetInteger("Animation"));
        Assert.False(wave.gameObject.activeSelf);
        // The stage is switched off again, so the last check counts only what the PickUp press
        // after UpdateNextState does.
        stage.SetActive(false);
        wave.UpdateNextState();
        Assert.True(scene.Press("PickUp"));
        Assert.True(stage.activeSelf);
    }

    [Fact]
    public void pickItemAIMovesTheCharacterToItsPointAndHidesTheButtonOnLeaving()
    {
        Scene scene = Play(1);
        pickItemAI zone = Zone<pickItemAI>("Shelf", new Vector3(0, 0, 30));
        Scene.Child(zone.gameObject, "Point", new Vector3(2, 0, 30));
        GameObject can = new GameObject("Can");
        zone.item = can;
        zone.pickup = scene.buttons["PickUp"];
        zone.Tags = new[] { "Player" };
        zone.m_CarryAnimation = true;
        zone.requirePosition = true;
        Collider body = scene.Player.GetComponent<Collider>();
        // Entering and then leaving must hide the PickUp button again.
        Engine.Enter(body, zone.gameObject);
        Engine.Leave(body, zone.gameObject);
        Assert.False(scene.buttons["PickUp"].gameObject.activeSelf);
        Engine.Enter(body, zone.gameObject);
        // With requirePosition, the press moves the player onto the Point at (2, 0, 30) and
        // parents the can to the carry point.
        Assert.True(scene.Press("PickUp"));
        Near(new Vector3(2, 0, 30), scene.Player.transform.position);
        Assert.Same(scene.Player.GetComponent<PlayerController>().m_CarryPoint, can.transform.parent);
    }
}
