/*
 * Answers whether healing may go through: false whenever mDenyHeal is set.
 */
using UnityEngine;

public class BuffOnHeal : MonoBehaviour 
{
	public bool mDenyHeal;
	
	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
	public bool OnHeal()
	{	
		return !mDenyHeal;
	}
}
