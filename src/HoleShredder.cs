/*
 * Consumes Holable objects entering its trigger. A WinObject triggers a win and a DangerItem a
 * fail. Anything without a DangerItem counts as an eaten block and updates progress. Objects that
 * are neither danger nor collectable are destroyed, and each one triggers collect vibration.
 */
using UnityEngine;
using DG.Tweening;

public class HoleShredder : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Holable")
        {
            var dangerItem = other.gameObject.GetComponent<DangerItem>();
            var winItem = other.gameObject.GetComponent<WinObject>();
            var aM = other.gameObject.GetComponent<MovingItem>();
            var c = other.GetComponent<CollectableV2>();
            
            if (winItem != null)
            {
                GameManager.Instance.HandleWin();
            }

            // A WinObject without a DangerItem also counts as an eaten block after HandleWin.
            if (dangerItem != null)
            {
                GameManager.Instance.HandleFail();
            }
            else
            {
                GameManager.Instance.player.OnBlockEaten();
                GameManager.Instance.UpdateUI();
            }
            
            if (aM != null)
            {
                aM.TotalStatic = true;
            }

            if (dangerItem == null && c == null)
            {
                Destroy(other.gameObject);
            }
            GameManager.Instance.vibration.HandleCollect();
        } 
    }
}
