using UnityEngine;



/// <summary>
/// Runs sEvent strictly in order: activates the current event, waits for Finished, then moves to
/// the next.
/// </summary>
public class SequentialEventManager : MonoBehaviour 
{
	public SequentialEvent[] sEvent;
	protected int i;
	
	
	void FixedUpdate () 
	{
			
	
	if (i < sEvent.Length)
	{
	//same with activate and again: declare at runtime again for consistency with others if events want to reenable each other again, they need to go to inactive first, like with the deactivate function.
		if (!sEvent[i].gameObject.activeSelf)
			sEvent[i].gameObject.SetActive(true);
		
		if (sEvent[i].Finished)
		{
		if (sEvent[i].disableWhenFinished)
			sEvent[i].gameObject.SetActive(false);
		// The index advances only on Finished, at most one event per FixedUpdate.
		i++;
		}
	}
	// Reads the last element even when empty, so sEvent needs at least one entry.
	if (sEvent[sEvent.Length - 1].Finished)
			{
				if (this.GetComponent<SequentialEvent>())
				this.GetComponent<SequentialEvent>().Finished = true;
				else if (this.GetComponent<DialogNotify>())
				{
					Debug.Log("Disable Dialog SEM");
					// Clears the root DialogManager's dialog and hides this manager when the
					// dialog sequence ends.
					this.transform.root.GetComponent<DialogManager>().SetDialog(null);
					gameObject.SetActive(false);
				}
			}
	
	}
	
	/// <summary>
	/// Clears Finished on all events and starts again at the first; events already active do not
	/// rerun OnEnable.
	/// </summary>
	public void RestartEvents()
	{
		foreach (SequentialEvent sequentialEvent in sEvent)
			sequentialEvent.Finished = false;
		i=0;
	}
}
