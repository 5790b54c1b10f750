// Stand-in for the HMI editor's driver SDK: the base of a driver's settings page. It moves values
// between the page's controls and the settings API, and collects the page's summary.
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public class DriverControl : UserControl, IDriverControl
	{
		protected IDriverAPIs m_api;
		protected bool m_IsSummary;
		protected Hashtable m_TitleTbl = new Hashtable();

		private string m_Group;
		private StringBuilder m_Summary = new StringBuilder();

		/// <summary>Raised when the page asks the editor to save and close it.</summary>
		public event EventHandler ControlClosed;

		public virtual string Group
		{
			get { return m_Group; }
			set { m_Group = value; }
		}

		/// <summary>
		/// Attaching the settings API loads the page from it.
		/// </summary>
		public IDriverAPIs DriverAPIs
		{
			get { return m_api; }
			set
			{
				m_api = value;
				UpdateData(false);
			}
		}

		/// <summary>Returns 0 when the exchange succeeded.</summary>
		public virtual uint DoDataExchange(bool save)
		{
			return 0;
		}

		public uint UpdateData(bool save)
		{
			return DoDataExchange(save);
		}

		protected void DDX_Text(bool save, Control control, string key)
		{
			if (save)
				m_api[key] = control.Text;
			else if (m_api[key] != null)
				control.Text = m_api[key].ToString();
		}

		/// <summary>
		/// The combo's position stands for the value at the same position in values.
		/// </summary>
		protected void DDX_Combo(bool save, ComboBox combo, string key, string[] values)
		{
			if (save)
			{
				if (combo.SelectedIndex >= 0 && combo.SelectedIndex < values.Length)
					m_api[key] = values[combo.SelectedIndex];
				return;
			}

			int index = m_api[key] == null ? -1 : Array.IndexOf(values, m_api[key].ToString());
			if (index >= 0 && index < combo.Items.Count)
				combo.SelectedIndex = index;
		}

		protected void AddSummary(string keyOrTitle, string value)
		{
			string title = m_TitleTbl.ContainsKey(keyOrTitle) ? (string)m_TitleTbl[keyOrTitle] : keyOrTitle;
			m_Summary.AppendLine(title + ": " + value);
		}

		public object GetSummary()
		{
			m_Summary.Length = 0;
			m_IsSummary = true;
			try
			{
				DoDataExchange(false);
			}
			finally
			{
				m_IsSummary = false;
			}
			return m_Summary.ToString();
		}

		public void PerformClosed(object sender, EventArgs e)
		{
			if (ControlClosed != null)
				ControlClosed(sender, e);
		}
	}
}
