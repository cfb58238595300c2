/*
 * Has only empty Start and Update methods and does nothing at runtime.
 */
using UnityEngine;

public class ButtonRefreshObjectOnClick : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
