/*
 * Lays round dot sprites along a non-player object's MovePathEditor path. Start samples each
 * segment by stepping a float index, flattens each sample to y=0.01 and places a dot when it is
 * far enough from the previous dot and from every point already recorded. The static Points list
 * is shared by all instances and cleared in Awake, so overlapping paths do not stack dots. A
 * looped path gets an extra pass over its last segment.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrawMovePath : MonoBehaviour
{
    /// <summary>
    /// Every dot position from all instances, plus each path's start point.
    /// </summary>
    public static List<Vector3> Points = new List<Vector3>();

    private void Awake()
    {
        // Every Awake runs before any Start, so a reloaded scene lays its dots anew.
        Points.Clear();
    }

    private void Start()
    {
        var movePathEditor = GetComponent<MovePathEditor>();
        if(movePathEditor.gameObject.Equals(GameManager.Instance.player.gameObject))
            return;

        SpriteRenderer lastSprite = null;
        
        var startPos = movePathEditor.transform.position;
        float distance = movePathEditor.GetPathDistance();
        
        // Recorded without a sprite; only dots after the first are checked against it.
        Points.Add(startPos);
        
        // The whole part of i picks the segment and the fraction is the position inside it.
        // Example: distance 10 and 3 segments give steps of 0.1 and 30 samples, and i=1.3 reads
        // segment 1 from Positions[0].EndPoint at 0.3.
        for (float i = 0; i < movePathEditor.Positions.Count; i += 1/distance)
        {
            var nextPointWithLinear = movePathEditor.Positions[(int)i].GetNextPointWithLinear((int)i == 0 ? movePathEditor.transform.position : movePathEditor.Positions[(int)i-1].EndPoint, i - (int)i);
            // The first sample always gets a dot. Later ones need more than 0.8 from the last dot
            // and no recorded point within 0.7.
            if (lastSprite == null)
            {
                Points.Add(SetPosYToZero(nextPointWithLinear));
                var s = Instantiate(GameManager.Instance.Sprites.RoundSprite);
                s.transform.position = SetPosYToZero(nextPointWithLinear);
                s.color = LevelGenerator.CurrentSheme.EnemyPathColor;
                lastSprite = s;
            }
            else if (Vector3.Distance(lastSprite.transform.position, SetPosYToZero(nextPointWithLinear)) > 0.8f)
            {
                if (!HasClosest(SetPosYToZero(nextPointWithLinear)))
                {
                    Points.Add(SetPosYToZero(nextPointWithLinear));
                    var s = Instantiate(GameManager.Instance.Sprites.RoundSprite);
                    s.transform.position = SetPosYToZero(nextPointWithLinear);
                    s.color = LevelGenerator.CurrentSheme.EnemyPathColor;
                    lastSprite = s;
                }
            }
        }

        lastSprite = null;
        
        // Samples the last segment again with the editor's position as start, in steps of
        // 2/distance. lastSprite was cleared beforehand, so this pass opens with a dot.
        if (movePathEditor.IsLooped)
        {
            var lastPath = movePathEditor.Positions[movePathEditor.Positions.Count-1];
            var startPos2 = movePathEditor.transform.position;
            float distance2 = movePathEditor.GetPathDistance();
            for (float i = 0; i < 1; i += 1/distance2 * 2f)
            {
                var nextPointWithLinear = lastPath.GetNextPointWithLinear(startPos2, i);
                if (lastSprite == null)
                {
                    Points.Add(SetPosYToZero(nextPointWithLinear));
                    var s = Instantiate(GameManager.Instance.Sprites.RoundSprite);
                    s.transform.position = SetPosYToZero(nextPointWithLinear);
                    s.color = LevelGenerator.CurrentSheme.EnemyPathColor;
                    lastSprite = s;
                }
                else if (Vector3.Distance(lastSprite.transform.position, SetPosYToZero(nextPointWithLinear)) > 0.8f)
                {
                    if (!HasClosest(SetPosYToZero(nextPointWithLinear)))
                    {
                        Points.Add(SetPosYToZero(nextPointWithLinear));
                        var s = Instantiate(GameManager.Instance.Sprites.RoundSprite);
                        s.transform.position = SetPosYToZero(nextPointWithLinear);
                        s.color = LevelGenerator.CurrentSheme.EnemyPathColor;
                        lastSprite = s;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Linear scan; true as soon as any recorded point is closer than 0.7.
    /// </summary>
    public bool HasClosest(Vector3 point)
    {
        foreach (var vector in Points)
        {
            if(Vector3.Distance(vector, point) < 0.7f)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Keeps x and z and fixes y at 0.01, so all dots and distance checks share one height.
    /// </summary>
    public Vector3 SetPosYToZero(Vector3 pos)
    {
        return new Vector3(pos.x, 0.01f, pos.z);
    }
}
