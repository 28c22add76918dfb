/*
 * Both collect and fail trigger the same single device vibration.
 */
using UnityEngine;

public class VibrationManager : MonoBehaviour
{
    public void HandleCollect()
    {
        Handheld.Vibrate();
    }

    public void HandleFail()
    {
        Handheld.Vibrate();
    }
}
