// Stand-in for the UI kit's click-to-centre: a click on a carousel card centres the carousel on it.
using UnityEngine;

public class UICenterOnClick : MonoBehaviour
{
	void OnClick()
	{
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		if (center != null)
			center.CenterOn(transform);
	}
}
