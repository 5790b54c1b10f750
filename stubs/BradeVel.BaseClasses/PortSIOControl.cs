// Stand-in for the HMI editor's driver SDK: the editor's serial port page, which a driver's port
// page derives from and adjusts by control name.
using System.Drawing;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public class PortSIOControl : DriverControl
	{
		private const string STATION_KEY = "[sio],station";

		protected Panel panel1;
		protected Label lbSIOType;
		protected Label lbStation;
		protected NumericUpDown udStation;

		public PortSIOControl()
		{
			panel1 = new Panel { Name = "panel1", Location = new Point(8, 8), Size = new Size(300, 32) };
			lbSIOType = new Label { Name = "lbSIOType", Text = "SIO type: RS-232C", Location = new Point(8, 8), Size = new Size(280, 20) };
			lbStation = new Label { Name = "lbStation", Text = "Station", Location = new Point(8, 52), Size = new Size(80, 20) };
			udStation = new NumericUpDown { Name = "udStation", Location = new Point(96, 50), Size = new Size(80, 20), Maximum = 255 };
			panel1.Controls.Add(lbSIOType);
			Controls.Add(panel1);
			Controls.Add(lbStation);
			Controls.Add(udStation);
			Size = new Size(320, 90);
		}

		public override uint DoDataExchange(bool save)
		{
			DDX_Text(save, udStation, STATION_KEY);
			if (m_IsSummary)
				AddSummary(lbStation.Text, udStation.Text);
			return 0;
		}

		public void ControlEnable(string name, bool enable)
		{
			foreach (Control control in Controls.Find(name, true))
				control.Enabled = enable;
		}

		public void ControlShow(string name, bool show)
		{
			foreach (Control control in Controls.Find(name, true))
				control.Visible = show;
		}
	}
}
