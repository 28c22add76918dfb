using UnityEngine;

/// <summary>
/// Places one prefab copy that follows the cursor each frame. The next mouse press commits it.
/// </summary>
public class DragAndDropHandler : MonoBehaviour
{
    public static DragAndDropHandler Instance;

    public GameObject prefabCube;

    private GameObject _prefabCube;
    private SwitchDebug _ref;
    private bool _needToEnable;


    // Use this for initialization
    void Awake()
	{
	    Instance = this;
    }
	
	// Update is called once per frame
	void Update () {
	    if (_needToEnable)
	    {
	        RaycastHit info;
	        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out info))
	        {
	            // Offset by the template's own local position, so the copy keeps its authored
	            // height above the hit point.
	            _prefabCube.transform.position = info.point + prefabCube.transform.localPosition;
	        }
	    }
	}

    public void SetPressed(SwitchDebug obj, GameObject prefab)
    {
        _ref = obj;
        _needToEnable = true;
        // The prefab must have a Rigidbody in its hierarchy. The copy is kinematic and its
        // colliders are off while it follows, so physics leaves it alone and the raycast does not
        // hit the copy itself.
        _prefabCube = Instantiate(prefab);
        prefabCube = prefab;
        _prefabCube.GetComponentInChildren<Rigidbody>().isKinematic = true;
        BoxCollider col = _prefabCube.GetComponentInChildren<BoxCollider>();
        SphereCollider sec = _prefabCube.GetComponentInChildren<SphereCollider>();
        if (col != null)
        {
            col.enabled = false;
        }
        if (sec != null)
        {
            sec.enabled = false;
        }
    }

    void OnGUI()
    {
        Event e = Event.current;
        // A mouse press off the UI (so not the button press that started placement) ends placement:
        // SwitchDebug is flipped back and the colliders are re-enabled before the copy is saved and
        // registered for undo.
        if (e.type == EventType.MouseDown)
        {
            if (_needToEnable && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                _ref.SwitchBool();
                _needToEnable = false;
                BoxCollider col = _prefabCube.GetComponentInChildren<BoxCollider>();
                SphereCollider sec = _prefabCube.GetComponentInChildren<SphereCollider>();
                if (col != null)
                {
                    col.enabled = true;
                }
                if (sec != null)
                {
                    sec.enabled = true;
                }
                SaveHandler.Instance.AddObject(_prefabCube);
                UndoHandler.Instance.RegisterEvent(_prefabCube);
            }
        }
    }
}
