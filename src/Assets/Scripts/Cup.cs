using UnityEngine;

public class Cup : Sellable
{
    public BeerType beerType;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void FillCup(BeerType type)
    {
        beerType = type;
        // Index 1 is the second child renderer, so the cup prefab needs at least two.
        GetComponentsInChildren<MeshRenderer>()[1].material.SetColor("_BaseColor", beerType.beerColour);
    }
}
