/*
 * When Start runs, wraps the assigned particle in an FX with null as its first argument; fx()
 * returns that value.
 */
using UnityEngine;

public class FXSkill : MonoBehaviour 
{
	private FX effect;
	public ParticleSystem particle;
	
	public FX fx()
	{
		return effect;
	}
	
	void Start () 
	{
		effect = new FX(null, particle);
	}
}
