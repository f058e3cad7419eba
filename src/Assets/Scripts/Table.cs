/*
 * Table turns its chairs and cup spots into Slots that customers claim and cups are placed on.
 * Awake builds one Slot per chair by pairing chairs[i] with tableSpots[i] and capturing both
 * positions once. Customer.FindSeat claims slots through GetFreeSlot. PlaceBeer pays for the cup,
 * tells the seated customer, and parents the cup to the table above its spot.
 */
using System.Collections.Generic;
using UnityEngine;

public class Table : MonoBehaviour
{
    [HideInInspector]
    public List<Slot> slots = new List<Slot>();
    public List<GameObject> chairs = new List<GameObject>();
    public List<GameObject> tableSpots = new List<GameObject>();

    private void Awake()
    {
        slots.Clear();
        for (int i = 0; i < chairs.Count; i++)
        {
            // tableSpots needs at least as many entries as chairs, or the index throws. Chairs
            // moved after Awake keep their old positions.
            slots.Add(new Slot(chairs[i].transform.position, tableSpots[i].transform.position));
        }
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public Slot GetFreeSlot()
    {
        for (int i = 0; i < slots.Count; i++)
        {
            // Returns the first slot with neither a customer nor an item, in list order.
            if (slots[i].customer == null && slots[i].sellable == null)
            {
                return slots[i];
            }
        }
        return null;
    }

    public void PlaceBeer(Sellable beer, Slot slot)
    {
        // beer must be a Cup or the cast throws, and slot.customer must be set. Money is added
        // before the customer scores the beer.
        GameManager.Score.AffectMoney(((Cup)beer).beerType.customerCost, "Sold " + ((Cup)beer).beerType.beerName);
        slot.customer.ReciveBeer(((Cup)beer).beerType);

        slot.sellable = beer;
        // The cup sits 0.75 units above the table spot.
        beer.transform.position = slot.tableSpacePosition + Vector3.up * 0.75f;
        beer.transform.parent = transform;
        GetComponent<AudioSource>().Play();
    }
}
