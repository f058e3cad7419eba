/*
 * One table seat: the chair and cup-spot world positions, the seated customer and the placed item.
 * The slot is free only while both of the last two are null.
 */
using UnityEngine;

[System.Serializable]
public class Slot
{
    public Sellable sellable;
    public Customer customer;

    public Vector3 chairPosition, tableSpacePosition;

    public Slot(Vector3 cp, Vector3 tp)
    {
        chairPosition = cp;
        tableSpacePosition = tp;
    }
}
