/*
 * Singleton holding the two menu roots. OpenUI shows the requested menu and hides the other, and
 * Progression exposes the in-game progress widget.
 */
using UnityEngine;

public class UI : MonoBehaviour
{
    public static UI Instance;

    [Header("Uis")]
    public GameObject MainMenu;
    public GameObject InGameMenu;

    public enum UiType
    {
        MainMenu,
        InGameMenu,
    }

    [Header("Runtime")]
    public UIProgression Progression;

    private void Awake()
    {
        // Last awakened instance wins.
        Instance = this;
    }

    public void OpenUI(UiType type)
    {
        // If either menu is unassigned, neither menu's state changes.
        if (InGameMenu == null || MainMenu == null) return;

        MainMenu.SetActive(type == UiType.MainMenu);
        InGameMenu.SetActive(type == UiType.InGameMenu);
    }
}
