/*
 * Hosts a data-point picker for editing one device address and exchanges that address with the
 * driver API under the "dev,address" key. Setting Group loads extension-file data through EXTFile
 * and DriverStorage and fills the picker. DoDataExchange then validates the address and normalises
 * it by parsing it into a device item and formatting it back. The control can close only when the
 * save exchange succeeds.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using BradeVel.BaseClasses.EditDriver;


namespace BradeVel.Drivers.GARRITRO_SAPS
{
	public class DeviceControl : DriverControl
	{
		/// <summary>
		/// Win32 beep that PerformClose uses to signal a rejected address.
		/// </summary>
		[DllImport("user32.dll")]
		static extern int MessageBeep(uint n);

		private System.Windows.Forms.Panel pnDataPoint;
		private DataPointsControl ctlDataPoints;

		private System.ComponentModel.IContainer components = null;

		private DriverStorage m_DriverStorage = null;
		private System.Windows.Forms.Button btEnter;
		private ResourceManager m_RM = null;

		public DeviceControl()
		{
			InitializeComponent();
			InitDatapointsControl();

			string resourceName = string.Format("{0}.String", GetType().Namespace);
			m_RM = new ResourceManager(resourceName, Assembly.GetExecutingAssembly());
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DeviceControl));
			this.pnDataPoint = new System.Windows.Forms.Panel();
			this.btEnter = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pnDataPoint
			// 
			this.pnDataPoint.AccessibleDescription = resources.GetString("pnDataPoint.AccessibleDescription");
			this.pnDataPoint.AccessibleName = resources.GetString("pnDataPoint.AccessibleName");
			this.pnDataPoint.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnDataPoint.Anchor")));
			this.pnDataPoint.AutoScroll = ((bool)(resources.GetObject("pnDataPoint.AutoScroll")));
			this.pnDataPoint.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnDataPoint.AutoScrollMargin")));
			this.pnDataPoint.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnDataPoint.AutoScrollMinSize")));
			this.pnDataPoint.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnDataPoint.BackgroundImage")));
			this.pnDataPoint.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnDataPoint.Dock")));
			this.pnDataPoint.Enabled = ((bool)(resources.GetObject("pnDataPoint.Enabled")));
			this.pnDataPoint.Font = ((System.Drawing.Font)(resources.GetObject("pnDataPoint.Font")));
			this.pnDataPoint.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnDataPoint.ImeMode")));
			this.pnDataPoint.Location = ((System.Drawing.Point)(resources.GetObject("pnDataPoint.Location")));
			this.pnDataPoint.Name = "pnDataPoint";
			this.pnDataPoint.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnDataPoint.RightToLeft")));
			this.pnDataPoint.Size = ((System.Drawing.Size)(resources.GetObject("pnDataPoint.Size")));
			this.pnDataPoint.TabIndex = ((int)(resources.GetObject("pnDataPoint.TabIndex")));
			this.pnDataPoint.Text = resources.GetString("pnDataPoint.Text");
			this.pnDataPoint.Visible = ((bool)(resources.GetObject("pnDataPoint.Visible")));
			// 
			// btEnter
			// 
			this.btEnter.AccessibleDescription = resources.GetString("btEnter.AccessibleDescription");
			this.btEnter.AccessibleName = resources.GetString("btEnter.AccessibleName");
			this.btEnter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btEnter.Anchor")));
			this.btEnter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btEnter.BackgroundImage")));
			this.btEnter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btEnter.Dock")));
			this.btEnter.Enabled = ((bool)(resources.GetObject("btEnter.Enabled")));
			this.btEnter.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btEnter.FlatStyle")));
			this.btEnter.Font = ((System.Drawing.Font)(resources.GetObject("btEnter.Font")));
			this.btEnter.Image = ((System.Drawing.Image)(resources.GetObject("btEnter.Image")));
			this.btEnter.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btEnter.ImageAlign")));
			this.btEnter.ImageIndex = ((int)(resources.GetObject("btEnter.ImageIndex")));
			this.btEnter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btEnter.ImeMode")));
			this.btEnter.Location = ((System.Drawing.Point)(resources.GetObject("btEnter.Location")));
			this.btEnter.Name = "btEnter";
			this.btEnter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btEnter.RightToLeft")));
			this.btEnter.Size = ((System.Drawing.Size)(resources.GetObject("btEnter.Size")));
			this.btEnter.TabIndex = ((int)(resources.GetObject("btEnter.TabIndex")));
			this.btEnter.Text = resources.GetString("btEnter.Text");
			this.btEnter.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btEnter.TextAlign")));
			this.btEnter.Visible = ((bool)(resources.GetObject("btEnter.Visible")));
			this.btEnter.Click += new System.EventHandler(this.btEnter_Click);
			// 
			// DeviceControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.btEnter);
			this.Controls.Add(this.pnDataPoint);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "DeviceControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.DeviceControl_Load);
			this.ResumeLayout(false);

		}

		void InitDatapointsControl()
		{
			// The guard keeps repeated calls from adding a second picker to the panel.
			if ( ctlDataPoints != null )
				return;

			ctlDataPoints = new DataPointsControl();
			pnDataPoint.Controls.Add(ctlDataPoints);
			pnDataPoint.Size = new Size(ctlDataPoints.Width, ctlDataPoints.Height);
			ctlDataPoints.SetDeviceControlMode(true);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Event Handlers

		void DeviceControl_Load(object sender, EventArgs e)
		{
			ctlDataPoints.SelectEditAddress((string)m_api["dev,address"]);
		}

		/// <summary>
		/// Returns 0 on success and uint.MaxValue on any failure, including when ControlInitialize
		/// has not yet created storage. Saving reads the picker, rejects overlong text, then parses
		/// and reformats the address so that the normalised form is stored. Loading only checks
		/// that the stored address parses.
		/// </summary>
		public override uint DoDataExchange (bool bSave)
		{
			if ( m_DriverStorage == null )
				return uint.MaxValue;

			string addr;
			if ( bSave )
			{
				// Only the bit group parses addresses as bit devices; every other group passes
				// false.
				bool bBit = (Group == "guibitdevice");
				addr = ctlDataPoints.GetDeviceAddress();
				// The limit matches SetDeviceStringSize below and
				// DriverProperty.DeviceStringSize.
				if ( addr.Length > GARRITRO_SAPSDef.MaxDeviceStringSize )
				{
					MessageBox.Show(this, m_RM.GetString("DATAPOINT_ADDR_LENGTH"), m_RM.GetString("DATAPOINT_ADDR_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return uint.MaxValue;
				}

				byte[] pDevice = null;
				if ( m_api.StringToDeviceItem(this.Model, addr, ref pDevice, bBit) == 0 )
				{
					if ( m_api.DeviceItemToString(this.Model, pDevice, ref addr, bBit) == 0 )
					{
						m_api["dev,address"] = addr;
						return 0;
					}
				}
			}
			else
			{
				addr = (string)m_api["dev,address"];

				bool bBit = (Group == "guibitdevice");
				byte[] pDevice = null;
				if ( m_api.StringToDeviceItem(this.Model, addr, ref pDevice, bBit) == 0 )
				{
					m_api.DeviceItemToString(this.Model, pDevice, ref addr, bBit);
					return 0;
				}

				return uint.MaxValue;
			}

			return uint.MaxValue;
		}

		#endregion

		public override string Group
		{
			get { return base.Group; }
			// The setter reinitialises the picker from the API, so m_api must be set before Group
			// is assigned, as NewGUI does.
			set
			{
				base.Group = value;
				string addr = (string)m_api["dev,address"];
				ControlInitialize(value, addr);
			}
		}

		public void ControlInitialize(string strGroup, string strAddress)
		{
			// The size limit is set on the API before any address is parsed or shown.
			m_api.SetDeviceStringSize(GARRITRO_SAPSDef.MaxDeviceStringSize);

			EXTFile ext = new EXTFile();
			ext.LoadEXTFile (m_api, 1);

			m_DriverStorage = new DriverStorage();
			// On a failed load the picker is neither initialised nor filled.
			if ( !m_DriverStorage.Load(ext, Model) )
				return;

			ctlDataPoints.Initialize(m_DriverStorage, this);
			ctlDataPoints.SetDeviceGroupInfo(strGroup);

			ctlDataPoints.UpdateTreeView();
		}

		/// <summary>
		/// Reads the model number from the API; a missing or non-numeric value becomes 0.
		/// </summary>
		ushort Model
		{
			get
			{
				try
				{
					object o = m_api["dev,model"];
					return Convert.ToUInt16(o);
				}
				catch
				{
					return 0;
				}
			}
		}

		public void PerformClose()
		{
			// A failed save keeps the control open: the picker's selection is cleared, a beep
			// sounds, and PerformClosed is not raised.
			if ( UpdateData(true) != 0 )
			{
				ctlDataPoints.SelectEditAddress (null);
				MessageBeep(0);
				return;
			}

			PerformClosed(this, new EventArgs());
		}

		private void btEnter_Click(object sender, EventArgs e)
		{
			PerformClose();
		}
	}
}
