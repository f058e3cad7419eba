/*
 * Static direction checks. Each is true only on the frame its arrow key or matching WASD key goes
 * down, because they use GetKeyDown, so holding a key yields a single true.
 */
using UnityEngine;

public class InputHandler
{
    /// <summary>
    /// Either key of the pair returns true.
    /// </summary>
    public static bool Up()
    {

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            return true;
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            return true;
        }
        return false;
    }

    public static bool Left()
    {

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            return true;
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            return true;
        }
        return false;
    }

    public static bool Right()
    {

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            return true;
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            return true;
        }
        return false;
    }

    public static bool Down()
    {
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            return true;
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            return true;
        }
        return false;
    }
}
