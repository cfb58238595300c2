using UnityEngine;


/// <summary>
/// One step of a sequence: on enable it switches objects, clicks buttons and sets a global, then
/// reports Finished through a button, a timer or skipIfUnmet.
/// </summary>
public class SequentialEvent :  MonoBehaviour 
{
	//VARIABLES
		//Local finished 
	private bool finished;
		//activate and deactivate
		//arrays instead of single gameobjects to fill them from index at runtime in inspector with those conditioned for tutorial
	public string activateCondition;
	public string conditionValue;
	public bool skipIfUnmet;
	public GameObject[] activate; 
	public GameObject[] deactivate; 
		//Array of UI Buttons/Widgets that are simply clicked/slected.
	public GameObject[] click;
	public bool pauseAndUnpause; //toggle the pause when the event runs
		
	public UIButton theButton;//button this is waiting for.
	/// <summary>
	/// Counts down one per FixedUpdate; -1 means no timer, and at 0 the button is clicked and the
	/// event finishes.
	/// </summary>
	public int timedFinish = -1;
		//behaviors in case events start active
	public bool disableWhenFinished = true;  
		// deactivate 3d preview for faintingsonly
	public string[] vDeactivate;
	public string[] vDestroy;
		//spawners for bosstutorial because it's a singlefile thing.
	public GameObject[] spawn;
		//Condition for activation
	public string setCondition;
	public string setValue;
	public bool dialogNode;
	//local variable for active timers
	private bool startTimer = true;
	//internal control to prevent RunEvent() from running again once it has run.
	private bool ran;
	
	private GameManager manager;
	
	//METHODS
	
	//getters and setters
	public bool Finished{ get {return finished;} set {finished = value;} }
	
	// Use this for initialization
	void OnEnable () 
	{
	
		
		RunEvent();
	}
	
	

	
	/// <summary>
	/// True when this object or one direct child has SpokenText; deeper children are not checked.
	/// </summary>
	private bool AmIDialog()
	{
		if (GetComponent<SpokenText>() != null)
			return true;
		
		for(int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.GetComponent<SpokenText>())
				return true;
		}
		
		return false;
	}
	
	//what actually happens when event runs
	void RunEvent ()
	{
		// Looked up by name on every run, so the scene needs an object called "GameManager".
		manager = GameObject.Find("GameManager").GetComponent<GameManager>();
		
		if (theButton != null)
		{
			if (!theButton.GetComponent<SEventButton>())
			{
		theButton.gameObject.AddComponent<SEventButton>();
			}
			
			if (dialogNode )
				theButton.GetComponent<SEventButton>().IsDialog = true;
				
				// Overwrites any event this button was bound to before, so the latest run owns the
				// button.
				theButton.GetComponent<SEventButton>().MyEvent = this;
		}
		
		
		
		//conditionalEnabling
		
		if (activateCondition == string.Empty || manager.Globals.GetGlobal(activateCondition) == conditionValue)
		{
			//enable all activated
			foreach (GameObject obj in activate)
			{
				if (obj != null)
				{
					if (!obj.gameObject.activeSelf)
					{
						obj.gameObject.SetActive(true);
					}
					else Debug.Log(name + " is trying to enable nonexistant object named " + obj.name);
				}
			}
			
			//disable all deactivated
			foreach (GameObject obj in deactivate)
			{
				if (obj != null)
					obj.gameObject.SetActive(false);
			}
			
			// Flips the pause state rather than setting it, so two such events are needed to pause
			// and then resume.
			if (pauseAndUnpause)
				manager.StopThePresses = !manager.StopThePresses;
			
			foreach (GameObject obj in click)
			{
				if (obj.GetComponent<ButtonEventCall>())
					obj.GetComponent<ButtonEventCall>().ClickMe();
				if (obj.GetComponent<TutButtons>())
					obj.GetComponent<TutButtons>().ClickMe();
				// A clicked button that is theButton finishes this event at once.
				if (theButton != null && obj.GetComponent<UIButton>() == theButton) //the button that was clicked is the button this is waiting for?
					finished = true;
			}
			foreach (string vObj in vDeactivate) //for non-gameobject entities.
			{
				// Missing objects are skipped silently because GameObject.Find returns null.
				try{
				GameObject.Find(vObj).SetActive(false);
								}
				catch
				{}
			}
			foreach (string vObj in vDestroy)
			{
				Destroy(GameObject.Find(vObj));
			}
			// An empty setCondition is not null, so an empty-named global can still be written
			// here.
			if (setCondition != null)
		manager.Globals.SetGlobal(setCondition, setValue);
			
			// Only set when the condition held, so FixedUpdate can run the event later once its
			// global matches.
			ran = true;
		}
		//end conditional
		else if (skipIfUnmet)
		{
			// With an unmet condition and skipIfUnmet, the manager moves on without anything being
			// activated.
			finished = true;
		}
		
	}
	
	
	
	void FixedUpdate () 
	{
		
		// The timer only counts while the activation condition holds.
		if ((activateCondition == string.Empty || manager.Globals.GetGlobal(activateCondition) == conditionValue) && !finished)
			{
			
			RunTimer();
			}
		
		
		//conditionalEnabling 2.0
		
		if (activateCondition != string.Empty && manager.Globals.GetGlobal(activateCondition) == conditionValue)
		{
		if (!ran)
		{
			RunEvent();
			// A late-run event with no button and no timer has nothing to wait for, so it finishes
			// immediately.
			if (theButton == null && timedFinish == -1)
				finished = true;
		}

		
		}
	
	}
	
	public void RunTimer()
	{
		if (!finished && startTimer)
		{
	//iffy button stuff
		if (timedFinish >= 1)
			timedFinish -= 1;
		if (timedFinish == 0)
		{//click the button, then finish the event	
			if(theButton != null)
			theButton.gameObject.SendMessage("OnClick");
		
		finished = true;
		}
		}
	}
	//Start timer, when a parent has it in sequential events
	public void StartTimer()
	{
		startTimer = true;
	}
}
