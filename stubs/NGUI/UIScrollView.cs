// Stand-in for the UI kit's scroll view: its own transform is the scroll offset.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public UIPanel panel
	{
		get
		{
			UIPanel p = GetComponent<UIPanel>();
			return p != null ? p : gameObject.AddComponent<UIPanel>();
		}
	}

	public void ResetPosition()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(0, p.y, p.z);
	}

	public void UpdateScrollbars() { }
}
