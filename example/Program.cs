/*
 * Drives the game without a screen, from a script of actions read on standard input. It takes the
 * level from the first argument (1 if there is none), builds the scene and prints what the screen
 * shows. It then reads one action per line, echoes it, applies it through Scene, advances one 0.05
 * s frame and prints the screen again. Show only reads the scene's objects and texts: the HUD
 * windows and registered buttons that are active, the current player, the trolley and the walkers
 * that are active.
 */
using System;
using System.Linq;
using UnityEngine;
using Utiltiy;

// The start: what Unity does when the level menu has put a level into LevelState.CurrentLevel and
// the game's scene loads. Frames last 1/20 s; the player's actions come from standard input.
LevelState.CurrentLevel = args.Length > 0 ? int.Parse(args[0]) : 1;
Scene scene = Scene.Load();
Show();
string line;
while ((line = Console.ReadLine()) != null)
{
    // RemoveEmptyEntries treats a run of spaces as one separator, so a blank or all-space line
    // yields no words and is skipped without an echo or a frame.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    Console.WriteLine("> " + line.Trim());
    switch (words[0])
    {
        case "wait":
            // Wait runs its own frames and then falls through to the frame below, so "wait 1"
            // advances 21 frames in all.
            Scene.Wait(float.Parse(words[1]));
            break;
        case "press":
            if (!scene.Press(words[1]))
            {
                Console.WriteLine("no " + words[1] + " button on the screen");
            }
            break;
        case "stick":
            scene.joystick.JoystickAxis = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
            break;
        case "enter":
        case "leave":
            // An unknown zone, like an absent button, still breaks to the frame below, so time
            // moves one frame anyway.
            if (!scene.zones.ContainsKey(words[1]))
            {
                Console.WriteLine("no zone " + words[1] + "; zones: " + string.Join(", ", scene.zones.Keys));
            }
            else if (words[0] == "enter")
            {
                scene.Enter(words[1]);
            }
            else
            {
                scene.Leave(words[1]);
            }
            break;
        default:
            Console.WriteLine("actions: wait S, press NAME, stick X Y, enter NAME, leave NAME");
            // Continue, unlike break, skips both the frame and Show for an unknown action.
            continue;
    }
    Engine.Frame(0.05f);
    Show();
}

// What the screen shows.
void Show()
{
    string[] windows = { "Tutorial", "StartPopUp", "Hint", "Dialog", "FailWindow", "LevelComplete" };
    // The timer reads "-" while TimerPanel is inactive.
    Console.WriteLine("  timer: " + (scene.levelManager.m_TimerPanel.activeInHierarchy ? scene.timeText.text : "-")
        + " | instructions: " + scene.insText.text);
    if (scene.startText.gameObject.activeInHierarchy)
    {
        Console.WriteLine("  pop-up: " + scene.startText.text);
    }
    if (scene.hintText.gameObject.activeInHierarchy)
    {
        Console.WriteLine("  hint: " + scene.hintText.text);
    }
    Transform hud = scene.hud.transform;
    // A window counts as open by its own activeSelf, even if the HUD itself were inactive.
    Console.WriteLine("  open: " + string.Join(", ", Enumerable.Range(0, hud.childCount).Select(i => hud.GetChild(i).gameObject).Where(g => windows.Contains(g.name) && g.activeSelf).Select(g => g.name))
        + " | buttons: " + string.Join(", ", scene.buttons.Where(b => b.Value.gameObject.activeInHierarchy).Select(b => b.Key)));
    Console.WriteLine("  " + scene.Player.name + " at " + scene.Player.transform.position);
    if (scene.trolley.activeInHierarchy)
    {
        Console.WriteLine("  trolley at " + scene.trolley.transform.position + " with " + scene.trolley.GetComponent<TrollyController>().CartItems.Count + " items");
    }
    foreach (GameObject walker in new[] { scene.theif, scene.theif2, scene.guard }.Where(w => w.activeInHierarchy))
    {
        Console.WriteLine("  " + walker.name + " at " + walker.transform.position + (walker.GetComponent<Animator>().GetBool("run") ? ", running" : ""));
    }
}
