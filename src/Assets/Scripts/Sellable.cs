/*
 * Empty MonoBehaviour base for items held in a Hand or placed on a table Slot.
 */
using UnityEngine;

public class Sellable : MonoBehaviour
{
}
