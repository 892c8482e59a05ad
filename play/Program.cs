/*
 * Runs the scenes in a console: each registered builder is wrapped to print the scene's name and
 * reset a frame count, then Engine is stepped about every 33 ms with the measured elapsed time.
 * Text changes on active objects and played sounds are printed through the events hooked here. One
 * waiting key per frame moves over the active buttons, clicks one or goes to Input, and two frames
 * after a load the buttons and end pictures are read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Does the Unity player's part in a terminal: loads the scenes, runs about 30 frames a second,
/// turns keys into button clicks and Input, and prints what the scenes show and play.
/// </summary>
public class Program
{
    /// <summary>
    /// The active buttons last found and the index into them; Select is reached only while the
    /// array is non-empty.
    /// </summary>
    static Button[] buttons = new Button[0];
    static int selected;
    static int framesSinceLoad;

    public static void Main()
    {
        Scenes.Register();
        // Loops over a copy of the keys so entries can be replaced inside the loop; build keeps
        // the unwrapped builder for the new one to call.
        foreach (string sceneName in new List<string>(SceneManager.builders.Keys))
        {
            Action build = SceneManager.builders[sceneName];
            SceneManager.builders[sceneName] = () =>
            {
                Console.WriteLine("== " + sceneName);
                build();
                framesSinceLoad = 0;
            };
        }
        TextMeshProUGUI.changed += text =>
        {
            if (text.gameObject.activeInHierarchy)
            {
                Console.WriteLine(text.gameObject.name + ": " + text.text);
            }
        };
        AudioSource.played += clipName => Console.WriteLine("sound: " + clipName);
        Console.WriteLine("Up/Down choose, Enter clicks; Space, Tab (Left Shift), 1, 2 and 3 show a word, letters type it; Esc quits.");

        SceneManager.LoadSceneAsync("MainMenu");
        Stopwatch clock = Stopwatch.StartNew();
        float sinceReport = 0f;
        // A key is read only when one is waiting, so at most one key is handled per frame; only
        // Esc makes Press return false and end the loop.
        while (!Console.KeyAvailable || Press(Console.ReadKey(true)))
        {
            Thread.Sleep(33);
            float deltaTime = (float)clock.Elapsed.TotalSeconds;
            clock.Restart();
            Engine.Step(deltaTime);

            // A new scene's Start runs on the frame after its load.
            framesSinceLoad++;
            // The loading Step runs the builder, which sets the count to 0, and it then becomes 1;
            // the next Step runs Start and makes it 2, so the pictures are printed once, after
            // Start.
            if (framesSinceLoad == 2)
            {
                ShowPicture();
            }
            if (framesSinceLoad >= 2)
            {
                RefreshButtons();
            }

            sinceReport += deltaTime;
            // sinceReport is reset only here, so it keeps growing in the menu and the first report
            // comes on the first frame a GameManager is playing.
            if (sinceReport >= 1f && GameManager.Instance && GameManager.Instance.isPlaying)
            {
                sinceReport = 0f;
                CanvasManager hud = GameManager.Instance.canvasManager;
                Console.WriteLine(string.Format("energy {0:0}  range: you {1:0}, rival 1 {2:0}, rival 2 {3:0}",
                    GameManager.Instance.characterControl.sliderEnergy.value, hud.sliderRangePlayer.value,
                    hud.sliderRangeOpponent1.value, hud.sliderRangeOpponent2.value));
            }
        }
    }

    /// <summary>
    /// One key a frame, as the event system and Input would see it. Esc returns false.
    /// </summary>
    static bool Press(ConsoleKeyInfo key)
    {
        if (key.Key == ConsoleKey.Escape)
        {
            return false;
        }
        if (buttons.Length > 0 && key.Key == ConsoleKey.UpArrow)
        {
            // Wraps around: with 3 buttons and 0 selected, (0 + 3 - 1) % 3 selects 2, and Down
            // from 2 gives (2 + 1) % 3 = 0.
            Select((selected + buttons.Length - 1) % buttons.Length);
        }
        else if (buttons.Length > 0 && key.Key == ConsoleKey.DownArrow)
        {
            Select((selected + 1) % buttons.Length);
        }
        else if (buttons.Length > 0 && key.Key == ConsoleKey.Enter && buttons[selected])
        {
            // buttons[selected] in the condition is false for a destroyed button, so such a button
            // is not clicked.
            buttons[selected].onClick.Invoke();
        }
        else if (key.Key == ConsoleKey.Tab)
        {
            // A terminal does not report Left Shift alone.
            Input.Press(KeyCode.LeftShift, "");
        }
        else if (char.IsLetterOrDigit(key.KeyChar) || key.KeyChar == ' ')
        {
            // The lower-cased character is cast to a KeyCode, so 'A' and 'a' both give 97, Unity's
            // KeyCode.A, and a space gives 32; the typed character itself goes along as the
            // string.
            Input.Press((KeyCode)char.ToLower(key.KeyChar), key.KeyChar.ToString());
        }
        return true;
    }

    static void RefreshButtons()
    {
        Button[] active = UnityEngine.Object.FindObjectsOfType<Button>();
        // The arrays match only with the same buttons by reference in the same order, so the
        // selection resets to the first button only when the shown buttons change.
        if (active.SequenceEqual(buttons))
        {
            return;
        }
        buttons = active;
        selected = 0;
        if (buttons.Length > 0)
        {
            Select(0);
        }
    }

    /// <summary>
    /// The selected button's label turns in, the one left turns out.
    /// </summary>
    static void Select(int index)
    {
        // Turns the old label out before moving the index; the printout puts the selected name in
        // brackets, as in "buttons: Mudah  [Sedang]  Sulit".
        buttons[selected].GetComponent<TextButton>()?.SetOut();
        selected = index;
        buttons[selected].GetComponent<TextButton>()?.SetIn();
        Console.WriteLine("buttons: " + string.Join("  ", buttons.Select((button, i) => i == selected ? "[" + button.gameObject.name + "]" : button.gameObject.name)));
    }

    static void ShowPicture()
    {
        foreach (EndManager end in UnityEngine.Object.FindObjectsOfType<EndManager>())
        {
            foreach (GameObject picture in end.listObject)
            {
                if (picture.activeSelf)
                {
                    Console.WriteLine("picture: " + picture.name);
                }
            }
        }
    }
}
