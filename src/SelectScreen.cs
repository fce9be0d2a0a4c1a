using UnityEngine;

public class SelectScreen : MonoBehaviour
{
    // While true, MainScript.Start keeps the last background (bgNo) for one load, then clears it.
    public static bool isSelected;
}
