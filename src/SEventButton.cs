using UnityEngine;

/// <summary>
/// Added at runtime to the button a SequentialEvent waits for; a click on it finishes that event.
/// </summary>
public class SEventButton : MonoBehaviour 
{
	private SequentialEvent myEvent;
	private bool isDialog;
	
	
	public SequentialEvent MyEvent
	{
		get{return myEvent;}
		set{myEvent = value;}
	}
	
	public bool IsDialog
	{
		get{return isDialog;}
		set{isDialog = value;}
	}
	
	//Finish SequentialEvent that the UIButton gives a trigger to
	void OnClick()
	{
		if (GetComponent<DialogSkipButton>()) //if Skip button, try to skip dialog
			{
				Debug.Log("I am a dialog button: " + this);
				// The event only finishes when a SpokenTextChecker exists and TrySkip returns
				// false.
				if (GameManager.Instance().GetComponent<SpokenTextChecker>() != null && !GameManager.Instance().GetComponent<SpokenTextChecker>().TrySkip())
				{
						Debug.Log("TrySkip worked");
						myEvent.Finished = true;
					
				}
			}
		else //if no skip button, finish event
		{
			// MyEvent must have been set by SequentialEvent.RunEvent before a click, or this
			// throws.
			myEvent.Finished = true;
		}
	}
}
