using UnityEngine;

/// <summary>
/// A card's icon: the card's placeholder sprite (the art is not in this code).
/// </summary>
public class CardIcon : MonoBehaviour
{
    public Card card;

    public static CardIcon Create(Card card, Transform parent)
    {
        var icon = new GameObject("CardIcon " + card.monsterId);
        icon.transform.parent = parent;
        icon.transform.localPosition = Vector3.zero;
        icon.AddComponent<tk2dSprite>();
        var cardIcon = icon.AddComponent<CardIcon>();
        cardIcon.card = card;
        return cardIcon;
    }
}
