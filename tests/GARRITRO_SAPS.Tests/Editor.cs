using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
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
			store["@string@appname"] = "Editor";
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

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		public static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		/// <summary>
		/// Writes one of the driver's optional files beside its DLL; disposing removes it.
		/// </summary>
		public static IDisposable DriverFile(string name, string text)
		{
			string path = Path.Combine(Path.GetDirectoryName(typeof(BradeVel.Drivers.GARRITRO_SAPS.EXTFile).Assembly.Location), name);
			File.WriteAllText(path, text);
			return new Removal(path);
		}

		private sealed class Removal : IDisposable
		{
			private readonly string m_Path;
			public Removal(string path) { m_Path = path; }
			public void Dispose() { File.Delete(m_Path); }
		}
	}

	/// <summary>
	/// Answers the driver's modal windows in turn: each time another modal window comes to the top,
	/// the next answer is given to it (a message box is answered by setting its DialogResult). What
	/// each window said is kept in Seen as "caption: text".
	/// </summary>
	internal sealed class ModalAnswers : IDisposable
	{
		private readonly Timer m_Timer = new Timer();
		private readonly Queue<Action<Form>> m_Answers;
		private Form m_Top;
		public readonly List<string> Seen = new List<string>();

		public ModalAnswers(params Action<Form>[] answers)
		{
			m_Answers = new Queue<Action<Form>>(answers);
			m_Timer.Interval = 50;
			m_Timer.Tick += OnTick;
			m_Timer.Start();
		}

		public static Action<Form> Result(DialogResult result)
		{
			return delegate(Form window) { window.DialogResult = result; };
		}

		public static Action<Form> Click(string button)
		{
			return delegate(Form window) { Editor.Find<Button>(window, button).PerformClick(); };
		}

		private void OnTick(object sender, EventArgs e)
		{
			Form top = null;
			foreach (Form window in Application.OpenForms)
				if (window.Modal && window.Visible)
					top = window;
			if (top == null || top == m_Top)
				return;

			m_Top = top;
			FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			Seen.Add(top.Text + ": " + (text != null ? text.GetValue(top) : ""));
			Action<Form> answer = m_Answers.Count > 0 ? m_Answers.Dequeue() : Result(DialogResult.Cancel);
			top.BeginInvoke(answer, top);
		}

		public void Dispose()
		{
			m_Timer.Dispose();
		}
	}
}
