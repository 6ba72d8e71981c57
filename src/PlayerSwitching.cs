/*
 * Chooses which entry of Players is under control. getPlayer gives that character the joystick
 * axes, follow camera, minimap and LevelManager.m_Player, and turns off JoystickEvent on every
 * other character. The chosen index stays in number, and the button handlers forward run, hook,
 * pick-up and shovel actions to that character's components.
 */
using UnityEngine;

/// <summary>
/// Serializable pair of a level number and a set of transforms, editable in the inspector.
/// </summary>
[System.Serializable]
public class NextItem
{
    public int level;
    public Transform[] things;

}
public class PlayerSwitching : MonoBehaviour
{
    public EasyJoystick joystick;
    public GameObject cam;
    public LevelManager levelManager;
    public MapCanvasController minimap;
    [System.Serializable]
    public class PersonSpecCamSettings
    {
        public float height;
        public float distance;
        public float angle;
    }
    public GameObject[] Players;
    /// <summary>
    /// Parallel to Players: camSettings[i] configures the follow camera for Players[i], so it must
    /// be at least as long.
    /// </summary>
    public PersonSpecCamSettings[] camSettings;
    int number;

    /// <summary>
    /// Neither array is bounds-checked here, so no must index both Players and camSettings. Forward
    /// speed is reset to 3 and the run animation cleared, so the chosen character starts walking.
    /// </summary>
    public void getPlayer(int no)
    {
        number = no;
       
        Players[number].gameObject.GetComponent<JoystickEvent>().enabled = true;
        joystick.XAxisTransform = Players[number].transform;
        joystick.YAxisTransform = Players[number].transform;
        cam.GetComponent<Utiltiy.VehicleCamera>().target = Players[number].transform;
        Players[number].GetComponent<JoystickEvent>().stick.speed.y = 3;
        Players[number].GetComponent<Animator>().SetBool("run", false);
        levelManager.m_Player = Players[number];
        cam.GetComponent<Utiltiy.VehicleCamera>().height = camSettings[number].height;
        cam.GetComponent<Utiltiy.VehicleCamera>().distance = camSettings[number].distance;
        cam.GetComponent<Utiltiy.VehicleCamera>().Angle = camSettings[number].angle;
        if (minimap != null)
        {
            minimap.playerTransform = Players[number].transform;
        }
        for (int i = 0; i < Players.Length; i++)
        {
            if (i != number)
            {
                Players[i].gameObject.GetComponent<JoystickEvent>().enabled = false;
            }
        }
        Utiltiy.GameManagerMaster.instance.PauseCamMovement();
    }
    public void getDad()
    {
        getPlayer(0);
        number = 0;
    }
    public void getMom()
    {
        getPlayer(1);
        number = 1;
    }
    public void getSon()
    {
        getPlayer(2);
        number = 2;
    }
    public void getDaughter()
    {
        getPlayer(3);
        number = 3;
    }

    /// <summary>
    /// The action handlers check number first and do nothing, rather than throw, when it is out of
    /// range.
    /// </summary>
    public void Run()
    {
        if(number >= 0 && number < Players.Length)
        {
            Players[number].GetComponent<JoystickEvent>().Run();
        }
    }

    public void HookItem()
    {
        if (number >= 0 && number < Players.Length)
        {
            Players[number].GetComponent<HookItem>().HookIt();
        }
    }
    public void UnHook()
    {
        if (number >= 0 && number < Players.Length)
        {
            Players[number].GetComponent<HookItem>().UnHookItem();
        }
    }
    public void PickUp()
    {
        if (number >= 0 && number < Players.Length)
        {
            Players[number].GetComponent<PlayerController>().PickUpItem();
        }
    }
    public void UseShovel()
    {
        if (number >= 0 && number < Players.Length)
        {
            Players[number].GetComponent<PlayerController>().UseShovel();
        }
    }
    /// <summary>
    /// Cycles to the next character and wraps to 0. With 4 Players and number 3, 3 + 1 &lt; 4
    /// fails, so index 0 is chosen. number += 1 updates the field before getPlayer reads it.
    /// </summary>
    public void getNewPlayer()
    {
       
        if (number + 1 < Players.Length && number >= 0)
        {
            getPlayer(number += 1);
        }
        else
        {
            number = 0;
            getPlayer(number);
        }
    }

    public GameObject getCurrentPlayer()
    {
        return Players[number];
    }
}
