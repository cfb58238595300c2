// Stand-in for a running coroutine: stepped once per frame after Update, by the driver.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal static List<Coroutine> running = new List<Coroutine>();
		readonly IEnumerator routine;
		readonly Component owner;
		internal bool done;
		Coroutine waitFor, waiter;
		double until;
		int frame;

		Coroutine(Component owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal static Coroutine Start(Component owner, IEnumerator routine)
		{
			var c = new Coroutine(owner, routine);
			running.Add(c);
			c.Step();
			return c;
		}

		internal static void StopAll(Component owner)
		{
			foreach (Coroutine c in running)
				if (ReferenceEquals(c.owner, owner))
					c.done = true;
		}

		internal static void StepAll()
		{
			foreach (Coroutine c in running.ToArray())
				if (!c.done && (c.waitFor != null ? c.waitFor.done : Driver.frame >= c.frame && Time.now >= c.until))
					c.Step();
			running.RemoveAll(c => c.done);
		}

		void Step()
		{
			while (true)
			{
				bool more;
				try
				{
					more = routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
					more = false;
				}
				if (done)
					return;
				if (!more)
				{
					done = true;
					if (waiter != null && !waiter.done && waiter.waitFor == this)
						waiter.Step();
					return;
				}
				object y = routine.Current;
				waitFor = y as Coroutine;
				if (y is IEnumerator)
					waitFor = Start(owner, (IEnumerator)y);
				frame = Driver.frame + 1;
				until = y is WaitForSeconds ? Time.now + ((WaitForSeconds)y).seconds : 0;
				if (waitFor != null && !waitFor.done)
					waitFor.waiter = this;
				if (waitFor == null || !waitFor.done)
					return;
			}
		}
	}
}
