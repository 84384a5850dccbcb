/*
 * Runs one game of decoding alien messages over a fixed number of days. Start wires the UI
 * buttons, builds a word pool from WordsController and shows the first word through
 * LetterController. Each day the player picks peace or war research and confirms it on a panel.
 * ConfirmYes then records the choice in StatsController, and NextRound reveals one more alien
 * letter and shows the next word. After the last day NextRound compares the player's totals with
 * the aliens' hidden stance in StatsController to pick one of four endings. incomingWords and
 * incompleteLetters are filled once at start and then used up round by round.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System.Linq;

[RequireComponent(typeof(LetterController))]
[RequireComponent(typeof(StatsController))]
public class GameController : MonoBehaviour
{
    [Header("Settings")]
    [SerializeField] private int maxRound = 10;
    /// <summary>
    /// Current day, starting at 1. It is also the 1-based index into incomingWords and the
    /// multiplier for research cost.
    /// </summary>
    private int round = 1;
    [SerializeField] private int balance = 50000;
    /// <summary>
    /// Base cost of one research, multiplied by the day in ConfirmYes.
    /// </summary>
    private int researchCost = 1000;

    [Header("Game GUI")]
    [SerializeField] private Text completedLetters;
    [SerializeField] private Button btnHelp;
    [SerializeField] private Button btnResearchWar;
    [SerializeField] private Button btnResearchPeace;

    [Header("Confirmation GUI")]
    [SerializeField] private GameObject confirmPanel;
    [SerializeField] private Text confirmText;
    [SerializeField] private Text roundText;
    [SerializeField] private Button btnYes;
    [SerializeField] private Button btnNo;
    /// <summary>
    /// Letter to mark as decoded when the current round completes, drawn at random from
    /// incompleteLetters.
    /// </summary>
    private string researchLetter;
    /// <summary>
    /// Holds the chosen side between pressing a research button and confirming it.
    /// </summary>
    private bool researchPeace;

    [Header("Confirmation GUI")]
    [SerializeField] private GameObject endPanel;
    [SerializeField] private Text restartText;
    [SerializeField] private Button btnRestart;

    [Header("Animation GUI")]
    [SerializeField] private GameObject backgroundAnim;
    [SerializeField] private GameObject foregroundAnim;

    [Header("Stats Feedback")]
    [SerializeField] private GameObject peaceDot;
    [SerializeField] private GameObject warDot;
    [SerializeField] private Transform DotsObject;

    private LetterController letterController;
    private StatsController statsController;
    private WordsController wordsController;

    /// <summary>
    /// Uppercased words in display order, one per day.
    /// </summary>
    List<string> incomingWords = new List<string>();
    /// <summary>
    /// Distinct uppercase letters from the word pool that have not been revealed yet.
    /// </summary>
    List<string> incompleteLetters = new List<string>();

    /// <summary>
    /// Local positions for feedback dots. Peace dots grow leftward from the right and war dots
    /// rightward from the left, all on one row.
    /// </summary>
    float peaceDotX = 196f; float warDotX = -208.4f; float feedbackY = -113;
    void Start()
    {
        // WordsController is fetched the same way, so it must sit on this GameObject as well.
        letterController = gameObject.GetComponent<LetterController>();
        statsController = gameObject.GetComponent<StatsController>();
        wordsController = gameObject.GetComponent<WordsController>();

        // Word data has to be loaded before GenerateWordPool draws from it.
        wordsController.LoadWordData();

        //Add Event Triggers
        btnHelp.onClick.AddListener(HelpMenu);

        buttonSetup(btnResearchPeace);
        btnResearchPeace.onClick.AddListener(ResearchPeace);

        buttonSetup(btnResearchWar);
        btnResearchWar.onClick.AddListener(ResearchWar);

        btnYes.onClick.AddListener(ConfirmYes);
        btnNo.onClick.AddListener(ConfirmNo);

        btnRestart.onClick.AddListener(RestartGame);

        SpriteAnimation anim = foregroundAnim.GetComponent<SpriteAnimation>();
        StartCoroutine(anim.PlayAnimation("Foreground", 0.5f, true));

        GenerateWordPool();

        confirmPanel.SetActive(false);
        endPanel.SetActive(false);
        backgroundAnim.SetActive(false);
        // The research letter is picked after the pool exists, because it is drawn from the
        // letters in the pool's words.
        GetResearchLetter();

        roundText.text = "Day " + round;
        // Day 1 shows incomingWords[0].
        letterController.DisplayAlienMessage(incomingWords[round - 1]);
    }

    /// <summary>
    /// Adds hover enter and exit entries that only log to the console. GetComponentInParent also
    /// checks the button itself, so a new EventTrigger is added only when neither the button nor a
    /// parent has one.
    /// </summary>
    private void buttonSetup(Button btn)
    {
        EventTrigger trigger = btn.GetComponentInParent<EventTrigger>();
        if (trigger == null)
        {
            trigger = btn.gameObject.AddComponent<EventTrigger>();
        }
        EventTrigger.Entry entry = new EventTrigger.Entry
        {
            eventID = EventTriggerType.PointerEnter
        };
        entry.callback.AddListener((eventData) => { print("Mouse Hover"); });
        trigger.triggers.Add(entry);

        EventTrigger.Entry exit = new EventTrigger.Entry
        {
            eventID = EventTriggerType.PointerExit
        };
        exit.callback.AddListener((eventData) => { print("Mouse Exit"); });
        trigger.triggers.Add(exit);
    }

    /// <summary>
    /// Before the last day this reveals one letter, re-enables the research buttons and advances
    /// the day. On the last day it reveals a letter, shows the ending panel and animation, and
    /// still increments round. The final line shows a word in both cases, so incomingWords needs at
    /// least maxRound + 1 entries; with maxRound 10 the pool holds 11.
    /// </summary>
    void NextRound()
    {
        if (incompleteLetters.Count > 0 && round < maxRound)
        {
            RoundComplete();
            EnableResearch();
            round++;
            roundText.text = "Day " + round;

        }
        else if (round >= maxRound)
        {
            RoundComplete();

            // Together the four branches cover every combination. The aliens' stronger stance
            // decides which of the player's totals is checked, and beating the aliens' matching
            // total wins.
            if (statsController.winPeace() && statsController.isPeaceHigher())
            {
                confirmPanel.SetActive(false);
                endPanel.SetActive(true);

                //Win Game with Peace
                SpriteAnimation anim = backgroundAnim.GetComponent<SpriteAnimation>();
                StartCoroutine(anim.PlayAnimation("Background/SuccessPeace", 0.1f, true));
                backgroundAnim.SetActive(true);

                restartText.text = "You win the game! With Peace!";
            }
            else if (statsController.winWar() && !statsController.isPeaceHigher())
            {
                confirmPanel.SetActive(false);
                endPanel.SetActive(true);

                //Win Game with War
                SpriteAnimation anim = backgroundAnim.GetComponent<SpriteAnimation>();
                StartCoroutine(anim.PlayAnimation("Background/SuccessInvasion", 0.1f, true));
                backgroundAnim.SetActive(true);

                restartText.text = "You win the game! With War!";
            }
            else if (!statsController.winPeace() && statsController.isPeaceHigher())
            {
                confirmPanel.SetActive(false);
                endPanel.SetActive(true);

                //Lose with Peace
                SpriteAnimation anim = backgroundAnim.GetComponent<SpriteAnimation>();
                StartCoroutine(anim.PlayAnimation("Background/FailPeace", 0.1f, true));
                backgroundAnim.SetActive(true);

                restartText.text = "You Lose the game! With Peace!";
            }
            else if (!statsController.winWar() && !statsController.isPeaceHigher())
            {
                confirmPanel.SetActive(false);
                endPanel.SetActive(true);

                //Lose with War
                SpriteAnimation anim = backgroundAnim.GetComponent<SpriteAnimation>();
                StartCoroutine(anim.PlayAnimation("Background/FailInvasion", 0.1f, true));
                backgroundAnim.SetActive(true);

                restartText.text = "You Lose the game! With War!";
            }
            // After the last day round becomes maxRound + 1, and the word lookup below still has
            // an entry for that index.
            round++;
        }

        letterController.DisplayAlienMessage(incomingWords[round - 1]);
    }

    #region Letters
    /// <summary>
    /// When no letters remain, researchLetter keeps its previous value.
    /// </summary>
    void GetResearchLetter()
    {
        if (incompleteLetters.Count > 0)
        {
            researchLetter = incompleteLetters[Random.Range(0, incompleteLetters.Count)];
        }
    }

    /// <summary>
    /// Example: "Sun" adds "SUN" to incomingWords and adds S, U and N to incompleteLetters unless
    /// they are already listed.
    /// </summary>
    void AddWord(string word)
    {
        incomingWords.Add(word.ToUpper());

        foreach (char letter in word)
        {
            if(!incompleteLetters.Contains(letter.ToString().ToUpper()))
            {
                incompleteLetters.Add(letter.ToString().ToUpper());
            }
        }
    }

    /// <summary>
    /// The letter is removed before the next one is picked, so a revealed letter cannot be chosen
    /// again.
    /// </summary>
    void RoundComplete()
    {
        letterController.AddComplete(researchLetter);

        incompleteLetters.Remove(researchLetter);
        GetResearchLetter();
    }
    #endregion

    #region Confirmations
    void ResearchPeace()
    {
        confirmText.text = "Confirm Peace Research?";
        DisableResearch();
        researchPeace = true;
        confirmPanel.SetActive(true);
    }

    void ResearchWar()
    {
        confirmText.text = "Confirm War Research?";
        DisableResearch();
        researchPeace = false;
        confirmPanel.SetActive(true);
    }

    /// <summary>
    /// Turns off the Button component so clicks are ignored until EnableResearch or ConfirmNo runs.
    /// </summary>
    void DisableResearch()
    {
        btnResearchPeace.enabled = false;
        btnResearchWar.enabled = false;
    }

    void EnableResearch()
    {
        btnResearchPeace.enabled = true;
        btnResearchWar.enabled = true;
    }

    /// <summary>
    /// Records the stored choice, places a feedback dot 30 units further along its row, and
    /// advances the round.
    /// </summary>
    void ConfirmYes()
    {
        if (researchPeace)
        {
            statsController.addPeace(1);

            GameObject dot = Instantiate(peaceDot, transform.position, transform.rotation);
            dot.transform.SetParent(DotsObject);
            dot.transform.localPosition = new Vector3(peaceDotX, feedbackY, 0f);
            peaceDotX -= 30;

            NextRound();
        }
        else
        {
            statsController.addWar(1);

            GameObject dot = Instantiate(warDot, transform.position, transform.rotation);
            dot.transform.SetParent(DotsObject);
            dot.transform.localPosition = new Vector3(warDotX, feedbackY, 0f);
            warDotX += 30;

            NextRound();
        }
        confirmPanel.SetActive(false);
        // NextRound has already advanced round, so the first confirmation deducts 1000 * 2 = 2000.
        balance -= researchCost * round;
    }

    void ConfirmNo()
    {
        EnableResearch();
        confirmPanel.SetActive(false);
    }
    #endregion

    #region Word Pool
    /// <summary>
    /// Fills the pool with words weighted toward the aliens' stronger stance. The dominant category
    /// comes first, so the early days show it. maxRound / 4 is integer division before CeilToInt,
    /// and the &lt;= loops run one extra time. With maxRound 10 this draws 5 dominant, 3 opposing
    /// and 3 ambiguous words, 11 in total.
    /// </summary>
    void GenerateWordPool()
    {
        if (statsController.isPeaceHigher())
        {
            for (int i = 0; i < maxRound / 2; i++)
            {
                AddWord(wordsController.GetRandomPeaceText());
            }

            for (int i = 0; i <= Mathf.CeilToInt(maxRound / 4); i++)
            {
                AddWord(wordsController.GetRandomWarText());
            }

            for (int i = 0; i <= Mathf.CeilToInt(maxRound / 4); i++)
            {
                AddWord(wordsController.GetRandomAmbiguousText());
            }
        }
        else
        {
            for (int i = 0; i < maxRound / 2; i++)
            {
                AddWord(wordsController.GetRandomWarText());
            }

            for (int i = 0; i <= Mathf.CeilToInt(maxRound / 4); i++)
            {
                AddWord(wordsController.GetRandomPeaceText());
            }

            for (int i = 0; i <= Mathf.CeilToInt(maxRound / 4); i++)
            {
                AddWord(wordsController.GetRandomAmbiguousText());
            }
        }

    }
    #endregion

    #region Game Over
    /// <summary>
    /// Reloading the active scene rebuilds all state, including a new random alien stance.
    /// </summary>
    void RestartGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    #endregion

    #region Help
    void HelpMenu()
    {
        // Replaces the current scene, so the progress of this game is lost.
        SceneManager.LoadScene("main", LoadSceneMode.Single);
    }

    #endregion

}
