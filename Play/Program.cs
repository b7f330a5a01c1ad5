/*
 * Runs the game from the console. It registers and loads the first level, then reads lines until
 * input ends or the game asks to quit. For each line it sets the held direction and Jump and
 * queues R or Esc presses. It then runs the given number of frames with those keys held and prints
 * one summary built by State.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Does the engine host's part: loads the first level, then for each typed line holds its keys for its
// frames and prints the state.
const string KnownWords = "left right jump r esc, then a number of frames (1 when left out), e.g. right jump 12";
Levels.Register();
SceneManager.LoadScene(0);
// LoadScene only sets a pending index, so this frame is what builds Level1 before any line is
// read.
Engine.Frame();
Console.WriteLine("Type keys and frames: " + KnownWords);
int frame = 0;
string line;
while (!Application.isQuitRequested && (line = Console.ReadLine()) != null)
{
    float horizontal = 0;
    bool jump = false;
    int frames = 1;
    bool known = true;
    foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        switch (word)
        {
            case "left": horizontal -= 1; break;
            // Left and right add up, so both on one line give 0.
            case "right": horizontal += 1; break;
            case "jump": jump = true; break;
            case "r": Input.pressed.Add(KeyCode.R); break;
            case "esc": Input.pressed.Add(KeyCode.Escape); break;
            // Any other word must be a positive count. The last count on the line wins: "right 3
            // 5" runs 5 frames.
            default: known &= int.TryParse(word, out frames) && frames > 0; break;
        }
    }
    if (!known)
    {
        // Presses queued from a refused line are dropped so they don't fire with the next line.
        Input.pressed.Clear();
        Console.WriteLine("Known: " + KnownWords);
        continue;
    }
    Input.horizontal = horizontal;
    Input.jump = jump;
    for (int i = 0; i < frames && !Application.isQuitRequested; i++)
    {
        Engine.Frame();
        frame++;
    }
    Console.WriteLine(State());
}
if (Application.isQuitRequested)
{
    Console.WriteLine("The game quit.");
}

string State()
{
    Scene scene = SceneManager.GetActiveScene();
    PlayerControl pc = GameObject.Find("Bird").GetComponent<PlayerControl>();
    FeatherIconControl icons = GameObject.Find("Icons").GetComponent<FeatherIconControl>();
    Vector3 p = pc.transform.position;
    string state = $"{scene.name} frame {frame}: bird ({p.x:0.00}, {p.y:0.00}) speedX {pc.speedX:0.00} speedY {pc.speedY:0.00}"
        + $" jumps {pc.jumpTimes} {(pc.isOnGround ? "on ground" : "in air")}{(pc.isGliding ? " gliding" : "")}"
        + $" icons {Mark(icons.icon1)}{Mark(icons.icon2)}{Mark(icons.icon3)}"
        + (icons.no.GetBool("NoTrigger") ? " NO JUMP LEFT" : "")
        + $" door {(GameObject.Find("Door").GetComponent<NextDoor>().isLocked ? "locked" : "open")}";
    // The cue is reset after printing, so each line shows it only for presses since the last
    // report.
    icons.no.ResetTrigger("NoTrigger");
    // Level1 holds the key and the feather, Level2 the spring.
    if (scene.buildIndex == 0)
    {
        state += $" key {(GameObject.Find("Key") != null ? "there" : "taken")} feather {Used("Feather")}";
    }
    else
    {
        state += $" spring {Used("Spring")}";
    }
    return state;
}

string Mark(Animator icon)
{
    return icon.GetBool("IsHave") ? "#" : "-";
}

string Used(string name)
{
    return GameObject.Find(name).GetComponent<Animator>().GetBool("IsExist") ? "there" : "used";
}
