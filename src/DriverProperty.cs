/*
 * Acts as the driver's factory and property source. It maps GUI group names to editor controls,
 * builds summaries through temporary controls, and reads display names and the extension-file edit
 * flag.
 */
using System;
using System.Resources;
using System.Reflection;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.GARRITRO_SAPS
{
	public class DriverProperty : BradeVel.BaseClasses.EditDriver.DriverProperty
	{
		public DriverProperty()
		{
		}

		/// <summary>
		/// The three device groups share DeviceControl, and unknown groups return null. DriverAPIs
		/// is assigned before Group because the DeviceControl Group setter reads the API to
		/// initialise itself.
		/// </summary>
		public override IDriverControl NewGUI(uint DriverID, string Group) 
		{
			BradeVel.BaseClasses.EditDriver.IDriverControl ctlProp = null;	

			if(Group == "guiportsio")
			{
				ctlProp = new PortSIOControl();
			}
			else if(Group == "guimachinesio")
			{
				ctlProp = new MachineSIOControl();
			}
			else if(Group == "guibitdevice")
			{
				ctlProp = new DeviceControl();
			}
			else if(Group == "guiworddevice")
			{
				ctlProp = new DeviceControl();
			}
			else if(Group == "guidsystemdevice")
			{
				ctlProp = new DeviceControl();
			}

			if( ctlProp == null )
				return null;

			((DriverControl)ctlProp).DriverAPIs = DriverAPIs(DriverID);
			((DriverControl)ctlProp).Group = Group;

			return ctlProp;
		}

		public override uint InQuiry(uint DriverID, string Key)
		{
			return base.InQuiry(DriverID,Key);
		}

		public override object GetPropertySummary(uint DriverID, string strKey) 
		{
			DriverControl ctlProp = null;	

			// [node,summary] uses the machine control and [sio,summary] the port control; any
			// other key yields null.
			switch ( strKey )
			{
				case "[node,summary]":
					ctlProp = NewGUI(DriverID, "guimachinesio") as DriverControl;
					break;

				case "[sio,summary]":
					ctlProp = NewGUI(DriverID, "guiportsio") as DriverControl;
					break;
				default:
				break;	
			}

			if(ctlProp == null)
				return null;

			return (ctlProp.GetSummary());
		}

		public override object GetPropertyName (uint DriverID)
		{
			string resourceName = string.Format("{0}.String", GetType().Namespace);
			ResourceManager r = new ResourceManager(resourceName, Assembly.GetExecutingAssembly());
			return r.GetString("Name");
		}

		public override object GetPropertyMakerName (uint DriverID)
		{
			string resourceName = string.Format("{0}.String", GetType().Namespace);
			ResourceManager r = new ResourceManager(resourceName, Assembly.GetExecutingAssembly());
			return r.GetString("MakerName");
		}

		/// <summary>
		/// This is the same limit that DeviceControl checks against and sets on the API.
		/// </summary>
		public override ushort DeviceStringSize()
		{
			return GARRITRO_SAPSDef.MaxDeviceStringSize;
		}

		/// <summary>
		/// Defaults to true when the key is missing or its text is not a boolean: a null value
		/// throws on ToString, and the catch returns true.
		/// </summary>
		public static bool IsEditableExtFile(IDriverAPIs api)
		{
			bool bEdit = true;
			try 
			{
				bEdit = System.Convert.ToBoolean(api["@bool@editextfile"].ToString());
			}
			catch 
			{
				bEdit = true;
			}

			return bEdit;
		}
	}
}
