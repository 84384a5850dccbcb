/*
 * Plays the game through the scenes that stubs/Player builds: buttons are clicked by object name,
 * components are read by name, and private script fields are reached through reflection. xUnit
 * makes a new instance for each test, so the constructor's Boot reloads the main scene every time
 * and marks the previous test's objects destroyed. Job tests follow one action each and check the
 * texts, sprites, glyph rows and dot positions it leaves. Rule tests fix the aliens' stats, or
 * reboot until a temperament comes up, and then play out ten days.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Through the player's own scenes; one class, so the engine's static state is never shared by two tests at once.
public class GameTests
{
    public GameTests()
    {
        Player.Boot();
    }

    #region Helpers
    /// <summary>
    /// Invokes onClick directly, without the enabled and active check that Player.Main makes, so a
    /// locked button still fires here.
    /// </summary>
    static void Click(string name)
    {
        Player.Objects[name].GetComponent<Button>().onClick.Invoke();
    }

    static T Get<T>(string name) where T : Component
    {
        return Player.Objects[name].GetComponent<T>();
    }

    /// <summary>
    /// Finds only non-public instance fields; a wrong name gives null, and the caller's GetValue or
    /// SetValue then throws.
    /// </summary>
    static FieldInfo Field(object script, string name)
    {
        return script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
    }

    static List<string> Words()
    {
        // Returns the controller's own list, not a copy; the tests take index 0 as day one's word
        // and index 1 as day two's.
        return (List<string>)Field(Get<GameController>("Game"), "incomingWords").GetValue(Get<GameController>("Game"));
    }

    static List<Transform> Children(string name)
    {
        return Player.Objects[name].transform.Cast<Transform>().ToList();
    }

    static IEnumerable<string> Glyphs(string words)
    {
        // Maps each letter to a sprite name by its offset from 'A', padded to two digits: 'A'
        // gives glyph00 and 'K' gives glyph10.
        return words.Select(letter => $"glyph{letter - 'A':00}");
    }

    static WordsController.WordData WordFile()
    {
        // Parses wordData.json under Assets/StreamingAssets beside the test binary, so the tests
        // can compare against the file's own war, peace and ambiguous lists.
        return JsonUtility.FromJson<WordsController.WordData>(File.ReadAllText(Application.dataPath + "/StreamingAssets/wordData.json"));
    }
    #endregion

    #region Jobs
    [Fact]
    public void MenuSetsTheWindowAndStartsTheGameAtDayOne()
    {
        Assert.Equal((800, 600, false), (Screen.width, Screen.height, Screen.fullScreen));
        Click("Start");
        Assert.Equal("game", SceneManager.GetActiveScene().name);
        Assert.Equal("Day 1", Get<Text>("Day").text);
    }

    [Fact]
    public void GameStartsWithDayOnesMessageAndTheForegroundPlays()
    {
        Click("Start");
        Assert.Equal(Glyphs(Words()[0]), Children("Alien Message").Select(glyph => glyph.GetComponent<Image>().sprite.name));
        for (char letter = 'A'; letter <= 'Z'; letter++)
        {
            Assert.False(Get<LetterController>("Game").CheckComplete(letter.ToString()));
        }
        Assert.Equal("Foreground0", Get<Image>("Foreground").sprite.name);
        // Two quarter-second frames take the clock to 0.5 s, and by then the foreground must show
        // its next frame.
        MonoBehaviour.Step(0.25f);
        MonoBehaviour.Step(0.25f);
        Assert.Equal("Foreground1", Get<Image>("Foreground").sprite.name);
    }

    [Fact]
    public void ResearchOpensTheLockedPromptAndHoverIsFelt()
    {
        Click("Start");
        foreach ((string research, string prompt) in new[] { ("Research Peace", "Confirm Peace Research?"), ("Research War", "Confirm War Research?") })
        {
            Click(research);
            Assert.True(Player.Objects["Confirm"].activeSelf);
            Assert.Equal(prompt, Get<Text>("Confirm Text").text);
            Assert.False(Get<Button>("Research Peace").enabled || Get<Button>("Research War").enabled);
        }

        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Output is captured so that the hover text can be told apart from the exit text. The
        // console is restored before asserting, so a failure does not leave it redirected for
        // other tests.
        Console.SetOut(output);
        Get<EventTrigger>("Research Peace").OnPointerEnter(null);
        string hovered = output.ToString();
        Get<EventTrigger>("Research Peace").OnPointerExit(null);
        Console.SetOut(console);
        Assert.Equal("Mouse Hover" + Environment.NewLine, hovered);
        Assert.Equal(hovered + "Mouse Exit" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void NoClosesThePromptAndUnlocksResearch()
    {
        Click("Start");
        Click("Research War");
        Click("No");
        Assert.False(Player.Objects["Confirm"].activeSelf);
        Assert.True(Get<Button>("Research Peace").enabled && Get<Button>("Research War").enabled);
    }

    [Fact]
    public void YesPlacesADotDecodesALetterAndMovesToTheNextDay()
    {
        Click("Start");
        // Read before the clicks, since this is the letter that the peace research and Yes must
        // then mark complete.
        string letter = (string)Field(Get<GameController>("Game"), "researchLetter").GetValue(Get<GameController>("Game"));
        Click("Research Peace");
        Click("Yes");
        Transform legend = Children("Legends").Single();
        Assert.Equal(letter + " =", legend.GetComponentsInChildren<Text>().Single().text);
        Assert.Equal(Glyphs(letter), legend.GetComponentsInChildren<Image>().Select(image => image.sprite.name));
        Assert.True(Get<LetterController>("Game").CheckComplete(letter));
        Assert.Equal("Day 2", Get<Text>("Day").text);
        Assert.Equal(Glyphs(Words()[0] + Words()[1]), Children("Alien Message").Select(glyph => glyph.GetComponent<Image>().sprite.name));
        Assert.Equal(2, Children("Alien Message").Select(glyph => glyph.localPosition.y).Distinct().Count());
        Assert.True(Get<Button>("Research War").enabled);

        foreach (string research in new[] { "Research War", "Research Peace", "Research War" })
        {
            Click(research);
            Click("Yes");
        }
        // Dots appear in click order at y -113, and each side's second dot sits 30 nearer the
        // centre: peace goes 196 then 166, war goes -208.4 then -178.4.
        Assert.Equal(new[] { ("Peace Dot(Clone)", 196f, -113f), ("War Dot(Clone)", -208.4f, -113f), ("Peace Dot(Clone)", 166f, -113f), ("War Dot(Clone)", -178.4f, -113f) },
            Children("Dots").Select(dot => (dot.gameObject.name, dot.localPosition.x, dot.localPosition.y)));
    }

    [Fact]
    public void RestartGivesAFreshGameAndHelpOpensTheMenu()
    {
        Click("Start");
        Click("Research War");
        Click("Yes");
        Click("Restart");
        Assert.Equal("Day 1", Get<Text>("Day").text);
        Assert.Empty(Children("Legends"));
        Assert.Empty(Children("Dots"));
        Assert.Equal(Words()[0].Length, Children("Alien Message").Count);
        Click("Help");
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        Assert.True(Player.Objects.ContainsKey("Start"));
    }

    [Fact]
    public void WordDataIsDrawnFromTheFileWithoutRepeats()
    {
        // Built outside any scene load, so no Start runs for it and LoadWordData is called by
        // hand.
        WordsController words = new GameObject("Words").AddComponent<WordsController>();
        words.LoadWordData();
        WordsController.WordData file = WordFile();
        int total = words.TotalWordCount();
        HashSet<string> drawn = new HashSet<string>();
        // Draws as many words of each kind as the file lists. Every draw must belong to that kind,
        // never repeat, and lower TotalWordCount by one, so the count ends exactly at zero.
        foreach ((List<string> kind, Func<string> draw) in new (List<string>, Func<string>)[] { (file.war, words.GetRandomWarText), (file.peace, words.GetRandomPeaceText), (file.ambiguous, words.GetRandomAmbiguousText) })
        {
            foreach (string _ in kind)
            {
                string word = draw();
                Assert.Contains(word, kind);
                Assert.True(drawn.Add(word));
                Assert.Equal(--total, words.TotalWordCount());
            }
        }
        Assert.Equal(0, total);
    }
    #endregion

    #region Rules
    [Fact]
    public void AfterDayTenEachOutcomeShowsItsTextAndFrame()
    {
        // alienWar is set to 9 - alienPeace, and peaceResearch is how many of the ten days pick
        // peace. For example, (5, 6) means five peace to four war, with six peace days and four
        // war days, and it must end in a peace win with the SuccessPeace frame.
        foreach ((int alienPeace, int peaceResearch, string text, string frame) in new[] {
            (5, 6, "You win the game! With Peace!", "SuccessPeace"), (4, 4, "You win the game! With War!", "SuccessInvasion"),
            (5, 5, "You Lose the game! With Peace!", "FailPeace"), (4, 5, "You Lose the game! With War!", "FailInvasion") })
        {
            Player.Boot();
            Click("Start");
            Field(Get<StatsController>("Game"), "alienPeace").SetValue(Get<StatsController>("Game"), alienPeace);
            Field(Get<StatsController>("Game"), "alienWar").SetValue(Get<StatsController>("Game"), 9 - alienPeace);
            for (int day = 1; day <= 10; day++)
            {
                Assert.False(Player.Objects["End"].activeSelf);
                Click(day <= peaceResearch ? "Research Peace" : "Research War");
                Click("Yes");
            }
            Assert.True(Player.Objects["End"].activeSelf && Player.Objects["Background"].activeSelf);
            Assert.Equal(text, Get<Text>("End Text").text);
            Assert.Equal(frame, Get<Image>("Background").sprite.name);
            // Ten distinct legend texts show that each of the ten days decoded a different letter.
            Assert.Equal(10, Children("Legends").Select(legend => legend.GetComponentsInChildren<Text>().Single().text).Distinct().Count());
        }
    }

    [Fact]
    public void WordPoolLeansToTheAliensTemperament()
    {
        WordsController.WordData file = WordFile();
        foreach (bool peace in new[] { true, false })
        {
            do
            {
                // Reboots until isPeaceHigher gives the wanted side; the loop ends only when a
                // boot yields it.
                Player.Boot();
                Click("Start");
            }
            while (Get<StatsController>("Game").isPeaceHigher() != peace);
            List<string> pool = Words();
            // The pool holds eleven distinct words. Peace-leaning aliens give five peace and three
            // war words, war-leaning aliens the reverse, with three ambiguous words either way.
            Assert.Equal(11, pool.Distinct().Count());
            Assert.Equal(peace ? 5 : 3, pool.Count(file.peace.Contains));
            Assert.Equal(peace ? 3 : 5, pool.Count(file.war.Contains));
            Assert.Equal(3, pool.Count(file.ambiguous.Contains));
        }
    }
    #endregion
}
