/*
 * Spawns customers on a timer. GameManager calls SpawnCustomer every frame; it adds frame time
 * until the timer reaches currentSpawnRate, then instantiates one of three goblin prefabs at
 * CustomerSpawn under the Customers object, calls Init and appends the customer to the shared list
 * that Customer and GameManager also edit.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomerManager
{
    public List<Customer> customers = new List<Customer>();
    public Vector2Int spawnRate = new Vector2Int(50, 50);
    /// <summary>
    /// This starts at 0, so the first call spawns immediately.
    /// </summary>
    int currentSpawnRate;
    float spawnTimer;

    public void SpawnCustomer()
    {
        if (spawnTimer >= currentSpawnRate)
        {
            // r is 0, 1 or 2.
            int r = Random.Range(0, 3);
            Customer customer;
            switch (r)
            {
                case 0:
                    customer = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Customers/Goblin"), GameObject.Find("CustomerSpawn").transform.position, Quaternion.identity, GameObject.Find("Customers").transform).GetComponent<Customer>();
                    break;
                case 1:
                    customer = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Customers/ClothedGoblin"), GameObject.Find("CustomerSpawn").transform.position, Quaternion.identity, GameObject.Find("Customers").transform).GetComponent<Customer>();
                    break;
                case 2:
                    customer = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Customers/PantsedGoblin"), GameObject.Find("CustomerSpawn").transform.position, Quaternion.identity, GameObject.Find("Customers").transform).GetComponent<Customer>();
                    break;
                default :
                    customer = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Customers/Goblin"), GameObject.Find("CustomerSpawn").transform.position, Quaternion.identity, GameObject.Find("Customers").transform).GetComponent<Customer>();
                    break;
            }
            customer.Init();
            // The name uses the count before the add, so names can repeat after customers are
            // removed.
            customer.name = "Goblin" + customers.Count;
            customers.Add(customer);

            // Integer division: day 0 gives 50 s, day 1 gives 25 s and day 2 gives 16 s. From day
            // 50 the result is 0, so a customer spawns on every call.
            currentSpawnRate = (50 / (GameManager.Score.dayCounter + 1));

            spawnTimer = 0;
        }
        else
        {
            spawnTimer += Time.deltaTime;
        }
    }
}
