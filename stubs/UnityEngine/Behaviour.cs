// Stand-in for a component that can be switched on and off.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		internal override bool isEnabled { get { return mEnabled; } }

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value)
					return;
				mEnabled = value;
				if (!awake || destroyed || !mGameObject.live)
					return;
				if (value)
					Enable();
				else
					Disable();
			}
		}
	}
}
