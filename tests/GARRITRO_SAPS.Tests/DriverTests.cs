/*
 * Checks the driver's identity answers, and that an unknown group or summary key gives null. It
 * also checks that the port page adjusts the base serial page by control name, while its summary
 * still reports the stored station.
 */
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.GARRITRO_SAPS;
using Xunit;

namespace GARRITRO_SAPS.Tests
{
	public class DriverTests
	{
		[Fact]
		public void IdentityComesFromTheStringTable()
		{
			BradeVel.Drivers.GARRITRO_SAPS.DriverProperty driver = Editor.Attach(new DriverSettingsStore());

			Assert.Equal("GARRITRO SAPS", driver.GetPropertyName(Editor.DRIVER_ID));
			Assert.Equal("GARRITRO", driver.GetPropertyMakerName(Editor.DRIVER_ID));
			Assert.Equal(255, driver.DeviceStringSize());
			Assert.Null(driver.NewGUI(Editor.DRIVER_ID, "guiunknown"));
			Assert.Null(driver.GetPropertySummary(Editor.DRIVER_ID, "[other,summary]"));
		}

		[Fact]
		public void PortPageHidesTheStationAndDisablesTheSioType()
		{
			DriverSettingsStore store = new DriverSettingsStore();
			store["[sio],station"] = "3";
			DriverControl page = Editor.Open(store, "guiportsio");
			using (Form window = Editor.Show(page))
			{
				// The panel and label of the SIO type are disabled, and the station label and box
				// are hidden.
				Assert.False(page.Controls.Find("panel1", true)[0].Enabled);
				Assert.False(page.Controls.Find("lbSIOType", true)[0].Enabled);
				Assert.False(page.Controls.Find("lbStation", true)[0].Visible);
				Assert.False(page.Controls.Find("udStation", true)[0].Visible);
			}

			// A new driver on the same store still puts the station value 3 into the serial
			// summary, although the page hides it.
			string summary = (string)Editor.Attach(store).GetPropertySummary(Editor.DRIVER_ID, "[sio,summary]");
			Assert.Contains("3", summary);
		}
	}
}
