// Stands in for part of the Unity engine: Behaviour (enabled).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (this is MonoBehaviour mb && !destroyed && mb.awoken && !(go is null) && go.activeInHierarchy)
				{
					if (value && !mb.enableCalled) { mb.enableCalled = true; Messages.Call(mb, "OnEnable"); }
					else if (!value && mb.enableCalled) { mb.enableCalled = false; Messages.Call(mb, "OnDisable"); }
				}
			}
		}

		public bool isActiveAndEnabled => enabledFlag && !(go is null) && go.activeInHierarchy;
	}
}
