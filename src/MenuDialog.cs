/*
 * Shows a dialog object only once per saved game: the first DoMyDialog call activates it and saves
 * condition as a global, and later calls do nothing.
 */
using UnityEngine;

public class MenuDialog : MonoBehaviour {
	
	public SequentialEventManager mySingleDialog = null;
	public string condition;
    public GameManager manager;

	public void DoMyDialog()
	{
		if(manager==null)
        {
            manager = GameObject.Find("GameManager").GetComponent<GameManager>();
        }

        if( manager.Globals.HasGlobal( condition ) == false )
		{
			mySingleDialog.gameObject.SetActive(true);
			manager.Globals.SetGlobal( condition, "done"  );
			manager.Globals.SaveGlobals();
		}
	}
}
