/*
 * Runs the level flow through one scene-wide manager. Each LevelN method picks a character through
 * PlayerSwitching, places it at a marker, points the guide arrow at a target, shows instruction
 * text, registers the level's specifics object and starts the countdown. Update counts the shared
 * time value down while readytoGo is set, and it raises the fail flag on GameManagerMaster at
 * zero. Success runs successWait, which stops the clock and controls, swaps to an orbit camera,
 * plays feedback and, three seconds later, marks the level cleared. TutorialWait either pauses for
 * the tutorial or starts play, depending on the stored Tutorial preference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Utiltiy;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; trigger volumes reach lbehaviours through it without holding their own
    /// reference.
    /// </summary>
    [HideInInspector]
    public static LevelManager instance;

    /// <summary>
    /// Each level has a player marker and a specifics object. Most levels spawn at the marker's
    /// first child, and the arrow always targets the specifics object's fourth child (GetChild(3)),
    /// so that child must exist.
    /// </summary>
    [Header("Level One Items")]
    public GameObject m_l1PlayerPosition;
    public GameObject m_l1Specifics;


    [Header("Level Two Items")]
    public GameObject m_l2PlayerPosition;
    public GameObject m_l2Specifics;


    [Header("Level Three Items")]
    public GameObject m_l3PlayerPosition;
    public GameObject m_l3Specifics;


    [Header("Level Four Items")]
    public GameObject m_l4PlayerPosition;
    public GameObject m_l4Specifics;


    [Header("Level Five Items")]
    public GameObject m_l5PlayerPosition;
    public GameObject m_l5Specifics;

    [Header("Level Six Items")]
    public GameObject m_l6PlayerPosition;
    public GameObject m_l6Specifics;

    [Header("Level Seven Items")]
    public GameObject m_l7PlayerPosition;
    public GameObject m_l7Specifics;

    [Header("Level Eight Items")]
    public GameObject m_l8PlayerPosition;
    public GameObject m_l8Specifics;

    [Header("Level Nine Items")]
    public GameObject m_l9PlayerPosition;
    public GameObject m_l9Specifics;

    [Header("Level Ten Items")]
    public GameObject m_l10PlayerPosition;
    public GameObject m_l10Specifics;

    /// <summary>
    /// PlayerSwitching.getPlayer overwrites this with the selected character, so any inspector
    /// value is replaced as soon as a level method runs.
    /// </summary>
    public GameObject m_Player;

    [Header("Others")]
    public GameObject m_GameManager;
    public GameObject m_Joystick;

    public GameObject m_useShovel;
    public GameObject m_TrollyParticles;

    [HideInInspector]
    public GameObject m_Fire;
    public GameObject m_PlayerCamera;

    public AudioClip SuccessAudio;
    public GameObject SuccessParticles;
    public GameObject m_SecondaryHud;

    [HideInInspector]
    public GameObject CLevelSpecifics;
    [HideInInspector]
    public const int PLAYER = 10;
    [HideInInspector]
    public int m_CurrentCarCounter = 0;
    [HideInInspector]
    public int m_totalKill;
    
    //TIMER

    public GameObject m_TimerPanel;
    public GameObject m_FillingPanel;
    public GameObject m_RunButton;
    public Text m_StartText;
    public Text m_TimeText;
    public Text m_InsText;
    /// <summary>
    /// Holds the per-level scripted behaviour (thieves, guard, trigger callbacks). Start gives it
    /// the cut-scene manager, and TransistionIntoState calls into it through instance.
    /// </summary>
    public LevelBehaviours lbehaviours = new LevelBehaviours();
    [HideInInspector]
    public float time = 250;

    /// <summary>
    /// Gates the countdown: StartTime and TutorialWait set it, while successWait and the timeout
    /// clear it.
    /// </summary>
    [HideInInspector]
    public bool readytoGo = false;
    [HideInInspector]
    public bool islevelEnded;
    [HideInInspector]
    public bool isSpawning = false;
    [HideInInspector]
    public bool CarDestroyCounter = false;
    [HideInInspector]
    public bool arrowcall = false;
    [HideInInspector]
    public bool countSpecificCar = false;
    [HideInInspector]
    public bool called = false;
    [HideInInspector]
    public int tempLevel;
    [HideInInspector]
    public string m_CarName = string.Empty;
    [HideInInspector]
    public Vector3 m_PPosition;
    [HideInInspector]
    public Quaternion m_PRotation;
    [HideInInspector]
    public Transform ManagerArrow;
    [HideInInspector]
    public GameManagerMaster gameManagerMaster;
    /// <summary>
    /// Keeps the first LevelManager as instance. Destroy(this) on a later duplicate removes only
    /// that LevelManager component and leaves its GameObject in place.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this);
        }
    }
    /// <summary>
    /// GetComponent returns null if this GameObject has no CutSceneManager, and lbehaviours then
    /// receives null.
    /// </summary>
    private void Start()
    {
        gameManagerMaster = m_GameManager.GetComponent<GameManagerMaster>();
        lbehaviours.cutSceneManager = gameObject.GetComponent<CutSceneManager>();
      
    }
    private void Update()
    {
        if(readytoGo && time > 0)
        {
            // Mathf.Max pins time at exactly 0 so the branch below catches the timeout. Example:
            // time 125.7 gives minutes 2 and seconds floor(125.7 − 120) = 5, shown as 2:05.
            time = Mathf.Max(time - Time.deltaTime, 0);

            int minutes = Mathf.FloorToInt(time / 60);
            int seconds = Mathf.FloorToInt(time - minutes * 60);

            string timer = string.Format("{0:0}:{1:00}", minutes, seconds);
            m_TimeText.text = timer;
        }
        else if(time <= 0)
        {
            readytoGo = false;
            failwindow();
            m_TimerPanel.SetActive(false);
        }
    }
	/// <summary>
	/// Order matters here. getDad rewrites m_Player through PlayerSwitching before m_Player is
	/// activated and moved. The final pose comes from the marker's first child, so the plain
	/// position write just before it is overwritten.
	/// </summary>
	public void LevelOne()
    {
        LevelState.makeArrowNeeded();
        m_GameManager.GetComponent<PlayerSwitching>().getDad();
        m_Player.SetActive(true);
        m_Player.transform.position = m_l1PlayerPosition.transform.position;
        m_Player.transform.SetPositionAndRotation(m_l1PlayerPosition.transform.GetChild(0).transform.position, m_l1PlayerPosition.transform.GetChild(0).transform.rotation);

        LevelUtility.ArrowToLook(m_Player, m_l1Specifics.transform.GetChild(3).transform, true);
        
        LevelUtility.setInstructions("Take Trolly and Buy One Mango Juice and Some Meat!", true);
       
        LevelUtility.setCurrentLevelSpecifitcs(m_l1Specifics, true);
        StartTime();

        // Turned on by levels one, three, five, seven and nine, which all involve the trolley.
        m_TrollyParticles.SetActive(true);

    }

    /// <summary>
    /// Activates the thief and puts it on the minimap. PlayerOneTrigger2 is called right after the
    /// timer starts, without waiting for a trigger volume.
    /// </summary>
    public void LevelTwo()
    {
        lbehaviours.m_Theif.SetActive(true);
        LevelState.makeArrowNeeded();
        m_GameManager.GetComponent<PlayerSwitching>().getMom();
        m_Player.SetActive(true);
        m_Player.transform.position = m_l2PlayerPosition.transform.position;
        m_Player.transform.SetPositionAndRotation(m_l2PlayerPosition.transform.GetChild(0).transform.position, m_l2PlayerPosition.transform.GetChild(0).transform.rotation);

        lbehaviours.ShowOnMiniMap(lbehaviours.m_Theif);
        LevelUtility.PlayerArrowToLook(m_l2Specifics.transform.GetChild(3).transform, true);
        LevelUtility.setInstructions("A Shoplifter has been identified, Go Get him!", true);
        LevelUtility.setCurrentLevelSpecifitcs(m_l2Specifics, true);
        StartTime();
        lbehaviours.PlayerOneTrigger2();

    }
    
    /// <summary>
    /// Uses character index 2, so Players and camSettings in PlayerSwitching need at least three
    /// entries.
    /// </summary>
    public void LevelThree()
    {
        LevelState.makeArrowNeeded();
        m_GameManager.GetComponent<PlayerSwitching>().getPlayer(2);
        m_Player.SetActive(true);
        m_Player.transform.position = m_l3PlayerPosition.transform.position;
        m_Player.transform.SetPositionAndRotation(m_l3PlayerPosition.transform.GetChild(0).transform.position, m_l3PlayerPosition.transform.GetChild(0).transform.rotation);

        LevelUtility.PlayerArrowToLook(m_l3Specifics.transform.GetChild(3).transform, true);

        LevelUtility.setInstructions("Take Trolly and find item that was out stock last time!", true);

        LevelUtility.setCurrentLevelSpecifitcs(m_l3Specifics, true);
        StartTime();
        m_TrollyParticles.SetActive(true);
    }
    
    public void LevelFour()
    {
        LevelState.makeArrowNeeded();
        m_GameManager.GetComponent<PlayerSwitching>().getPlayer(3);
        m_Player.SetActive(true);
        m_Player.transform.position = m_l4PlayerPosition.transform.position;
        // Levels four and eight spawn at the marker's own pose instead of its first child.
        m_Player.transform.SetPositionAndRotation(m_l4PlayerPosition.transform.position, m_l4PlayerPosition.transform.rotation);
        
        
        LevelUtility.PlayerArrowToLook(m_l4Specifics.transform.GetChild(3).transform, true);

        LevelUtility.setInstructions("New Item has been Arrived, Put them on shelf!", true);

        LevelUtility.setCurrentLevelSpecifitcs(m_l4Specifics, true);
        StartTime();
    }
    
    public void LevelFive()
    {
        LevelState.makeArrowNeeded();
        m_GameManager.GetComponent<PlayerSwitching>().getPlayer(4);
        m_Player.SetActive(true);
        m_Player.transform.position = m_l5PlayerPosition.transform.position;
        // Disables the thief that level two may have left active.
        lbehaviours.m_Theif.SetActive(false);
        m_Player.transform.SetPositionAndRotation(m_l5PlayerPosition.transform.GetChild(0).transform.position, m_l5PlayerPosition.transform.GetChild(0).transform.rotation);

        LevelUtility.ArrowToLook(m_Player, m_l5Specifics.transform.GetChild(3).transform, true);

        LevelUtility.setInstructions("Buy some fish, snacks, frosties and chicken!", true);

        LevelUtility.setCurrentLevelSpecifitcs(m_l5Specifics, true);
        StartTime();

        m_TrollyParticles.SetActive(true);
    }
    
    /// <summary>
    /// Swaps thieves: the first thief is activated, removed from the minimap and then disabled,
    /// while m_Theif2 is activated and shown on the minimap.
    /// </summary>
    public void LevelSix()
    {
        lbehaviours.m_Theif.SetActive(true);
        LevelState.makeArrowNeeded();
        m_GameManager.GetComponent<PlayerSwitching>().getMom();
        m_Player.SetActive(true);
        m_Player.transform.position = m_l6PlayerPosition.transform.position;
        lbehaviours.m_Theif2.SetActive(true);
        lbehaviours.HideFromMiniMap(lbehaviours.m_Theif);
        lbehaviours.ShowOnMiniMap(lbehaviours.m_Theif2);
        lbehaviours.m_Theif.SetActive(false);
        
        // The second guard runs toward the player and stops 3 units away. destination holds the
        // player's Transform object, not a copied position.
        lbehaviours.m_Guard2.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance = 3f;
        lbehaviours.m_Guard2.GetComponent<HumanAIMovement>().destination = m_Player.transform;
        lbehaviours.m_Guard2.GetComponent<HumanAIMovement>().Run();
        m_Player.transform.SetPositionAndRotation(m_l6PlayerPosition.transform.GetChild(0).transform.position, m_l6PlayerPosition.transform.GetChild(0).transform.rotation);

        LevelUtility.PlayerArrowToLook(m_l6Specifics.transform.GetChild(3).transform, true);

        LevelUtility.setInstructions("A suspicious person has been detected, Go Inspect him!", true);

        LevelUtility.setCurrentLevelSpecifitcs(m_l6Specifics, true);
        StartTime();
        lbehaviours.PlayerOneTrigger2();
    }
    
    public void LevelSeven()
    {
        LevelState.makeArrowNeeded();
        // Index 5 means at least six configured characters. The instruction text is the same as
        // level three's.
        m_GameManager.GetComponent<PlayerSwitching>().getPlayer(5);
        m_Player.SetActive(true);
        m_Player.transform.position = m_l7PlayerPosition.transform.position;
        lbehaviours.m_Theif.SetActive(false);
        m_Player.transform.SetPositionAndRotation(m_l7PlayerPosition.transform.GetChild(0).transform.position, m_l7PlayerPosition.transform.GetChild(0).transform.rotation);

        LevelUtility.PlayerArrowToLook(m_l7Specifics.transform.GetChild(3).transform, true);

        LevelUtility.setInstructions("Take Trolly and find item that was out stock last time!", true);

        LevelUtility.setCurrentLevelSpecifitcs(m_l7Specifics, true);
        StartTime();
        m_TrollyParticles.SetActive(true);
    }
    
    public void LevelEight()
    {
        LevelState.makeArrowNeeded();
        // Reuses character 3 from level four, along with the same marker-pose spawning and
        // instruction text.
        m_GameManager.GetComponent<PlayerSwitching>().getPlayer(3);
        m_Player.SetActive(true);
        m_Player.transform.position = m_l8PlayerPosition.transform.position;
        lbehaviours.m_Theif.SetActive(false);
        m_Player.transform.SetPositionAndRotation(m_l8PlayerPosition.transform.position, m_l8PlayerPosition.transform.rotation);

        LevelUtility.PlayerArrowToLook(m_l8Specifics.transform.GetChild(3).transform, true);

        LevelUtility.setInstructions("New Item has been Arrived, Put them on shelf!", true);

        LevelUtility.setCurrentLevelSpecifitcs(m_l8Specifics, true);
        StartTime();
    }
    
    public void LevelNine()
    {
        LevelState.makeArrowNeeded();
        // Index 6 is the highest used by these level methods, so Players and camSettings need at
        // least seven entries.
        m_GameManager.GetComponent<PlayerSwitching>().getPlayer(6);
        m_Player.SetActive(true);
        m_Player.transform.position = m_l9PlayerPosition.transform.position;
        lbehaviours.m_Theif.SetActive(false);
        m_Player.transform.SetPositionAndRotation(m_l9PlayerPosition.transform.GetChild(0).transform.position, m_l9PlayerPosition.transform.GetChild(0).transform.rotation);

        LevelUtility.ArrowToLook(m_Player, m_l9Specifics.transform.GetChild(3).transform, true);

        LevelUtility.setInstructions("Buy some fruities, snacks, milk and meat!", true);

        LevelUtility.setCurrentLevelSpecifitcs(m_l9Specifics, true);
        StartTime();

        m_TrollyParticles.SetActive(true);
    }
    
    /// <summary>
    /// Replays level two's setup, so level ten uses the level two marker, specifics object and
    /// instruction text.
    /// </summary>
    public void LevelTen()
    {
        LevelTwo();
    }

    void hidePlayerUI()
    {
        m_SecondaryHud.SetActive(false);
        m_Joystick.SetActive(false);
    }

    void showPlayerUI()
    {
        m_SecondaryHud.SetActive(true);
        m_Joystick.SetActive(true);
    }
    
    /// <summary>
    /// Only disables the joystick and sets isfailed on GameManagerMaster; it looks that component
    /// up on each call instead of using the cached gameManagerMaster.
    /// </summary>
    void failwindow()
    {
        m_Joystick.SetActive(false);
        m_GameManager.GetComponent<GameManagerMaster>().isfailed = true;
    }
    /// <summary>
    /// Entry point for level-ending trigger volumes. Running as a coroutine lets the cleared state
    /// be signalled after a delay.
    /// </summary>
    public void Success()
    {
        StartCoroutine(successWait());
    }

    /// <summary>
    /// Only records a pose; the player is not moved.
    /// </summary>
    public void PlayerPosNRot(Vector3 Pos,Quaternion Rot)
    {
        m_PPosition = Pos;
        m_PRotation = Rot;
    }
    public GameObject getLevelSpecifics()
    {
        return CLevelSpecifics;
    }
    /// <summary>
    /// A timeScale of 0 stops anything driven by scaled time, including the countdown
    /// (Time.deltaTime becomes 0), until TutorialWait sets it back to 1.
    /// </summary>
    public void Tutorial()
    {
        Time.timeScale = 0;
        m_Joystick.SetActive(false);
    }
    /// <summary>
    /// Resumes counting from the current time value; time is not reset here.
    /// </summary>
    public void StartTime()
    {
        m_TimerPanel.SetActive(true);
        readytoGo = true;
    }
    public void DialogFinished()
    {
        
           lbehaviours.DialogClosed();
    }
    /// <summary>
    /// The wait is 2 seconds when the preference is missing or 0, and 0 seconds otherwise. After
    /// the wait, a stored 1 resumes play, a missing key or 0 pauses via Tutorial, and any other
    /// value does nothing.
    /// </summary>
    public IEnumerator TutorialWait()
    {
        float waitTime = 0;
        if (!PlayerPrefs.HasKey("Tutorial") || PlayerPrefs.GetInt("Tutorial") == 0)
        {
            waitTime = 2;
        }
        yield return new WaitForSeconds(waitTime);
        
        if (PlayerPrefs.HasKey("Tutorial"))
        {
            if (PlayerPrefs.GetInt("Tutorial") == 1)
            {
                if (Time.timeScale == 0)
                {
                    Time.timeScale = 1;
                }
                if (!m_Joystick.activeInHierarchy)
                {
                    m_Joystick.SetActive(true);
                }
                // Runs only when level one's specifics are inactive. It starts a one-kill round:
                // clock running, player at level one's marker, m_totalKill 1, people count reset,
                // spawning on and the start pop-up shown.
                if (!m_l1Specifics.activeInHierarchy)
                {
                    readytoGo = true;

                    m_Player.transform.position = m_l1PlayerPosition.transform.position;
                    m_StartText.text = "Find and kill a  bad guy patrolling around Shopping Mall!";
                    m_totalKill = 1;
                    LevelObjectsController.mPeople = 0;

                    isSpawning = true;
                    m_GameManager.GetComponent<GameManagerMaster>().ShowStartPopUp();

                }
            }
            else if (PlayerPrefs.GetInt("Tutorial") == 0)
            {
                Tutorial();
            }
        }
        else
        {
            Tutorial();
        }
    }
    public IEnumerator CloseFridgeDoor()
    {
        yield return new WaitForSeconds(2.0f);
    }
    public IEnumerator successWait()
    {
        // Level 1 only: sets the orbit axis before the orbit camera is enabled below.
        if (LevelState.CurrentLevel == 1)
        {
            m_PlayerCamera.GetComponent<RotateAroundObject>().axis = new Vector3(0, -3, 0);
        }
        m_Player.GetComponent<JoystickEvent>().Stop();
        islevelEnded = true;
        // Clearing readytoGo freezes time above zero, so Update's fail branch cannot fire for a
        // completed level.
        readytoGo = false;
        LevelState.ArrowNotNeeded();
        // Hands control from the follow camera to an orbit around the same target the follow
        // camera was tracking.
        m_PlayerCamera.GetComponent<VehicleCamera>().enabled = false;
        m_PlayerCamera.GetComponent<RotateAroundObject>().player = m_PlayerCamera.GetComponent<VehicleCamera>().target;
        m_PlayerCamera.GetComponent<RotateAroundObject>().enabled = true; 
        hidePlayerUI();
        m_Joystick.SetActive(false);
        if (SuccessParticles != null)
        {
            // The effect spawns 0.3 units behind the player along world Z.
            Instantiate(SuccessParticles, m_Player.transform.position - new Vector3(0, 0, 0.3f), Quaternion.identity);
        }
        // Lowers the game manager's audio to 0.2 so the success clip stands out; this coroutine
        // leaves it at that volume.
        m_GameManager.GetComponent<AudioSource>().volume = 0.2f;
        GetComponent<AudioSource>().PlayOneShot(SuccessAudio, 1.0f);
        // The 3-second delay lets the effect and clip play before LevelState records the level as
        // cleared.
        yield return new WaitForSeconds(3.0f);
        LevelState.MakelevelCleared();
    }

}
