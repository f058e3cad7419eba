/*
 * Drives a beer barrel's tap. Start tints the barrel mesh with the beer type's colour and records
 * the tap's resting rotation. Pull starts pouring and plays the barrel's sound. While pouring,
 * Update turns the tap 90 degrees about Y over the beer's pull time; otherwise it eases the tap
 * back from pourRotation.
 */
using UnityEngine;

public class Barrel : MonoBehaviour
{
    public BeerType beerType;
    public GameObject tap;
    public bool pouring;
    public float pullCounter, reverseCounter;

    Quaternion startRotation;
    public Quaternion pourRotation;
    void Start()
    {
        GetComponent<MeshRenderer>().material.SetColor("_BaseColor", beerType.beerColour);

        startRotation = tap.transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        if (pouring)
        {
            reverseCounter = 0;
            pullCounter += Time.deltaTime;
            // Quaternion.Lerp clamps t to 0..1, so the tap stops at the full turn. For example,
            // with pullTime 2, one second of pouring gives t = 0.5, a 45 degree turn.
            tap.transform.rotation = Quaternion.Lerp(startRotation, Quaternion.Euler(startRotation.eulerAngles.x, startRotation.eulerAngles.y - 90, startRotation.eulerAngles.z), pullCounter / beerType.pullTime);
        }
        else
        {
            if (tap.transform.rotation != startRotation)
            {
                // reverseCounter is zeroed on every pouring frame, so each return starts again
                // from pourRotation.
                tap.transform.rotation =  Quaternion.Lerp(pourRotation, startRotation, reverseCounter / beerType.pullTime);
                reverseCounter += Time.deltaTime;
            }
        }
    }

    public void Pull()
    {
        pouring = true;
        GetComponent<AudioSource>().Play();
    }
}
