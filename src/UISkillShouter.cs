using UnityEngine;

/// <summary>
/// The skill carousel's grid.
/// </summary>
public class UISkillShouter : MonoBehaviour
{
}
