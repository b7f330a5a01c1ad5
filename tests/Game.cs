using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a level through Play's builders and steps frames with held keys, as Play does.
/// </summary>
public static class Game
{
    public static PlayerControl Load(int buildIndex)
    {
        if (SceneManager.sceneCountInBuildSettings == 0)
        {
            Levels.Register();
        }
        Application.isQuitRequested = false;
        SceneManager.LoadScene(buildIndex);
        Step(1);
        return Bird;
    }

    // Falls in and lands, as every level starts.
    public static PlayerControl Land(int buildIndex)
    {
        Load(buildIndex);
        Step(40);
        return Bird;
    }

    public static PlayerControl Bird => GameObject.Find("Bird").GetComponent<PlayerControl>();

    public static Animator Anim(string name) => GameObject.Find(name).GetComponent<Animator>();

    public static void Step(int frames, float horizontal = 0, bool jump = false, KeyCode? pressed = null)
    {
        Input.horizontal = horizontal;
        Input.jump = jump;
        if (pressed != null)
        {
            Input.pressed.Add(pressed.Value);
        }
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }
}
