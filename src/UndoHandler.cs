/*
 * Single-step undo for the level editor. Each Register/Add call overwrites CurrentUndo, so only
 * the latest event can be reverted, once. Spawn events record the created objects, and undo
 * removes them from SaveHandler and destroys them. Delete events store hidden clones parked at
 * (0,-100,0) with line renderers off, and undo spawns fresh copies at the recorded positions and
 * adds them to SaveHandler. SetPath undo restores DrawHolePathHandler.path from a snapshot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UndoHandler : MonoBehaviour
{
    public enum UndoType
    {
        None,
        SpawnSolo,
        SpawnMultuple,
        DeliteSolo,
        DeliteMultiple,
        SetPath
    }

    /// <summary>
    /// Assigned in Start rather than Awake, so it is null until this component's Start has run.
    /// </summary>
    public static UndoHandler Instance;
    public UndoType CurrentUndo;
    /// <summary>
    /// Cleared by every undo, so a second UndoLastEvent does nothing until a new event is recorded.
    /// </summary>
    public bool HasUndo;

    public GameObject LastSpawnedObject;
    public struct DelitedObject
    {
        public GameObject go;
        public Vector3 pos;
    }

    /// <summary>
    /// Holds one clone only; a new solo delete destroys the previous clone.
    /// </summary>
    public DelitedObject LastDelitedObject;
    public List<Vector3> paths = new List<Vector3>();
    public List<GameObject> LastGameObjects = new List<GameObject>();
    public List<DelitedObject> LastDelitedGameObjects = new List<DelitedObject>();

    private void Start()
    {
        Instance = this;
    }

    public void RegisterEvent(GameObject spawned)
    {
        LastSpawnedObject = spawned;
        HasUndo = true;
        CurrentUndo = UndoType.SpawnSolo;
    }

    public void StartEventMultiple(GameObject spawned)
    {
        // Starts a new group; AddEventMultiple then appends to it without clearing, so the whole
        // group is undone together.
        LastGameObjects.Clear();
        HasUndo = true;
        CurrentUndo = UndoType.SpawnMultuple;
        LastGameObjects.Add(spawned);
    }

    public void AddEventMultiple(GameObject spawned)
    {
        HasUndo = true;
        CurrentUndo = UndoType.SpawnMultuple;
        LastGameObjects.Add(spawned);
    }

    public void AddDeliteEvent(GameObject delited)
    {
        if (LastDelitedObject.go != null)
        {
            Destroy(LastDelitedObject.go);
        }
        // A clone is stored so undo does not depend on the deleted object still existing.
        LastDelitedObject = new DelitedObject()
        {
            go = Instantiate(delited)
        };

        var lineRenderer = LastDelitedObject.go.GetComponentInChildren<LineRenderer>();
        if (lineRenderer != null)
        {
            lineRenderer.enabled = false;
        }
        // Vector3.down * 100 parks the clone at (0,-100,0), with its line hidden.
        LastDelitedObject.go.transform.position = Vector3.down * 100;
        LastDelitedObject.pos = delited.transform.position;
        HasUndo = true;
        CurrentUndo = UndoType.DeliteSolo;
    }

    public void AddSetPathEvent(List<Vector3> path)
    {
        // Copies the points into a fresh list, so later edits to the caller's list do not alter
        // the snapshot.
        paths = new List<Vector3>();
        path.ForEach(vector3 => paths.Add(vector3));
        HasUndo = true;
        CurrentUndo = UndoType.SetPath;
    }

    /// <summary>
    /// Unlike the solo version, copies build up over consecutive drag-deletes until a
    /// DeliteMultiple undo clears them; another event in between supersedes them.
    /// </summary>
    public void AddMultipleDeliteEvent(GameObject delited)
    {
        if (CurrentUndo != UndoType.DeliteMultiple)
        {
            LastDelitedGameObjects.ForEach(obj => Destroy(obj.go));
            LastDelitedGameObjects.Clear();
        }

        var save = new DelitedObject()
        {
            go = Instantiate(delited)
        };

        var lineRenderer = save.go.GetComponentInChildren<LineRenderer>();
        if (lineRenderer != null)
        {
            lineRenderer.enabled = false;
        }
        // Parked like the solo clone, but each drag-delete adds one more entry.
        save.go.transform.position = Vector3.down * 100;
        save.pos = delited.transform.position;
        HasUndo = true;
        LastDelitedGameObjects.Add(save);
        CurrentUndo = UndoType.DeliteMultiple;
    }

    public void UndoLastEvent()
    {
        if (HasUndo)
        {
            HasUndo = false;
            if (CurrentUndo == UndoType.SpawnSolo)
            {
                
                CurrentUndo = UndoType.None;
                // The object is destroyed only if it is still saved and SaveHandler reports a
                // successful removal.
                if(SaveHandler.Instance.Contains(LastSpawnedObject))
                if (SaveHandler.Instance.RemoveObject(LastSpawnedObject))
                {
                    Destroy(LastSpawnedObject);
                }
            }
            else if (CurrentUndo == UndoType.SpawnMultuple)
            {
                CurrentUndo = UndoType.None;
                foreach (var multiple in LastGameObjects)
                {
                    // Here there is no Contains check; each object is destroyed only when
                    // RemoveObject returns true.
                    if (SaveHandler.Instance.RemoveObject(multiple))
                    {
                        Destroy(multiple);
                    }
                }

                LastGameObjects.Clear();
            }
            else if (CurrentUndo == UndoType.DeliteSolo)
            {
                CurrentUndo = UndoType.None;
                var lineRenderer = LastDelitedObject.go.GetComponentInChildren<LineRenderer>();
                if (lineRenderer != null)
                {
                    lineRenderer.enabled = true;
                }

                // A copy of the parked clone is restored, and the parked clone stays until the
                // next solo delete destroys it.
                var obj = Instantiate(LastDelitedObject.go);
                obj.transform.position = LastDelitedObject.pos;
                SaveHandler.Instance.AddObject(obj);
            }
            else if (CurrentUndo == UndoType.SetPath)
            {
                CurrentUndo = UndoType.None;
                // Replaces the shared path with a new list, so the snapshot in paths is never
                // aliased.
                DrawHolePathHandler.path = new List<Vector3>();
                foreach (var vec in paths)
                {
                    DrawHolePathHandler.path.Add(vec);
                }
            }
            else if (CurrentUndo == UndoType.DeliteMultiple)
            {
                CurrentUndo = UndoType.None;
                foreach (var obj in LastDelitedGameObjects)
                {
                    var lineRenderer = obj.go.GetComponentInChildren<LineRenderer>();
                    if (lineRenderer != null)
                    {
                        lineRenderer.enabled = true;
                    }

                    var savesObj = Instantiate(obj.go);
                    savesObj.transform.position = obj.pos;
                    SaveHandler.Instance.AddObject(savesObj);
                    // Unlike the solo case, parked clones are destroyed here and the list is
                    // cleared afterwards.
                    Destroy(obj.go);
                }

                LastDelitedGameObjects.Clear();
            }
        }
    }
}
