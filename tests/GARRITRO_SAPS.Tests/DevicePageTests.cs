/*
 * Tests the device-address pages that the driver opens for the bit, word and system groups. Each
 * test works on a store whose data point file is built through the machine page with scripted
 * modal answers. Helpers type into the page's address box and pump events so the page parses the
 * text. Results are read back from the page's private data point control, the selected member and
 * the tree. The job tests check what Enter writes to "dev,address" and whether the page closes;
 * the rule tests check parsing, the bit combo and the greying of types a group does not take.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.GARRITRO_SAPS;
using Xunit;

namespace GARRITRO_SAPS.Tests
{
	public class DevicePageTests
	{
		/// <summary>
		/// A store whose data point file, made on the machine page, holds Boiler (Temp INT, On BOOL,
		/// Level FLOAT) and Pump (Count LONG), with "dev,model" set by hand as a user does.
		/// </summary>
		private static DriverSettingsStore Store()
		{
			// The answers are given in turn to each modal window that comes up. Each click on
			// btAddTag opens the window that the following Member answer fills in, and the final
			// btOK ends the machine page.
			DriverSettingsStore store = MachinePageTests.StoreWithDataPointFile(
				ModalAnswers.Click("btAddTag"), Member("Boiler", "0102", "00000010", "0001", "Temp", "INT"),
				ModalAnswers.Click("btAddTag"), Member("Boiler", "0102", "00000010", "0002", "On", "BOOL"),
				ModalAnswers.Click("btAddTag"), Member("Boiler", "0102", "00000010", "0003", "Level", "FLOAT"),
				ModalAnswers.Click("btAddTag"), Member("Pump", "0200", "00000020", "0001", "Count", "LONG"),
				ModalAnswers.Click("btOK"));
			store["dev,model"] = "0";
			return store;
		}

		/// <summary>
		/// The data type is picked in cmbMemberType before the shared AddEntry answer runs on the
		/// same entry window, so each member gets its own type as well as its names and IDs.
		/// </summary>
		private static Action<Form> Member(string objectName, string objectType, string objectId, string memberId, string memberName, string dataType)
		{
			Action<Form> add = MachinePageTests.AddEntry(objectName, objectType, objectId, memberId, memberName);
			return delegate(Form entry)
			{
				Editor.Find<ComboBox>(entry, "cmbMemberType").SelectedItem = dataType;
				add(entry);
			};
		}

		private static void Type(Control page, string address)
		{
			Editor.Find<TextBox>(page, "txtEditAddress").Text = address;
			// DoEvents lets the page handle the text change before a test reads the parsed object,
			// member, bit or address.
			Application.DoEvents();
		}

		private static string Address(Control page)
		{
			// Reflection on the private ctlDataPoints field gives the address the page would save.
			// As the tests below show, it is "" when the text leaves nothing to save.
			return Editor.Field<DataPointsControl>(page, "ctlDataPoints").GetDeviceAddress();
		}

		private static string SelectedMember(Control page)
		{
			ListView members = Editor.Find<ListView>(page, "lvMember");
			// This gives null unless exactly one member is selected, for example after an unknown
			// member name.
			return members.SelectedItems.Count == 1 ? members.SelectedItems[0].Text : null;
		}

		// The jobs, through DriverProperty.NewGUI and the settings store.

		[Fact]
		public void WordDeviceSavesThePickedMember()
		{
			DriverSettingsStore store = Store();
			DriverControl page = Editor.Open(store, "guiworddevice");
			bool closed = false;
			page.ControlClosed += delegate { closed = true; };
			using (Editor.Show(page))
			{
				// Index 2 is Level, after Temp and On. Selecting it fills the address box with no
				// bit part on a word page.
				Editor.Find<ListView>(page, "lvMember").Items[2].Selected = true;
				Assert.Equal("Boiler.Level", Editor.Find<TextBox>(page, "txtEditAddress").Text);

				Editor.Find<Button>(page, "btEnter").PerformClick();
			}
			// Enter both writes the address into the store and raises ControlClosed.
			Assert.True(closed);
			Assert.Equal("Boiler.Level", store["dev,address"]);
		}

		[Fact]
		public void BitDeviceSavesTheTypedBitAndReopensOnIt()
		{
			DriverSettingsStore store = Store();
			DriverControl page = Editor.Open(store, "guibitdevice");
			using (Editor.Show(page))
			{
				// Count is a LONG member, so bit 03 is kept on the bit page.
				Type(page, "Pump.Count.03");
				Editor.Find<Button>(page, "btEnter").PerformClick();
			}
			Assert.Equal("Pump.Count.03", store["dev,address"]);

			// Reopening on the same store checks that the saved address selects the object, the
			// member and the bit again.
			page = Editor.Open(store, "guibitdevice");
			using (Editor.Show(page))
			{
				// The node text has more after the object name, so only its start is compared.
				Assert.StartsWith("Pump ", Editor.Find<TreeView>(page, "tvObjectType").SelectedNode.Text);
				Assert.Equal("Count", SelectedMember(page));
				Assert.Equal("03", Editor.Find<ComboBox>(page, "cmbBit").Text);
			}
		}

		[Fact]
		public void EnterWithNothingSelectedIsRefused()
		{
			DriverSettingsStore store = Store();
			DriverControl page = Editor.Open(store, "guibitdevice");
			bool closed = false;
			page.ControlClosed += delegate { closed = true; };
			using (Form window = Editor.Show(page))
			{
				// "Nowhere" matches no object type, so nothing is selected. Enter must then leave
				// the page in its window and write no "dev,address".
				Type(page, "Nowhere");
				Editor.Find<Button>(page, "btEnter").PerformClick();

				Assert.False(closed);
				Assert.Same(window, page.Parent);
				Assert.Null(store["dev,address"]);
			}
		}

		// The rules the address rests on.

		[Fact]
		public void TypedAddressIsParsedIntoObjectMemberAndBit()
		{
			DriverControl page = Editor.Open(Store(), "guibitdevice");
			using (Editor.Show(page))
			{
				// Names match whatever their case.
				Type(page, "boiler.TEMP.07");
				// The address takes the names' stored case, not the typed case.
				Assert.Equal("Boiler.Temp.07", Address(page));

				// An unknown member or object type leaves nothing to save.
				Type(page, "Boiler.Nope");
				Assert.Null(SelectedMember(page));
				Assert.Equal("", Address(page));

				Type(page, "Nope.Temp");
				Assert.Null(Editor.Find<TreeView>(page, "tvObjectType").SelectedNode);
				Assert.Equal("", Address(page));
			}
		}

		[Fact]
		public void BitComboOnlyForABitDeviceAndATypeWithBits()
		{
			DriverControl page = Editor.Open(Store(), "guibitdevice");
			using (Editor.Show(page))
			{
				Type(page, "Boiler.On.03");
				// On is a BOOL member, so the combo is disabled and the typed bit is dropped from
				// the address.
				Assert.False(Editor.Find<ComboBox>(page, "cmbBit").Enabled);
				Assert.Equal("Boiler.On", Address(page));
			}

			page = Editor.Open(Store(), "guiworddevice");
			using (Editor.Show(page))
			{
				Type(page, "Boiler.Temp.03");
				// On the word page the combo is hidden, and the bit is dropped even for an INT
				// member.
				Assert.False(Editor.Find<ComboBox>(page, "cmbBit").Visible);
				Assert.Equal("Boiler.Temp", Address(page));
			}
		}

		[Fact]
		public void BitOutsideTheTypesRangeFallsBackToZero()
		{
			DriverControl page = Editor.Open(Store(), "guibitdevice");
			using (Editor.Show(page))
			{
				// Bits 0 to 15 are kept for INT, so 15 stays, while 16 and -2 become 00. Bits up
				// to 31 are kept for LONG.
				Type(page, "Boiler.Temp.15");
				Assert.Equal("Boiler.Temp.15", Address(page));
				Type(page, "Boiler.Temp.16");
				Assert.Equal("Boiler.Temp.00", Address(page));
				Type(page, "Boiler.Temp.-2");
				Assert.Equal("Boiler.Temp.00", Address(page));
				Type(page, "Pump.Count.31");
				Assert.Equal("Pump.Count.31", Address(page));
			}
		}

		[Fact]
		public void MembersOfTypesTheGroupDoesNotSupportAreGreyed()
		{
			DriverSettingsStore store = Store();
			Dictionary<string, string> greyed = new Dictionary<string, string>();
			foreach (string group in new string[] { "guibitdevice", "guiworddevice", "guidsystemdevice" })
			{
				DriverControl page = Editor.Open(store, group);
				using (Editor.Show(page))
				{
					// Typing only the object name lists all of Boiler's members. A greyed member
					// is drawn in LightSlateGray.
					Type(page, "Boiler");
					List<string> names = new List<string>();
					foreach (ListViewItem item in Editor.Find<ListView>(page, "lvMember").Items)
						if (item.ForeColor == Color.LightSlateGray)
							names.Add(item.Text);
					greyed[group] = string.Join(",", names.ToArray());
				}
			}
			// The bit page greys Level (FLOAT), the word page greys On (BOOL), and the system page
			// greys all three members.
			Assert.Equal("Level", greyed["guibitdevice"]);
			Assert.Equal("On", greyed["guiworddevice"]);
			Assert.Equal("Temp,On,Level", greyed["guidsystemdevice"]);
		}
	}
}
