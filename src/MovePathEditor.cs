using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A path authored on an object: it starts at the object's position and runs through each
/// position's EndPoint, a world position.
/// </summary>
public class MovePathEditor : MonoBehaviour
{
    [System.Serializable]
    public class PathPosition
    {
        public Vector3 EndPoint;

        public Vector3 GetNextPointWithLinear(Vector3 from, float t)
        {
            return from + (EndPoint - from) * t;
        }
    }

    public List<PathPosition> Positions = new List<PathPosition>();
    public bool IsLooped;

    public Vector3 GetStartPosition()
    {
        return transform.position;
    }

    public float GetPathDistance()
    {
        var end = Positions.Count > 0 ? Positions[Positions.Count - 1].EndPoint : GetStartPosition();
        return GetDistanceFromPoint(Positions.Count, end);
    }

    /// <summary>
    /// The length up to the start of segment index, plus the distance from there to point. An
    /// index past the end measures from the last EndPoint.
    /// </summary>
    public float GetDistanceFromPoint(int index, Vector3 point)
    {
        float distance = 0;
        var from = GetStartPosition();
        for (int i = 0; i < index && i < Positions.Count; i++)
        {
            distance += Vector3.Distance(from, Positions[i].EndPoint);
            from = Positions[i].EndPoint;
        }
        return distance + Vector3.Distance(from, point);
    }
}
