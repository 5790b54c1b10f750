/*
 * Shows the driver's object types in a tree and the selected type's members in a list, with both
 * read from a DriverStorage. It works in one of two modes. In data-point mode, a host IOIEntryList
 * enables or disables its edit and delete commands from the list selection, and an ObjectEntry
 * dialog adds or edits members. In device control mode, the list is single-select and the address
 * text box stays in sync with the tree and list in both directions. The flags m_bUpdateText and
 * m_bUpdateSelection stop the two directions from feeding back into each other. Hosts call
 * Initialize, then SetDeviceControlMode, then SetDeviceGroupInfo, then UpdateTreeView.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using BradeVel.BaseClasses.EditDriver;
using System.Resources;
using System.Reflection;

namespace BradeVel.Drivers.GARRITRO_SAPS
{
	/// <summary>
	/// Each tree node's Tag holds its ObjectTypeEntry, and each list item's Tag holds the member
	/// ID.
	/// </summary>
	public class DataPointsControl : BradeVel.BaseClasses.EditDriver.DriverControl
	{
		private System.Windows.Forms.GroupBox grpDataPoints;
		private System.Windows.Forms.TreeView tvObjectType;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ListView lvMember;
		private System.Windows.Forms.ColumnHeader clnMemberName;
		private System.Windows.Forms.ColumnHeader clnMemberID;
		private System.Windows.Forms.ColumnHeader clnMemeberType;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblObjectInfo;
		private System.Windows.Forms.GroupBox grpEditAddress;
		private System.Windows.Forms.ComboBox cmbBit;
		private System.Windows.Forms.TextBox txtEditAddress;
		private System.Windows.Forms.Label lblBit;
		private System.Windows.Forms.Label lblAddress;


		private DriverStorage			m_DriverStorage;
		private IOIEntryList			m_IOIEntryList;
		private DeviceControl			m_DeviceControl;
		/// <summary>
		/// True when the control is used for picking a device address; add, edit and delete are
		/// then ignored.
		/// </summary>
		private bool					m_bDeviceControlMode;
		private string					m_strDeviceGroup;
		private ResourceManager			m_RM = null;

		/// <summary>
		/// Fore colour for members whose data type the current device group does not support; such
		/// rows stay selectable.
		/// </summary>
		private readonly Color clrDisabledItem = Color.LightSlateGray;
		/// <summary>
		/// Set to false while typed text is being parsed, so selection handlers do not rewrite the
		/// text and UpdateListView does not auto-select the first row.
		/// </summary>
		private bool            m_bUpdateText = true;
		/// <summary>
		/// Set to false while selection handlers write the text, so txtEditAddress_TextChanged does
		/// not parse it again.
		/// </summary>
		private bool		    m_bUpdateSelection = true;
		#region Constructor and Destructor

		public DataPointsControl()
		{
			InitializeComponent();

			// initilaize resource file. 
			string strResource = string.Format("{0}.String", GetType().Namespace);
			// The strings come from the resource named "<namespace>.String" in this assembly.
			m_RM = new ResourceManager(strResource, Assembly.GetExecutingAssembly());

			// clean up screen
			lblObjectInfo.Text = string.Empty;

			// initialize 
			m_DriverStorage = null;
			m_IOIEntryList = null;
			m_bDeviceControlMode = false;

			// set dock style
			tvObjectType.Dock = DockStyle.Left;
			// Docking order matters: the tree takes the left edge, the splitter sits beside it and
			// the list fills the rest.
			splitter1.Dock = DockStyle.Left;
			lvMember.Dock = DockStyle.Fill;

			// splitter adjustment
			splitter1.MinExtra = 100;
			// These values override the ones InitializeComponent loaded: the tree keeps at least
			// 200 pixels and the list at least 100.
			splitter1.MinSize = 200;

			splitter1.Refresh();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DataPointsControl));
			this.grpDataPoints = new System.Windows.Forms.GroupBox();
			this.lvMember = new System.Windows.Forms.ListView();
			this.clnMemberName = new System.Windows.Forms.ColumnHeader();
			this.clnMemberID = new System.Windows.Forms.ColumnHeader();
			this.clnMemeberType = new System.Windows.Forms.ColumnHeader();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.tvObjectType = new System.Windows.Forms.TreeView();
			this.lblObjectInfo = new System.Windows.Forms.Label();
			this.grpEditAddress = new System.Windows.Forms.GroupBox();
			this.lblBit = new System.Windows.Forms.Label();
			this.cmbBit = new System.Windows.Forms.ComboBox();
			this.txtEditAddress = new System.Windows.Forms.TextBox();
			this.lblAddress = new System.Windows.Forms.Label();
			this.grpDataPoints.SuspendLayout();
			this.grpEditAddress.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpDataPoints
			// 
			this.grpDataPoints.AccessibleDescription = resources.GetString("grpDataPoints.AccessibleDescription");
			this.grpDataPoints.AccessibleName = resources.GetString("grpDataPoints.AccessibleName");
			this.grpDataPoints.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpDataPoints.Anchor")));
			this.grpDataPoints.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpDataPoints.BackgroundImage")));
			this.grpDataPoints.Controls.Add(this.lvMember);
			this.grpDataPoints.Controls.Add(this.splitter1);
			this.grpDataPoints.Controls.Add(this.tvObjectType);
			this.grpDataPoints.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpDataPoints.Dock")));
			this.grpDataPoints.Enabled = ((bool)(resources.GetObject("grpDataPoints.Enabled")));
			this.grpDataPoints.Font = ((System.Drawing.Font)(resources.GetObject("grpDataPoints.Font")));
			this.grpDataPoints.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpDataPoints.ImeMode")));
			this.grpDataPoints.Location = ((System.Drawing.Point)(resources.GetObject("grpDataPoints.Location")));
			this.grpDataPoints.Name = "grpDataPoints";
			this.grpDataPoints.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpDataPoints.RightToLeft")));
			this.grpDataPoints.Size = ((System.Drawing.Size)(resources.GetObject("grpDataPoints.Size")));
			this.grpDataPoints.TabIndex = ((int)(resources.GetObject("grpDataPoints.TabIndex")));
			this.grpDataPoints.TabStop = false;
			this.grpDataPoints.Text = resources.GetString("grpDataPoints.Text");
			this.grpDataPoints.Visible = ((bool)(resources.GetObject("grpDataPoints.Visible")));
			// 
			// lvMember
			// 
			this.lvMember.AccessibleDescription = resources.GetString("lvMember.AccessibleDescription");
			this.lvMember.AccessibleName = resources.GetString("lvMember.AccessibleName");
			this.lvMember.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("lvMember.Alignment")));
			this.lvMember.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lvMember.Anchor")));
			this.lvMember.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lvMember.BackgroundImage")));
			this.lvMember.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.clnMemberName,
																					   this.clnMemberID,
																					   this.clnMemeberType});
			this.lvMember.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lvMember.Dock")));
			this.lvMember.Enabled = ((bool)(resources.GetObject("lvMember.Enabled")));
			this.lvMember.Font = ((System.Drawing.Font)(resources.GetObject("lvMember.Font")));
			this.lvMember.FullRowSelect = true;
			this.lvMember.GridLines = true;
			this.lvMember.HideSelection = false;
			this.lvMember.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lvMember.ImeMode")));
			this.lvMember.LabelWrap = ((bool)(resources.GetObject("lvMember.LabelWrap")));
			this.lvMember.Location = ((System.Drawing.Point)(resources.GetObject("lvMember.Location")));
			this.lvMember.Name = "lvMember";
			this.lvMember.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lvMember.RightToLeft")));
			this.lvMember.Size = ((System.Drawing.Size)(resources.GetObject("lvMember.Size")));
			this.lvMember.TabIndex = ((int)(resources.GetObject("lvMember.TabIndex")));
			this.lvMember.Text = resources.GetString("lvMember.Text");
			this.lvMember.View = System.Windows.Forms.View.Details;
			this.lvMember.Visible = ((bool)(resources.GetObject("lvMember.Visible")));
			this.lvMember.DoubleClick += new System.EventHandler(this.lvMember_DoubleClick);
			this.lvMember.SelectedIndexChanged += new System.EventHandler(this.lvMember_SelectedIndexChanged);
			// 
			// clnMemberName
			// 
			this.clnMemberName.Text = resources.GetString("clnMemberName.Text");
			this.clnMemberName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("clnMemberName.TextAlign")));
			this.clnMemberName.Width = ((int)(resources.GetObject("clnMemberName.Width")));
			// 
			// clnMemberID
			// 
			this.clnMemberID.Text = resources.GetString("clnMemberID.Text");
			this.clnMemberID.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("clnMemberID.TextAlign")));
			this.clnMemberID.Width = ((int)(resources.GetObject("clnMemberID.Width")));
			// 
			// clnMemeberType
			// 
			this.clnMemeberType.Text = resources.GetString("clnMemeberType.Text");
			this.clnMemeberType.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("clnMemeberType.TextAlign")));
			this.clnMemeberType.Width = ((int)(resources.GetObject("clnMemeberType.Width")));
			// 
			// splitter1
			// 
			this.splitter1.AccessibleDescription = resources.GetString("splitter1.AccessibleDescription");
			this.splitter1.AccessibleName = resources.GetString("splitter1.AccessibleName");
			this.splitter1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitter1.Anchor")));
			this.splitter1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitter1.BackgroundImage")));
			this.splitter1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitter1.Dock")));
			this.splitter1.Enabled = ((bool)(resources.GetObject("splitter1.Enabled")));
			this.splitter1.Font = ((System.Drawing.Font)(resources.GetObject("splitter1.Font")));
			this.splitter1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitter1.ImeMode")));
			this.splitter1.Location = ((System.Drawing.Point)(resources.GetObject("splitter1.Location")));
			this.splitter1.MinExtra = ((int)(resources.GetObject("splitter1.MinExtra")));
			this.splitter1.MinSize = ((int)(resources.GetObject("splitter1.MinSize")));
			this.splitter1.Name = "splitter1";
			this.splitter1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitter1.RightToLeft")));
			this.splitter1.Size = ((System.Drawing.Size)(resources.GetObject("splitter1.Size")));
			this.splitter1.TabIndex = ((int)(resources.GetObject("splitter1.TabIndex")));
			this.splitter1.TabStop = false;
			this.splitter1.Visible = ((bool)(resources.GetObject("splitter1.Visible")));
			// 
			// tvObjectType
			// 
			this.tvObjectType.AccessibleDescription = resources.GetString("tvObjectType.AccessibleDescription");
			this.tvObjectType.AccessibleName = resources.GetString("tvObjectType.AccessibleName");
			this.tvObjectType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tvObjectType.Anchor")));
			this.tvObjectType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tvObjectType.BackgroundImage")));
			this.tvObjectType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tvObjectType.Dock")));
			this.tvObjectType.Enabled = ((bool)(resources.GetObject("tvObjectType.Enabled")));
			this.tvObjectType.Font = ((System.Drawing.Font)(resources.GetObject("tvObjectType.Font")));
			this.tvObjectType.HideSelection = false;
			this.tvObjectType.ImageIndex = ((int)(resources.GetObject("tvObjectType.ImageIndex")));
			this.tvObjectType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tvObjectType.ImeMode")));
			this.tvObjectType.Indent = ((int)(resources.GetObject("tvObjectType.Indent")));
			this.tvObjectType.ItemHeight = ((int)(resources.GetObject("tvObjectType.ItemHeight")));
			this.tvObjectType.Location = ((System.Drawing.Point)(resources.GetObject("tvObjectType.Location")));
			this.tvObjectType.Name = "tvObjectType";
			this.tvObjectType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tvObjectType.RightToLeft")));
			this.tvObjectType.SelectedImageIndex = ((int)(resources.GetObject("tvObjectType.SelectedImageIndex")));
			this.tvObjectType.Size = ((System.Drawing.Size)(resources.GetObject("tvObjectType.Size")));
			this.tvObjectType.Sorted = true;
			this.tvObjectType.TabIndex = ((int)(resources.GetObject("tvObjectType.TabIndex")));
			this.tvObjectType.Text = resources.GetString("tvObjectType.Text");
			this.tvObjectType.Visible = ((bool)(resources.GetObject("tvObjectType.Visible")));
			this.tvObjectType.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvObjectType_AfterSelect);
			// 
			// lblObjectInfo
			// 
			this.lblObjectInfo.AccessibleDescription = resources.GetString("lblObjectInfo.AccessibleDescription");
			this.lblObjectInfo.AccessibleName = resources.GetString("lblObjectInfo.AccessibleName");
			this.lblObjectInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblObjectInfo.Anchor")));
			this.lblObjectInfo.AutoSize = ((bool)(resources.GetObject("lblObjectInfo.AutoSize")));
			this.lblObjectInfo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblObjectInfo.Dock")));
			this.lblObjectInfo.Enabled = ((bool)(resources.GetObject("lblObjectInfo.Enabled")));
			this.lblObjectInfo.Font = ((System.Drawing.Font)(resources.GetObject("lblObjectInfo.Font")));
			this.lblObjectInfo.Image = ((System.Drawing.Image)(resources.GetObject("lblObjectInfo.Image")));
			this.lblObjectInfo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblObjectInfo.ImageAlign")));
			this.lblObjectInfo.ImageIndex = ((int)(resources.GetObject("lblObjectInfo.ImageIndex")));
			this.lblObjectInfo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblObjectInfo.ImeMode")));
			this.lblObjectInfo.Location = ((System.Drawing.Point)(resources.GetObject("lblObjectInfo.Location")));
			this.lblObjectInfo.Name = "lblObjectInfo";
			this.lblObjectInfo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblObjectInfo.RightToLeft")));
			this.lblObjectInfo.Size = ((System.Drawing.Size)(resources.GetObject("lblObjectInfo.Size")));
			this.lblObjectInfo.TabIndex = ((int)(resources.GetObject("lblObjectInfo.TabIndex")));
			this.lblObjectInfo.Text = resources.GetString("lblObjectInfo.Text");
			this.lblObjectInfo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblObjectInfo.TextAlign")));
			this.lblObjectInfo.Visible = ((bool)(resources.GetObject("lblObjectInfo.Visible")));
			// 
			// grpEditAddress
			// 
			this.grpEditAddress.AccessibleDescription = resources.GetString("grpEditAddress.AccessibleDescription");
			this.grpEditAddress.AccessibleName = resources.GetString("grpEditAddress.AccessibleName");
			this.grpEditAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpEditAddress.Anchor")));
			this.grpEditAddress.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpEditAddress.BackgroundImage")));
			this.grpEditAddress.Controls.Add(this.lblBit);
			this.grpEditAddress.Controls.Add(this.cmbBit);
			this.grpEditAddress.Controls.Add(this.txtEditAddress);
			this.grpEditAddress.Controls.Add(this.lblAddress);
			this.grpEditAddress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpEditAddress.Dock")));
			this.grpEditAddress.Enabled = ((bool)(resources.GetObject("grpEditAddress.Enabled")));
			this.grpEditAddress.Font = ((System.Drawing.Font)(resources.GetObject("grpEditAddress.Font")));
			this.grpEditAddress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpEditAddress.ImeMode")));
			this.grpEditAddress.Location = ((System.Drawing.Point)(resources.GetObject("grpEditAddress.Location")));
			this.grpEditAddress.Name = "grpEditAddress";
			this.grpEditAddress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpEditAddress.RightToLeft")));
			this.grpEditAddress.Size = ((System.Drawing.Size)(resources.GetObject("grpEditAddress.Size")));
			this.grpEditAddress.TabIndex = ((int)(resources.GetObject("grpEditAddress.TabIndex")));
			this.grpEditAddress.TabStop = false;
			this.grpEditAddress.Text = resources.GetString("grpEditAddress.Text");
			this.grpEditAddress.Visible = ((bool)(resources.GetObject("grpEditAddress.Visible")));
			// 
			// lblBit
			// 
			this.lblBit.AccessibleDescription = resources.GetString("lblBit.AccessibleDescription");
			this.lblBit.AccessibleName = resources.GetString("lblBit.AccessibleName");
			this.lblBit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblBit.Anchor")));
			this.lblBit.AutoSize = ((bool)(resources.GetObject("lblBit.AutoSize")));
			this.lblBit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblBit.Dock")));
			this.lblBit.Enabled = ((bool)(resources.GetObject("lblBit.Enabled")));
			this.lblBit.Font = ((System.Drawing.Font)(resources.GetObject("lblBit.Font")));
			this.lblBit.Image = ((System.Drawing.Image)(resources.GetObject("lblBit.Image")));
			this.lblBit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblBit.ImageAlign")));
			this.lblBit.ImageIndex = ((int)(resources.GetObject("lblBit.ImageIndex")));
			this.lblBit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblBit.ImeMode")));
			this.lblBit.Location = ((System.Drawing.Point)(resources.GetObject("lblBit.Location")));
			this.lblBit.Name = "lblBit";
			this.lblBit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblBit.RightToLeft")));
			this.lblBit.Size = ((System.Drawing.Size)(resources.GetObject("lblBit.Size")));
			this.lblBit.TabIndex = ((int)(resources.GetObject("lblBit.TabIndex")));
			this.lblBit.Text = resources.GetString("lblBit.Text");
			this.lblBit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblBit.TextAlign")));
			this.lblBit.Visible = ((bool)(resources.GetObject("lblBit.Visible")));
			// 
			// cmbBit
			// 
			this.cmbBit.AccessibleDescription = resources.GetString("cmbBit.AccessibleDescription");
			this.cmbBit.AccessibleName = resources.GetString("cmbBit.AccessibleName");
			this.cmbBit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbBit.Anchor")));
			this.cmbBit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbBit.BackgroundImage")));
			this.cmbBit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbBit.Dock")));
			this.cmbBit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBit.Enabled = ((bool)(resources.GetObject("cmbBit.Enabled")));
			this.cmbBit.Font = ((System.Drawing.Font)(resources.GetObject("cmbBit.Font")));
			this.cmbBit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbBit.ImeMode")));
			this.cmbBit.IntegralHeight = ((bool)(resources.GetObject("cmbBit.IntegralHeight")));
			this.cmbBit.ItemHeight = ((int)(resources.GetObject("cmbBit.ItemHeight")));
			this.cmbBit.Location = ((System.Drawing.Point)(resources.GetObject("cmbBit.Location")));
			this.cmbBit.MaxDropDownItems = ((int)(resources.GetObject("cmbBit.MaxDropDownItems")));
			this.cmbBit.MaxLength = ((int)(resources.GetObject("cmbBit.MaxLength")));
			this.cmbBit.Name = "cmbBit";
			this.cmbBit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbBit.RightToLeft")));
			this.cmbBit.Size = ((System.Drawing.Size)(resources.GetObject("cmbBit.Size")));
			this.cmbBit.TabIndex = ((int)(resources.GetObject("cmbBit.TabIndex")));
			this.cmbBit.Text = resources.GetString("cmbBit.Text");
			this.cmbBit.Visible = ((bool)(resources.GetObject("cmbBit.Visible")));
			// 
			// txtEditAddress
			// 
			this.txtEditAddress.AccessibleDescription = resources.GetString("txtEditAddress.AccessibleDescription");
			this.txtEditAddress.AccessibleName = resources.GetString("txtEditAddress.AccessibleName");
			this.txtEditAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtEditAddress.Anchor")));
			this.txtEditAddress.AutoSize = ((bool)(resources.GetObject("txtEditAddress.AutoSize")));
			this.txtEditAddress.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtEditAddress.BackgroundImage")));
			this.txtEditAddress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtEditAddress.Dock")));
			this.txtEditAddress.Enabled = ((bool)(resources.GetObject("txtEditAddress.Enabled")));
			this.txtEditAddress.Font = ((System.Drawing.Font)(resources.GetObject("txtEditAddress.Font")));
			this.txtEditAddress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtEditAddress.ImeMode")));
			this.txtEditAddress.Location = ((System.Drawing.Point)(resources.GetObject("txtEditAddress.Location")));
			this.txtEditAddress.MaxLength = ((int)(resources.GetObject("txtEditAddress.MaxLength")));
			this.txtEditAddress.Multiline = ((bool)(resources.GetObject("txtEditAddress.Multiline")));
			this.txtEditAddress.Name = "txtEditAddress";
			this.txtEditAddress.PasswordChar = ((char)(resources.GetObject("txtEditAddress.PasswordChar")));
			this.txtEditAddress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtEditAddress.RightToLeft")));
			this.txtEditAddress.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtEditAddress.ScrollBars")));
			this.txtEditAddress.Size = ((System.Drawing.Size)(resources.GetObject("txtEditAddress.Size")));
			this.txtEditAddress.TabIndex = ((int)(resources.GetObject("txtEditAddress.TabIndex")));
			this.txtEditAddress.Text = resources.GetString("txtEditAddress.Text");
			this.txtEditAddress.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtEditAddress.TextAlign")));
			this.txtEditAddress.Visible = ((bool)(resources.GetObject("txtEditAddress.Visible")));
			this.txtEditAddress.WordWrap = ((bool)(resources.GetObject("txtEditAddress.WordWrap")));
			// 
			// lblAddress
			// 
			this.lblAddress.AccessibleDescription = resources.GetString("lblAddress.AccessibleDescription");
			this.lblAddress.AccessibleName = resources.GetString("lblAddress.AccessibleName");
			this.lblAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblAddress.Anchor")));
			this.lblAddress.AutoSize = ((bool)(resources.GetObject("lblAddress.AutoSize")));
			this.lblAddress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblAddress.Dock")));
			this.lblAddress.Enabled = ((bool)(resources.GetObject("lblAddress.Enabled")));
			this.lblAddress.Font = ((System.Drawing.Font)(resources.GetObject("lblAddress.Font")));
			this.lblAddress.Image = ((System.Drawing.Image)(resources.GetObject("lblAddress.Image")));
			this.lblAddress.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAddress.ImageAlign")));
			this.lblAddress.ImageIndex = ((int)(resources.GetObject("lblAddress.ImageIndex")));
			this.lblAddress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblAddress.ImeMode")));
			this.lblAddress.Location = ((System.Drawing.Point)(resources.GetObject("lblAddress.Location")));
			this.lblAddress.Name = "lblAddress";
			this.lblAddress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblAddress.RightToLeft")));
			this.lblAddress.Size = ((System.Drawing.Size)(resources.GetObject("lblAddress.Size")));
			this.lblAddress.TabIndex = ((int)(resources.GetObject("lblAddress.TabIndex")));
			this.lblAddress.Text = resources.GetString("lblAddress.Text");
			this.lblAddress.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAddress.TextAlign")));
			this.lblAddress.Visible = ((bool)(resources.GetObject("lblAddress.Visible")));
			// 
			// DataPointsControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.grpEditAddress);
			this.Controls.Add(this.lblObjectInfo);
			this.Controls.Add(this.grpDataPoints);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "DataPointsControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.grpDataPoints.ResumeLayout(false);
			this.grpEditAddress.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Overload for the device-control host; the selection handlers only write the address text
		/// once m_DeviceControl is set.
		/// </summary>
		public void Initialize(DriverStorage driverStorage, DeviceControl frmDeviceControl)
		{
			m_DriverStorage = driverStorage;
			m_DeviceControl = frmDeviceControl;
		}

		

		public void SelectEditAddress(string strAddress)
		{
			// A null address keeps the current text but still selects and focuses it.
			if (null != strAddress)
				txtEditAddress.Text = strAddress;

			txtEditAddress.SelectAll();
			txtEditAddress.Focus();
		}

		/// <summary>
		/// This must run after SetDeviceControlMode, because that method hides the bit controls
		/// unconditionally.
		/// </summary>
		public void SetDeviceGroupInfo(string strGroup)
		{
			m_strDeviceGroup = strGroup;

			switch (strGroup)
			{
				case "guibitdevice":
					cmbBit.Visible	 = true;
					lblBit.Visible	 = true;
					// The combo stays disabled until UpdateBitCombo finds a data type that has
					// bits.
					cmbBit.Enabled = false;
					lblBit.Enabled = false;
					break;
				case "guiworddevice":
				case "guidsystemdevice":
					cmbBit.Visible = false;
					lblBit.Visible = false;
					break;
				// Other groups leave the bit controls as they are.
				default:
					break;
			}
		}

		/// <summary>
		/// Builds "Object&lt;sep&gt;Member", and appends "&lt;sep&gt;bit" when the bit combo is in
		/// use. For example, object AI, member PV and bit "03" give AI&lt;sep&gt;PV&lt;sep&gt;03.
		/// It returns an empty string unless a node and exactly one member are selected.
		/// </summary>
		public string GetDeviceAddress()
		{
			TreeNode node = tvObjectType.SelectedNode;
			if (node == null || lvMember.SelectedItems.Count != 1)
				return string.Empty;

			ObjectTypeEntry oteEntry = (ObjectTypeEntry)node.Tag; 

			if (m_strDeviceGroup == "guibitdevice" && cmbBit.Enabled)
			{
				return oteEntry.ObjectName + GARRITRO_SAPSDef.ADDRESS_SEPARATOR + 
					lvMember.SelectedItems[0].Text + GARRITRO_SAPSDef.ADDRESS_SEPARATOR + cmbBit.Text;
			}

			return oteEntry.ObjectName + GARRITRO_SAPSDef.ADDRESS_SEPARATOR + lvMember.SelectedItems[0].Text;
		}

		/// <summary>
		/// Overload for the data-point host; lvMember_SelectedIndexChanged reports to this list.
		/// </summary>
		public void Initialize(DriverStorage driverStorage, IOIEntryList frmIOIEntryList)
		{
			m_DriverStorage = driverStorage;
			m_IOIEntryList = frmIOIEntryList;
		}

		public void AddEditDataPoint(bool bIsEditMode)
		{
			if (m_bDeviceControlMode)
			{
				return;
			}

			if (bIsEditMode)
			{
				// Editing needs exactly one member; adding works with no selection.
				if (tvObjectType.SelectedNode == null || lvMember.SelectedItems.Count != 1)
					return;
			}

			ObjectEntry aoeEntry = new ObjectEntry();
			aoeEntry.Initialize(m_DriverStorage, bIsEditMode);
			TreeNode node = tvObjectType.SelectedNode;
			if (node != null)
			{

				ObjectTypeEntry oteEntry = (ObjectTypeEntry)node.Tag;
				if (oteEntry != null)
				{
					// Pre-fills the dialog with the selected object type, both for add and for
					// edit.
					aoeEntry.SetObjectTypeInfo(oteEntry.ObjectName, 
						oteEntry.ObjectID, oteEntry.ObjectType);

					if (bIsEditMode)
					{
						// The unbox cast needs the Tag to hold a boxed ushort, as stored by
						// UpdateListView.
						ushort usMemberID = (ushort) lvMember.SelectedItems[0].Tag;
						// SortedMemberList is looked up here by member ID key, while
						// UpdateListView walks it by position.
						MemberEntry mbeEntry = (MemberEntry)oteEntry.SortedMemberList[usMemberID];
						aoeEntry.SetMemberInfo(mbeEntry.MemberName, 
							mbeEntry.MemberID, mbeEntry.DataType);
					}

				}
			}
	
			if (aoeEntry.ShowDialog() == DialogResult.OK)
			{
				// The whole tree is rebuilt so the dialog's changes appear.
				UpdateTreeView();
			}
		}

		public void DeleteDataPoints()
		{

			if (m_bDeviceControlMode)
			{
				return;
			}

			TreeNode node = tvObjectType.SelectedNode;
			if (node == null)
			{
				return;
			}

			if (lvMember.SelectedItems.Count == 0)
			{
				return;
			}

			ObjectTypeEntry oteEntry = (ObjectTypeEntry)node.Tag;
			// The confirmation text is two resource strings joined together.
			string strMessage = m_RM.GetString("DELETE_ALL_DATAPOINTS");
			if (MessageBox.Show(this, m_RM.GetString("IOI_MSG_WARN_PLC_DATAPOINT") + strMessage
				, m_RM.GetString("IOI_TITLE_DELETE_DATAPOINT")
				, MessageBoxButtons.YesNo
				, MessageBoxIcon.Question ) == DialogResult.No)
			{
				return;
			}

			// The list is not rebuilt until after this loop, so every selected row is deleted
			// under the same object type.
			for (int iIdx=0; iIdx<lvMember.SelectedItems.Count; iIdx++)
			{
				m_DriverStorage.DeleteDataPoint(
					oteEntry.ObjectName,
					oteEntry.ObjectID,
					oteEntry.ObjectType,
					(ushort)lvMember.SelectedItems[iIdx].Tag);
			}

			UpdateTreeView();
		}

		public string GetDatapointName()
		{
			return txtEditAddress.Text;
		}

		public void SetDatapointName(string strDatapointName, bool bSelect)
		{
			txtEditAddress.Text = strDatapointName;
			if (bSelect)
				txtEditAddress.Select();
		}

		public void EnableDataPointName(bool bEnable)
		{
			txtEditAddress.Enabled = bEnable;
		}

		public void SetDeviceControlMode(bool bDeviceControlMode)
		{
			m_bDeviceControlMode = bDeviceControlMode;
			// Device control mode allows only one member to be selected, matching the single
			// address it produces.
			lvMember.MultiSelect = !bDeviceControlMode;

			lvMember.HideSelection = false;

			cmbBit.Visible = false;
			lblBit.Visible = false;

			if (bDeviceControlMode)
			{
				lblAddress.Text = m_RM.GetString("EDIT_ADDRESS_TEXT_ADDRESS");
				// The parsing handler is attached only in device control mode.
				txtEditAddress.TextChanged += new EventHandler(txtEditAddress_TextChanged);
			}
			else
			{
				lblAddress.Text = m_RM.GetString("EDIT_ADDRESS_TEXT_DATAPOINT");
			}
		}

		public void UpdateTreeView()
		{
			// The old selection is remembered before Clear so it can be matched again by text.
			TreeNode node = tvObjectType.SelectedNode;

			tvObjectType.Nodes.Clear();
			lvMember.Items.Clear();

			// Without storage, the tree and list are left empty.
			if (m_DriverStorage == null)
			{
				return;
			}
				
			tvObjectType.BeginUpdate();
			
			TreeNode objectTypeNode;
			ObjectTypeEntry oteEntry;
			for (int iIdx=0; iIdx<m_DriverStorage.ObjectTypeCount; iIdx++)
			{
				oteEntry = m_DriverStorage.GetObjectTypeEntry(iIdx);
				if (oteEntry != null)
				{
					// The node label is "Name (info)"; UpdateListView copies this label into
					// lblObjectInfo.
					objectTypeNode  = new TreeNode(oteEntry.ObjectName + " (" 
						+ oteEntry.ObjectInfoString() + ")");
					objectTypeNode.Tag = oteEntry;

					tvObjectType.Nodes.Add(objectTypeNode);

					// Only in device control mode is the previous type re-selected, by
					// case-insensitive label match. Clearing node makes sure only the first match
					// is used.
					if (m_bDeviceControlMode && node != null 
						&& ( string.Compare(node.Text, objectTypeNode.Text, true) == 0 ) )
					{
						tvObjectType.SelectedNode = objectTypeNode;
						node = null;
					}
				}
			}
			
			// Otherwise the first type is selected, or nothing is selected if the storage is
			// empty.
			if (tvObjectType.SelectedNode == null && tvObjectType.Nodes.Count > 0)
			{
				tvObjectType.SelectedNode = tvObjectType.Nodes[0];
			}

			tvObjectType.EndUpdate();		

			// The list is filled from whichever node ended up selected.
			UpdateListView(tvObjectType.SelectedNode);
		}

		public void UpdateListView(TreeNode trSelectedNode)
		{
			if (trSelectedNode == null)
			{
				lblObjectInfo.Text = string.Empty;
				return;
			}

			// The tree node's Tag must be an ObjectTypeEntry, as UpdateTreeView sets it.
			lblObjectInfo.Text = trSelectedNode.Text;
			lvMember.Items.Clear();

			ListViewItem item;

			ObjectTypeEntry oteEntry = (ObjectTypeEntry)trSelectedNode.Tag;

			lvMember.BeginUpdate();

			for (int iIdx=0; iIdx<oteEntry.SortedMemberList.Count; iIdx++)
			{
				MemberEntry mbeEntry = (MemberEntry)oteEntry.SortedMemberList.GetByIndex(iIdx);
				item = lvMember.Items.Add(mbeEntry.MemberName);
				// The ID is shown as four uppercase hex digits, so 26 becomes "001A". The third
				// column holds the type name that UpdateBitCombo and the parser read back.
				item.SubItems.Add(mbeEntry.MemberID.ToString("X4"));
				item.SubItems.Add(GARRITRO_SAPSDef.GetDataTypeName(mbeEntry.DataType));	
				item.Tag = mbeEntry.MemberID;

				if( m_bDeviceControlMode && !GARRITRO_SAPSDef.IsDataTypeSupported(mbeEntry.DataType, m_strDeviceGroup) )
				{
					item.ForeColor = clrDisabledItem;
				}
			}

			if (lvMember.Items.Count > 0){
				// Select the first item in the list, except in device control mode while the 
				// typed address is being parsed, i.e. while m_bUpdateText is false
				if (!m_bDeviceControlMode)
				{
					lvMember.Items[0].Selected = true; 
				}
				else
				{
					if (m_bUpdateText)
					{
						lvMember.Items[0].Selected = true;
					}
				}
			}
			lvMember.EndUpdate();
		}

		/// <summary>
		/// In device control mode, picking a type replaces the address text with the bare object
		/// name. This is skipped while typed text is being parsed.
		/// </summary>
		private void tvObjectType_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			UpdateListView(tvObjectType.SelectedNode);

			if (m_bDeviceControlMode)
			{
				// Guards against txtEditAddress_TextChanged reparsing the text written below.
				m_bUpdateSelection = false;
				if ((m_DeviceControl != null) && m_bUpdateText)
				{
					TreeNode node = tvObjectType.SelectedNode;
					if (node != null)
					{
						ObjectTypeEntry oteEntry = (ObjectTypeEntry)node.Tag;
						txtEditAddress.Text = oteEntry.ObjectName;
					}
					else
					{
						txtEditAddress.Text = string.Empty;
					}
				}
				m_bUpdateSelection = true;
			}
		}

		private void lvMember_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!m_bDeviceControlMode)
			{
				if (m_IOIEntryList != null)
				{
					m_IOIEntryList.EnableDelete(lvMember.SelectedIndices.Count > 0);
					m_IOIEntryList.EnableEdit(lvMember.SelectedIndices.Count == 1);
				}
			}
			else
			{
				// we need to ignore the SelectionChanged event if it's being updated by the txtEditAdress TextChanged event. 
				if (m_bDeviceControlMode)
				{
					m_bUpdateSelection = false;
					if ((m_DeviceControl != null) && m_bUpdateText)
					{
						TreeNode node = tvObjectType.SelectedNode;
						if (node != null)
						{
							ObjectTypeEntry oteEntry = (ObjectTypeEntry)node.Tag;
							txtEditAddress.Text = oteEntry.ObjectName;

							if (lvMember.SelectedItems.Count == 1)
							{
								// Appends the member's display name, giving "Object<sep>Member",
								// and resets the bit combo to bit 0 for the member's type.
								txtEditAddress.Text = txtEditAddress.Text + GARRITRO_SAPSDef.ADDRESS_SEPARATOR + lvMember.SelectedItems[0].Text;

								UpdateBitCombo(lvMember.SelectedItems[0].SubItems[2].Text, 0);
							}
						}
						else
						{
							txtEditAddress.Text = string.Empty;
						}
					}
					m_bUpdateSelection = true;
				}
			}
		}

		private void lvMember_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking edits the member in data-point mode, or closes the device-control
			// host.
			if (!m_bDeviceControlMode)
			{
				AddEditDataPoint(true);
			}
			else
			{
				if (m_DeviceControl != null)
				{
					m_DeviceControl.PerformClose();
				}
			}
		}

		/// <summary>
		/// Parses the typed address into a selection. The first part selects the object type by
		/// case-insensitive name, and the AfterSelect handler refills the list without
		/// auto-selecting a row. The second part selects the member row, and the third part is the
		/// bit number. Further parts are ignored. For example, AI&lt;sep&gt;PV&lt;sep&gt;3 selects
		/// AI, then PV, then bit 3.
		/// </summary>
		private void txtEditAddress_TextChanged(object sender, System.EventArgs e)
		{
			if (!m_bDeviceControlMode)
				return;

			int iBit = 0;
			string strDataType = string.Empty;

			// Text written by the selection handlers arrives with this flag false and is not
			// parsed.
			if (m_bUpdateSelection)
			{
				if (txtEditAddress.Text.Length == 0)
					return;

				m_bUpdateText = false;
				// The old selection is cleared first, so an unknown object name leaves no type
				// selected.
				tvObjectType.SelectedNode = null;

				ArrayList apszParts = TokenizePath(txtEditAddress.Text);

				byte nLevel = 0;
				TreeNodeCollection CurrentNodeCollection = tvObjectType.Nodes;

				ObjectTypeEntry node = null;

				foreach (string szPart in apszParts)	
				{
					if (nLevel > 2)
						break;
					
					switch (nLevel)
					{
					case 0: 
						// found an object type		
						foreach(TreeNode objectNode in CurrentNodeCollection)
						{
							node = (ObjectTypeEntry)objectNode.Tag;
							if (string.Compare(node.ObjectName, szPart, true) == 0)	
							{
								tvObjectType.SelectedNode = objectNode;
								break;
							}
						}
						nLevel ++;
						break;
					case 1:
						// id the member type 
						foreach(ListViewItem memberNode in  lvMember.Items)
						{
							if (string.Compare(memberNode.Text, szPart, true) == 0)
							{
								memberNode.Selected = true;
								strDataType = memberNode.SubItems[2].Text;
							
								UpdateBitCombo(strDataType, 0);
								break;
							}
							else
							{
								memberNode.Selected = false;
							}
						}
						nLevel ++;

						break;
					case 2:

						try
						{
							// A non-numeric bit leaves iBit at 0.
							iBit = Int32.Parse(szPart);
						}
						catch
						{
						}

						UpdateBitCombo(strDataType, iBit);
						nLevel ++;
						break;
					}

				}
				
				m_bUpdateText = true;
			}

		}
		/// <summary>
		/// Fills the bit combo from 0 to the type's highest bit, inclusive, so each index equals
		/// its bit number. A maximum of 15 gives 16 items, "00" to "15". Disabling the combo also
		/// removes the bit from GetDeviceAddress.
		/// </summary>
		private void UpdateBitCombo(string strDataType, int iSelIdx)
		{
			if ("guibitdevice" != m_strDeviceGroup)
			{
				cmbBit.Enabled = false;
				return;
			}

			int iMaxBit = GARRITRO_SAPSDef.GetMaxBitNumber(strDataType);

			// A maximum of 0 is taken to mean the type has no bits.
			if (iMaxBit == 0)
			{
				cmbBit.Enabled = false;
				return;
			}
			
			cmbBit.Enabled = true;
			cmbBit.Items.Clear();
			for (int iIdx=0; iIdx<=iMaxBit; iIdx++)
			{
				cmbBit.Items.Add(iIdx.ToString("D2"));
			}

			// A requested bit outside the type's range, negative or beyond it, falls back to bit 0.
			if (iSelIdx < 0 || iSelIdx >= cmbBit.Items.Count)
			{
				iSelIdx = 0;
			}
			cmbBit.SelectedIndex = iSelIdx;
		}

		/// <summary>
		/// Splits a path on the one-character separator and drops empty parts. For example,
		/// A&lt;sep&gt;B&lt;sep&gt;C gives "A", then the remainder &lt;sep&gt;B&lt;sep&gt;C. Its
		/// leading separator is skipped by Substring(1, ...), giving "B". The remainder
		/// &lt;sep&gt;C loses its separator and is added as the last part, "C". So &lt;sep&gt;A
		/// gives only "A", and A&lt;sep&gt; gives only "A".
		/// </summary>
		private ArrayList TokenizePath(string strPath)
		{
			ArrayList apszParts = new ArrayList();
			try
			{

				int iIdx = strPath.IndexOf(GARRITRO_SAPSDef.ADDRESS_SEPARATOR);
				while (iIdx != -1)
				{
					string strPart;

					if (strPath[0] == GARRITRO_SAPSDef.ADDRESS_SEPARATOR_CHR && iIdx != 0)
						strPart = strPath.Substring(1, iIdx - 1);
					else
						strPart = strPath.Substring(0, iIdx);

					strPath = strPath.Remove(0, iIdx);
					// The search starts at index 1, past the separator that now leads the
					// remainder.
					iIdx = strPath.IndexOf(GARRITRO_SAPSDef.ADDRESS_SEPARATOR, 1);

					if (iIdx == -1 && strPath[0] == GARRITRO_SAPSDef.ADDRESS_SEPARATOR_CHR)
					{
						strPath = strPath.Remove(0, 1);
					}

					if (strPart.Length > 0)
					{
						apszParts.Add(strPart);
					}

				}
				
				// Whatever follows the last separator becomes the final part.
				if (strPath.Length > 0)
				{
					apszParts.Add(strPath);
				}

			}
			catch (Exception)
			{
			}

			// An exception ends parsing, and the parts found so far are returned.
			return apszParts;
		}

	}
}
