/*
 * One script serves two UI controls, chosen by IsReset: a reset Button restores the camera world
 * position recorded at Start, while a Toggle enables mouse dragging that pans the camera's parent
 * across the horizontal plane.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraMovement : MonoBehaviour
{
    // does script attached so reset camera 

    public bool IsReset;

    private Vector3 _basePos;

    private bool _moveToggle;

	// Use this for initialization
	void Start ()
	{
	    if (IsReset)
	    {
	        GetComponent<Button>().onClick.AddListener(ResetMovement);
	        // Recorded once, so later resets always return to the Start position.
	        _basePos = Camera.main.transform.position;
	    }
	    else
	    {
            GetComponent<Toggle>().onValueChanged.AddListener(ToggleSwitch);
	    }
	}

    private void ToggleSwitch(bool state)
    {
        _moveToggle = state;
    }

    void OnGUI()
    {
        Event e = Event.current;
        if (e.type == EventType.MouseDrag)
        {
            if (!IsReset && _moveToggle)
            {
                // Drag x maps to world x and drag y to negative world z, and height is never
                // changed.
                Camera.main.transform.parent.transform.position += new Vector3(e.delta.x, 0, -e.delta.y);
            }
        }
    }

    private void ResetMovement()
    {
        Camera.main.transform.position = _basePos;
    }
}
