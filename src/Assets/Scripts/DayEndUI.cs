/*
 * Builds an end-of-day summary panel under a given parent. Clicking its button sets
 * GameManager.Global.nextDay, puts time back to normal speed and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayEndUI : MonoBehaviour
{
    public Text text;
    public Button button;

    public static void Create(Transform parent)
    {
        GameObject panel = new GameObject("DayEndUI");
        panel.transform.parent = parent;
        DayEndUI ui = panel.AddComponent<DayEndUI>();
        ui.text = panel.AddComponent<Text>();
        ui.text.text = "Day " + GameManager.Score.dayCounter + " is over";
        foreach (ScoreTuple tuple in GameManager.Score.scoreHistory)
            ui.text.text += "\nScore " + tuple.value + " " + tuple.action;
        // All money entries follow all score entries, one per line, so a tuple with value -100 and
        // action Rent prints as "$-100 Rent".
        foreach (ScoreTuple tuple in GameManager.Score.moneyHistory)
            ui.text.text += "\n$" + tuple.value + " " + tuple.action;
        ui.button = panel.AddComponent<Button>();
        ui.button.onClick.AddListener(ui.NextDay);
    }

    void NextDay()
    {
        GameManager.Global.nextDay = true;
        Time.timeScale = 1;
        Destroy(gameObject);
    }
}
