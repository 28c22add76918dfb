/*
 * Makes a UI button toggle its SwitchDebug and then start a new hole-path drawing that toggles it
 * back when the drag ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawHolePathButton : MonoBehaviour
{
    public SwitchDebug SwitchDebug;

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(onPressed);
    }

    private void onPressed()
    {
        SwitchDebug.SwitchBool();
        DrawHolePathHandler.Instance.StartDraw(SwitchDebug);
    }

}
