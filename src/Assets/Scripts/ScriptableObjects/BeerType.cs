/*
 * Asset for one beer: its name, the colour that tints barrels, cups and order bubbles, the tap's
 * pull time in seconds, and its costs. customerCost is the money Table.PlaceBeer adds per sale.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BeerType", menuName = "ZentaDor/BeerType", order = 1)]
public class BeerType : ScriptableObject
{
    public int cupNumber;
    public string beerName = "";
    public Color beerColour = Color.white;
    public float pullTime = 2;
    public int pullCost = 20, customerCost = 40;
}
