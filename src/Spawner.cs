/*
 * At start, spawns CollectableNumber collectables in a straight line along the player's normalized
 * move direction, spaced Interval apart and parented to this object. The first item is always the
 * normal prefab, and each later one becomes the big prefab with chance BigProbability.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public Collectable CollectablePrefab;
    public Collectable CollectableBigPrefab;
    public float Interval;
    public int CollectableNumber;
    public float BigProbability;
    public float EnemyProbability;

    void Start()
    {
        var pos = Vector3.zero;
        var dir = GameManager.Instance.player.moveDirection.normalized;
        for (int i = 0; i < CollectableNumber; i++)
        {
            var current = CollectablePrefab;
            // The i > 0 check keeps the first item normal whatever BigProbability is.
            if(i > 0 && Random.value < BigProbability)
            {
                current = CollectableBigPrefab;
            }

            // Position advances before spawning, so with Interval 2 and direction (1,0,0) items
            // land at x = 2, 4, 6 in world space, never at the origin.
            pos += dir * Interval;
            Instantiate(current, pos, Quaternion.identity, transform);
        }
    }
}
