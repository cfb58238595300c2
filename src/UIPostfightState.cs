/*
 * Holds whether the post-fight screen follows a battle or a special event; UIPostfightHeadline
 * reads it from the root object to choose its label.
 */
using UnityEngine;

public class UIPostfightState : MonoBehaviour 
{
	public UIPostfightState.PostFightState state;
	
	public enum PostFightState
	{
		AfterBattle, AfterSpecial
	}
}
