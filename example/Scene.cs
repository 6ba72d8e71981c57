/*
 * Builds a level scene's whole object graph in code and keeps handles to the parts the driver
 * reads and pokes. Load hands Build to Engine.Load and returns the filled Scene. Build creates the
 * managers, the HUD, the camera, the joystick, seven characters, three walkers and ten start
 * points with their specifics, then wires the references into LevelManager, PlayerSwitching and
 * the other components. Buttons and trigger zones are kept by GameObject name in two dictionaries
 * that Press, Enter and Leave look up, and Wait turns seconds into 0.05 s frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Utiltiy;

/// <summary>
/// The game's scene, built from the game's own classes as Unity would load it: the GameManager, the
/// LevelManager with ten start points and ten level specifics, seven characters, the camera, the
/// joystick, the minimap, the HUD with its buttons wired, the thieves and the guard, and level
/// one's trolley and item zone. Art is left out.
/// </summary>
public class Scene
{
    /// <summary>
    /// Order matters: index 0 (Dad) starts as the player with the only enabled JoystickEvent, and
    /// indexes 0 and 1 get a higher camera.
    /// </summary>
    public static readonly string[] CharacterNames = { "Dad", "Mom", "Son", "Daughter", "Grandpa", "Grandma", "Uncle" };

    public GameManagerMaster gameManager;
    public PlayerSwitching switching;
    public LevelManager levelManager;
    public GameObject[] characters;
    public GameObject playerCamera;
    public EasyJoystick joystick;
    public MapCanvasController minimap;
    public GameObject hud;
    public Text timeText, insText, startText, hintText;
    public GameObject theif, theif2, guard, trolley, item;
    /// <summary>
    /// Keyed by the button's GameObject name; AddButton overwrites an earlier button of the same
    /// name.
    /// </summary>
    public readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
    /// <summary>
    /// Filled by Zone; a later zone with the same name replaces the earlier one.
    /// </summary>
    public readonly Dictionary<string, GameObject> zones = new Dictionary<string, GameObject>();

    /// <summary>
    /// Read anew on each use, so it names whatever character LevelManager.m_Player holds at the
    /// time.
    /// </summary>
    public GameObject Player => levelManager.m_Player;

    public static Scene Load()
    {
        Scene scene = new Scene();
        Engine.Load(scene.Build);
        return scene;
    }

    /// <summary>Clicks the button so named, if it is on the screen.</summary>
    public bool Press(string name)
    {
        // A missing name and a button whose object or a parent is inactive both count as not
        // shown; Hook, UnHook, PickUp and UseShovel start hidden, so pressing them returns false
        // until something shows them.
        bool shown = buttons.TryGetValue(name, out Button button) && button.gameObject.activeInHierarchy;
        if (shown)
        {
            // Listeners run in the order they were added, so the tutorial button calls
            // CloseTutorial before the window hides.
            button.onClick.Invoke();
        }
        return shown;
    }

    /// <summary>
    /// Uses the current player's collider; an unknown zone name throws KeyNotFoundException, which
    /// is why Program checks zones first.
    /// </summary>
    public void Enter(string zone) => Engine.Enter(Player.GetComponent<Collider>(), zones[zone]);

    public void Leave(string zone) => Engine.Leave(Player.GetComponent<Collider>(), zones[zone]);

    public static void Wait(float seconds)
    {
        // One 0.05 s frame per twentieth of a second, rounded: 1.5 s gives 30 frames, while 0.02 s
        // rounds 0.4 down to none.
        for (int i = 0; i < System.Math.Round(seconds * 20); i++)
        {
            Engine.Frame(0.05f);
        }
    }

    void Build()
    {
        // GameManagerMaster and PlayerSwitching must share one object, because PauseCamMovement
        // finds PlayerSwitching with GetComponent on its own object.
        GameObject gameManagerObject = new GameObject("GameManager");
        gameManager = gameManagerObject.AddComponent<GameManagerMaster>();
        switching = gameManagerObject.AddComponent<PlayerSwitching>();
        gameManagerObject.AddComponent<AudioSource>();
        GameObject levelManagerObject = new GameObject("LevelManager");
        levelManager = levelManagerObject.AddComponent<LevelManager>();
        CutSceneManager cutScene = levelManagerObject.AddComponent<CutSceneManager>();
        levelManagerObject.AddComponent<AudioSource>();

        // Show decides which windows are open from the HUD's direct children by name, so Tutorial,
        // StartPopUp, Hint, Dialog, FailWindow and LevelComplete must stay direct children.
        hud = new GameObject("HUD");
        GameObject secondaryHud = Child(hud, "SecondaryHud", Vector3.zero);
        GameObject timerPanel = Child(hud, "TimerPanel", Vector3.zero, false);
        timeText = Child(timerPanel, "Time", Vector3.zero).AddComponent<Text>();
        insText = Child(hud, "Instructions", Vector3.zero).AddComponent<Text>();
        GameObject startPopUp = Child(hud, "StartPopUp", Vector3.zero, false);
        startText = Child(startPopUp, "StartText", Vector3.zero).AddComponent<Text>();
        AddButton(startPopUp, "OK", () => startPopUp.SetActive(false));
        GameObject hint = Child(hud, "Hint", Vector3.zero, false);
        hintText = hint.AddComponent<Text>();
        // Tutorial is the only window that is active at start.
        GameObject tutorial = Child(hud, "Tutorial", Vector3.zero);
        AddButton(tutorial, "CloseTutorial", gameManager.CloseTutorial, () => tutorial.SetActive(false));
        GameObject dialog = Child(hud, "Dialog", Vector3.zero, false);
        AddButton(dialog, "DialogFinished", levelManager.DialogFinished);
        // The dialog goes to CutSceneManager, where LevelBehaviours opens and closes it; its
        // button reports the end to LevelManager.DialogFinished.
        cutScene.m_Dialog = dialog;
        AddButton(secondaryHud, "Run", switching.Run);
        AddButton(secondaryHud, "SwitchPlayer", switching.getNewPlayer);
        GameObject hook = AddButton(secondaryHud, "Hook", switching.HookItem).gameObject;
        GameObject unHook = AddButton(secondaryHud, "UnHook", switching.UnHook).gameObject;
        Button pickUp = AddButton(secondaryHud, "PickUp", switching.PickUp);
        Button useShovel = AddButton(secondaryHud, "UseShovel", switching.UseShovel);
        // These four start hidden; their objects go to each HookItem, the item zone's PickItem and
        // LevelManager.m_useShovel.
        foreach (GameObject hidden in new[] { hook, unHook, pickUp.gameObject, useShovel.gameObject })
        {
            hidden.SetActive(false);
        }
        gameManager.m_StartPopUp = startPopUp;
        gameManager.m_Instructions = hint;
        gameManager.m_InstructionsText = hintText;
        gameManager.m_FailWindow = Child(hud, "FailWindow", Vector3.zero, false);
        gameManager.m_LevelCompleteWindow = Child(hud, "LevelComplete", Vector3.zero, false);

        GameObject joystickObject = new GameObject("Joystick");
        joystick = joystickObject.AddComponent<EasyJoystick>();
        // 80 degrees and 3 units a second: stick 1 0 turns 4 degrees per frame, and stick 0 1
        // moves 0.15 units; JoystickEvent.Run raises the walking speed to 6.
        joystick.speed = new Vector2(80, 3);
        minimap = new GameObject("Minimap").AddComponent<MapCanvasController>();
        playerCamera = new GameObject("PlayerCamera");
        VehicleCamera vehicleCamera = playerCamera.AddComponent<VehicleCamera>();
        RotateAroundObject orbit = playerCamera.AddComponent<RotateAroundObject>();
        orbit.axis = Vector3.up;
        orbit.angle = 1;
        orbit.enabled = false;

        characters = new GameObject[CharacterNames.Length];
        for (int i = 0; i < characters.Length; i++)
        {
            // The Player tag matches the tags the trolley and the item zone accept; the characters
            // stand 2 apart on z = -10, Dad at x 0 and Uncle at x 12.
            GameObject character = new GameObject(CharacterNames[i]) { tag = "Player", layer = LevelManager.PLAYER };
            character.transform.position = new Vector3(2 * i, 0, -10);
            character.AddComponent<Animator>();
            character.AddComponent<Rigidbody>();
            character.AddComponent<CapsuleCollider>().center = new Vector3(0, 0.9f, 0);
            character.AddComponent<CharacterController>();
            JoystickEvent joystickEvent = character.AddComponent<JoystickEvent>();
            joystickEvent.stick = joystick;
            joystickEvent.enabled = i == 0;
            HookItem hookItem = character.AddComponent<HookItem>();
            hookItem.m_HookingPoint = Child(character, "HookingPoint", new Vector3(0, 0, 0.8f));
            hookItem.m_HookButton = hook;
            hookItem.m_UnHookButton = unHook;
            character.AddComponent<PlayerController>().m_CarryPoint = Child(character, "Hand", new Vector3(0.3f, 1, 0.3f)).transform;
            // Each arrow starts inactive; LevelUtility.ArrowToLook still finds it because it
            // searches inactive children too.
            Child(character, "Arrow", new Vector3(0, 2.2f, 0), false).AddComponent<Pointer>();
            characters[i] = character;
        }
        // At start the joystick, the camera and the minimap all follow Dad, and PlayerSwitching is
        // handed the same objects below.
        joystick.XAxisTransform = joystick.YAxisTransform = characters[0].transform;
        vehicleCamera.target = characters[0].transform;
        minimap.playerTransform = characters[0].transform;

        switching.joystick = joystick;
        switching.cam = playerCamera;
        switching.levelManager = levelManager;
        switching.minimap = minimap;
        switching.Players = characters;
        // One setting per character, in the same order: height 3 for Dad and Mom, 2 for the
        // others, distance 5 and angle 15 for all.
        switching.camSettings = characters.Select((c, i) => new PlayerSwitching.PersonSpecCamSettings { height = i < 2 ? 3 : 2, distance = 5, angle = 15 }).ToArray();

        GameObject exit = new GameObject("Exit");
        exit.transform.position = new Vector3(60, 0, 40);
        // Both thieves start inactive and head for Exit at (60, 0, 40) once Run is called; the
        // guard starts active with no destination.
        theif = Walker("Thief", new Vector3(30, 0, 20), exit.transform, false);
        theif2 = Walker("Thief2", new Vector3(40, 0, 20), exit.transform, false);
        guard = Walker("Guard", new Vector3(0, 0, 20), null, true);

        // Level n gets a start point at (10n, 0, 0), a Spawn 1 along z, inactive specifics and a
        // goal zone 20 along z: level 3 starts at (30, 0, 0), with Goal3 at (30, 0, 20).
        for (int level = 1; level <= 10; level++)
        {
            Vector3 start = new Vector3(10 * level, 0, 0);
            GameObject startPoint = Child(levelManagerObject, "Start" + level, start);
            Child(startPoint, "Spawn", start + Vector3.forward);
            GameObject specifics = Child(levelManagerObject, "Level" + level, start, false);
            // Only level one has the trolley, at start + (2, 0, 5), and the juice zone, at start +
            // (0, 0, 10); the other levels get two empty stages instead.
            if (level == 1)
            {
                BuildTrolley(specifics, start + new Vector3(2, 0, 5));
                BuildItemZone(specifics, start + new Vector3(0, 0, 10), pickUp);
            }
            else
            {
                Child(specifics, "Stage1", start);
                Child(specifics, "Stage2", start);
            }
            Child(specifics, "Stage3", start);
            GameObject goal = Zone(specifics, "Goal" + level, start + new Vector3(0, 0, 20));
            Child(goal, "GoalGlow", goal.transform.position);
            TriggerLevelEnd levelEnd = goal.AddComponent<TriggerLevelEnd>();
            levelEnd.callType = TriggerLevelEnd.CallType.LEVEL_END;
            // GoalGlow was added just above as the goal's first child, so GetChild(0) finds it;
            // the BoxCollider is a component, not a child.
            levelEnd.particles = goal.transform.GetChild(0).gameObject;
            // The twenty LevelManager fields are found by name, from m_l1PlayerPosition to
            // m_l10Specifics; a renamed field makes GetField return null and SetValue then throws.
            typeof(LevelManager).GetField("m_l" + level + "PlayerPosition").SetValue(levelManager, startPoint);
            typeof(LevelManager).GetField("m_l" + level + "Specifics").SetValue(levelManager, specifics);
        }

        levelManager.m_Player = characters[0];
        levelManager.m_GameManager = gameManagerObject;
        levelManager.m_Joystick = joystickObject;
        levelManager.m_useShovel = useShovel.gameObject;
        levelManager.m_PlayerCamera = playerCamera;
        levelManager.SuccessAudio = new AudioClip { name = "Success" };
        levelManager.SuccessParticles = new GameObject("SuccessParticles");
        levelManager.m_SecondaryHud = secondaryHud;
        levelManager.m_TimerPanel = timerPanel;
        // Looked up by name, so Run must already have been registered by AddButton above.
        levelManager.m_RunButton = buttons["Run"].gameObject;
        levelManager.m_StartText = startText;
        levelManager.m_TimeText = timeText;
        levelManager.m_InsText = insText;
        levelManager.lbehaviours.m_Theif = theif;
        levelManager.lbehaviours.m_Theif2 = theif2;
        levelManager.lbehaviours.m_Guard2 = guard;
    }

    void BuildTrolley(GameObject specifics, Vector3 position)
    {
        // The trolley is also a trigger zone named Trolley; Show reports it only while level one's
        // specifics are active.
        trolley = Zone(specifics, "Trolley", position);
        TrollyController controller = trolley.AddComponent<TrollyController>();
        controller.playerTags = new[] { "Player" };
        controller.LeftHand = Child(trolley, "LeftHand", position + new Vector3(-0.3f, 1, -0.6f)).transform;
        controller.RightHand = Child(trolley, "RightHand", position + new Vector3(0.3f, 1, -0.6f)).transform;
        // The hands sit 0.3 to either side, 1 up and 0.6 back of the trolley's position, and the
        // push point 1.2 back, all in world coordinates.
        controller.m_PlayerPosition = Child(trolley, "PushPoint", position + new Vector3(0, 0, -1.2f)).transform;
        controller.m_Items = Child(trolley, "Items", position + Vector3.up).transform;
        controller.m_Particles = Child(trolley, "TrolleyGlow", position, false);
        // Starts empty; Show prints its count as the trolley's item count.
        controller.CartItems = new List<Transform>();
        levelManager.m_TrollyParticles = controller.m_Particles;
    }

    void BuildItemZone(GameObject specifics, Vector3 position, Button pickUp)
    {
        // Registered as MangoJuice, so "enter MangoJuice" puts the player in it.
        GameObject zone = Zone(specifics, "MangoJuice", position);
        Child(zone, "StandPoint", position + new Vector3(0, 0, -1));
        item = Child(zone, "Juice", position + new Vector3(0, 1, 0.5f));
        item.AddComponent<Rigidbody>();
        PickItem pickItem = zone.AddComponent<PickItem>();
        pickItem.jobtype = PickItem.JOBTYPE.PICKUP_ITEM;
        pickItem.item = item;
        // JuiceGlow starts active, unlike the trolley glow.
        pickItem.m_Particles = Child(zone, "JuiceGlow", position);
        pickItem.pickup = pickUp;
        pickItem.Tags = new[] { "Player" };
        pickItem.requirePosition = true;
    }

    GameObject Walker(string name, Vector3 position, Transform destination, bool active)
    {
        GameObject walker = new GameObject(name);
        walker.transform.position = position;
        walker.AddComponent<Animator>();
        walker.AddComponent<NavMeshAgent>().speed = 4;
        walker.AddComponent<HumanAIMovement>().destination = destination;
        walker.AddComponent<MapMarker>();
        // The components are added before deactivation, so an inactive thief already has its
        // agent, its movement and its map marker.
        walker.SetActive(active);
        return walker;
    }

    GameObject Zone(GameObject parent, string name, Vector3 position)
    {
        GameObject zone = Child(parent, name, position);
        zone.AddComponent<BoxCollider>().isTrigger = true;
        zones[name] = zone;
        return zone;
    }

    /// <summary>
    /// With no actions the button is still registered but does nothing when pressed.
    /// </summary>
    Button AddButton(GameObject parent, string name, params System.Action[] onClick)
    {
        Button button = Child(parent, name, Vector3.zero).AddComponent<Button>();
        foreach (System.Action call in onClick)
        {
            button.onClick.AddListener(call);
        }
        buttons[name] = button;
        return button;
    }

    public static GameObject Child(GameObject parent, string name, Vector3 position, bool active = true)
    {
        GameObject child = new GameObject(name);
        // The position is set in world space after parenting, so a child takes the given
        // coordinates, not an offset from its parent.
        child.transform.SetParent(parent.transform);
        child.transform.position = position;
        // An inactive child also makes everything under it inactive in the hierarchy.
        child.SetActive(active);
        return child;
    }
}
