/*
 * Runs one customer's visit as a per-frame state machine. Init must run before Update, because it
 * fetches the NavMeshAgent that Update reads; it also rolls per-customer limits from a random
 * customer type and either claims a table slot or sends the customer back out. A seated customer
 * waits out its thirst, orders a random beer shown in a bubble, and drinks what Table.PlaceBeer
 * delivers through ReciveBeer. Assess scores the visit and calls LeaveBar. A leaving customer is
 * removed from the CustomerManager list and destroyed once within 10 units of the spawn point.
 */
using UnityEngine;

public class Customer : MonoBehaviour
{
    public BeerType order;
    CustomerType customerType;
    GameObject orderObject;
    UnityEngine.AI.NavMeshAgent agent;

    Slot tableSlot;
    bool drinking;

    public bool hasDrink;
    public bool hasSeat;
    bool kill;

    /// <summary>
    /// Rolled in Init. drinkNumber stays a float, so a roll of 3.4 ends the visit only at the
    /// fourth drink.
    /// </summary>
    public float drinkspeed, thirstCooldown, drinkNumber, wrongDrinkThreshold, waitThreshold, millAround;

    public int wrongDrinkNumber;
    /// <summary>
    /// thirstTimer counts up both while the cooldown runs and while an order waits, and ReciveBeer
    /// resets it.
    /// </summary>
    public float waitTime, thirstTimer;
    float drinkingTimer;
    public int drinksHad;
    float millAroundTimer;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The sound plays only while the agent has a path, so it follows movement.
        if (agent.hasPath)
        {
            if (!GetComponent<AudioSource>().isPlaying)
                GetComponent<AudioSource>().Play();
        }
        else
        {
            if (GetComponent<AudioSource>().isPlaying)
                GetComponent<AudioSource>().Stop();
        }
        if (kill)
        {
            if (Vector3.Distance(transform.position, GameObject.Find("CustomerSpawn").transform.position) < 10)
            {
                // The customer leaves the shared list before Destroy, so GameManager never
                // iterates a destroyed customer.
                GameManager.CustomerManager.customers.Remove(this);
                Destroy(gameObject);
            }
        }
        else
        {
            if (!hasSeat)
                MillAround();
            else
            {
                if (hasDrink)
                {
                    DrinkBeer();
                }
                else
                {
                    OrderBeer();
                }

            }

            // Assess cannot fire twice: LeaveBar sets kill, which sends every later frame to the
            // branch above.
            Assess();
        }
    }

    public void Init()
    {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();

        // Integer Random.Range excludes the upper bound, so r is always a valid index.
        int r = Random.Range(0, GameManager.Global.customerTypes.Count);
        customerType = GameManager.Global.customerTypes[r];

        CreateGoblin();

        // With no free slot, the customer leaves at once, but the limits below are still rolled.
        if (FindSeat())
        {
            hasSeat = true;
        }
        else
        {
            agent.destination = GameObject.Find("CustomerSpawn").transform.position;
            kill = true;
        }

        drinkspeed = Random.Range(customerType.drinkspeedRange.x, customerType.drinkspeedRange.y);
        thirstCooldown = Random.Range(customerType.thirstCooldownRange.x, customerType.thirstCooldownRange.y);
        drinkNumber = Random.Range(customerType.drinkNumberRange.x, customerType.drinkNumberRange.y);
        wrongDrinkThreshold = Random.Range(customerType.wrongDrinkThreshold.x, customerType.wrongDrinkThreshold.y);
        waitThreshold = Random.Range(customerType.waitThreshold.x, customerType.waitThreshold.y);

        millAround = Random.Range(customerType.millAroundThreshold.x, customerType.millAroundThreshold.y);
    }

    public void Assess()
    {
        // The checks are ordered, so a satisfied exit wins over the wrong-drink and waiting exits
        // when several hold.
        if (drinksHad >= drinkNumber)
        {
            // With the default values, four drinks score 50 + 4 = 54.
            GameManager.Score.AffectScore(GameManager.Global.scoreValues.leftSatisfied + drinksHad, "Left Satisfied");

            LeaveBar();
            orderObject = Instantiate(Resources.Load<GameObject>("Prefabs/GoodBubble"));
            orderObject.transform.parent = transform;
            orderObject.transform.position = transform.position + Vector3.up * 3;
        }
        else if (wrongDrinkNumber >= wrongDrinkThreshold)
        {
            GameManager.Score.AffectScore(GameManager.Global.scoreValues.leftEarly, "Wrong Drink Severd Too Much");

            LeaveBar();
            orderObject = Instantiate(Resources.Load<GameObject>("Prefabs/BadBubble"));
            orderObject.transform.parent = transform;
            orderObject.transform.position = transform.position + Vector3.up * 3;
        }
        else if (thirstTimer > waitThreshold)
        {
            GameManager.Score.AffectScore(GameManager.Global.scoreValues.leftEarly, "Did Not Get Served");

            LeaveBar();
            orderObject = Instantiate(Resources.Load<GameObject>("Prefabs/BadBubble"));
            orderObject.transform.parent = transform;
            orderObject.transform.position = transform.position + Vector3.up * 3;
        }
    }

    public void CreateGoblin()
    {
        MeshRenderer[] mrs = GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < mrs.Length; i++)
        {
            for (int j = 0; j < mrs[i].materials.Length; j++)
            {
                // Each material lerps from white toward a random dark colour (each channel 0..0.5)
                // by a random amount.
                mrs[i].materials[j].SetColor("_BaseColor", Color.Lerp(Color.white, new Color(Random.value / 2, Random.value / 2, Random.value / 2), Random.value));
            }
        }
    }

    void MillAround()
    {
        
        if (millAroundTimer <= 0)
        {
            // Integer Random.Range gives x and z in -50..49, keeping the current height.
            agent.destination = new Vector3(Random.Range(-50, 50), transform.position.y, Random.Range(-50, 50));
            millAroundTimer = millAround;
        }
        millAroundTimer -= Time.deltaTime;
    }

    public bool FindSeat()
    {
        // The search starts at a random table and wraps around, so every table is checked once and
        // seating spreads out. An empty table list skips both loops and returns false.
        int idx = Random.Range(0, GameManager.Global.tabels.Count);
        for (int i = idx; i < GameManager.Global.tabels.Count; i++)
        {
            if (GameManager.Global.tabels[i].GetFreeSlot() != null)
            {
                tableSlot = GameManager.Global.tabels[i].GetFreeSlot();
                // Setting customer claims the slot, so GetFreeSlot will not hand it out again.
                tableSlot.customer = this;
                agent.destination = tableSlot.chairPosition;

                return true;
            }
        }
        for (int i = 0; i < idx; i++)
        {
            if (GameManager.Global.tabels[i].GetFreeSlot() != null)
            {
                tableSlot = GameManager.Global.tabels[i].GetFreeSlot();
                tableSlot.customer = this;
                agent.destination = tableSlot.chairPosition;

                return true;
            }
        }

        return false;
    }

    public bool DrinkBeer()
    {
        // Drinking lasts drinkspeed seconds. The frame after the timer passes it, the else branch
        // destroys the cup that PlaceBeer left on the slot and counts the drink.
        if (hasDrink && drinkingTimer <= drinkspeed)
        {
            drinking = true;
            drinkingTimer += Time.deltaTime;
            return true;
        }
        else
        {
            Destroy(tableSlot.sellable.gameObject);
            tableSlot.sellable = null;
            drinksHad++;

            drinkingTimer = 0 ;
            drinking = false;
            hasDrink = false;

            return false;
        }
    }

    public void OrderBeer()
    {
        // Until the first order is placed, the else branch also runs while an order is
        // outstanding. For example, with a cooldown of 7 and a waitThreshold of 60, the customer
        // orders at 7 s and Assess sends it off at 60 s if no beer arrives.
        if (order == null && thirstTimer >= thirstCooldown && !hasDrink)
        {
            int r = Random.Range(0, GameManager.Global.beerTypes.Count);
            order = GameManager.Global.beerTypes[r];
            orderObject = Instantiate(Resources.Load<GameObject>("Prefabs/DrinkBubble"));
            orderObject.GetComponentsInChildren<MeshRenderer>()[0].material.SetColor("_BaseColor", order.beerColour);
            orderObject.transform.parent = transform;
            orderObject.transform.rotation = Quaternion.Euler(new Vector3(180, 90, 90));
            orderObject.transform.position = transform.position + Vector3.up * 3;
        }
        else
        {
            thirstTimer += Time.deltaTime;
        }
    }

    public void ReciveBeer(BeerType beer)
    {
        // This compares asset references. If no order exists yet, any beer counts as wrong.
        if (beer == order)
            GameManager.Score.AffectScore(GameManager.Global.scoreValues.sellBeer, "Sold " + beer.beerName);
        else
        {
            GameManager.Score.AffectScore(GameManager.Global.scoreValues.wrongBeer, "Wrong Beer " + beer.beerName);
            wrongDrinkNumber++;
        }
        hasDrink = true;
        // While drinking, OrderBeer is not called, so the next cooldown effectively starts after
        // the drink ends.
        thirstTimer = 0;

        Destroy(orderObject);
        orderObject = null;
        order = null;
    }

    public void LeaveBar()
    {
        // A cup still on the slot is destroyed with the departing customer.
        if (hasDrink)
        {
            Destroy(tableSlot.sellable.gameObject);
            tableSlot.sellable = null;
            hasDrink = false;
        }
        Destroy(orderObject);
        orderObject = null;
        order = null;
        agent.destination = GameObject.Find("CustomerSpawn").transform.position;
        hasSeat = false;
        kill = true;
    }
}
