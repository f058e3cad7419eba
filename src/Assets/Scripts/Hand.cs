/*
 * Holds at most one Sellable at a fixed position. Pickup stores an item and marks the hand full,
 * and LetGo returns the item and empties the hand.
 */
using UnityEngine;

public class Hand
{
    public Sellable sellable;
    public Vector3 position = Vector3.zero;
    public bool full = false;

    public Hand(Vector3 pos)
    {
        position = pos;
    }

    public void Pickup(Sellable item)
    {
        sellable = item;
        full = true;
    }

    public Sellable LetGo()
    {
        Sellable temp = sellable;
        sellable = null;
        full = false;

        return temp;
    }
}
