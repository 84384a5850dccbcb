/*
 * Maps the letters A to Z onto alien glyph sprites and draws them on the UI. Start loads the
 * glyphs and creates one Letter object per letter, keyed by its uppercase string.
 * DisplayAlienMessage writes a word as a row of glyphs. AddComplete marks a letter decoded and
 * adds a legend row that shows the letter beside its glyph. Message rows and legend rows each move
 * down after every use, so successive calls stack.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LetterController : MonoBehaviour
{
    /// <summary>
    /// Keys are "A" to "Z", and each lookup below throws for any other key, so words must contain
    /// only uppercase letters.
    /// </summary>
    private Dictionary<string, Transform> letters = new Dictionary<string, Transform>();

    [Header("GUI Prefab")]
    [SerializeField] private Transform letterPrefab;
    [SerializeField] private Transform textPrefab;
    [SerializeField] private Transform LegendsPanel;
    [SerializeField] private Transform AlienMsgPanel;

    [SerializeField] private Transform legendPref;
    /// <summary>
    /// legendX keeps its default of 0, so all legend rows share one column.
    /// </summary>
    private float legendX; private float spriteX = -53; private float spriteY = 190;
    private float legendY = 163;

    private Sprite[] sprites;

    void Start()
    {
        // Glyphs are assigned to letters in load order, so this folder needs at least 26 sprites.
        sprites = Resources.LoadAll("AlienLetter", typeof(Sprite)).Cast<Sprite>().ToArray();
        InitializeLetters();
    }

    void InitializeLetters()
    {
        var i = 0;
        for (char letter = 'A'; letter <= 'Z'; letter++)
        {
            Transform letterObject = Instantiate(letterPrefab, transform.position, transform.rotation);
            Letter _letter = letterObject.GetComponent<Letter>();
            _letter.SetLetter(letter.ToString(), sprites[i]);
            _letter.SetComplete(false);

            letters.Add(letter.ToString(), letterObject);
            i++;
        }
    }

    #region Completing Letters
    public void AddComplete(string letter)
    {

        Transform letterObject = letters[letter];
        Letter _letter = letterObject.GetComponent<Letter>();
        _letter.SetComplete(true);
        //Display Legend
        CreateLegend(_letter);
    }

    public bool CheckComplete(string letter)
    {
        Transform letterObject = letters[letter];
        Letter _letter = letterObject.GetComponent<Letter>();
        return _letter.IsComplete();
    }
    #endregion

    #region Alien Word Msg
    /// <summary>
    /// Each glyph sits 20 units right of the previous one, starting at x = -53, and the row then
    /// moves 43 units down. A 3-letter word sits at x -53, -33 and -13, and the next word starts 43
    /// units lower.
    /// </summary>
    public void DisplayAlienMessage(string word)
    {
        float tempSpriteX = spriteX;
        foreach (char letter in word)
        {
            Transform letterObject = letters[letter.ToString()];
            Letter _letter = letterObject.GetComponent<Letter>();

            Transform messageObject = Instantiate(textPrefab, transform.position, transform.rotation);
            messageObject.SetParent(AlienMsgPanel);
            messageObject.GetComponent<Image>().sprite = _letter.GetSprite();
            messageObject.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            messageObject.localPosition = new Vector3(tempSpriteX, spriteY, 0);
            tempSpriteX += 20;
        }
        spriteY -= 43f;
    }
    #endregion

    #region Letter Legend
    /// <summary>
    /// Sets every Text and Image under the prefab, for example "K =" beside the K glyph, then moves
    /// the next legend 30 units down.
    /// </summary>
    void CreateLegend(Letter letter)
    {
        //Create Object in Panel
        Transform legendObject = Instantiate(legendPref, transform.position, transform.rotation);
        legendObject.SetParent(LegendsPanel);
        legendObject.localPosition = new Vector3(legendX, legendY, 0);

        //Change Text
        Text[] legendDescription = legendObject.GetComponentsInChildren<Text>();
        foreach(Text text in legendDescription)
        {
            text.text = letter.GetLetter() + " =";
        }

        //Change Image
        Image[] legendImages = legendObject.GetComponentsInChildren<Image>();
        foreach (Image image in legendImages)
        {
            image.sprite = letter.GetSprite();
        }

        legendY -= 30;
    }
    #endregion

}
