/*
 * Places arrow sprites along the player's path and fades them as the player advances. OnStart
 * samples the path as DrawMovePath does and drops an arrow every 1.5 units. It aims each arrow at
 * the next one and stores each arrow's distance along the path. Update compares those distances
 * with the player's progress. Arrows already passed, or more than 10 units ahead, are cleared, and
 * the rest fade with distance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DrawPlayerMovePath : MonoBehaviour
{
    [Range(0, 1)] 
    public float drawF = 0.25f;
    /// <summary>
    /// Alpha of an arrow level with the player; alpha drops 0.1 per unit of distance ahead.
    /// </summary>
    [Range(0, 10)] 
    public float startF = 1;

    private Player _player;

    private LineRenderer _lineRenderer;
    private GameObject _lineRenderObject;
    
    public SpriteRenderer ArrowSprite;

    [System.Serializable]
    public class PathArrow
    {
        public SpriteRenderer Sprite;
        /// <summary>
        /// Distance along the path at which this arrow sits.
        /// </summary>
        public float f;

        public PathArrow(SpriteRenderer spr, float ff)
        {
            Sprite = spr;
            f = ff;
        }
    }
    
    public List<PathArrow> _allSprites;

    /// <summary>
    /// Not a Unity message: Update stays idle until this has filled _allSprites.
    /// </summary>
    public void OnStart()
    {
        _allSprites = new List<PathArrow>();
        _player = GetComponent<Player>();
        var movePathEditor = _player.MovePath;
        
        if(movePathEditor == null)
            return;
        
        SpriteRenderer lastSprite = null;
        
        float distance = movePathEditor.GetPathDistance();
        
        for (float i = 0; i < movePathEditor.Positions.Count; i += 1/distance)
        {
            var nextPointWithLinear = movePathEditor.Positions[(int)i].GetNextPointWithLinear((int)i == 0 ? movePathEditor.transform.position : movePathEditor.Positions[(int)i-1].EndPoint, i - (int)i);
            // When a new arrow is placed, the previous one is aimed at it. Its rotation is then
            // reset to x=90, with 90 added to its z angle.
            if ((lastSprite == null || Vector3.Distance(lastSprite.transform.position, SetPosYToZero(nextPointWithLinear)) > 1.5f))
            {
                var s = Instantiate(ArrowSprite);
                s.transform.position = SetPosYToZero(nextPointWithLinear);
                
                if (lastSprite != null)
                {
                    lastSprite.transform.LookAt(SetPosYToZero(s.transform.position));
                    var rot = lastSprite.transform.rotation.eulerAngles;
                    lastSprite.transform.rotation = Quaternion.Euler(new Vector3(90, rot.y, rot.z + 90));
                }
                var rot2 = s.transform.rotation.eulerAngles;
                s.transform.rotation = Quaternion.Euler(new Vector3(90, rot2.y, rot2.z + 90));
                s.color = Color.white;
                
                _allSprites.Add(new PathArrow(s, movePathEditor.GetDistanceFromPoint((int)i, SetPosYToZero(nextPointWithLinear))));
                lastSprite = s;
            }
        }
        
        // The last arrow has no follower, so it is aimed at the final segment's end point.
        if (lastSprite != null && movePathEditor.Positions.Count > 0)
        {
            lastSprite.transform.LookAt(SetPosYToZero(movePathEditor.Positions.Last().EndPoint));
            var rot = lastSprite.transform.rotation.eulerAngles;
            lastSprite.transform.rotation = Quaternion.Euler(new Vector3(90, rot.y, rot.z + 90));
        }
    }

    private void Update()
    {
        if (_allSprites == null || _allSprites.Count == 0)
            return;

        var movePathEditor = _player.MovePath;
        if(movePathEditor == null)
            return;
        
        float t = movePathEditor.GetPathDistance();
        // Progress as a fraction of the path; multiplied by max below, it compares with the
        // arrows' stored distances.
        float f = movePathEditor.GetDistanceFromPoint(_player._currentIndex, transform.position) / t;
        float max = _allSprites.Last().f;

        float delta = 10;

        // Example with startF 1 and f*max at 20: an arrow at 25 gets alpha 0.5, one at 31 is
        // cleared as more than delta ahead, and one at 18 is cleared as passed.
        foreach (var spr in _allSprites)
        {
            spr.Sprite.color = Color.white;
            if (spr.f > f * (max) + delta)
            {
                spr.Sprite.color = Color.clear;
            }
            else
            {
                var c = spr.f - f * max;
                spr.Sprite.color = new Color(1, 1, 1, startF - c/delta);
            }
            
            if (spr.f < f * max)
                spr.Sprite.color = Color.clear;
        }
    }

    public Vector3 SetPosYToZero(Vector3 pos)
    {
        return new Vector3(pos.x, 0.01f, pos.z);
    }
}
