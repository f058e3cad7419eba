/*
 * Asset of min/max ranges. Customer.Init rolls each one per customer with Random.Range between x
 * and y, so waitThreshold gives 30 to 120 seconds by default.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CustomerType", menuName = "ZentaDor/CustomerType", order = 2)]
public class CustomerType : ScriptableObject
{
    public string customerTypeName = "";
    public Color customerColour = Color.white;
    public Vector2 drinkspeedRange = new Vector2(5,  10), thirstCooldownRange = new Vector2(5,  10), drinkNumberRange = new Vector2(2, 5), wrongDrinkThreshold = new Vector2(1, 3), waitThreshold = new Vector2(30, 120), millAroundThreshold = new Vector2(10, 20);
}
