using UnityEngine;

public class DayEndUI : MonoBehaviour
{
    public static void Create(Transform parent)
    {
    }
}
