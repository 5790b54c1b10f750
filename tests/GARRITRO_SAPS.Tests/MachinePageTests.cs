/*
 * These tests drive the GARRITRO_SAPS machine page through its real WinForms controls and check
 * what it writes to a DriverSettingsStore. Each modal dialog the page opens is answered by a
 * ModalAnswers action, passed in the order the dialogs are expected to appear; the text each
 * dialog showed is read back through Seen. StoreWithDataPointFile creates one data point file with
 * New and OK. Later tests reopen the page on that store with Edit, or read the saved file back
 * through EXTFile and DriverStorage. Limits and target names come from driver XML files that the
 * tests supply through Editor.DriverFile.
 */
using System;
using System.IO;
using System.Linq;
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
			// The answers handle the dialogs opened by New, normally ending with OK on the list
			// dialog; UpdateData(true) returning 0 is the success every test expects before it
			// reads the store.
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

		/// <summary>
		/// The hex fields are set as text, so "FFFFFFF0" becomes object ID 0xFFFFFFF0 and "0102"
		/// becomes type 0x0102, as the first test asserts.
		/// </summary>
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
			// btAddTag on the list dialog opens the entry dialog, which AddEntry fills and
			// confirms; the final OK closes the list.
			DriverSettingsStore store = StoreWithDataPointFile(
				ModalAnswers.Click("btAddTag"),
				AddEntry("Boiler", "0102", "FFFFFFF0", "001F", "Temp"),
				ModalAnswers.Click("btOK"));

			// A new page stores target 6 and model -1, and names its first file DataPoint1 under
			// extfile@model0 with the prefix "1,".
			Assert.Equal("6", store["[node],TargetId"]);
			Assert.Equal("-1", store["[node],model"]);
			Assert.Equal("DataPoint1", store["[node],IOIFile"]);
			Assert.Equal("1,DataPoint1", store["extfile@model0"]);

			DriverStorage storage = LoadDataPointFile(store);
			Assert.Equal(1u, storage.RefCount);
			ObjectTypeEntry boiler = storage.GetObjectTypeEntry(0);
			Assert.Equal("Boiler", boiler.ObjectName);
			Assert.Equal(0xFFFFFFF0u, boiler.ObjectID);
			Assert.Equal(0x0102, boiler.ObjectType);
			// Members are keyed by their ushort ID, so the key must be cast; an int 0x1F would not
			// match.
			Assert.Equal("Temp", ((MemberEntry)boiler.SortedMemberList[(ushort)0x1F]).MemberName);
		}

		/// <summary>
		/// Fails the test if the stored file cannot be loaded into a DriverStorage.
		/// </summary>
		private static DriverStorage LoadDataPointFile(DriverSettingsStore store)
		{
			EXTFile ext = new EXTFile();
			ext.LoadEXTFile(store, 1);
			DriverStorage storage = new DriverStorage();
			Assert.True(storage.Load(ext, 0));
			return storage;
		}

		[Fact]
		public void EditReopensTheFileAndDeleteRemovesTheSelectedMembersAfterTheQuestion()
		{
			DriverSettingsStore store = StoreWithDataPointFile(
				ModalAnswers.Click("btAddTag"), AddEntry("Boiler", "0102", "0001", "0001", "Temp"),
				ModalAnswers.Click("btAddTag"), AddEntry("Boiler", "0102", "0001", "0002", "State"),
				ModalAnswers.Click("btOK"));

			// Filled in inside the list-dialog answer and checked only after the dialogs have
			// closed.
			int membersShown = 0;
			DriverControl page = Editor.Open(store, "guimachinesio");
			using (Editor.Show(page))
			using (ModalAnswers answers = new ModalAnswers(
				delegate(Form list)
				{
					ListView members = Editor.Find<ListView>(list, "lvMember");
					membersShown = members.Items.Count;
					foreach (ListViewItem item in members.Items)
						item.Selected = true;
					Editor.Find<Button>(list, "btDelete").PerformClick();
					Editor.Find<Button>(list, "btOK").PerformClick();
				},
				ModalAnswers.Result(DialogResult.Yes)))
			{
				Editor.Find<Button>(page, "btnEdit").PerformClick();
				// Seen[1] is the confirmation question that followed Delete, answered Yes by the
				// second answer.
				Assert.Contains("Delete Data Points: ", answers.Seen[1]);
				Assert.Equal(0u, page.UpdateData(true));
			}

			Assert.Equal(2, membersShown);
			// With both of Boiler's members deleted, no object type remains in the saved file.
			Assert.Equal(0, LoadDataPointFile(store).ObjectTypeCount);
		}

		/// <summary>
		/// Opens the entry dialog on a storage that holds Boiler (ID 1, type 2) with member Temp
		/// (0x1F), presses OK, and returns what the refusal said.
		/// </summary>
		private static string Refusal(string objectName, uint objectId, ushort objectType, string memberName, ushort memberId)
		{
			// Boiler is built with ID 1 and type 2, which the refusal text prints type first:
			// "0x0002 0x00000001".
			DriverStorage storage = new DriverStorage();
			ObjectTypeEntry boiler = new ObjectTypeEntry("Boiler", 1, 2);
			boiler.AddMemberInfo("Temp", 0x1F, 5);
			storage.AddObjectType(boiler);

			ObjectEntry entry = new ObjectEntry();
			entry.Initialize(storage, false);
			entry.SetObjectTypeInfo(objectName, objectId, objectType);
			entry.SetMemberInfo(memberName, memberId, 5);
			// OK on the entry dialog brings up the refusal, which the second answer closes with
			// OK; the dialog then ends with Cancel and the storage is left unchanged.
			using (ModalAnswers answers = new ModalAnswers(ModalAnswers.Click("btOK"), ModalAnswers.Result(DialogResult.OK)))
			{
				Assert.Equal(DialogResult.Cancel, entry.ShowDialog());
				Assert.Equal(1, storage.ObjectTypeCount);
				Assert.Equal(1, boiler.SortedMemberList.Count);
				return answers.Seen[1];
			}
		}

		[Fact]
		public void EntryDialogRefusesInvalidNamesAndWhatBelongsToAnotherObjectOrMember()
		{
			// Cases in order: a name starting with a digit, a member name with a space, Boiler's
			// name with another ID, Boiler's ID with another name, Temp's ID 0x1F reused, and
			// Temp's name reused.
			Assert.Contains("object name is invalid", Refusal("1Boiler", 1, 2, "Level", 1));
			Assert.Contains("member name is invalid", Refusal("Boiler", 1, 2, "Lev el", 1));
			Assert.Contains("belong to another object: Boiler (0x0002 0x00000001)", Refusal("Boiler", 9, 2, "Level", 1));
			Assert.Contains("belong to another object: Boiler (0x0002 0x00000001)", Refusal("Pump", 1, 2, "Level", 1));
			Assert.Contains("member ID is already used", Refusal("Boiler", 1, 2, "Level", 0x1F));
			Assert.Contains("member name is already used", Refusal("Boiler", 1, 2, "Temp", 1));
		}

		[Fact]
		public void RenamingTheFileToANameInUseOrAnInvalidNameIsRefusedAndPutBack()
		{
			DriverSettingsStore store = StoreWithDataPointFile(ModalAnswers.Click("btOK"));
			// A second file named Other exists, so renaming DataPoint1 to Other collides.
			store["extfile@model1"] = "1,Other";

			string[] namesAfter = new string[2];
			DriverControl page = Editor.Open(store, "guimachinesio");
			using (Editor.Show(page))
			using (ModalAnswers answers = new ModalAnswers(
				delegate(Form list)
				{
					TextBox name = Editor.Find<TextBox>(list, "txtEditAddress");
					name.Text = "Other";
					Editor.Find<Button>(list, "btOK").PerformClick();
					// After each refused rename, the text box is put back to DataPoint1.
					namesAfter[0] = name.Text;
					name.Text = " Spaced";
					Editor.Find<Button>(list, "btOK").PerformClick();
					namesAfter[1] = name.Text;
					Editor.Find<Button>(list, "btCancel").PerformClick();
				},
				ModalAnswers.Result(DialogResult.OK),
				ModalAnswers.Result(DialogResult.OK)))
			{
				Editor.Find<Button>(page, "btnEdit").PerformClick();
				Assert.Contains("\"Other\" is already in use", answers.Seen[1]);
				Assert.Contains("must be 1 to 32 characters", answers.Seen[2]);
			}

			Assert.Equal(new[] { "DataPoint1", "DataPoint1" }, namesAfter);
			Assert.Equal("1,DataPoint1", store["extfile@model0"]);
		}

		[Fact]
		public void LimitsFromTheSettingsFileRefuseTheAddAndTheSave()
		{
			DriverSettingsStore store = StoreWithDataPointFile(
				ModalAnswers.Click("btAddTag"), AddEntry("Boiler", "0001", "0001", "0001", "Temp"),
				ModalAnswers.Click("btAddTag"), AddEntry("Pump", "0001", "0002", "0001", "Run"),
				ModalAnswers.Click("btOK"));

			// Allows one data point and a file of at most 5 KB, while the store already holds two
			// points.
			using (Editor.DriverFile("GARRITRO_SAPS.xml", "<GARRITRO_SAPSSettings><MaxDataPointCount>1</MaxDataPointCount><MaxEXTFileSize>5</MaxEXTFileSize></GARRITRO_SAPSSettings>"))
			{
				DriverControl page = Editor.Open(store, "guimachinesio");
				using (Editor.Show(page))
				using (ModalAnswers answers = new ModalAnswers(
					delegate(Form list)
					{
						Editor.Find<Button>(list, "btAddTag").PerformClick();
						Editor.Find<Button>(list, "btCancel").PerformClick();
					},
					ModalAnswers.Result(DialogResult.OK)))
				{
					Editor.Find<Button>(page, "btnEdit").PerformClick();
					// Only the list dialog and one refusal appear, so the entry dialog never
					// opens; two points against a maximum of 1 gives an excess of 1.
					Assert.Equal(2, answers.Seen.Count);
					Assert.Contains("exceeds the maximum of 1 by 1", answers.Seen[1]);
				}

				EXTFile ext = new EXTFile();
				ext.LoadEXTFile(store, 1);
				// The size limit from the settings file is copied onto the EXTFile before saving.
				ext.m_ulMaxEXTFileSize = new GARRITRO_SAPS_Config().m_ulMaxEXTFileSize;
				DriverStorage storage = new DriverStorage();
				storage.Load(ext, 0);
				ObjectTypeEntry boiler = storage.GetObjectTypeEntry(0);
				// 698 extra members push Boiler past 5 KB, so Save must refuse and report the
				// excess.
				for (ushort id = 2; id < 700; id++)
					boiler.AddMemberInfo("Member" + id, id, 5);
				using (ModalAnswers answers = new ModalAnswers(ModalAnswers.Result(DialogResult.OK)))
				{
					Assert.False(storage.Save(ext));
					Assert.Contains("maximum size of 5 KB by", answers.Seen[0]);
				}

				// The limits are read while another program holds the file open for reading.
				string settings = Path.Combine(Path.GetDirectoryName(typeof(EXTFile).Assembly.Location), "GARRITRO_SAPS.xml");
				// Opened read-only with read sharing, so the config must still be able to open the
				// file while this stream is held.
				using (new FileStream(settings, FileMode.Open, FileAccess.Read, FileShare.Read))
					Assert.Equal(1, new GARRITRO_SAPS_Config().m_MaxDataPointCount);
			}
		}

		[Fact]
		public void ReadOnlyFileShowsTheNoticeOnceAndOpensTheListForViewing()
		{
			DriverSettingsStore store = StoreWithDataPointFile(ModalAnswers.Click("btOK"));
			// With editing turned off, New is disabled and Edit becomes View.
			store["@bool@editextfile"] = "False";

			bool[] listButtons = new bool[2];
			DriverControl page = Editor.Open(store, "guimachinesio");
			using (ModalAnswers answers = new ModalAnswers(
				ModalAnswers.Result(DialogResult.OK),
				delegate(Form list)
				{
					listButtons[0] = Editor.Find<Button>(list, "btAddTag").Enabled;
					listButtons[1] = Editor.Find<Button>(list, "btImport").Enabled;
					Editor.Find<Button>(list, "btOK").PerformClick();
				}))
			using (Editor.Show(page))
			{
				// Refresh and DoEvents let the page process its pending work, which is when the
				// read-only notice is answered by the first answer.
				page.Refresh();
				Application.DoEvents();
				Assert.False(Editor.Find<Button>(page, "btnNew").Enabled);
				Button edit = Editor.Find<Button>(page, "btnEdit");
				Assert.Equal("View...", edit.Text);
				edit.PerformClick();
				// The notice appears once in total, although Edit is also clicked afterwards.
				Assert.Single(answers.Seen, seen => seen.StartsWith("GARRITRO SAPS : Editor: "));
			}

			// In view mode, both Add and Import are disabled in the list dialog.
			Assert.Equal(new[] { false, false }, listButtons);
		}

		[Fact]
		public void TargetListComesFromTheTargetFileAndAnUnknownIdShowsAsOthers()
		{
			DriverSettingsStore store = new DriverSettingsStore();
			// ID 9 is not in the targets file below, so the page must still show it.
			store["[node],TargetId"] = "9";
			using (Editor.DriverFile("GARRITRO_TARGETS.xml", "<SAPHIRTargets><Target ID=\"1\">ACX 10,ACX 12</Target><Target ID=\"6\">ACX 32</Target></SAPHIRTargets>"))
			{
				DriverControl page = Editor.Open(store, "guimachinesio");
				ComboBox target = Editor.Find<ComboBox>(page, "cmbTarget");
				// The comma-separated names of each target are joined with "/", and the unknown ID
				// is appended as Others[9] and selected.
				Assert.Equal(new object[] { "ACX 10/ACX 12", "ACX 32", "Others[9]" }, target.Items.Cast<object>().ToArray());
				Assert.Equal("Others[9]", target.SelectedItem);

				using (Editor.Show(page))
				using (new ModalAnswers(ModalAnswers.Click("btOK")))
				{
					target.SelectedItem = "ACX 10/ACX 12";
					Editor.Find<Button>(page, "btnNew").PerformClick();
					Assert.Equal(0u, page.UpdateData(true));
				}
				// Choosing the first item stores its ID, 1.
				Assert.Equal("1", store["[node],TargetId"]);

				// The summary shows the selected target's joined names.
				string summary = (string)Editor.Attach(store).GetPropertySummary(Editor.DRIVER_ID, "[node,summary]");
				Assert.Contains("Target: ACX 10/ACX 12", summary);
				Assert.Contains("Data point file: ", summary);
			}
		}
	}
}
