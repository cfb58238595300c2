/*
 * Moves a projectile toward the combatant opposite its source and, on arrival, applies the hit or
 * finishes the target. SetTarget must run before the first FixedUpdate, because target and
 * direction are set only there.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {
	public float speed = 10f;
	public Combatant target;
	private bool monsterTarget;
	private GameManager manager;

	void Start () 
	{
		manager = GameObject.Find("GameManager").GetComponent<GameManager>();

	    
	}
	
	/// <summary>
	/// A shot whose source is the player targets the current encounter; any other source targets
	/// the player.
	/// </summary>
	public void SetTarget (Combatant pSource){
		manager = GameObject.Find ("GameManager").GetComponent<GameManager>();
		if(manager.Player.GetComponent<Combatant>() == pSource)
		{
			target =manager.encounter.GetComponent<Combatant>();
			monsterTarget = true;
		}else
		{
			target =manager.Player.GetComponent<Combatant>();
			monsterTarget = false;
		}	
	}
	
	void FixedUpdate()
	{
		// Arrival depends only on x: shots at the monster arrive once x falls below -1.5, and
		// shots at the player once x reaches 1.5.
		if(monsterTarget)
		{
			if(transform.position.x >= -1.5f)
			{
				// Inside FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s and speed 10
				// each step covers 0.2 units.
				transform.position = Vector3.MoveTowards(transform.position, target.GetHead() , Time.deltaTime*speed);
			}else
			{
				if(target.HPNow > 0)
                {
                    Debug.Log("dmgReaction forced by projectile");
					target.ReactToDamage(false, null, gameObject.GetComponent<Projectile>(), true, null);
				}else{
                    Debug.Log("death forced by projectile");
					target.Croak();
				}
				Destroy (gameObject);
			}
		}
		else
		{
			if(transform.position.x < 1.5f)
			{
				transform.position = Vector3.MoveTowards(transform.position,target.GetHead() , Time.deltaTime*speed);
			}else
			{
                if (target.HPNow > 0)
                {
                    Debug.Log("dmgReaction forced by projectile");
                    target.ReactToDamage(false, null, gameObject.GetComponent<Projectile>(), true, null);
                }
                else
                {
                    Debug.Log("death forced by projectile");
                    target.Croak();
                }
				Destroy (gameObject);
			}
		}
	}
}
