using UnityEngine;

/// <summary>
/// The end screen's carousel.
/// </summary>
public class EndShouter : MonoBehaviour
{
}
