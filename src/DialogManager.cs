using UnityEngine;

public class DialogManager : MonoBehaviour 
{

	public SequentialEventManager currentDialog = null;
	void FixedUpdate()
	{	
		// A dialog that has been deactivated counts as finished and frees the slot.
		if(currentDialog != null && currentDialog.gameObject.activeSelf == false)
		{
			currentDialog = null;	
		}
		
		if(GetComponent<SequentialEventManager>())
		{
			SequentialEventManager semLocal = GetComponent<SequentialEventManager>();
			
			// The queued pair is dropped only once both dialogs are inactive and the second has
			// played; sEvent must hold two entries.
			if (semLocal.sEvent[0].gameObject.activeSelf == false && (semLocal.sEvent[1].gameObject.activeSelf == false) && semLocal.sEvent[1].Finished)
			{
				Destroy(semLocal);	
			}
		}
	}
	
	public void SetDialog(SequentialEventManager sem)
	{
		// Only one dialog plays at a time; a later one is queued behind the current one.
		if(currentDialog == null)
		{
			Debug.Log("Newly started dialog is the only currently active dialog");
			currentDialog = sem;
		}
		else if(sem != null)
		{
			CreateDialogSEM(sem);
		}
		else
		{
			// A null argument clears the current dialog.
			currentDialog = sem;	
		}
		
		
	}
	
	public bool IsDialogActive()
	{
		if(currentDialog != null)
		{
			return true;	
		}
		return false;
	}
	
	private void CreateDialogSEM(SequentialEventManager queuedDialog)
	{
		Debug.Log("There is already a dialog active. Adding as SequentialEvent");
		
		// Add a new SEM component
		SequentialEventManager newSem = gameObject.AddComponent<SequentialEventManager>();	
		// The new manager always chains exactly two dialogs, the current one first and the
		// newcomer second.
		newSem.sEvent = new SequentialEvent[2];
		
		// The newcomer is hidden until the chain reaches it.
		queuedDialog.gameObject.SetActive(false);
		
		// Add SE components so that our new SEM can manage events sequentially
		currentDialog.gameObject.AddComponent<SequentialEvent>();
		queuedDialog.gameObject.AddComponent<SequentialEvent>();
		
		newSem.sEvent[0] = currentDialog.GetComponent<SequentialEvent>();
		newSem.sEvent[1] = queuedDialog.GetComponent<SequentialEvent>();
		// Both dialogs and the chain restart so that playback begins at the first event.
		currentDialog.RestartEvents();
		queuedDialog.RestartEvents();
		newSem.RestartEvents();
	}
	
}
