using UnityEngine;

/// <summary>
/// Multi display utils.
/// </summary>
public class MultiDisplayUtils : MonoBehaviour
{
    /// <summary>
    /// Determines whether this instance is multi display.
    /// This method is almost useless, but you can use it
    /// when want to know if user uses multiply displays
    /// </summary>
    /// <returns><c>true</c> if this instance is multi display; otherwise, <c>false</c>.</returns>
    public static bool IsMultiDisplay()
    {
        if (Display.displays.Length == 1)
        {
            return false;
        }

        // Index 0 is the primary display, which is always present. Only secondary displays are
        // checked, so one connected but inactive extra screen still counts as single display.
        for (int i = 1; i < Display.displays.Length; i++)
        {
            Display display = Display.displays[i];
            if (display.active)
            {
                return true;
            }
        }
        return false;
    }
}
