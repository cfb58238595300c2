// Stand-in for the UI kit's click-to-centre: a click on a carousel entry centres it in the carousel above.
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
