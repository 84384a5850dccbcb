/*
 * Holds one letter string, its alien glyph sprite and whether the player has decoded it;
 * LetterController sets and reads these values.
 */
using UnityEngine;

public class Letter : MonoBehaviour
{
    [SerializeField] private string letter;
    [SerializeField] private Sprite letterSprite;
    [SerializeField] private bool completed;

    public void SetLetter(string letter, Sprite letterSprite)
    {
        this.letter = letter;
        this.letterSprite = letterSprite;
    }

    public void SetComplete(bool value)
    {
        completed = value;
    }

    public bool IsComplete()
    {
        return completed;
    }

    public string GetLetter()
    {
        return letter;
    }

    public Sprite GetSprite()
    {
        return letterSprite;
    }
}
