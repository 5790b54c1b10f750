using System;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.GARRITRO_SAPS;
using Xunit;

namespace GARRITRO_SAPS.Tests
{
	public class MachinePageTests
	{
		/// <summary>
		/// A store holding one data point file, made through the machine page's New and OK.
		/// </summary>
		internal static DriverSettingsStore StoreWithDataPointFile(params Action<Form>[] listAnswers)
		{
			DriverSettingsStore store = new DriverSettingsStore();
			DriverControl page = Editor.Open(store, "guimachinesio");
			using (Editor.Show(page))
			using (new ModalAnswers(listAnswers))
			{
				Editor.Find<Button>(page, "btnNew").PerformClick();
				Assert.Equal(0u, page.UpdateData(true));
			}
			return store;
		}

		internal static Action<Form> AddEntry(string objectName, string objectType, string objectId, string memberId, string memberName)
		{
			return delegate(Form entry)
			{
				Editor.Find<TextBox>(entry, "txtObjectName").Text = objectName;
				Editor.Find<HexNumericUpDown>(entry, "udObjectType").Text = objectType;
				Editor.Find<HexNumericUpDown>(entry, "udObjectID").Text = objectId;
				Editor.Find<HexNumericUpDown>(entry, "udMemberID").Text = memberId;
				Editor.Find<TextBox>(entry, "txtMemberName").Text = memberName;
				Editor.Find<Button>(entry, "btOK").PerformClick();
			};
		}

		[Fact]
		public void NewCreatesTheDataPointFileAndOkStoresThePage()
		{
			DriverSettingsStore store = StoreWithDataPointFile(
				ModalAnswers.Click("btAddTag"),
				AddEntry("Boiler", "0102", "FFFFFFF0", "001F", "Temp"),
				ModalAnswers.Click("btOK"));

			Assert.Equal("6", store["[node],TargetId"]);
			Assert.Equal("-1", store["[node],model"]);
			Assert.Equal("DataPoint1", store["[node],IOIFile"]);
			Assert.Equal("1,DataPoint1", store["extfile@model0"]);

			EXTFile ext = new EXTFile();
			ext.LoadEXTFile(store, 1);
			DriverStorage storage = new DriverStorage();
			Assert.True(storage.Load(ext, 0));
			Assert.Equal(1u, storage.RefCount);
			ObjectTypeEntry boiler = storage.GetObjectTypeEntry(0);
			Assert.Equal("Boiler", boiler.ObjectName);
			Assert.Equal(0xFFFFFFF0u, boiler.ObjectID);
			Assert.Equal(0x0102, boiler.ObjectType);
			Assert.Equal("Temp", ((MemberEntry)boiler.SortedMemberList[(ushort)0x1F]).MemberName);
		}
	}
}
