using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes of play/ frame by frame, as a player at the keys would.
/// </summary>
static class Race
{
    public const float frame = 1f / 30f;
    public static List<string> sounds = new List<string>();

    static Race()
    {
        Scenes.Register();
        AudioSource.played += sounds.Add;
    }

    public static void Menu()
    {
        sounds.Clear();
        SceneManager.LoadSceneAsync("MainMenu");
        Run(2 * frame);
    }

    public static ButtonPlay Click(string buttonName)
    {
        Button button = UnityEngine.Object.FindObjectsOfType<Button>().Single(found => found.gameObject.name == buttonName);
        button.onClick.Invoke();
        return button.GetComponent<ButtonPlay>();
    }

    /// <summary>
    /// Chooses a difficulty in the menu and waits until GamePlay has started.
    /// </summary>
    public static ButtonPlay Load(string difficulty)
    {
        Menu();
        ButtonPlay chosen = Click(difficulty);
        Assert.True(RunUntil(() => GameManager.Instance, 10f));
        Run(frame);
        return chosen;
    }

    /// <summary>
    /// Loads GamePlay, clicks the intro's start button and runs the countdown.
    /// </summary>
    public static GameManager Start(string difficulty)
    {
        Load(difficulty);
        Click("Mulai");
        Assert.True(RunUntil(() => GameManager.Instance.isPlaying, 5f));
        return GameManager.Instance;
    }

    public static void Run(float seconds)
    {
        for (float time = 0f; time < seconds; time += frame)
        {
            Engine.Step(frame);
        }
    }

    public static bool RunUntil(Func<bool> done, float seconds)
    {
        for (float time = 0f; time < seconds && !done(); time += frame)
        {
            Engine.Step(frame);
        }
        return done();
    }

    public static void Press(KeyCode key, string text)
    {
        Input.Press(key, text);
        Engine.Step(frame);
    }

    /// <summary>
    /// Presses an action key, then types the word that it shows, a letter a frame.
    /// </summary>
    public static void Act(KeyCode key)
    {
        Press(key, "");
        foreach (char letter in TypingManager.Instance.textShowen.text)
        {
            Press((KeyCode)letter, letter.ToString());
        }
    }
}
