/*
 * Slides the camera along a line from a fixed start position to a point six units beyond a spot
 * three units above the player, with a 0..1 zoom driven by the Vertical2 axis choosing the place
 * along it.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public GameObject startPos;

    float cameraSpeed = 100;
    float zoom;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Guards the division below, since deltaTime is zero while the day-end pause holds
        // timeScale at 0.
        if (Time.deltaTime > 0)
        {
            zoom -= (Input.GetAxis("Vertical2") / (5000 * Time.deltaTime));
            if (zoom > 1)
            {
                zoom = 1;
            }
            if (zoom < 0)
            {
                zoom = 0;
            }

            Vector3 lookPos = GameManager.Global.player.transform.position + Vector3.up * 3;
            Vector3 posDir = (lookPos - startPos.transform.position).normalized;
            transform.position = Vector3.Lerp(startPos.transform.position, lookPos + posDir * -6, zoom);
        }

    }
}
