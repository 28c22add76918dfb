/*
 * Hole trigger that pulls Holable objects in. On entry it moves them to LayerOnEnter, stops their
 * movement and sends them toward the hole; collectables are sent toward the player instead. While
 * they stay, it keeps calling ForceToHole with the hole's position. On exit it restores the layer
 * and restarts movement. All three callbacks share one filter on DangerItem.
 */
using UnityEngine;

public class HandleHoleTrigger : MonoBehaviour
{
    /// <summary>
    /// Layers swapped while inside; only an object on the other one of the pair changes, so objects
    /// on any third layer keep theirs.
    /// </summary>
    public int LayerOnEnter;
    public int LayerOnExit;
    public bool ForEnemy;

    private void OnTriggerEnter(Collider other)
    {
        var dangerItem = other.gameObject.GetComponent<DangerItem>();
        // && binds tighter than ||: a DangerItem passes only with ForEnemy or HideItem set, while
        // anything without one always passes.
        if (dangerItem && ForEnemy || (!dangerItem || dangerItem.HideItem))
        {
            if (other.gameObject.tag == "Holable")
            {
                if (other.gameObject.layer == LayerOnExit)
                {
                    other.gameObject.layer = LayerOnEnter;
                }

                var aM = other.GetComponent<MovingItem>();
                if (aM != null)
                {
                    aM.StopMoving();
                }
                
                var moveByPath = other.GetComponent<MoveByPath>();
                if (moveByPath != null)
                {
                    moveByPath.StopMoving();
                    moveByPath.ForceToHole(transform.position);
                }
                
                var c = other.GetComponent<CollectableV2>();
                if (c != null)
                {
                    // Collectables are sent to the player rather than toward this trigger's
                    // position.
                    c.ForceToHole(GameManager.Instance.player);
                }
            }
        }
    }
    
    
    /// <summary>
    /// Runs every physics step while overlapping, passing the hole's position to ForceToHole again
    /// each time.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        var dangerItem = other.gameObject.GetComponent<DangerItem>();
        if (dangerItem && ForEnemy || (!dangerItem || dangerItem.HideItem))
        {
            if (other.gameObject.tag == "Holable")
            {
                var moveByPath = other.GetComponent<MoveByPath>();
                if (moveByPath != null)
                {
                    moveByPath.ForceToHole(transform.position);
                }
                
                var aM = other.GetComponent<MovingItem>();
                if (aM != null)
                {
                    aM.ForceToHole(transform.position);
                }
            }
        }
    }
    
    
    /// <summary>
    /// Undoes OnTriggerEnter's layer and movement changes; CollectableV2 gets nothing here.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        var dangerItem = other.gameObject.GetComponent<DangerItem>();
        if (dangerItem && ForEnemy || (!dangerItem || dangerItem.HideItem))
        {
            if (other.gameObject.tag == "Holable")
            {
                if (other.gameObject.layer == LayerOnEnter)
                {
                    other.gameObject.layer = LayerOnExit;
                }

                var aM = other.GetComponent<MovingItem>();
                if (aM != null)
                {
                    aM.StartMoving();
                }

                
                var moveByPath = other.GetComponent<MoveByPath>();
                if (moveByPath != null)
                {
                    moveByPath.StartMoving();
                }

            }
        }
    }
}
