/*
 * Loads categorised word lists from a JSON file and hands out random words from them without
 * replacement.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class WordsController : MonoBehaviour
{
    /// <summary>
    /// Field names must match the JSON keys for JsonUtility to fill them.
    /// </summary>
    [System.Serializable]
    public class WordData
    {
        public List<string> war;
        public List<string> peace;
        public List<string> ambiguous;
    }

    private WordData wordData;
    private string gameDataProjectFilePath = "/StreamingAssets/wordData.json";

    /// <summary>
    /// Remove deletes only the first equal entry, so a word listed twice in the file can be drawn
    /// again.
    /// </summary>
    public string GetRandomWarText()
    {
        string text = wordData.war[Random.Range(0, wordData.war.Count)];
        wordData.war.Remove(text);

        return text;
    }

    public string GetRandomPeaceText()
    {
        string text = wordData.peace[Random.Range(0, wordData.peace.Count)];
        wordData.peace.Remove(text);

        return text;
    }

    public string GetRandomAmbiguousText()
    {
        string text = wordData.ambiguous[Random.Range(0, wordData.ambiguous.Count)];
        wordData.ambiguous.Remove(text);

        return text;
    }

    public int TotalWordCount()
    {
        return wordData.war.Count + wordData.peace.Count + wordData.ambiguous.Count;
    }

    public void LoadWordData()
    {
        // When the file is missing, the result is a WordData whose three lists stay null.
        string filePath = Application.dataPath + gameDataProjectFilePath;
        if (File.Exists(filePath))
        {
            string dataAsJson = File.ReadAllText(filePath);
            wordData = JsonUtility.FromJson<WordData>(dataAsJson);
        }
        else
        {
            wordData = new WordData();
        }
    }
}
