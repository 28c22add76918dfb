using UnityEngine;

/// <summary>
/// Reports itself to GameManager when touched by an object that has a Player component, then
/// destroys itself.
/// </summary>
public class Collectable : MonoBehaviour
{
    /// <summary>
    /// The type.
    /// Default - all which doesn't have a class
    /// Invincible - collectable which have a invincible class
    /// </summary>
    public enum ItemType
    {
        Default,
        Invincible
    }
    
    /// <summary>
    /// Which item is collectable
    /// </summary>
    public ItemType itemType;

    /// <summary>
    /// Inisializators the collision enter.
    /// </summary>
	/// <param name="other">Other.</param>
    private void OnCollisionEnter(Collision other)
    {
        // Solid and trigger colliders both route here, so the item works with either setup.
        HandleCollect(other.collider);
    }

    /// <summary>
    /// Inisializators the trigger enter.
    /// </summary>
	/// <param name="other">Other.</param>
    private void OnTriggerEnter(Collider other)
    {
        HandleCollect(other);
    }

    
    /// <summary>
    /// Handles the collect.
    /// </summary>
    /// <param name="other">Other.</param>
    private void HandleCollect(Collider other)
    {
        // Contacts from anything without a Player component are ignored.
        if (other.GetComponent<Player>() == null)
        {
            return;
        }
        // Reported before Destroy, which takes effect only at the end of the frame.
        GameManager.Instance.HandleCollect(itemType);
        // when player collected the collectable it will destroy forst
        Destroy(gameObject);
    }
}
