/*
 * Asset of score changes per event. By default a satisfied exit adds 50 plus the drinks had.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ScoreValues", menuName = "ZentaDor/ScoreValues", order = 3)]
public class ScoreValues : ScriptableObject
{
    public int sellBeer = 30, dropBeer = -10, wrongBeer = -20, leftEarly = -5, leftSatisfied = 50;
}
