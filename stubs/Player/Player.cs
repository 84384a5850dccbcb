// Stands in for the Unity player. It builds the scenes "main" and "game" in code (no scene files),
// fills the scripts' serialized fields by name as a scene file would, turns each typed line into a
// click ("hover NAME" sends a button's pointer-enter, then pointer-exit) after one frame step by the
// real time elapsed, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    // The objects of the active scene that the player built, by name.
    public static readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();

    static Player()
    {
        SceneManager.sceneLoaded += Build;
    }

    public static void Main()
    {
        Boot();
        Show();
        Stopwatch frame = Stopwatch.StartNew();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // One frame for the real time that passed while the line was typed; the click lands after it.
            MonoBehaviour.Step((float)frame.Elapsed.TotalSeconds);
            frame.Restart();
            string name = line.StartsWith("hover ") ? line.Substring(6) : line;
            // Only the objects the player built for the current scene are found by name, so clones
            // made by the scripts can't be clicked or hovered, though they are shown on screen.
            Button button = Objects.GetValueOrDefault(name)?.GetComponent<Button>();
            if (button == null)
            {
                Console.WriteLine("There is no button " + name);
            }
            else if (name != line)
            {
                // Enter and exit fire back to back, even on an inactive button, whereas Unity
                // sends pointer events only to active, enabled components under the pointer.
                button.GetComponent<EventTrigger>()?.OnPointerEnter(null);
                button.GetComponent<EventTrigger>()?.OnPointerExit(null);
            }
            else if (button.enabled && button.gameObject.activeInHierarchy)
            {
                // A click needs only the Button enabled and its object active in the hierarchy;
                // there is no interactable flag and no raycast, so a button covered by another
                // panel is still clicked here, unlike in Unity.
                button.onClick.Invoke();
            }
            else
            {
                Console.WriteLine(name + " can't be clicked");
            }
            Show();
        }
    }

    public static void Boot()
    {
        SceneManager.LoadScene("main");
    }

    #region Scenes
    static void Build(Scene scene)
    {
        Objects.Clear();
        Transform canvas = Make("Canvas", null).transform;
        if (scene.name == "main")
        {
            MainMenu menu = Make("Main Menu", null, typeof(MainMenu)).GetComponent<MainMenu>();
            Make("Start", canvas, typeof(Button)).GetComponent<Button>().onClick.AddListener(() => menu.StartGame("game"));
            return;
        }

        GameObject game = Make("Game", null, typeof(WordsController), typeof(LetterController), typeof(StatsController), typeof(GameController));
        Make("Background", canvas, typeof(Image), typeof(SpriteAnimation));
        Make("Foreground", canvas, typeof(Image), typeof(SpriteAnimation));
        Make("Day", canvas, typeof(Text));
        Make("Help", canvas, typeof(Button));
        Make("Research Peace", canvas, typeof(Button));
        Make("Research War", canvas, typeof(Button));
        Make("Legends", canvas);
        Make("Alien Message", canvas);
        Make("Dots", canvas);
        Transform confirm = Make("Confirm", canvas).transform;
        Make("Confirm Text", confirm, typeof(Text));
        Make("Yes", confirm, typeof(Button));
        Make("No", confirm, typeof(Button));
        Transform end = Make("End", canvas).transform;
        Make("End Text", end, typeof(Text));
        Make("Restart", end, typeof(Button));

        // Prefabs: outside the canvas, cloned by the scripts.
        Make("Letter", null, typeof(Letter));
        Make("Glyph", null, typeof(Image));
        Transform legend = Make("Legend", null).transform;
        Make("Legend Text", legend, typeof(Text));
        Make("Legend Glyph", legend, typeof(Image));
        Make("Peace Dot", null, typeof(Image));
        Make("War Dot", null, typeof(Image));

        Fill(game.GetComponent<GameController>(), "btnHelp", "Help", "btnResearchWar", "Research War", "btnResearchPeace", "Research Peace",
            "confirmPanel", "Confirm", "confirmText", "Confirm Text", "roundText", "Day", "btnYes", "Yes", "btnNo", "No",
            "endPanel", "End", "restartText", "End Text", "btnRestart", "Restart", "backgroundAnim", "Background", "foregroundAnim", "Foreground",
            "peaceDot", "Peace Dot", "warDot", "War Dot", "DotsObject", "Dots");
        Fill(game.GetComponent<LetterController>(), "letterPrefab", "Letter", "textPrefab", "Glyph", "LegendsPanel", "Legends",
            "AlienMsgPanel", "Alien Message", "legendPref", "Legend");
    }

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        foreach (Type component in components)
        {
            gameObject.AddComponent(component);
        }
        Objects[name] = gameObject;
        return gameObject;
    }

    // Sets each named serialized field to the named object, or to its component of the field's type.
    static void Fill(MonoBehaviour script, params string[] fieldsAndObjects)
    {
        for (int i = 0; i < fieldsAndObjects.Length; i += 2)
        {
            FieldInfo field = script.GetType().GetField(fieldsAndObjects[i], BindingFlags.Instance | BindingFlags.NonPublic);
            GameObject value = Objects[fieldsAndObjects[i + 1]];
            field.SetValue(script, field.FieldType == typeof(GameObject) ? value : value.GetComponent(field.FieldType));
        }
    }
    #endregion

    #region Screen
    static void Show()
    {
        Console.WriteLine($"-- Window {Screen.width}x{Screen.height} {(Screen.fullScreen ? "full screen" : "windowed")}");
        Show(Objects["Canvas"].transform, "");
    }

    static void Show(Transform parent, string indent)
    {
        if (parent.gameObject.name == "Alien Message")
        {
            // The glyphs of one message row stand on one line.
            foreach (IGrouping<float, Transform> row in parent.Cast<Transform>().GroupBy(glyph => glyph.localPosition.y))
            {
                Console.WriteLine(indent + string.Join(" ", row.Select(glyph => glyph.GetComponent<Image>().sprite.name)));
            }
            return;
        }
        foreach (Transform child in parent)
        {
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            Text text = child.GetComponent<Text>();
            Sprite sprite = child.GetComponent<Image>()?.sprite;
            Vector3 at = child.localPosition;
            Console.WriteLine(indent + child.gameObject.name + (text != null ? ": " + text.text : "") + (sprite != null ? " [" + sprite.name + "]" : "")
                + (at.x != 0 || at.y != 0 ? $" at {at.x:0.##}, {at.y:0.##}" : ""));
            Show(child, indent + "  ");
        }
    }
    #endregion
}
