// Stand-in for the HMI editor's driver SDK: the base of a driver's entry point. The editor
// attaches the settings API of each driver, then asks for pages, summaries and the driver's
// identity.
using System.Collections;

namespace BradeVel.BaseClasses.EditDriver
{
	public class DriverProperty
	{
		private readonly Hashtable m_APIs = new Hashtable();

		public void AttachDriverAPIs(uint driverId, IDriverAPIs api)
		{
			m_APIs[driverId] = api;
		}

		public IDriverAPIs DriverAPIs(uint driverId)
		{
			return (IDriverAPIs)m_APIs[driverId];
		}

		public virtual IDriverControl NewGUI(uint driverId, string group)
		{
			return null;
		}

		public virtual uint InQuiry(uint driverId, string key)
		{
			return 0;
		}

		public virtual object GetPropertySummary(uint driverId, string key)
		{
			return null;
		}

		public virtual object GetPropertyName(uint driverId)
		{
			return null;
		}

		public virtual object GetPropertyMakerName(uint driverId)
		{
			return null;
		}

		public virtual ushort DeviceStringSize()
		{
			return 0;
		}
	}
}
