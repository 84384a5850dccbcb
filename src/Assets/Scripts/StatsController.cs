/*
 * Tracks the player's peace and war research counts against a hidden alien stance that splits
 * totalStats between peace and war.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsController : MonoBehaviour
{
    [Header("Human Settings")]
    [SerializeField] private int humanPeace;
    [SerializeField] private int humanWar;

    [Header("Alien Settings")]
    [SerializeField] private int alienPeace;
    [SerializeField] private int alienWar;

    [Header("Total Alien Stats")]
    [SerializeField] private int totalStats = 9;

    void Start()
    {
       Initialize();
    }

    void Initialize()
    {
        // The upper bound is exclusive, so with totalStats 9 alienPeace is 1 to 8 and alienWar is
        // 8 to 1. An odd total rules out a tie.
        alienPeace = Random.Range(1, totalStats);
        alienWar = totalStats - alienPeace;
    }

    public void addPeace(int value)
    {
        humanPeace += value;
    }

    public void addWar(int value)
    {
        humanWar += value;
    }

    /// <summary>
    /// The comparison is strictly greater, so with alienPeace 5 the player needs 6 peace
    /// researches.
    /// </summary>
    public bool winPeace()
    {
        return humanPeace > alienPeace;
    }

    public bool winWar()
    {
        return humanWar > alienWar;
    }

    public bool isPeaceHigher()
    {
        return alienPeace > alienWar;
    }
}
