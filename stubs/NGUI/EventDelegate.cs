// Stand-in for the UI kit's callback entry.
using System;

public class EventDelegate
{
	public Action callback;

	public void Execute()
	{
		if (callback != null)
			callback();
	}
}
