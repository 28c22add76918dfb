using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The editor's list of placed objects.
/// </summary>
public class SaveHandler : MonoBehaviour
{
    public static SaveHandler Instance;

    public static List<GameObject> objects = new List<GameObject>();

    private void Awake()
    {
        Instance = this;
        // A reloaded scene has none of the objects placed before.
        objects.Clear();
    }

    public void AddObject(GameObject obj)
    {
        objects.Add(obj);
    }

    public bool RemoveObject(GameObject obj)
    {
        return objects.Remove(obj);
    }

    public bool Contains(GameObject obj)
    {
        return objects.Contains(obj);
    }
}
