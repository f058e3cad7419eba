/*
 * Moves the player a whole unit per input, pulls a barrel within reach into a free hand, and sets
 * a held cup down for a seated customer who has ordered at a reachable table. The pouringBarrel
 * field carries one pour across frames, so only one barrel pours at a time. At the end of every
 * Update, each held cup is moved to the player's position plus its hand's offset.
 */
using System.Linq;
using UnityEngine;

public class Player : MonoBehaviour
{
    public Hand[] hands = { new Hand(Vector3.left * 0.5f), new Hand(Vector3.right * 0.5f) };
    public float reach = 1.5f;

    Barrel pouringBarrel;

    void Update()
    {
        if (InputHandler.Up())
            Move(Vector3.forward);
        if (InputHandler.Down())
            Move(Vector3.back);
        if (InputHandler.Left())
            Move(Vector3.left);
        if (InputHandler.Right())
            Move(Vector3.right);

        // FreeHand cannot be null here: a pour only starts with a hand free, and nothing fills a
        // hand before the pour ends.
        if (pouringBarrel != null && pouringBarrel.pullCounter >= pouringBarrel.beerType.pullTime)
        {
            pouringBarrel.pouring = false;
            pouringBarrel.pourRotation = pouringBarrel.tap.transform.rotation;
            pouringBarrel.pullCounter = 0;
            Cup cup = Instantiate(Resources.Load<GameObject>("Prefabs/Cup")).GetComponent<Cup>();
            cup.FillCup(pouringBarrel.beerType);
            FreeHand().Pickup(cup);
            pouringBarrel = null;
        }

        foreach (Barrel barrel in FindObjectsOfType<Barrel>())
        {
            // A barrel still in reach is pulled again in the same frame its pour ends, filling the
            // second hand; the cost is charged when a pour starts, not when it ends.
            if (pouringBarrel == null && !barrel.pouring && FreeHand() != null && InReach(barrel))
            {
                barrel.Pull();
                GameManager.Score.AffectMoney(-barrel.beerType.pullCost, "Poured " + barrel.beerType.beerName);
                pouringBarrel = barrel;
            }
        }

        foreach (Table table in GameManager.Global.tabels)
        {
            foreach (Slot slot in table.slots)
            {
                // FullHand prefers a cup of the ordered beer and falls back to any held cup, so a
                // wrong beer can still be served.
                if (InReach(table) && slot.customer != null && slot.customer.order != null && slot.sellable == null && FullHand(null) != null)
                    table.PlaceBeer(FullHand(slot.customer.order).LetGo(), slot);
            }
        }

        foreach (Hand hand in hands)
        {
            if (hand.full)
                hand.sellable.transform.position = transform.position + hand.position;
        }
    }

    void Move(Vector3 step)
    {
        transform.position += step;
        GetComponent<AudioSource>().Play();
    }

    bool InReach(Component thing)
    {
        return Vector3.Distance(transform.position, thing.transform.position) <= reach;
    }

    Hand FreeHand()
    {
        return hands.FirstOrDefault(hand => !hand.full);
    }

    Hand FullHand(BeerType beer)
    {
        return hands.FirstOrDefault(hand => hand.full && ((Cup)hand.sellable).beerType == beer) ?? hands.FirstOrDefault(hand => hand.full);
    }
}
