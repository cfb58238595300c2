using UnityEngine;

/// <summary>
/// A card of the diamond shop.
/// </summary>
public class ShowcaseDiamonds : MonoBehaviour
{
}
