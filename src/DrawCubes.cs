/*
 * Toggle that turns cube drawing on DrawCubesHandler on or off as its state changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawCubes : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	    GetComponent<Toggle>().onValueChanged.AddListener(Call);
	}

    private void Call(bool state)
    {
        DrawCubesHandler.Instance.SetEnabled(state);
    }
}
