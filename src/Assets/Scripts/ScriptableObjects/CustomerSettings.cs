/*
 * Plain class holding a spawn-rate pair that defaults to (1, 1).
 */
using UnityEngine;

public class CustomerSettings
{
    public Vector2Int spawnRate = new Vector2Int(1, 1);
}
