/*
 * Test resets every UILabel under subject, inactive ones included, to its default font size.
 */
using UnityEngine;

public class Debugtester : MonoBehaviour {
	public GameObject subject;
	
	public void Test()
	{
		foreach(UILabel item in subject.GetComponentsInChildren<UILabel>(true))
		{
			item.fontSize = item.defaultFontSize;
		}
	
	}
}
