/*
 * On enable, hands this object's SequentialEventManager to the root's DialogManager. If there is
 * none it passes null, which clears the current dialog.
 */
using UnityEngine;

public class DialogNotify : MonoBehaviour 
{
	void OnEnable()
	{
		if(GetComponent<SequentialEventManager>())
		{
			transform.root.GetComponent<DialogManager>().SetDialog(GetComponent<SequentialEventManager>());
		}
		else
		{
			transform.root.GetComponent<DialogManager>().SetDialog(null);	
		}
	}
}
