/*
 * Drives the import dialog from end to end. Each test writes its own INI and import file, opens
 * DatapointImport on a DriverStorage and presses its buttons. Every modal window that follows,
 * such as a file dialog, a message box or the type selection, gets the next scripted answer in
 * turn. The assertions read the dialog's private lists through reflection, and then check the
 * storage, the log file and the INI.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.GARRITRO_SAPS;
using Xunit;

namespace GARRITRO_SAPS.Tests
{
	/// <summary>
	/// The CSV/TXT import (DatapointImport, TypeSelection) with the stand-ins: the files are read
	/// through the ODBC text driver named by ODBCSYSINI, the INI beside the driver DLL through the
	/// kernel32 stand-in. Each test starts with an INI of its own and removes it again.
	/// </summary>
	public class ImportTests
	{
		/// <summary>
		/// The header row is written before the rows of every import file, so each row lists the
		/// object name, object type, object ID, member ID and data type.
		/// </summary>
		private const string HEADER = "ObjectName,ObjectType,ObjectID,MemberID,DataType";

		[Fact]
		public void ImportJobFiltersSelectsAndAddsTheSelectionToTheStorage()
		{
			// An empty INI means the dialog starts with no file and no type filter remembered.
			using (Ini(""))
			using (ImportFolder folder = new ImportFolder())
			{
				// The Valve row has an empty object ID and is expected in the log as a row that
				// could not be imported.
				string csv = folder.Write("plant.csv",
					"Boiler,0102,FFFFFFF0,001F,FLOAT",
					"Boiler,0102,FFFFFFF0,0002,BOOL",
					"Pump,0001,00000007,0000,INT",
					"Valve,0003,,0001,WORD");
				string log = Path.Combine(folder.Dir, "plant.log");
				EXTFile ext = new EXTFile();
				ext.LoadEXTFile(new DriverSettingsStore(), 1);
				DriverStorage storage = new DriverStorage();
				Assert.True(storage.InitNew(ext));

				// The answers come in this order: the file dialog picks the CSV, and OK closes the
				// result message. The type selection then hides all types and shows only FLOAT and
				// INT. Yes answers the next question, which leads to the save dialog that writes
				// plant.log. These are five windows in all.
				using (DatapointImport dialog = Open(storage))
				using (ModalAnswers answers = new ModalAnswers(
					ChooseFile(csv), ModalAnswers.Result(DialogResult.OK),
					delegate(Form types)
					{
						ClickLink(types, "lnkHideAll");
						ShowType(types, "FLOAT");
						ShowType(types, "INT");
						Editor.Find<Button>(types, "btnOK").PerformClick();
					},
					ModalAnswers.Result(DialogResult.Yes), ChooseFile(log)))
				{
					// btImport reads the file, and lnkOption opens the type selection. btSelAll
					// then selects what the filter shows. Pump is checked in the selected tree,
					// and btUnSelOne takes it out again.
					Editor.Find<Button>(dialog, "btImport").PerformClick();
					ClickLink(dialog, "lnkOption");
					Editor.Find<Button>(dialog, "btSelAll").PerformClick();
					Node(dialog, "treeViewSelected", "Pump").Checked = true;
					Editor.Find<Button>(dialog, "btUnSelOne").PerformClick();
					Editor.Find<Button>(dialog, "btOK").PerformClick();

					Assert.Equal(DialogResult.OK, dialog.DialogResult);
					Assert.Equal(5, answers.Seen.Count);
				}

				// Only Boiler reaches the storage, holding only its FLOAT member 0x1F. Its BOOL
				// member is hidden by the filter, and Pump was unselected.
				Assert.Equal(1, storage.ObjectTypeCount);
				ObjectTypeEntry boiler = storage.GetObjectTypeEntry(0);
				Assert.Equal("Boiler", boiler.ObjectName);
				Assert.Equal(new object[] { (ushort)0x1F }, boiler.SortedMemberList.Keys.Cast<object>());
				Assert.Contains("Data Point could not be imported", File.ReadAllText(log));
			}
		}

		[Fact]
		public void OtherFilesAreRefusedAndUnreadableRowsSkippedAndLogged()
		{
			using (Ini(""))
			using (ImportFolder folder = new ImportFolder())
			{
				// The .dat file is refused with a message naming CSV, and the file box stays
				// empty.
				string dat = folder.Write("plant.dat", "Boiler,0102,FFFFFFF0,001F,FLOAT");
				// After the good Boiler row come three bad rows: an empty object ID, an object
				// name that is not accepted, and an object type of 10000 hex, which is wider than
				// four digits.
				string csv = folder.Write("plant.csv",
					"Boiler,0102,FFFFFFF0,001F,FLOAT",
					"Valve,0003,,0001,WORD",
					"1Bad!,0003,00000002,0001,WORD",
					"Tank,10000,00000001,0001,WORD");

				using (DatapointImport dialog = Open(new DriverStorage()))
				using (ModalAnswers answers = new ModalAnswers(
					ChooseFile(dat), ModalAnswers.Result(DialogResult.OK),
					ChooseFile(csv), ModalAnswers.Result(DialogResult.OK)))
				{
					Editor.Find<Button>(dialog, "btImport").PerformClick();
					Assert.Contains("Only CSV", answers.Seen[1]);
					Assert.Equal(string.Empty, Editor.Find<TextBox>(dialog, "txtSymFile").Text);

					Editor.Find<Button>(dialog, "btImport").PerformClick();
					// Only the Boiler object type is listed as available.
					Assert.Single(Editor.Field<SortedList>(dialog, "m_AvailableDatapoints"));
					// One message is logged for each bad row, in the order of the rows.
					Assert.Equal(new[] {
						"Data Point could not be imported from Line : 1",
						"ObjectType Name is invalid.",
						"Error occured in Object/Member range." }, LogMessages(dialog));
					Assert.Contains("1 data points were imported." + Environment.NewLine + "1 rows could not be imported.", answers.Seen[3]);
				}
			}
		}

		[Fact]
		public void AnUnknownOrEmptyTypeBecomesTheDefaultTypeAndOnlyTheUnknownIsLogged()
		{
			using (Ini(""))
			using (ImportFolder folder = new ImportFolder())
			{
				// FOO is not a known type and the second row has no type. Both become LONG, but
				// only FOO is logged.
				string csv = folder.Write("fan.csv",
					"Fan,0004,00000009,0001,FOO",
					"Fan,0004,00000009,0002,");

				using (DatapointImport dialog = Open(new DriverStorage()))
				using (new ModalAnswers(ChooseFile(csv), ModalAnswers.Result(DialogResult.OK)))
				{
					Editor.Find<Button>(dialog, "btImport").PerformClick();

					ObjectTypeEntry fan = (ObjectTypeEntry)Editor.Field<SortedList>(dialog, "m_AvailableDatapoints").GetByIndex(0);
					Assert.Equal(new[] { "LONG", "LONG" }, fan.SortedMemberList.Values.Cast<MemberEntry>()
						.Select(m => GARRITRO_SAPSDef.GetDataTypeName(m.DataType)));
					Assert.Equal(new[] { "Unknown Member's Datatype. Changed to default type" }, LogMessages(dialog));
				}
			}
		}

		[Fact]
		public void RowsOfOneObjectIdAndTypeMergeInTheListAndIntoTheStorage()
		{
			using (Ini(""))
			using (ImportFolder folder = new ImportFolder())
			{
				// Kessel has the same object ID and type as Boiler, so its member merges into
				// Boiler's entry, which keeps the first name. Burner differs in type and gets an
				// entry of its own.
				string txt = folder.Write("plant.txt",
					"Boiler,0102,FFFFFFF0,001F,FLOAT",
					"Kessel,0102,FFFFFFF0,0002,BOOL",
					"Burner,0103,FFFFFFF0,0003,INT");
				DriverStorage storage = new DriverStorage();
				storage.AddObjectType(new ObjectTypeEntry("Boiler", 0xFFFFFFF0, 0x0102));
				// The storage already holds Boiler with member 0x0001, so the import must merge
				// into it.
				storage.GetObjectTypeEntry(0).AddMemberInfo("Temp", 0x0001, 5);

				using (DatapointImport dialog = Open(storage))
				using (new ModalAnswers(ChooseFile(txt), ModalAnswers.Result(DialogResult.OK)))
				{
					Editor.Find<Button>(dialog, "btImport").PerformClick();
					SortedList available = Editor.Field<SortedList>(dialog, "m_AvailableDatapoints");
					Assert.Equal(2, available.Count);
					ObjectTypeEntry merged = available.Values.Cast<ObjectTypeEntry>().Single(o => o.ObjectType == 0x0102);
					Assert.Equal("Boiler", merged.ObjectName);
					Assert.Equal(2, merged.SortedMemberList.Count);

					Editor.Find<Button>(dialog, "btSelAll").PerformClick();
					Editor.Find<Button>(dialog, "btOK").PerformClick();
				}

				// The merge gives Boiler the keys 0x0001, 0x0002 and 0x001F in sorted order, and
				// 0x0103 is a new entry with one member.
				Assert.Equal(2, storage.ObjectTypeCount);
				ObjectTypeEntry boiler = storage.GetObjectTypeEntry(storage.GetObjectIndex(0xFFFFFFF0, 0x0102));
				Assert.Equal(new object[] { (ushort)0x0001, (ushort)0x0002, (ushort)0x001F }, boiler.SortedMemberList.Keys.Cast<object>());
				Assert.Single(storage.GetObjectTypeEntry(storage.GetObjectIndex(0xFFFFFFF0, 0x0103)).SortedMemberList);
			}
		}

		[Fact]
		public void AMemberWhoseNameOrTypeDiffersIsOverwrittenOnlyWhenTheUserSaysYes()
		{
			using (Ini(""))
			using (ImportFolder folder = new ImportFolder())
			{
				// Each row hits a member that already exists. The dialog names imported members
				// "Boi_" plus the member ID, as the final assertion shows.
				string csv = folder.Write("boiler.csv",
					"Boiler,0102,FFFFFFF0,0001,DOUBLE",
					"Boiler,0102,FFFFFFF0,0002,BOOL",
					"Boiler,0102,FFFFFFF0,0003,INT");
				DriverStorage storage = new DriverStorage();
				ObjectTypeEntry boiler = new ObjectTypeEntry("Boiler", 0xFFFFFFF0, 0x0102);
				boiler.AddMemberInfo("Temp", 0x0001, 6);
				boiler.AddMemberInfo("Run", 0x0002, 1);
				boiler.AddMemberInfo("Boi_0003", 0x0003, 5);
				storage.AddObjectType(boiler);

				// The answers are: the file, OK to the result, Yes to the question about member
				// 0001, No to the question about member 0002, and No to the closing message about
				// logged messages.
				using (DatapointImport dialog = Open(storage))
				using (ModalAnswers answers = new ModalAnswers(
					ChooseFile(csv), ModalAnswers.Result(DialogResult.OK),
					ModalAnswers.Result(DialogResult.Yes), ModalAnswers.Result(DialogResult.No),
					ModalAnswers.Result(DialogResult.No)))
				{
					Editor.Find<Button>(dialog, "btImport").PerformClick();
					Editor.Find<Button>(dialog, "btSelAll").PerformClick();
					Editor.Find<Button>(dialog, "btOK").PerformClick();

					Assert.Contains("Existing: Temp / FLOAT", answers.Seen[2]);
					Assert.Contains("Existing: Run / BOOL", answers.Seen[3]);
					Assert.Contains("2 messages were logged", answers.Seen[4]);
					Assert.Equal(new[] {
						"Existing member is overwritten.",
						"Member Name already exist. Duplicate member name not allowed." }, LogMessages(dialog));
				}

				// Member 0001 takes the imported name and type after Yes. Run keeps its name after
				// No, and Boi_0003 keeps its old type.
				Assert.Equal(new[] { "Boi_0001 DOUBLE", "Run BOOL", "Boi_0003 WORD" }, boiler.SortedMemberList.Values.Cast<MemberEntry>()
					.Select(m => m.MemberName + " " + GARRITRO_SAPSDef.GetDataTypeName(m.DataType)));
			}
		}

		[Fact]
		public void MembersOfHiddenTypesAreNeitherListedNorSelected()
		{
			// WORD=False in the DATATYPE_FILTER section of the INI hides WORD members from the
			// start.
			using (Ini("[DATATYPE_FILTER]\nWORD=False\n"))
			using (ImportFolder folder = new ImportFolder())
			{
				string csv = folder.Write("plant.csv",
					"Boiler,0102,FFFFFFF0,001F,FLOAT",
					"Boiler,0102,FFFFFFF0,0002,WORD",
					"Mixer,0005,00000010,00A0,WORD");

				using (DatapointImport dialog = Open(new DriverStorage()))
				using (new ModalAnswers(ChooseFile(csv), ModalAnswers.Result(DialogResult.OK)))
				{
					Editor.Find<Button>(dialog, "btImport").PerformClick();
					TreeNode boiler = Node(dialog, "treeViewAvailable", "Boiler");
					boiler.Expand();
					// Expanding Boiler shows only member 0x1F, because its WORD member is filtered
					// out.
					Assert.Equal(new object[] { (ushort)0x1F }, boiler.Nodes.Cast<TreeNode>().Select(n => n.Tag));

					// Boiler is expanded and Mixer is not: both ways of selecting apply the filter.
					Editor.Find<Button>(dialog, "btSelAll").PerformClick();
					// Mixer has only a WORD member, so it is not selected at all.
					ObjectTypeEntry selected = (ObjectTypeEntry)Assert.Single(Editor.Field<SortedList>(dialog, "m_SelectedDatapoints").Values);
					Assert.Equal("Boiler", selected.ObjectName);
					Assert.Equal(new object[] { (ushort)0x1F }, selected.SortedMemberList.Keys.Cast<object>());
				}
			}
		}

		[Fact]
		public void OkRemembersTheFileAndTheFilterForTheNextImport()
		{
			// OK writes the chosen file into DATAPOINT_FILE and the state of each type's filter
			// into the INI. The next dialog reads both back.
			using (Ini("[DATATYPE_FILTER]\nWORD=False\n"))
			using (ImportFolder folder = new ImportFolder())
			{
				string csv = folder.Write("plant.csv", "Boiler,0102,FFFFFFF0,001F,FLOAT");
				DriverStorage storage = new DriverStorage();

				using (DatapointImport dialog = Open(storage))
				using (new ModalAnswers(ChooseFile(csv), ModalAnswers.Result(DialogResult.OK)))
				{
					Editor.Find<Button>(dialog, "btImport").PerformClick();
					Editor.Find<Button>(dialog, "btSelAll").PerformClick();
					Editor.Find<Button>(dialog, "btOK").PerformClick();
				}

				string ini = File.ReadAllText(IniPath);
				Assert.Contains("DATAPOINT_FILE=" + csv, ini);
				Assert.Contains("WORD=False", ini);
				// FLOAT was never named in the INI, yet OK writes it as True.
				Assert.Contains("FLOAT=True", ini);

				using (DatapointImport next = Open(storage))
				{
					Assert.Equal(csv, Editor.Find<TextBox>(next, "txtSymFile").Text);
					// The stored filter state comes back as a bool per type name.
					Assert.False((bool)Editor.Field<SortedList>(next, "m_TypesFilterList")["WORD"]);
				}
			}
		}

		[Fact]
		public void ImportModeSavesUnderTheNamePutBackWhenTheGivenNameIsInvalid()
		{
			// The import is opened by IOIEntryList.Initialize in import mode. The first answer
			// runs the whole import inside that window, and the file dialog and result message
			// then take the next two answers.
			using (Ini(""))
			using (ImportFolder folder = new ImportFolder())
			{
				// The file's name is too long to become the data point file's name.
				string csv = folder.Write("a_plant_file_whose_name_is_too_long.csv", "Boiler,0102,FFFFFFF0,001F,FLOAT");
				EXTFile ext = new EXTFile();
				ext.LoadEXTFile(new DriverSettingsStore(), 1);
				DriverStorage storage = new DriverStorage();
				Assert.True(storage.InitNew(ext));

				using (IOIEntryList list = new IOIEntryList())
				using (new ModalAnswers(
					delegate(Form import)
					{
						Editor.Find<Button>(import, "btImport").PerformClick();
						Editor.Find<Button>(import, "btSelAll").PerformClick();
						Editor.Find<Button>(import, "btOK").PerformClick();
					},
					ChooseFile(csv), ModalAnswers.Result(DialogResult.OK)))
				{
					// The given name " Plant", with its leading space, is not accepted. The file's
					// name is too long as well, so the model is saved under the name "DataPoint1".
					Assert.Equal(INIT_RET_VALUE.VALID_NO_DLG, list.Initialize(ext, new GARRITRO_SAPS_Config(), storage.Model, " Plant", true, true));
				}

				Assert.Equal("DataPoint1", ext.GetModelName(storage.Model));
			}
		}

		/// <summary>
		/// The import dialog as the data point list opens it: Initialize with the storage, shown.
		/// </summary>
		private static DatapointImport Open(DriverStorage storage)
		{
			// The dialog is shown without being modal, so the test thread can press its buttons
			// while the timer answers the modal windows they open.
			DatapointImport dialog = new DatapointImport();
			dialog.Initialize(storage);
			dialog.Show();
			Application.DoEvents();
			return dialog;
		}

		/// <summary>
		/// The driver's INI file (named after the DLL's folder, as GARRITRO_SAPS_INI names it).
		/// </summary>
		private static string IniPath
		{
			get
			{
				string folder = Path.GetDirectoryName(typeof(DatapointImport).Assembly.Location);
				// For example, a DLL in a folder named bin is given the INI bin.INI in that same
				// folder.
				return Path.Combine(folder, Path.ChangeExtension(Path.GetFileName(folder), "INI"));
			}
		}

		private static IDisposable Ini(string text)
		{
			// The file is written beside the driver DLL, and disposing the result deletes it, so
			// tests do not share an INI.
			return Editor.DriverFile(Path.GetFileName(IniPath), text);
		}

		/// <summary>
		/// Answers Mono's open or save file dialog as a user does: goes to the file's folder (the
		/// folder Mono's dialog remembers may be gone), types the path into the file name box and
		/// presses Open (Save).
		/// </summary>
		private static Action<Form> ChooseFile(string path)
		{
			return delegate(Form window)
			{
				// The modal window is Mono's file dialog form, and its private "owner" field holds
				// the FileDialog. These steps depend on Mono's private field and method names.
				FileDialog dialog = Editor.Field<FileDialog>(window, "owner");
				object view = MonoField(dialog, "mwfFileView");
				view.GetType().GetMethod("ChangeDirectory", new Type[] { typeof(object), typeof(string) })
					.Invoke(view, new object[] { null, Path.GetDirectoryName(path) });
				((ComboBox)MonoField(dialog, "fileNameComboBox")).Text = path;
				((Button)MonoField(dialog, "openSaveButton")).PerformClick();
			};
		}

		private static object MonoField(FileDialog dialog, string name)
		{
			// The fields are declared on FileDialog itself, so they are looked up there and not on
			// the subclass.
			return typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
		}

		private static void ClickLink(Control parent, string name)
		{
			LinkLabel link = Editor.Find<LinkLabel>(parent, name);
			// OnLinkClicked is called directly with the first link, which raises the label's
			// LinkClicked handlers as a click would.
			typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
		}

		/// <summary>
		/// Ticks the Show box of a type in TypeSelection's grid.
		/// </summary>
		private static void ShowType(Form types, string type)
		{
			// Column 0 holds the type name and column 1 holds the Show box. Single throws unless
			// the type is listed exactly once.
			Editor.Field<DataTable>(types, "dtTypeTable").Rows.Cast<DataRow>().Single(r => (string)r[0] == type)[1] = true;
		}

		private static TreeNode Node(Control dialog, string tree, string objectName)
		{
			// Only top-level nodes are searched, matched by the name of the ObjectTypeEntry in
			// their Tag.
			return Editor.Find<TreeView>(dialog, tree).Nodes.Cast<TreeNode>().Single(n => ((ObjectTypeEntry)n.Tag).ObjectName == objectName);
		}

		private static string[] LogMessages(DatapointImport dialog)
		{
			// The messages come from the dialog's private m_alImportInfo in the order they were
			// logged.
			return Editor.Field<ArrayList>(dialog, "m_alImportInfo").Cast<ImportLog>().Select(l => l.Message).ToArray();
		}

		/// <summary>
		/// A temporary folder for the files to import; disposing removes it.
		/// </summary>
		private sealed class ImportFolder : IDisposable
		{
			/// <summary>
			/// Each folder gets a random name under the temp folder, so tests do not see each
			/// other's files.
			/// </summary>
			public readonly string Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

			public ImportFolder()
			{
				Directory.CreateDirectory(Dir);
			}

			public string Write(string name, params string[] rows)
			{
				string path = Path.Combine(Dir, name);
				// Rows end with "\n", and the header comes first.
				File.WriteAllText(path, HEADER + "\n" + string.Join("\n", rows) + "\n");
				return path;
			}

			public void Dispose()
			{
				// The delete is recursive, so it also removes the import files and any log written
				// into the folder.
				Directory.Delete(Dir, true);
			}
		}
	}
}
