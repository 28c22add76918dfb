/*
 * Shows a draining bar: hidden at start by zero x scale. ShowBar kills any running tween, refills
 * it to 1 and shrinks it linearly to 0 over invincibleTime seconds.
 */
using DG.Tweening;
using UnityEngine;

public class InvincibleBar : MonoBehaviour
{
    void Start()
    {
        var temp = transform.localScale;
        temp.x = 0;
        transform.localScale = temp;
    }

    public void ShowBar(float invincibleTime)
    {
        transform.DOKill();
        var temp = transform.localScale;
        temp.x = 1;
        transform.localScale = temp;
        transform.DOScaleX(0, invincibleTime).SetEase(Ease.Linear);
    }
}
