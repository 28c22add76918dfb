/*
 * Floating text popup: Init sets the text, fades it out while it rises 3 units over 0.75 s, and
 * destroys it when the rise ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EffectUp : MonoBehaviour
{
    public TextMesh text;

    public void Init(string str)
    {
        text.text = str;
        DOTween.ToAlpha(() => text.color, color => text.color = color, 0, 0.75f);
        transform.DOMoveY(transform.position.y + 3, 0.75f).onComplete += () =>
        {
            Destroy(transform.gameObject);
        };
    }
}
