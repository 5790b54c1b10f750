/*
 * A Windows Forms dialog that lays a DataPointsControl over a panel and lets the user add, edit,
 * delete and import data points held in a DriverStorage, then writes them to an EXTFile under a
 * checked name. The constructor builds the control and an empty DriverStorage and shares the
 * storage with the control. Initialize must be called next: it attaches the file and
 * configuration, loads the model's existing content and can run an import that saves straight
 * away. OK runs OnOK, which settles the name against names already in the file, copies it into the
 * storage and saves; in read-only mode OK closes with Cancel instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;


namespace BradeVel.Drivers.GARRITRO_SAPS
{
    /// <summary>
    /// Summary description for IOIEntryList.
    /// </summary>
    public class IOIEntryList : System.Windows.Forms.Form
    {
        /// <summary>
        /// Created once by InitDatapointsControl; the null check there makes a second call do
        /// nothing.
        /// </summary>
        private DataPointsControl ctlDataPoints = null;
        private DriverStorage m_DriverStorage;
        private EXTFile m_EXTFile;
        private GARRITRO_SAPS_Config m_GARRITROConfig;
        private System.Resources.ResourceManager m_RM;
        
        private System.Windows.Forms.Panel pnDataPoint;
        private System.Windows.Forms.Button btView;
        private System.Windows.Forms.Button btEdit;
        private System.Windows.Forms.Button btDelete;
        private System.Windows.Forms.Button btAddTag;
        private System.Windows.Forms.Button btImport;
        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.Panel pnlBottom;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOK;
        /// <summary>
        /// Stays true until Initialize sets it, and a successful import-and-save returns before
        /// that assignment, so it is never updated on that path.
        /// </summary>
        private bool	m_bEnableEdit = true;

        public IOIEntryList()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The resource base name is "<namespace>.String", for example
            // "BradeVel.Drivers.GARRITRO_SAPS.String".
            string stringRM = String.Format("{0}.String", this.GetType().Namespace);
            // Supplies the localized message and title text used by the name-conflict warning in
            // OnOK.
            m_RM = new System.Resources.ResourceManager(stringRM, System.Reflection.Assembly.GetExecutingAssembly());
            
            InitDatapointsControl();

            lblStatus.Text = string.Empty;
        
            m_EXTFile = null;
            m_GARRITROConfig = null;
            m_DriverStorage = new DriverStorage();
            // The control receives this same storage instance and the form itself, so both edit
            // one shared set of data points.
            ctlDataPoints.Initialize(m_DriverStorage, this);
        }

        private void InitDatapointsControl()
        {
            if (ctlDataPoints != null)
                return;

            // create edit control and move it over the panel
            ctlDataPoints = new DataPointsControl();
            pnDataPoint.Controls.Add(ctlDataPoints);
            // The panel is resized to the control's size so the control fills it exactly.
            pnDataPoint.Size = new System.Drawing.Size(ctlDataPoints.Width, ctlDataPoints.Height);

            // Remove device control mode option from Tools menu.
            ctlDataPoints.SetDeviceControlMode(false);
        }

        /// <summary>
		/// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IOIEntryList));
            this.pnDataPoint = new System.Windows.Forms.Panel();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.btView = new System.Windows.Forms.Button();
            this.btEdit = new System.Windows.Forms.Button();
            this.btDelete = new System.Windows.Forms.Button();
            this.btAddTag = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.btImport = new System.Windows.Forms.Button();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pnlRight.SuspendLayout();
            this.pnlBottom.SuspendLayout();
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
            // pnlRight
            // 
            this.pnlRight.AccessibleDescription = resources.GetString("pnlRight.AccessibleDescription");
            this.pnlRight.AccessibleName = resources.GetString("pnlRight.AccessibleName");
            this.pnlRight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlRight.Anchor")));
            this.pnlRight.AutoScroll = ((bool)(resources.GetObject("pnlRight.AutoScroll")));
            this.pnlRight.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlRight.AutoScrollMargin")));
            this.pnlRight.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlRight.AutoScrollMinSize")));
            this.pnlRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlRight.BackgroundImage")));
            this.pnlRight.Controls.Add(this.btCancel);
            this.pnlRight.Controls.Add(this.btOK);
            this.pnlRight.Controls.Add(this.btView);
            this.pnlRight.Controls.Add(this.btEdit);
            this.pnlRight.Controls.Add(this.btDelete);
            this.pnlRight.Controls.Add(this.btAddTag);
            this.pnlRight.Controls.Add(this.btImport);
            this.pnlRight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlRight.Dock")));
            this.pnlRight.Enabled = ((bool)(resources.GetObject("pnlRight.Enabled")));
            this.pnlRight.Font = ((System.Drawing.Font)(resources.GetObject("pnlRight.Font")));
            this.pnlRight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlRight.ImeMode")));
            this.pnlRight.Location = ((System.Drawing.Point)(resources.GetObject("pnlRight.Location")));
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlRight.RightToLeft")));
            this.pnlRight.Size = ((System.Drawing.Size)(resources.GetObject("pnlRight.Size")));
            this.pnlRight.TabIndex = ((int)(resources.GetObject("pnlRight.TabIndex")));
            this.pnlRight.Text = resources.GetString("pnlRight.Text");
            this.pnlRight.Visible = ((bool)(resources.GetObject("pnlRight.Visible")));
            // 
            // btView
            // 
            this.btView.AccessibleDescription = resources.GetString("btView.AccessibleDescription");
            this.btView.AccessibleName = resources.GetString("btView.AccessibleName");
            this.btView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btView.Anchor")));
            this.btView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btView.BackgroundImage")));
            this.btView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btView.Dock")));
            this.btView.Enabled = ((bool)(resources.GetObject("btView.Enabled")));
            this.btView.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btView.FlatStyle")));
            this.btView.Font = ((System.Drawing.Font)(resources.GetObject("btView.Font")));
            this.btView.Image = ((System.Drawing.Image)(resources.GetObject("btView.Image")));
            this.btView.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btView.ImageAlign")));
            this.btView.ImageIndex = ((int)(resources.GetObject("btView.ImageIndex")));
            this.btView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btView.ImeMode")));
            this.btView.Location = ((System.Drawing.Point)(resources.GetObject("btView.Location")));
            this.btView.Name = "btView";
            this.btView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btView.RightToLeft")));
            this.btView.Size = ((System.Drawing.Size)(resources.GetObject("btView.Size")));
            this.btView.TabIndex = ((int)(resources.GetObject("btView.TabIndex")));
            this.btView.Text = resources.GetString("btView.Text");
            this.btView.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btView.TextAlign")));
            this.btView.Visible = ((bool)(resources.GetObject("btView.Visible")));
            // 
            // btEdit
            // 
            this.btEdit.AccessibleDescription = resources.GetString("btEdit.AccessibleDescription");
            this.btEdit.AccessibleName = resources.GetString("btEdit.AccessibleName");
            this.btEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btEdit.Anchor")));
            this.btEdit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btEdit.BackgroundImage")));
            this.btEdit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btEdit.Dock")));
            this.btEdit.Enabled = ((bool)(resources.GetObject("btEdit.Enabled")));
            this.btEdit.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btEdit.FlatStyle")));
            this.btEdit.Font = ((System.Drawing.Font)(resources.GetObject("btEdit.Font")));
            this.btEdit.Image = ((System.Drawing.Image)(resources.GetObject("btEdit.Image")));
            this.btEdit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btEdit.ImageAlign")));
            this.btEdit.ImageIndex = ((int)(resources.GetObject("btEdit.ImageIndex")));
            this.btEdit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btEdit.ImeMode")));
            this.btEdit.Location = ((System.Drawing.Point)(resources.GetObject("btEdit.Location")));
            this.btEdit.Name = "btEdit";
            this.btEdit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btEdit.RightToLeft")));
            this.btEdit.Size = ((System.Drawing.Size)(resources.GetObject("btEdit.Size")));
            this.btEdit.TabIndex = ((int)(resources.GetObject("btEdit.TabIndex")));
            this.btEdit.Text = resources.GetString("btEdit.Text");
            this.btEdit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btEdit.TextAlign")));
            this.btEdit.Visible = ((bool)(resources.GetObject("btEdit.Visible")));
            this.btEdit.Click += new System.EventHandler(this.btEditClick);
            // 
            // btDelete
            // 
            this.btDelete.AccessibleDescription = resources.GetString("btDelete.AccessibleDescription");
            this.btDelete.AccessibleName = resources.GetString("btDelete.AccessibleName");
            this.btDelete.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btDelete.Anchor")));
            this.btDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btDelete.BackgroundImage")));
            this.btDelete.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btDelete.Dock")));
            this.btDelete.Enabled = ((bool)(resources.GetObject("btDelete.Enabled")));
            this.btDelete.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btDelete.FlatStyle")));
            this.btDelete.Font = ((System.Drawing.Font)(resources.GetObject("btDelete.Font")));
            this.btDelete.Image = ((System.Drawing.Image)(resources.GetObject("btDelete.Image")));
            this.btDelete.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btDelete.ImageAlign")));
            this.btDelete.ImageIndex = ((int)(resources.GetObject("btDelete.ImageIndex")));
            this.btDelete.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btDelete.ImeMode")));
            this.btDelete.Location = ((System.Drawing.Point)(resources.GetObject("btDelete.Location")));
            this.btDelete.Name = "btDelete";
            this.btDelete.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btDelete.RightToLeft")));
            this.btDelete.Size = ((System.Drawing.Size)(resources.GetObject("btDelete.Size")));
            this.btDelete.TabIndex = ((int)(resources.GetObject("btDelete.TabIndex")));
            this.btDelete.Text = resources.GetString("btDelete.Text");
            this.btDelete.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btDelete.TextAlign")));
            this.btDelete.Visible = ((bool)(resources.GetObject("btDelete.Visible")));
            this.btDelete.Click += new System.EventHandler(this.btDeleteClick);
            // 
            // btAddTag
            // 
            this.btAddTag.AccessibleDescription = resources.GetString("btAddTag.AccessibleDescription");
            this.btAddTag.AccessibleName = resources.GetString("btAddTag.AccessibleName");
            this.btAddTag.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btAddTag.Anchor")));
            this.btAddTag.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btAddTag.BackgroundImage")));
            this.btAddTag.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btAddTag.Dock")));
            this.btAddTag.Enabled = ((bool)(resources.GetObject("btAddTag.Enabled")));
            this.btAddTag.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btAddTag.FlatStyle")));
            this.btAddTag.Font = ((System.Drawing.Font)(resources.GetObject("btAddTag.Font")));
            this.btAddTag.Image = ((System.Drawing.Image)(resources.GetObject("btAddTag.Image")));
            this.btAddTag.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btAddTag.ImageAlign")));
            this.btAddTag.ImageIndex = ((int)(resources.GetObject("btAddTag.ImageIndex")));
            this.btAddTag.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btAddTag.ImeMode")));
            this.btAddTag.Location = ((System.Drawing.Point)(resources.GetObject("btAddTag.Location")));
            this.btAddTag.Name = "btAddTag";
            this.btAddTag.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btAddTag.RightToLeft")));
            this.btAddTag.Size = ((System.Drawing.Size)(resources.GetObject("btAddTag.Size")));
            this.btAddTag.TabIndex = ((int)(resources.GetObject("btAddTag.TabIndex")));
            this.btAddTag.Text = resources.GetString("btAddTag.Text");
            this.btAddTag.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btAddTag.TextAlign")));
            this.btAddTag.Visible = ((bool)(resources.GetObject("btAddTag.Visible")));
            this.btAddTag.Click += new System.EventHandler(this.btAddClick);
            // 
            // btCancel
            // 
            this.btCancel.AccessibleDescription = resources.GetString("btCancel.AccessibleDescription");
            this.btCancel.AccessibleName = resources.GetString("btCancel.AccessibleName");
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btCancel.Anchor")));
            this.btCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btCancel.BackgroundImage")));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btCancel.Dock")));
            this.btCancel.Enabled = ((bool)(resources.GetObject("btCancel.Enabled")));
            this.btCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btCancel.FlatStyle")));
            this.btCancel.Font = ((System.Drawing.Font)(resources.GetObject("btCancel.Font")));
            this.btCancel.Image = ((System.Drawing.Image)(resources.GetObject("btCancel.Image")));
            this.btCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btCancel.ImageAlign")));
            this.btCancel.ImageIndex = ((int)(resources.GetObject("btCancel.ImageIndex")));
            this.btCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btCancel.ImeMode")));
            this.btCancel.Location = ((System.Drawing.Point)(resources.GetObject("btCancel.Location")));
            this.btCancel.Name = "btCancel";
            this.btCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btCancel.RightToLeft")));
            this.btCancel.Size = ((System.Drawing.Size)(resources.GetObject("btCancel.Size")));
            this.btCancel.TabIndex = ((int)(resources.GetObject("btCancel.TabIndex")));
            this.btCancel.Text = resources.GetString("btCancel.Text");
            this.btCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btCancel.TextAlign")));
            this.btCancel.Visible = ((bool)(resources.GetObject("btCancel.Visible")));
            // 
            // btOK
            // 
            this.btOK.AccessibleDescription = resources.GetString("btOK.AccessibleDescription");
            this.btOK.AccessibleName = resources.GetString("btOK.AccessibleName");
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btOK.Anchor")));
            this.btOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btOK.BackgroundImage")));
            this.btOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btOK.Dock")));
            this.btOK.Enabled = ((bool)(resources.GetObject("btOK.Enabled")));
            this.btOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btOK.FlatStyle")));
            this.btOK.Font = ((System.Drawing.Font)(resources.GetObject("btOK.Font")));
            this.btOK.Image = ((System.Drawing.Image)(resources.GetObject("btOK.Image")));
            this.btOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btOK.ImageAlign")));
            this.btOK.ImageIndex = ((int)(resources.GetObject("btOK.ImageIndex")));
            this.btOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btOK.ImeMode")));
            this.btOK.Location = ((System.Drawing.Point)(resources.GetObject("btOK.Location")));
            this.btOK.Name = "btOK";
            this.btOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btOK.RightToLeft")));
            this.btOK.Size = ((System.Drawing.Size)(resources.GetObject("btOK.Size")));
            this.btOK.TabIndex = ((int)(resources.GetObject("btOK.TabIndex")));
            this.btOK.Text = resources.GetString("btOK.Text");
            this.btOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btOK.TextAlign")));
            this.btOK.Visible = ((bool)(resources.GetObject("btOK.Visible")));
            this.btOK.Click += new System.EventHandler(this.btOKClick);
            // 
            // btImport
            // 
            this.btImport.AccessibleDescription = resources.GetString("btImport.AccessibleDescription");
            this.btImport.AccessibleName = resources.GetString("btImport.AccessibleName");
            this.btImport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btImport.Anchor")));
            this.btImport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btImport.BackgroundImage")));
            this.btImport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btImport.Dock")));
            this.btImport.Enabled = ((bool)(resources.GetObject("btImport.Enabled")));
            this.btImport.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btImport.FlatStyle")));
            this.btImport.Font = ((System.Drawing.Font)(resources.GetObject("btImport.Font")));
            this.btImport.Image = ((System.Drawing.Image)(resources.GetObject("btImport.Image")));
            this.btImport.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btImport.ImageAlign")));
            this.btImport.ImageIndex = ((int)(resources.GetObject("btImport.ImageIndex")));
            this.btImport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btImport.ImeMode")));
            this.btImport.Location = ((System.Drawing.Point)(resources.GetObject("btImport.Location")));
            this.btImport.Name = "btImport";
            this.btImport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btImport.RightToLeft")));
            this.btImport.Size = ((System.Drawing.Size)(resources.GetObject("btImport.Size")));
            this.btImport.TabIndex = ((int)(resources.GetObject("btImport.TabIndex")));
            this.btImport.Text = resources.GetString("btImport.Text");
            this.btImport.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btImport.TextAlign")));
            this.btImport.Visible = ((bool)(resources.GetObject("btImport.Visible")));
            this.btImport.Click += new System.EventHandler(this.btImportClick);
            // 
            // pnlBottom
            // 
            this.pnlBottom.AccessibleDescription = resources.GetString("pnlBottom.AccessibleDescription");
            this.pnlBottom.AccessibleName = resources.GetString("pnlBottom.AccessibleName");
            this.pnlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlBottom.Anchor")));
            this.pnlBottom.AutoScroll = ((bool)(resources.GetObject("pnlBottom.AutoScroll")));
            this.pnlBottom.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlBottom.AutoScrollMargin")));
            this.pnlBottom.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlBottom.AutoScrollMinSize")));
            this.pnlBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlBottom.BackgroundImage")));
            this.pnlBottom.Controls.Add(this.lblStatus);
            this.pnlBottom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlBottom.Dock")));
            this.pnlBottom.Enabled = ((bool)(resources.GetObject("pnlBottom.Enabled")));
            this.pnlBottom.Font = ((System.Drawing.Font)(resources.GetObject("pnlBottom.Font")));
            this.pnlBottom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlBottom.ImeMode")));
            this.pnlBottom.Location = ((System.Drawing.Point)(resources.GetObject("pnlBottom.Location")));
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlBottom.RightToLeft")));
            this.pnlBottom.Size = ((System.Drawing.Size)(resources.GetObject("pnlBottom.Size")));
            this.pnlBottom.TabIndex = ((int)(resources.GetObject("pnlBottom.TabIndex")));
            this.pnlBottom.Text = resources.GetString("pnlBottom.Text");
            this.pnlBottom.Visible = ((bool)(resources.GetObject("pnlBottom.Visible")));
            // 
            // lblStatus
            // 
            this.lblStatus.AccessibleDescription = resources.GetString("lblStatus.AccessibleDescription");
            this.lblStatus.AccessibleName = resources.GetString("lblStatus.AccessibleName");
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblStatus.Anchor")));
            this.lblStatus.AutoSize = ((bool)(resources.GetObject("lblStatus.AutoSize")));
            this.lblStatus.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblStatus.Dock")));
            this.lblStatus.Enabled = ((bool)(resources.GetObject("lblStatus.Enabled")));
            this.lblStatus.Font = ((System.Drawing.Font)(resources.GetObject("lblStatus.Font")));
            this.lblStatus.Image = ((System.Drawing.Image)(resources.GetObject("lblStatus.Image")));
            this.lblStatus.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblStatus.ImageAlign")));
            this.lblStatus.ImageIndex = ((int)(resources.GetObject("lblStatus.ImageIndex")));
            this.lblStatus.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblStatus.ImeMode")));
            this.lblStatus.Location = ((System.Drawing.Point)(resources.GetObject("lblStatus.Location")));
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblStatus.RightToLeft")));
            this.lblStatus.Size = ((System.Drawing.Size)(resources.GetObject("lblStatus.Size")));
            this.lblStatus.TabIndex = ((int)(resources.GetObject("lblStatus.TabIndex")));
            this.lblStatus.Text = resources.GetString("lblStatus.Text");
            this.lblStatus.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblStatus.TextAlign")));
            this.lblStatus.Visible = ((bool)(resources.GetObject("lblStatus.Visible")));
            // 
            // IOIEntryList
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CausesValidation = false;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnDataPoint);
            this.Controls.Add(this.pnlRight);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "IOIEntryList";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.pnlRight.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #region Cleanup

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

        /// <summary>
        /// Initialize the GARRITRO control.
        /// </summary>
        /// <param name="ExtFile">file data object.</param>
        /// <param name="GARRITROConfig">configuration data object.</param>
        /// <param name="usModel">GARRITRO model (returned from file).</param>
        /// <param name="strName">GARRITRO name (returned from file).</param>
        /// <param name="bImport">Perform file import.</param>
        /// <param name="bEnableEdit">Enable editing in the list screen.</param>
        /// <returns>INIT_RET_VALUE.</returns>		
        public INIT_RET_VALUE Initialize(
		    EXTFile ExtFile, 
		    GARRITRO_SAPS_Config GARRITROConfig, 
            ushort usModel,
            string strName,
		    bool bImport,
		    bool bEnableEdit)
        {
            m_EXTFile = ExtFile;
            m_GARRITROConfig = GARRITROConfig;

            //if storing the file, initial name will be the file name
            //otherwise, use name that was read from file (GARRITRO_NAME)
            ctlDataPoints.SetDatapointName( strName, false );

            //load the model configuration and parse the exisitng (if any) file content
            //into the working data structures
            if (!m_DriverStorage.Load( m_EXTFile, usModel))
                return INIT_RET_VALUE.FAILED;
            // Rebuilds the tree from the freshly loaded storage before any import adds to it.
            ctlDataPoints.UpdateTreeView();

            // If the import dialog is not confirmed, initialization fails. If the save then fails,
            // for example on a name conflict, execution falls through and the normal dialog is set
            // up so the user can correct it.
            if (bImport) 
            {
                if (!ImportFile())
                    return INIT_RET_VALUE.FAILED;

                // if importing, user is done, just save (via OnOK)
                if (OnOK(bImport))
                    return INIT_RET_VALUE.VALID_NO_DLG;
            }

            // Add, Import and the name field follow this flag; Edit and Delete are toggled
            // separately through EnableEdit and EnableDelete.
            m_bEnableEdit = bEnableEdit;

            //enable or disable add and import buttons from calling parent
            btAddTag.Enabled = m_bEnableEdit;
            btImport.Enabled = m_bEnableEdit;
            ctlDataPoints.EnableDataPointName(m_bEnableEdit);

            return INIT_RET_VALUE.VALID;
        }

        private void btAddClick(object sender, System.EventArgs e)
        {
            // make sure add datapoint wont exceed limit
            if (!m_DriverStorage.CheckObjectTypeCount())
                return;

            // Passing false asks the control to add a new point; btEditClick passes true to edit
            // the selected one.
            ctlDataPoints.AddEditDataPoint(false);
        }

        private void btDeleteClick(object sender, System.EventArgs e)
        {
            ctlDataPoints.DeleteDataPoints();
        }

        private void btEditClick(object sender, System.EventArgs e)
        {
            ctlDataPoints.AddEditDataPoint(true);
        }

        private void btOKClick(object sender, System.EventArgs e)
        {
            // In read-only mode nothing is saved, and the dialog reports Cancel even though OK was
            // pressed.
            if (!m_bEnableEdit) 
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            if (!OnOK(false))
                return;

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Returns true only when a name is settled and DriverStorage.Save succeeds. The reference
        /// name is the one stored for the model, or the file's next generated name if that is
        /// empty. A typed name equal to the reference skips the in-use check. Example: the
        /// reference is "A" and the user types "B", which the file already uses; a warning is
        /// shown, the field reverts to "A", and the method returns false without saving.
        /// </summary>
        bool OnOK(bool bImport)
        {
            // check name (file name)
            string strName = m_EXTFile.GetModelName(m_DriverStorage.Model);

            if (strName == null || strName.Length == 0) 
            {
                m_EXTFile.GetNextName(out strName);
            }

            string tmp = ctlDataPoints.GetDatapointName();
            if (tmp != strName)
            {
                if (m_EXTFile.IsNameInUse(tmp))
                {
                    MessageBox.Show(this, 
                        string.Format(m_RM.GetString("IOI_MSG_FILE_NAME_EXISTS"),
                        tmp),
                        m_RM.GetString("IOI_TITLE_FILE_NAME_ERROR"), 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Warning);        
                    // Putting the reference name back means the next OK press succeeds unless the
                    // user edits it again.
                    ctlDataPoints.SetDatapointName( strName, true );
                    return false;
                }
            }

            // In import mode an invalid name is reset in the control, and the save still goes
            // ahead under the name put back.
            if (!m_EXTFile.IsNameValid(tmp, bImport))
            {
                ctlDataPoints.SetDatapointName( strName, true );
                if (!bImport)
                    return false;
                // The invalid typed name is replaced so the save below uses the name that was put
                // back.
                tmp = strName;
            }

            // copy back to working datastructures
            m_DriverStorage.Name = tmp;
        
            // setup model name
            m_EXTFile.SetModelName( m_DriverStorage.Model, m_DriverStorage.Name );

            //Write the configured driver (in datastructure) to file
            if (!m_DriverStorage.Save( m_EXTFile)) 
                return false;
            
            // Reached only after the model name is written to the file and the storage has saved.
            return true;
        }

        private void btImportClick(object sender, System.EventArgs e)
        {
            // make sure add datapoint wont exceed limit
            if (!m_DriverStorage.CheckObjectTypeCount())
                return;
		
            ImportFile();
        }

        public void EnableEdit(bool bEnable)
        {
            btEdit.Enabled = bEnable;
        }

        public void EnableDelete(bool bEnable)
        {
            btDelete.Enabled = bEnable;
        }

        /// <summary>
        /// Returns false only when the import dialog is not confirmed; otherwise true, whatever the
        /// rename step decides.
        /// </summary>
        bool ImportFile()
        {
            // Read before the dialog runs, because the import adds entries and the count would
            // then no longer be zero.
            bool bReplacingOld = m_DriverStorage.ObjectTypeCount == 0;

            DatapointImport ImportDlg = new DatapointImport();
            ImportDlg.Initialize(m_DriverStorage);

            DialogResult ImportResult = ImportDlg.ShowDialog();

            if (ImportResult == DialogResult.OK)
            {
                this.Refresh();
                // The wait cursor and suspended layout cover the tree rebuild below; both are
                // restored after it.
                Cursor.Current = Cursors.WaitCursor;
                SuspendLayout();

                // Only an import into empty storage renames the set. For example, a chosen file
                // "C:\data\Pumps.csv" yields "Pumps", which is applied only if the file accepts it
                // as valid and it is not already in use.
                if (bReplacingOld)
                {
                    string tmp = System.IO.Path.GetFileNameWithoutExtension(ImportDlg.GetDatapointFileName());
                    if( m_EXTFile.IsNameValid(tmp, true) )
                    {
                        if (!m_EXTFile.IsNameInUse(tmp))
                        {
                            ctlDataPoints.SetDatapointName( tmp, true );
                        }
                    }
                }

                ctlDataPoints.UpdateTreeView();

                ResumeLayout();
                this.Refresh();
                Cursor.Current = Cursors.Default;
                // The dialog is disposed on both branches because ShowDialog does not dispose the
                // form it shows.
                ImportDlg.Dispose();
            }
            else
            {
                ImportDlg.Dispose();
                return false;
            }

            return true;
        }
    }
}
