/*
 * Component that only exposes a single SpriteRenderer reference, RoundSprite, for assignment in
 * the Inspector.
 */
using UnityEngine;

public class Sprites : MonoBehaviour
{
    public SpriteRenderer RoundSprite;



}
