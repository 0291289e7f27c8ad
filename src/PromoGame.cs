using System;
using UnityEngine;

/// <summary>
/// A game shown on the main menu's promo panel.
/// </summary>
[Serializable]
public class PromoGame
{
    public Sprite Icon;
    public string Name;
    public string Package;
}
