using UnityEngine;

/// <summary>
/// What all skills share (on the GameManager object).
/// </summary>
public class SkillGlobalInfo : MonoBehaviour
{
}
