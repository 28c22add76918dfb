/*
 * Button-driven toggle for one panel. Opening or closing it through UpdatePanel also closes any
 * open panel listed in OtherPanels, which gives mutually exclusive panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchDebug : MonoBehaviour
{
    /// <summary>
    /// Starts false, so the panel is hidden when Start runs.
    /// </summary>
    private bool isDebugEnabled;
    public GameObject DebugPanel;
    public SwitchDebug[] OtherPanels;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            SwitchBool();
        });

        // Runs at startup too, which hides this panel and closes any open listed panels.
        UpdatePanel();
    }

    public void SwitchBool()
    {
        isDebugEnabled = !isDebugEnabled;
        UpdatePanel();
    }

    public void SwitchIfEnabledBool()
    {
        if (isDebugEnabled)
        {
            // Sets the panel directly instead of calling UpdatePanel, so closing one panel does
            // not cascade through that panel's own OtherPanels list.
            isDebugEnabled = !isDebugEnabled;
            DebugPanel.SetActive(isDebugEnabled);
        }
    }

    public void UpdatePanel()
    {
        DebugPanel.SetActive(isDebugEnabled);

        for (int i = 0; i < OtherPanels.Length; i++)
        {
            OtherPanels[i].SwitchIfEnabledBool();
        }
    }
}
