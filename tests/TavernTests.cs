/*
 * Plays the tavern game on the stub engine and checks its behaviour. Most tests open the tavern,
 * advance time with Engine.Frame, Tavern.Run or Tavern.Play, and assert on GameManager's static
 * parts and on objects found in the scene. The helpers build on each other: FirstCustomer feeds
 * OrderingCustomer, and Serve then hands that customer a beer. The scene, input and time are all
 * static, so the assembly turns off parallel test runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TavernTests
{
    /// <summary>
    /// Takes the first GameManager in the scene; indexing throws if there is none.
    /// </summary>
    static GameManager Manager => Object.FindObjectsOfType<GameManager>()[0];
    static Vector3 CustomerSpawn => GameObject.Find("CustomerSpawn").transform.position;

    /// <summary>
    /// Relies on the first 1/60 s frame after opening having added a customer; index 0 throws
    /// otherwise.
    /// </summary>
    static Customer FirstCustomer()
    {
        Tavern.Open();
        Engine.Frame(1f / 60);
        return GameManager.CustomerManager.customers[0];
    }

    /// <summary>
    /// Running 0.1 s past thirstCooldown is enough for an order. The test below checks for no order
    /// at cooldown - 0.1 and an order at cooldown + 0.1.
    /// </summary>
    static Customer OrderingCustomer()
    {
        Customer customer = FirstCustomer();
        Tavern.Run(customer.thirstCooldown + 0.1f);
        return customer;
    }

    /// <summary>
    /// Stands one unit right of the matching barrel, inside the 1.5 reach, until the pour ends and
    /// a cup is held. With the other hand free, a second pour starts at once and is charged too.
    /// One frame one unit left of the table then places the cup.
    /// </summary>
    static Slot Serve(Customer customer, BeerType beer)
    {
        Transform player = GameManager.Global.player.transform;
        player.position = Object.FindObjectsOfType<Barrel>().First(b => b.beerType == beer).transform.position + Vector3.right;
        Tavern.Run(beer.pullTime + 0.1f);
        Table table = GameManager.Global.tabels.First(t => t.slots.Any(s => s.customer == customer));
        player.position = table.transform.position + Vector3.left;
        Engine.Frame(1f / 60);
        return table.slots.First(s => s.customer == customer);
    }

    [Fact]
    public void TheTavernOpens()
    {
        Tavern.Open();
        Engine.Frame(1f / 60);
        // Three beer types, one customer type and two tables are loaded, and money starts at $200.
        Assert.Equal(3, GameManager.Global.beerTypes.Count);
        Assert.Single(GameManager.Global.customerTypes);
        Assert.NotNull(GameManager.Global.scoreValues);
        Assert.NotNull(GameManager.Global.gameSettings);
        Assert.Equal(2, GameManager.Global.tabels.Count);
        Assert.Equal(GameObject.Find("PlayerSpawn").transform.position, GameManager.Global.player.transform.position);
        Assert.True(Manager.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Score: 0", Manager.scoreText.text);
        Assert.Equal("$200", Manager.moneyText.text);
    }

    [Fact]
    public void ACustomerComesInTakesASeatAndOrders()
    {
        Customer customer = FirstCustomer();
        Assert.Equal(CustomerSpawn, customer.transform.position);
        Assert.Equal(GameObject.Find("Customers").transform, customer.transform.parent);
        // The stub Material returns white for a colour never set, so this shows the customer was
        // given a colour.
        Assert.NotEqual(Color.white, customer.GetComponent<MeshRenderer>().material.GetColor("_BaseColor"));
        Slot slot = GameManager.Global.tabels.SelectMany(t => t.slots).Single(s => s.customer == customer);
        Assert.Equal(slot.chairPosition, customer.GetComponent<NavMeshAgent>().destination);
        Tavern.Run(customer.thirstCooldown - 0.1f);
        Assert.Null(customer.order);
        Tavern.Run(0.2f);
        Assert.Contains(customer.order, GameManager.Global.beerTypes);
        Assert.Equal(customer.order.beerColour, customer.GetComponentsInChildren<MeshRenderer>().Last().material.GetColor("_BaseColor"));
    }

    [Fact]
    public void AnUnservedCustomerLeavesAndIsRemoved()
    {
        Customer customer = FirstCustomer();
        customer.waitThreshold = customer.thirstCooldown + 1;
        Tavern.Run(customer.waitThreshold + 0.1f);
        Assert.Equal("Did Not Get Served", GameManager.Score.scoreHistory.Single().action);
        Assert.Equal(GameManager.Global.scoreValues.leftEarly, GameManager.Score.score);
        Assert.Equal(CustomerSpawn, customer.GetComponent<NavMeshAgent>().destination);
        // Leaving first walks back to the spawn; the customer stays listed until it is gone.
        Assert.Contains(customer, GameManager.CustomerManager.customers);
        Tavern.Run(5);
        // Assert.True(customer == null) is used rather than Assert.Null, because only the
        // overloaded == treats a destroyed object as null.
        Assert.True(customer == null);
        Assert.Empty(GameManager.CustomerManager.customers);
    }

    [Fact]
    public void ANewcomerLeavesWhenEverySeatIsTaken()
    {
        Tavern.Open();
        foreach (Slot slot in GameManager.Global.tabels.SelectMany(t => t.slots))
        {
            // A cup in every slot leaves no seat for the newcomer, as the asserts that follow
            // expect.
            slot.sellable = new GameObject("Cup").AddComponent<Cup>();
        }
        Engine.Frame(1f / 60);
        Customer customer = GameManager.CustomerManager.customers[0];
        Assert.False(customer.hasSeat);
        Assert.Equal(CustomerSpawn, customer.GetComponent<NavMeshAgent>().destination);
        Tavern.Run(1);
        Assert.True(customer == null);
        Assert.Empty(GameManager.CustomerManager.customers);
    }

    [Fact]
    public void PullingABarrelTurnsItsTap()
    {
        Tavern.Open();
        Barrel barrel = Object.FindObjectsOfType<Barrel>()[0];
        barrel.Pull();
        // Half the pull time should turn the tap to 315 degrees about y and the full time to 270,
        // each within half a degree.
        Tavern.Run(barrel.beerType.pullTime / 2);
        Assert.Equal(315, barrel.tap.transform.rotation.eulerAngles.y, 0.5);
        Tavern.Run(barrel.beerType.pullTime / 2);
        Assert.Equal(270, barrel.tap.transform.rotation.eulerAngles.y, 0.5);
        Assert.True(barrel.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TheCameraZoomsTowardThePlayerWithinItsBounds()
    {
        Tavern.Open();
        Transform camera = Object.FindObjectsOfType<CameraControl>()[0].transform;
        Vector3 start = GameObject.Find("CameraStart").transform.position, lookPos = GameManager.Global.player.transform.position + Vector3.up * 3;
        Tavern.Play("x");
        // lookPos sits 3 units above the player. One zoom step should end between 6.1 units and
        // just short of the start distance, and a second should reach the 6-unit limit. Two "z"
        // steps return the camera exactly to CameraStart.
        Assert.InRange(Vector3.Distance(camera.position, lookPos), 6.1f, Vector3.Distance(start, lookPos) - 0.1f);
        Tavern.Play("x");
        Assert.Equal(6, Vector3.Distance(camera.position, lookPos), 0.01);
        Tavern.Play("z");
        Tavern.Play("z");
        Assert.Equal(start, camera.position);
    }

    [Fact]
    public void EveryChangeOfScoreAndMoneyIsKept()
    {
        // Built without a scene: money starts at 200, so a change of -100 leaves 100, and each
        // change lands in both the daily and the total history.
        ScoreManager score = new ScoreManager();
        score.AffectScore(30, "Sold Ale");
        score.AffectMoney(-100, "Rent");
        Assert.Equal(30, score.score);
        Assert.Equal(100, score.money);
        Assert.Equal("Sold Ale", Assert.Single(score.scoreHistory).action);
        Assert.Equal("Sold Ale", Assert.Single(score.totalScoreHistory).action);
        Assert.Equal(-100, Assert.Single(score.moneyHistory).value);
        Assert.Equal(-100, Assert.Single(score.totalMoneyHistory).value);
    }

    [Fact]
    public void KeysMoveThePlayerOneStep()
    {
        Tavern.Open();
        Transform player = GameManager.Global.player.transform;
        KeyCode[] keys = { KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow, KeyCode.A, KeyCode.LeftArrow, KeyCode.D, KeyCode.RightArrow };
        Vector3[] steps = { Vector3.forward, Vector3.forward, Vector3.back, Vector3.back, Vector3.left, Vector3.left, Vector3.right, Vector3.right };
        for (int i = 0; i < keys.Length; i++)
        {
            Vector3 before = player.position;
            // Frame clears keysDown at its end, so each key counts for exactly one frame and one
            // step.
            Input.keysDown.Add(keys[i]);
            Engine.Frame(1f / 60);
            Assert.Equal(before + steps[i], player.position);
        }
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void WalkingUpToABarrelPoursItsBeerIntoEachHand()
    {
        Tavern.Open();
        Barrel barrel = GameObject.Find("LagerBarrel").GetComponent<Barrel>();
        // After "aa", one pour has started and money is 200 - pullCost. By 2 × pullTime the second
        // pour has started (200 - 2 × pullCost), and one more pullTime fills that hand and resets
        // the tap.
        Tavern.Play("aa");
        Assert.Equal(200 - barrel.beerType.pullCost, GameManager.Score.money);
        Assert.True(barrel.tap.transform.rotation != Quaternion.identity);
        Tavern.Run(2 * barrel.beerType.pullTime);
        Assert.Equal(200 - 2 * barrel.beerType.pullCost, GameManager.Score.money);
        Tavern.Run(barrel.beerType.pullTime);
        Assert.True(barrel.tap.transform.rotation == Quaternion.identity);
        Player player = GameManager.Global.player.GetComponent<Player>();
        foreach (Hand hand in player.hands)
        {
            Cup cup = (Cup)hand.sellable;
            Assert.Equal(barrel.beerType, cup.beerType);
            // The second renderer of each cup holds the beer colour.
            Assert.Equal(barrel.beerType.beerColour, cup.GetComponentsInChildren<MeshRenderer>()[1].material.GetColor("_BaseColor"));
            Assert.Equal(player.transform.position + hand.position, cup.transform.position);
        }
    }

    [Fact]
    public void AServedCustomerDrinksAndLeavesSatisfied()
    {
        Customer customer = OrderingCustomer();
        customer.drinkNumber = 1;
        BeerType beer = customer.order;
        Slot slot = Serve(customer, beer);
        // The pour charges come first, so the sale at customerCost is the newest money entry.
        Assert.Equal(beer.customerCost, GameManager.Score.moneyHistory.Last().value);
        Assert.Equal(GameManager.Global.scoreValues.sellBeer, GameManager.Score.scoreHistory.Single().value);
        Assert.Equal(beer, ((Cup)slot.sellable).beerType);
        Tavern.Run(customer.drinkspeed + 0.1f);
        Assert.True(slot.sellable == null);
        Assert.Equal(1, customer.drinksHad);
        Assert.Equal("Left Satisfied", GameManager.Score.scoreHistory.Last().action);
        Assert.Equal(GameManager.Global.scoreValues.leftSatisfied + 1, GameManager.Score.scoreHistory.Last().value);
    }

    [Fact]
    public void AWrongBeerAtTheThresholdSendsTheCustomerAway()
    {
        Customer customer = OrderingCustomer();
        // A threshold of 1 makes one wrong beer enough; the wrong beer is the first type that
        // differs from the order.
        customer.wrongDrinkThreshold = 1;
        Slot slot = Serve(customer, GameManager.Global.beerTypes.First(b => b != customer.order));
        Assert.Equal(1, customer.wrongDrinkNumber);
        Assert.True(slot.sellable == null);
        // Entry 0 is the wrong-beer penalty and entry 1 the leaving entry.
        Assert.Equal(GameManager.Global.scoreValues.wrongBeer, GameManager.Score.scoreHistory[0].value);
        Assert.Equal("Wrong Drink Severd Too Much", GameManager.Score.scoreHistory[1].action);
        Manager.RestartScene();
    }

    [Fact]
    public void TheDayEndsWithRentAndItsPanelStartsTheNextDay()
    {
        Customer customer = OrderingCustomer();
        // A drink lasting the whole day keeps the customer seated until the day ends.
        customer.drinkspeed = GameManager.Global.gameSettings.dayLength;
        Slot slot = Serve(customer, customer.order);
        Tavern.Run(GameManager.Global.gameSettings.dayLength);
        Assert.Equal(1, GameManager.Score.dayCounter);
        // At day end time stops (timeScale 0), and money equals 200 plus the sum of the day's
        // money entries, rent included.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(200 + GameManager.Score.moneyHistory.Sum(m => m.value), GameManager.Score.money);
        Assert.Contains("$-100 Rent", Object.FindObjectsOfType<DayEndUI>().Single().text.text);
        // After "wn", histories and customers are cleared, the player is back at PlayerSpawn and
        // timeScale is 1; customers come again within 30 s.
        Tavern.Play("wn");
        Assert.Empty(GameManager.Score.scoreHistory);
        Assert.Empty(GameManager.Score.moneyHistory);
        Assert.Empty(GameManager.CustomerManager.customers);
        Assert.True(customer == null);
        Assert.True(slot.sellable == null);
        Assert.Empty(Object.FindObjectsOfType<DayEndUI>());
        Assert.Equal(GameObject.Find("PlayerSpawn").transform.position, GameManager.Global.player.transform.position);
        Assert.Equal(1, Time.timeScale);
        Tavern.Run(30);
        Assert.NotEmpty(GameManager.CustomerManager.customers);
    }
}
