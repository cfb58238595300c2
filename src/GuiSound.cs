using UnityEngine;

/// <summary>
/// Marks a button that plays GUI sounds; ButtonEventCall looks it up, the sound itself comes from GuiSoundManager.
/// </summary>
public class GuiSound : MonoBehaviour {
}
