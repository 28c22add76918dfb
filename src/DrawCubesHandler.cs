/*
 * Paint tool: while enabled and the left button is held off the UI, cursor raycasts spawn copies
 * of CubePrefab along the stroke, lifted 0.147 units and at least 0.8 units apart. Each copy is
 * kinematic with colliders off during the stroke and is added to SaveHandler. For UndoHandler, the
 * first copy of a stroke goes through StartEventMultiple and later ones through AddEventMultiple.
 * When the button is up or drawing is off, the stroke's copies get their colliders back and the
 * list is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class DrawCubesHandler : MonoBehaviour
{
    public static DrawCubesHandler Instance;

    public GameObject CubePrefab;

    private bool isEnabled;

    private Vector3 _lastPos;

    private List<GameObject> _listOfObjects = new List<GameObject>();

    // Use this for initialization
    void Awake ()
	{
	    Instance = this;
    }

    public void SetEnabled(bool arg0)
    {
        isEnabled = arg0;
        // Negative infinity marks that no cube has been placed in this stroke yet, so the next hit
        // starts a new undo group.
        _lastPos = Vector3.negativeInfinity;
    }
	
	// Update is called once per frame
	void Update ()
	{
	    // Over UI the method returns at once, so neither drawing nor the end-of-stroke cleanup
	    // runs that frame.
	    if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject() ||
	        Input.touches.Length > 0 && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
	    {
	        return;
	    }
	    if (isEnabled && Input.GetMouseButton(0))
	    {
                RaycastHit info;
	            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out info))
	            {
	                // Equals compares components exactly, and negative infinity equals itself, so
	                // this detects the marker; the == operator's distance check would yield NaN
	                // and return false.
	                if (_lastPos.Equals(Vector3.negativeInfinity))
	                {
	                    GameObject copy = Instantiate(CubePrefab);
	                    copy.transform.position = info.point + Vector3.up * 0.147f;
	                    _lastPos = info.point + Vector3.up * 0.147f;
	                    // Keeping colliders off stops later raycasts in the same stroke from
	                    // landing on cubes just drawn.
	                    copy.GetComponentInChildren<Rigidbody>().isKinematic = true;
	                    BoxCollider col = copy.GetComponentInChildren<BoxCollider>();
	                    SphereCollider sec = copy.GetComponentInChildren<SphereCollider>();
	                    if (col != null)
	                    {
	                        col.enabled = false;
	                    }
	                    if (sec != null)
	                    {
	                        sec.enabled = false;
	                    }
	                    SaveHandler.Instance.AddObject(copy);
	                    UndoHandler.Instance.StartEventMultiple(copy);
	                    _listOfObjects.Add(copy);
                    } // check for another cube
	                else if (Vector3.Distance(info.point + Vector3.up * 0.147f, _lastPos) > 0.8f)
	                {
	                    GameObject copy = Instantiate(CubePrefab);
	                    copy.transform.position = info.point + Vector3.up * 0.147f;
	                    _lastPos = info.point + Vector3.up*0.147f;
	                    copy.GetComponentInChildren<Rigidbody>().isKinematic = true;
	                    BoxCollider col = copy.GetComponentInChildren<BoxCollider>();
	                    SphereCollider sec = copy.GetComponentInChildren<SphereCollider>();
	                    if (col != null)
	                    {
	                        col.enabled = false;
	                    }
	                    if (sec != null)
	                    {
	                        sec.enabled = false;
	                    }
                        SaveHandler.Instance.AddObject(copy);
                        UndoHandler.Instance.AddEventMultiple(copy);
	                    _listOfObjects.Add(copy);
	                }
	            }
	    }
	    else
	    {
	            // Resetting here means the next press starts a fresh stroke and a new undo group.
	            _lastPos = Vector3.negativeInfinity;
	            if (_listOfObjects.Count > 0)
	            {
	                foreach (var o in _listOfObjects)
	                {
	                    BoxCollider col = o.GetComponentInChildren<BoxCollider>();
	                    SphereCollider sec = o.GetComponentInChildren<SphereCollider>();
	                    if (col != null)
	                    {
	                        col.enabled = true;
	                    }
	                    if (sec != null)
	                    {
	                        sec.enabled = true;
	                    }
                    }
                    _listOfObjects.Clear();
	            }
	    }
	}
}
