/*
 * Holds one scene-wide manager whose Global data, ScoreManager and CustomerManager the other
 * classes reach through static properties. Awake loads ScriptableObject assets and scene tables.
 * Update refreshes the score and money text, spawns customers and advances the day timer. At day
 * end it pauses time, charges rent and shows DayEndUI. When Global.nextDay is true, the next
 * Update clears the day's histories and customers and returns the player to spawn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    static GameManager instance;

    Global global = new Global();
    ScoreManager score = new ScoreManager();
    CustomerManager customerManager = new CustomerManager();

    float dayTracker;

    public Text scoreText;
    public Text moneyText;
    public Canvas canvas;

    public GameObject player;

    private void Awake()
    {
        // Only the first manager is kept, and later ones destroy their GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        instance.Init();
    }

    public void Init()
    {
        LoadData();

        ResetPlayer();

        GetComponent<AudioSource>().Play();

        GameManager.Global.player = player;
    }

    public void LoadData()
    {
        // AddRange appends to the lists, which start empty on a fresh Global.
        GameManager.Global.beerTypes.AddRange(Resources.LoadAll<BeerType>("ScriptableObjects/Beer"));
        GameManager.Global.customerTypes.AddRange(Resources.LoadAll<CustomerType>("ScriptableObjects/Customer"));
        GameManager.Global.scoreValues = Resources.Load<ScoreValues>("ScriptableObjects/ScoreValues");
        GameManager.Global.gameSettings = Resources.Load<GameSettings>("ScriptableObjects/GameSettings");

        // Table.Awake has built each table's slots by the time Customer.FindSeat reads them.
        GameManager.Global.tabels.AddRange(FindObjectsOfType<Table>());
    }
    // Update is called once per frame
    public void Update()
    {
        // The restart returns early, so no UI update or spawn happens in that frame.
        if (GameManager.Global.nextDay)
        {
            RestartScene();
            return;
        }

        scoreText.text = "Score: " + score.score;

        moneyText.text = "$" + score.money;

        customerManager.SpawnCustomer();
        DayCycle();
    }

    public void DayCycle()
    {
        dayTracker += Time.deltaTime;
        if (dayTracker >= Global.gameSettings.dayLength)
        {
            foreach(Customer customer in customerManager.customers)
            {
                customer.GetComponent<AudioSource>().Stop();
            }
            player.GetComponent<AudioSource>().Stop();
            // A time scale of 0 makes deltaTime zero, which freezes this timer, customer spawning
            // and the customer timers.
            Time.timeScale = 0;
            score.dayCounter++;
            dayTracker = 0;

            // Rent is 100 per day and goes into the per-day money history.
            score.AffectMoney(-100, "Rent");
            DayEndUI.Create(canvas.transform);
        }
    }

    public void RestartScene()
    {
        GameManager.Global.nextDay = false;
        score.moneyHistory.Clear();
        score.scoreHistory.Clear();
        foreach(Customer customer in customerManager.customers)
        {
            customer.LeaveBar();
            Destroy(customer.gameObject);
        }
        // Destroy does not remove entries, so the list is cleared after the loop.
        customerManager.customers.Clear();
        ResetPlayer();

        GetComponent<AudioSource>().Play();
    }

    public void ResetPlayer()
    {
        player.transform.position = GameObject.Find("PlayerSpawn").transform.position;
    }

    /// <summary>
    /// These properties throw if read before Awake assigns instance.
    /// </summary>
    public static Global Global { get { return instance.global; } }
    public static ScoreManager Score { get { return instance.score; } }
    public static CustomerManager CustomerManager { get { return instance.customerManager; } }
}

/// <summary>
/// Shared loaded data: assets, scene tables, the player and the next-day flag.
/// </summary>
public class Global
{
    public ScoreValues scoreValues;
    public GameSettings gameSettings;
    public List<BeerType> beerTypes = new List<BeerType>();
    public List<CustomerType> customerTypes = new List<CustomerType>();
    public List<Table> tabels = new List<Table>();
    public GameObject player;
    public bool nextDay;
}
