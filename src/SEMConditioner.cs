/*
 * Holds one condition flag that other code can read or set.
 */
using UnityEngine;

public class SEMConditioner : MonoBehaviour 
{
	private bool met;
	
	public bool ConditionMet
	{
		get{return met;}
		set{met = value;}
	}
}
