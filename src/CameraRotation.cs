using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// While a button is held, this rotates the camera by one degree per frame around its parent. A
/// Reset instance restores the starting rotation and position instead.
/// </summary>
public class CameraRotation : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    // does script attached so on which side we rotate camera

    // can be reset green button (current their sides)

    public enum Side
    {
        Top,
        Left,
        Right,
        Bottom,
    }

    private bool IsPressed;

    private Vector3 _baseOffset;

    public Side sides;
    public bool Reset;

    private Vector3 rotation;
	// Use this for initialization
	void Start ()
	{
	    GetComponent<Button>().onClick.AddListener(RotateCamera);
	    // The starting rotation and offset from the pivot are taken once at Start and are what Reset
	    // returns to.
	    rotation = Camera.main.transform.rotation.eulerAngles;
        _baseOffset = Camera.main.transform.localPosition;
	}

    private void Update()
    {
        // Rotates every frame while held. The click listener also fires once on release, so a
        // press always adds one more step.
        if (IsPressed)
        {
            RotateCamera();
        }
    }

    private void RotateCamera()
    {
        if (Reset)
        {
            Camera.main.transform.rotation = Quaternion.Euler(rotation);
            Camera.main.transform.localPosition = _baseOffset;
            return;
        }
        if (sides == Side.Bottom)
        {
            // The step is one degree per call, so speed follows frame rate: 60 degrees per second
            // at 60 fps.
            Camera.main.transform.RotateAround(Camera.main.transform.parent.position, Vector3.right, 1);
        }
        if (sides == Side.Top)
        {
            Camera.main.transform.RotateAround(Camera.main.transform.parent.position, Vector3.left, 1);
        }
        if (sides == Side.Left)
        {
            Camera.main.transform.RotateAround(Camera.main.transform.parent.position, Vector3.up, 1);
        }
        if (sides == Side.Right)
        {
            Camera.main.transform.RotateAround(Camera.main.transform.parent.position, Vector3.down, 1);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        IsPressed = true;
    }

    public void OnPointerUp(PointerEventData pointerEventData)
    {
        IsPressed = false;
    }
}
