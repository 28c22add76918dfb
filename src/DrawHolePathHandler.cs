/*
 * Lets the player draw a path on the scene with the mouse and shows it through a LineRenderer.
 * StartDraw passes the current points to the undo handler, clears them and arms recording. Update
 * then adds raycast hit points while the left button is held. On release it disarms and toggles
 * the SwitchDebug back, so StartDraw must run before a drag ends.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DrawHolePathHandler : MonoBehaviour
{
    public static DrawHolePathHandler Instance;

    /// <summary>
    /// Shared static point list; Update copies it into the line every frame, even when not
    /// recording.
    /// </summary>
    public static List<Vector3> path = new List<Vector3>();

    private LineRenderer _lineRender;
    private bool _isMousePressed;
    private bool _needToEnable;
    private bool NeedToDraw;
    private SwitchDebug _switchDebug;

    private void Awake()
    {
        Instance = this;
        _lineRender = GetComponent<LineRenderer>();
    }

    private void Update()
    {
        _lineRender.positionCount = path.Count;
        _lineRender.SetPositions(path.ToArray());
        if (!_needToEnable)
            return;
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
        if (Input.GetMouseButton(0))
        {
            _isMousePressed = true;
            // Layer mask 1 hits only layer 0. A point is kept only if it lies more than 0.2 units
            // from the last one, so holding still adds nothing.
            if(Physics.Raycast(ray, out RaycastHit hit, 9999f, 1))
            {
                if (path.Count == 0)
                {
                    path.Add(hit.point);
                }
                else if (Vector3.Distance(path.Last(), hit.point) > 0.2f)
                {
                    path.Add(hit.point);
                }
            }
        }
        else if (_isMousePressed)
        {
            // Reached once, on the first frame after release, because _isMousePressed was set
            // during the drag.
            _isMousePressed = false;
            _needToEnable = false;
            _switchDebug.SwitchBool();
        }
    }
    
    public void SwitchLineRender(bool state)
    {
        _lineRender.enabled = state;
    }

    public void StartDraw(SwitchDebug switchDebug)
    {
        _switchDebug = switchDebug;
        _needToEnable = true;
        UndoHandler.Instance.AddSetPathEvent(path);
        path.Clear();
    }
}
