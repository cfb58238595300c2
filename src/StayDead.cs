using UnityEngine;

/// <summary>
/// Put on a fighter that died: the fight ends even while its hit points are above zero.
/// </summary>
public class StayDead : MonoBehaviour
{
}
