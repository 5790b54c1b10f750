using System;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GARRITRO_SAPS.Tests
{
	/// <summary>
	/// Joins the driver to the settings store as the editor does, and answers the driver's modal
	/// dialogs so that no test waits on one.
	/// </summary>
	internal static class Editor
	{
		public const uint DRIVER_ID = 1;

		public static BradeVel.Drivers.GARRITRO_SAPS.DriverProperty Attach(DriverSettingsStore store)
		{
			BradeVel.Drivers.GARRITRO_SAPS.DriverProperty driver = new BradeVel.Drivers.GARRITRO_SAPS.DriverProperty();
			driver.AttachDriverAPIs(DRIVER_ID, store);
			return driver;
		}

		public static DriverControl Open(DriverSettingsStore store, string group)
		{
			return (DriverControl)Attach(store).NewGUI(DRIVER_ID, group);
		}

		/// <summary>
		/// Shows the page in a window, as the editor does, so that the layout and visibility apply.
		/// </summary>
		public static Form Show(Control page)
		{
			Form window = new Form();
			window.Controls.Add(page);
			window.Show();
			Application.DoEvents();
			return window;
		}
	}
}
