/*
 * Places one train object in two phases, started by SetPressed. SetPressed clones the prefab and
 * turns off its box and sphere colliders. Each frame, Update raycasts from the pointer: the clone
 * follows the hit point until the mouse button is up, then a held drag appends MovePathEditor
 * points. Releasing after at least one point marks the path finished. OnGUI then, on its next
 * repaint, turns the colliders back on, toggles the originating SwitchDebug and registers the
 * clone with SaveHandler and UndoHandler.
 */
using System.Linq;
using UnityEngine;

public class TrainHandler : MonoBehaviour
{
    public static TrainHandler Instance;

    /// <summary>
    /// isCubePlaced ends the follow phase; isPosition2Placed ends the path phase. Both are reset in
    /// SetPressed.
    /// </summary>
    bool isCubePlaced, isPosition2Placed;
    private GameObject _prefabCube;
    private GameObject _prefabCubeSave;
    private SwitchDebug _ref;
    /// <summary>
    /// True from SetPressed until OnGUI finalizes; Update does nothing while it is false.
    /// </summary>
    private bool _needToEnable;
    private void Awake()
    {
        // Last instance to awake becomes the shared one.
        Instance = this;
    }

    void Update()
    {
        if (!_needToEnable)
            return;

        RaycastHit info;
        // Without a ray hit nothing happens this frame, not even the release checks.
        if (!Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out info))
            return;

        // As in DragAndDropMoveCubeHandler: the train follows the pointer until the button is
        // released.
        if (!isCubePlaced)
        {
            _prefabCube.transform.position = info.point;
            // Placement completes on the first frame with the button up, so if SetPressed fires
            // during a press the clone keeps following until release.
            isCubePlaced = !Input.GetMouseButton(0);
            return;
        }

        // Then a held drag lays the path points at the path's height, and its release ends the
        // path.
        var movePath = _prefabCube.GetComponentInChildren<MovePathEditor>();
        var pos = info.point;
        // Points are flattened to the path object's height whatever the surface hit.
        pos.y = movePath.transform.position.y;
        if (Input.GetMouseButton(0))
        {
            // The first point is measured from the path's start position, later ones from the last
            // endpoint.
            var last = movePath.Positions.Count > 0 ? movePath.Positions.Last().EndPoint : movePath.GetStartPosition();
            // Points closer than 0.5 units are dropped, so a 0.3-unit pointer move adds nothing.
            if (Vector3.Distance(last, pos) > 0.5f)
            {
                movePath.Positions.Add(new MovePathEditor.PathPosition { EndPoint = pos });
            }
        }
        else if (movePath.Positions.Count > 0)
        {
            // A release with no points leaves the path phase open, so another drag can still start
            // it.
            isPosition2Placed = true;
        }
    }

    public void SetPressed(SwitchDebug obj, GameObject prefabCube)
    {
        _ref = obj;
        _needToEnable = true;


        _prefabCube = Instantiate(prefabCube);
        _prefabCubeSave = _prefabCube;
        // Colliders stay off while placing so the pointer raycast does not land on the object
        // being moved.
        foreach(var col in _prefabCube.GetComponentsInChildren<BoxCollider>())
        {
            col.enabled = false;
        }

        var sph = _prefabCube.GetComponentInChildren<SphereCollider>();
        if (sph != null)
        {
            sph.enabled = false;
        }

        isCubePlaced = false;
        isPosition2Placed = false;
    }

    private void OnGUI()
    {
        // OnGUI can run several times per frame; acting only on Repaint finalizes at most once per
        // frame.
        if (Event.current.type == EventType.Repaint)
        {
            if (_needToEnable)
            {
                if (isPosition2Placed && isCubePlaced)
                {
                    _ref.SwitchBool();
                    // Clearing the flag stops both Update and this block until the next
                    // SetPressed.
                    _needToEnable = false;
                    foreach (var col in _prefabCube.GetComponentsInChildren<BoxCollider>())
                    {
                        col.enabled = true;
                    }

                    var sph = _prefabCube.GetComponentInChildren<SphereCollider>();
                    if (sph != null)
                    {
                        sph.enabled = true;
                    }


                    SaveHandler.Instance.AddObject(_prefabCube);
                    UndoHandler.Instance.RegisterEvent(_prefabCube);
                }
            }
        }
    }
}
