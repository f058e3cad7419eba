/*
 * Asset with the day length in seconds, read by GameManager.DayCycle; the default is 120.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GameSettings", menuName = "ZentaDor/GameSettings", order = 4)]
public class GameSettings : ScriptableObject
{
    public float dayLength = 120;
}
