/*
 * Toggle that switches click-to-delete mode on DeliteHandler on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeliteObject : MonoBehaviour
{
    void Start () {
        GetComponent<Toggle>().onValueChanged.AddListener(Call);
    }

    private void Call(bool arg0)
    {
        DeliteHandler.Instance.SetEnabled(arg0);
    }
}
