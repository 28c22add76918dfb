/*
 * Toggle that turns drag-to-delete mode on DrawDeliteHandler on or off with its state.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawDeliteButton : MonoBehaviour
{

    void Start () {
        GetComponent<Toggle>().onValueChanged.AddListener(Call);
    }

    private void Call(bool arg0)
    {
        DrawDeliteHandler.Instance.SetEnabled(arg0);
    }
}
