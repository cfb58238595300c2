/*
 * Walks the inherited sEvent list one index per physics tick, enabling an event only when the
 * profile's saved int for condition[i] equals cValue[i].
 */
using UnityEngine;

public class ConditionalEventManager : SequentialEventManager 
{
	public string[] condition;
	public int[] cValue;
	
	void FixedUpdate () 
	{
			
	
	if (i < sEvent.Length)
	{
		if (cValue.Length > i)
		{
		if (cValue[i] == PlayerPrefs.GetInt("Profile" + GameManager.profile + condition[i]))
		{
			if (!sEvent[i].gameObject.activeSelf)
			sEvent[i].gameObject.SetActive(true);
		}
		}
		if (sEvent[i].Finished)
		{
		if (sEvent[i].disableWhenFinished)
			sEvent[i].gameObject.SetActive(false);
		}
		// Advances on every tick whether or not the event finished, so each event is checked just
		// once.
		i++;
	}
	
	}
}
