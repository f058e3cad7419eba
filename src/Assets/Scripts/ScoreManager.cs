/*
 * Tracks score, money and the day count. AffectScore and AffectMoney apply a change and log it as
 * a ScoreTuple twice: once in a per-day list, which GameManager clears on restart, and once in a
 * running total list that is never cleared here.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScoreManager
{
    /// <summary>
    /// Money starts at 200, before the first day's rent of 100.
    /// </summary>
    public int money = 200, score = 0, dayCounter = 0;

    public List<ScoreTuple> scoreHistory = new List<ScoreTuple>();
    public List<ScoreTuple> moneyHistory = new List<ScoreTuple>();

    public List<ScoreTuple> totalScoreHistory = new List<ScoreTuple>();
    public List<ScoreTuple> totalMoneyHistory = new List<ScoreTuple>();

    public void AffectScore(int value, string action)
    {
        score += value;
        scoreHistory.Add(new ScoreTuple(value, action));
        totalScoreHistory.Add(new ScoreTuple(value, action));
    }

    public void AffectMoney(int value, string action)
    {
        money += value;
        moneyHistory.Add(new ScoreTuple(value, action));
        totalMoneyHistory.Add(new ScoreTuple(value, action));
    }
}

public class ScoreTuple
{
    public int value = 0;
    public string action = "";

    public ScoreTuple(int v, string a)
    {
        value = v;
        action = a;
    }
}
