/*
 * Loads datapoint rows from a CSV or TXT file through ODBC into m_AvailableDatapoints, shows them
 * in the left tree, and lets the user copy checked objects and members into m_SelectedDatapoints,
 * which the right tree shows. On OK the selection is merged into the DriverStorage given to
 * Initialize, conflicts are logged, and the user may save that log to a file. The chosen file path
 * and the type filter are then written to the INI. Initialize must run before import or OK,
 * because both use m_DriverStorage, which is null until then. Both trees show only parent nodes
 * with a placeholder child, and the member children are built the first time a parent is expanded.
 */
namespace BradeVel.Drivers.GARRITRO_SAPS
{
	using System;
    using System.Data;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Data.Common;
    using System.Data.Odbc;
    using System.Windows.Forms;
    using System.Resources;
    using System.Reflection;
    using System.IO;

	
	/// <summary>
	/// Dialog to import datapoints from a CSV/TXT file into the driver storage.
	/// </summary>
	public class DatapointImport : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.SaveFileDialog SaveFileDialog;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btSelAll;
        private System.Windows.Forms.Button btnSelOne;
        private System.Windows.Forms.Button btUnSelOne;
        private System.Windows.Forms.Button btnUnSelAll;
        private System.Windows.Forms.GroupBox grAvailable;
        private System.Windows.Forms.TreeView treeViewAvailable;
        private System.Windows.Forms.GroupBox grSelected;
        private System.Windows.Forms.LinkLabel lnkAvailSelAll;
        private System.Windows.Forms.LinkLabel lnkAvailUnSelAll;
        private System.Windows.Forms.LinkLabel lnkSelectedSelAll;
        private System.Windows.Forms.LinkLabel lnkSelectedUnSelAll;
        private System.Windows.Forms.OpenFileDialog ImportFileDialog;
        private System.Windows.Forms.GroupBox grSelection;
        private System.Windows.Forms.GroupBox grSymbolFile;
        private System.Windows.Forms.Button btImport;
        private System.Windows.Forms.TextBox txtSymFile;
        private System.Windows.Forms.LinkLabel lnkOption;
        private System.Windows.Forms.TreeView treeViewSelected;
        
        /// <summary>
        /// Available datapoints read from the import file,
        /// keyed by object id/type
        /// </summary>
        private SortedList m_AvailableDatapoints;
        /// <summary>
        /// Selected objects keyed by ObjectIDType. SelectSymbols fills it with its own
        /// ObjectTypeEntry instances rather than the available ones, so removing a member here
        /// leaves the available list unchanged.
        /// </summary>
        private SortedList m_SelectedDatapoints;
        
        // Reference to DriverStorage
        private DriverStorage m_DriverStorage;
        // Datatype filter list
        private SortedList m_TypesFilterList;
        // log of import
        private ArrayList m_alImportInfo; 

        // Datapoint file
        private string m_strDatapointFile;
        /// <summary>
        /// Red marks a fully checked node, black an unchecked one, and royal blue a parent whose
        /// children are only partly checked (see TreeViewAfterCheck).
        /// </summary>
        private Color tvNodeSelected = Color.Red;
        private Color tvNodeUnSelected = Color.Black;
        private Color tvNodeSemiSelected = Color.RoyalBlue;
        /// <summary>
        /// Source of every user-facing message and title in this dialog. The designer code uses its
        /// own per-form resources instead.
        /// </summary>
        private ResourceManager m_RM;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
		public DatapointImport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // init treevies
            treeViewAvailable.Sorted = true;
            // With Sorted set, nodes appear in text order no matter in which order the sorted
            // lists hand out entries.
            treeViewSelected.Sorted = true;

            // alloc available objects list
            m_AvailableDatapoints = new SortedList();
            // Kept across imports and across select/unselect, until UnSelectSymbols(true) clears
            // it.
            m_SelectedDatapoints = new SortedList();

            // init filter list
            m_TypesFilterList = new SortedList();
            // Starts with every type shown. LoadInfoFromINI only overrides keys that already exist
            // here, so this must run first.
            InitTypesFilterList();

            // Stays empty until ImportFile accepts a file. The log file name and the INI value are
            // taken from it.
            m_strDatapointFile = string.Empty;

            // Set by Initialize. ImportCSV (name check) and OnOK (limit check, adding) dereference
            // it.
            m_DriverStorage = null;

            // Collects ImportLog entries from both the file read and the merge into storage. It is
            // cleared at each new import.
            m_alImportInfo = new ArrayList();
            // The base name is "<namespace>.String", which gives
            // "BradeVel.Drivers.GARRITRO_SAPS.String".
            m_RM = new ResourceManager(string.Format("{0}.String",
                this.GetType().Namespace),
                Assembly.GetExecutingAssembly());

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here. The resource manager and the lists are
			// left to the collector.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base Form disposal always runs, whether or not disposing is true.
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DatapointImport));
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.grSelection = new System.Windows.Forms.GroupBox();
            this.btnUnSelAll = new System.Windows.Forms.Button();
            this.btUnSelOne = new System.Windows.Forms.Button();
            this.btnSelOne = new System.Windows.Forms.Button();
            this.btSelAll = new System.Windows.Forms.Button();
            this.grAvailable = new System.Windows.Forms.GroupBox();
            this.lnkAvailUnSelAll = new System.Windows.Forms.LinkLabel();
            this.lnkAvailSelAll = new System.Windows.Forms.LinkLabel();
            this.treeViewAvailable = new System.Windows.Forms.TreeView();
            this.grSelected = new System.Windows.Forms.GroupBox();
            this.lnkSelectedUnSelAll = new System.Windows.Forms.LinkLabel();
            this.lnkSelectedSelAll = new System.Windows.Forms.LinkLabel();
            this.treeViewSelected = new System.Windows.Forms.TreeView();
            this.ImportFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.grSymbolFile = new System.Windows.Forms.GroupBox();
            this.txtSymFile = new System.Windows.Forms.TextBox();
            this.btImport = new System.Windows.Forms.Button();
            this.lnkOption = new System.Windows.Forms.LinkLabel();
            this.grSelection.SuspendLayout();
            this.grAvailable.SuspendLayout();
            this.grSelected.SuspendLayout();
            this.grSymbolFile.SuspendLayout();
            this.SuspendLayout();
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
            // SaveFileDialog
            // 
            this.SaveFileDialog.DefaultExt = "log";
            this.SaveFileDialog.FileName = "ImportError";
            this.SaveFileDialog.Filter = resources.GetString("SaveFileDialog.Filter");
            this.SaveFileDialog.Title = resources.GetString("SaveFileDialog.Title");
            // 
            // progressBar1
            // 
            this.progressBar1.AccessibleDescription = resources.GetString("progressBar1.AccessibleDescription");
            this.progressBar1.AccessibleName = resources.GetString("progressBar1.AccessibleName");
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("progressBar1.Anchor")));
            this.progressBar1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("progressBar1.BackgroundImage")));
            this.progressBar1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("progressBar1.Dock")));
            this.progressBar1.Enabled = ((bool)(resources.GetObject("progressBar1.Enabled")));
            this.progressBar1.Font = ((System.Drawing.Font)(resources.GetObject("progressBar1.Font")));
            this.progressBar1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("progressBar1.ImeMode")));
            this.progressBar1.Location = ((System.Drawing.Point)(resources.GetObject("progressBar1.Location")));
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("progressBar1.RightToLeft")));
            this.progressBar1.Size = ((System.Drawing.Size)(resources.GetObject("progressBar1.Size")));
            this.progressBar1.TabIndex = ((int)(resources.GetObject("progressBar1.TabIndex")));
            this.progressBar1.Text = resources.GetString("progressBar1.Text");
            this.progressBar1.Visible = ((bool)(resources.GetObject("progressBar1.Visible")));
            // 
            // grSelection
            // 
            this.grSelection.AccessibleDescription = resources.GetString("grSelection.AccessibleDescription");
            this.grSelection.AccessibleName = resources.GetString("grSelection.AccessibleName");
            this.grSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grSelection.Anchor")));
            this.grSelection.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grSelection.BackgroundImage")));
            this.grSelection.Controls.Add(this.btnUnSelAll);
            this.grSelection.Controls.Add(this.btUnSelOne);
            this.grSelection.Controls.Add(this.btnSelOne);
            this.grSelection.Controls.Add(this.btSelAll);
            this.grSelection.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grSelection.Dock")));
            this.grSelection.Enabled = ((bool)(resources.GetObject("grSelection.Enabled")));
            this.grSelection.Font = ((System.Drawing.Font)(resources.GetObject("grSelection.Font")));
            this.grSelection.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grSelection.ImeMode")));
            this.grSelection.Location = ((System.Drawing.Point)(resources.GetObject("grSelection.Location")));
            this.grSelection.Name = "grSelection";
            this.grSelection.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grSelection.RightToLeft")));
            this.grSelection.Size = ((System.Drawing.Size)(resources.GetObject("grSelection.Size")));
            this.grSelection.TabIndex = ((int)(resources.GetObject("grSelection.TabIndex")));
            this.grSelection.TabStop = false;
            this.grSelection.Text = resources.GetString("grSelection.Text");
            this.grSelection.Visible = ((bool)(resources.GetObject("grSelection.Visible")));
            // 
            // btnUnSelAll
            // 
            this.btnUnSelAll.AccessibleDescription = resources.GetString("btnUnSelAll.AccessibleDescription");
            this.btnUnSelAll.AccessibleName = resources.GetString("btnUnSelAll.AccessibleName");
            this.btnUnSelAll.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnUnSelAll.Anchor")));
            this.btnUnSelAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnUnSelAll.BackgroundImage")));
            this.btnUnSelAll.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnUnSelAll.Dock")));
            this.btnUnSelAll.Enabled = ((bool)(resources.GetObject("btnUnSelAll.Enabled")));
            this.btnUnSelAll.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnUnSelAll.FlatStyle")));
            this.btnUnSelAll.Font = ((System.Drawing.Font)(resources.GetObject("btnUnSelAll.Font")));
            this.btnUnSelAll.Image = ((System.Drawing.Image)(resources.GetObject("btnUnSelAll.Image")));
            this.btnUnSelAll.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnUnSelAll.ImageAlign")));
            this.btnUnSelAll.ImageIndex = ((int)(resources.GetObject("btnUnSelAll.ImageIndex")));
            this.btnUnSelAll.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnUnSelAll.ImeMode")));
            this.btnUnSelAll.Location = ((System.Drawing.Point)(resources.GetObject("btnUnSelAll.Location")));
            this.btnUnSelAll.Name = "btnUnSelAll";
            this.btnUnSelAll.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnUnSelAll.RightToLeft")));
            this.btnUnSelAll.Size = ((System.Drawing.Size)(resources.GetObject("btnUnSelAll.Size")));
            this.btnUnSelAll.TabIndex = ((int)(resources.GetObject("btnUnSelAll.TabIndex")));
            this.btnUnSelAll.Text = resources.GetString("btnUnSelAll.Text");
            this.btnUnSelAll.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnUnSelAll.TextAlign")));
            this.btnUnSelAll.Visible = ((bool)(resources.GetObject("btnUnSelAll.Visible")));
            this.btnUnSelAll.Click += new System.EventHandler(this.btnUnSelAll_Click);
            // 
            // btUnSelOne
            // 
            this.btUnSelOne.AccessibleDescription = resources.GetString("btUnSelOne.AccessibleDescription");
            this.btUnSelOne.AccessibleName = resources.GetString("btUnSelOne.AccessibleName");
            this.btUnSelOne.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btUnSelOne.Anchor")));
            this.btUnSelOne.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btUnSelOne.BackgroundImage")));
            this.btUnSelOne.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btUnSelOne.Dock")));
            this.btUnSelOne.Enabled = ((bool)(resources.GetObject("btUnSelOne.Enabled")));
            this.btUnSelOne.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btUnSelOne.FlatStyle")));
            this.btUnSelOne.Font = ((System.Drawing.Font)(resources.GetObject("btUnSelOne.Font")));
            this.btUnSelOne.Image = ((System.Drawing.Image)(resources.GetObject("btUnSelOne.Image")));
            this.btUnSelOne.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btUnSelOne.ImageAlign")));
            this.btUnSelOne.ImageIndex = ((int)(resources.GetObject("btUnSelOne.ImageIndex")));
            this.btUnSelOne.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btUnSelOne.ImeMode")));
            this.btUnSelOne.Location = ((System.Drawing.Point)(resources.GetObject("btUnSelOne.Location")));
            this.btUnSelOne.Name = "btUnSelOne";
            this.btUnSelOne.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btUnSelOne.RightToLeft")));
            this.btUnSelOne.Size = ((System.Drawing.Size)(resources.GetObject("btUnSelOne.Size")));
            this.btUnSelOne.TabIndex = ((int)(resources.GetObject("btUnSelOne.TabIndex")));
            this.btUnSelOne.Text = resources.GetString("btUnSelOne.Text");
            this.btUnSelOne.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btUnSelOne.TextAlign")));
            this.btUnSelOne.Visible = ((bool)(resources.GetObject("btUnSelOne.Visible")));
            this.btUnSelOne.Click += new System.EventHandler(this.btUnSelOne_Click);
            // 
            // btnSelOne
            // 
            this.btnSelOne.AccessibleDescription = resources.GetString("btnSelOne.AccessibleDescription");
            this.btnSelOne.AccessibleName = resources.GetString("btnSelOne.AccessibleName");
            this.btnSelOne.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnSelOne.Anchor")));
            this.btnSelOne.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSelOne.BackgroundImage")));
            this.btnSelOne.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnSelOne.Dock")));
            this.btnSelOne.Enabled = ((bool)(resources.GetObject("btnSelOne.Enabled")));
            this.btnSelOne.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnSelOne.FlatStyle")));
            this.btnSelOne.Font = ((System.Drawing.Font)(resources.GetObject("btnSelOne.Font")));
            this.btnSelOne.Image = ((System.Drawing.Image)(resources.GetObject("btnSelOne.Image")));
            this.btnSelOne.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnSelOne.ImageAlign")));
            this.btnSelOne.ImageIndex = ((int)(resources.GetObject("btnSelOne.ImageIndex")));
            this.btnSelOne.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnSelOne.ImeMode")));
            this.btnSelOne.Location = ((System.Drawing.Point)(resources.GetObject("btnSelOne.Location")));
            this.btnSelOne.Name = "btnSelOne";
            this.btnSelOne.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnSelOne.RightToLeft")));
            this.btnSelOne.Size = ((System.Drawing.Size)(resources.GetObject("btnSelOne.Size")));
            this.btnSelOne.TabIndex = ((int)(resources.GetObject("btnSelOne.TabIndex")));
            this.btnSelOne.Text = resources.GetString("btnSelOne.Text");
            this.btnSelOne.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnSelOne.TextAlign")));
            this.btnSelOne.Visible = ((bool)(resources.GetObject("btnSelOne.Visible")));
            this.btnSelOne.Click += new System.EventHandler(this.btnSelOne_Click);
            // 
            // btSelAll
            // 
            this.btSelAll.AccessibleDescription = resources.GetString("btSelAll.AccessibleDescription");
            this.btSelAll.AccessibleName = resources.GetString("btSelAll.AccessibleName");
            this.btSelAll.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btSelAll.Anchor")));
            this.btSelAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btSelAll.BackgroundImage")));
            this.btSelAll.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btSelAll.Dock")));
            this.btSelAll.Enabled = ((bool)(resources.GetObject("btSelAll.Enabled")));
            this.btSelAll.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btSelAll.FlatStyle")));
            this.btSelAll.Font = ((System.Drawing.Font)(resources.GetObject("btSelAll.Font")));
            this.btSelAll.Image = ((System.Drawing.Image)(resources.GetObject("btSelAll.Image")));
            this.btSelAll.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSelAll.ImageAlign")));
            this.btSelAll.ImageIndex = ((int)(resources.GetObject("btSelAll.ImageIndex")));
            this.btSelAll.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btSelAll.ImeMode")));
            this.btSelAll.Location = ((System.Drawing.Point)(resources.GetObject("btSelAll.Location")));
            this.btSelAll.Name = "btSelAll";
            this.btSelAll.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btSelAll.RightToLeft")));
            this.btSelAll.Size = ((System.Drawing.Size)(resources.GetObject("btSelAll.Size")));
            this.btSelAll.TabIndex = ((int)(resources.GetObject("btSelAll.TabIndex")));
            this.btSelAll.Text = resources.GetString("btSelAll.Text");
            this.btSelAll.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSelAll.TextAlign")));
            this.btSelAll.Visible = ((bool)(resources.GetObject("btSelAll.Visible")));
            this.btSelAll.Click += new System.EventHandler(this.btSelAll_Click);
            // 
            // grAvailable
            // 
            this.grAvailable.AccessibleDescription = resources.GetString("grAvailable.AccessibleDescription");
            this.grAvailable.AccessibleName = resources.GetString("grAvailable.AccessibleName");
            this.grAvailable.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grAvailable.Anchor")));
            this.grAvailable.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grAvailable.BackgroundImage")));
            this.grAvailable.Controls.Add(this.lnkAvailUnSelAll);
            this.grAvailable.Controls.Add(this.lnkAvailSelAll);
            this.grAvailable.Controls.Add(this.treeViewAvailable);
            this.grAvailable.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grAvailable.Dock")));
            this.grAvailable.Enabled = ((bool)(resources.GetObject("grAvailable.Enabled")));
            this.grAvailable.Font = ((System.Drawing.Font)(resources.GetObject("grAvailable.Font")));
            this.grAvailable.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grAvailable.ImeMode")));
            this.grAvailable.Location = ((System.Drawing.Point)(resources.GetObject("grAvailable.Location")));
            this.grAvailable.Name = "grAvailable";
            this.grAvailable.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grAvailable.RightToLeft")));
            this.grAvailable.Size = ((System.Drawing.Size)(resources.GetObject("grAvailable.Size")));
            this.grAvailable.TabIndex = ((int)(resources.GetObject("grAvailable.TabIndex")));
            this.grAvailable.TabStop = false;
            this.grAvailable.Text = resources.GetString("grAvailable.Text");
            this.grAvailable.Visible = ((bool)(resources.GetObject("grAvailable.Visible")));
            // 
            // lnkAvailUnSelAll
            // 
            this.lnkAvailUnSelAll.AccessibleDescription = resources.GetString("lnkAvailUnSelAll.AccessibleDescription");
            this.lnkAvailUnSelAll.AccessibleName = resources.GetString("lnkAvailUnSelAll.AccessibleName");
            this.lnkAvailUnSelAll.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lnkAvailUnSelAll.Anchor")));
            this.lnkAvailUnSelAll.AutoSize = ((bool)(resources.GetObject("lnkAvailUnSelAll.AutoSize")));
            this.lnkAvailUnSelAll.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lnkAvailUnSelAll.Dock")));
            this.lnkAvailUnSelAll.Enabled = ((bool)(resources.GetObject("lnkAvailUnSelAll.Enabled")));
            this.lnkAvailUnSelAll.Font = ((System.Drawing.Font)(resources.GetObject("lnkAvailUnSelAll.Font")));
            this.lnkAvailUnSelAll.Image = ((System.Drawing.Image)(resources.GetObject("lnkAvailUnSelAll.Image")));
            this.lnkAvailUnSelAll.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lnkAvailUnSelAll.ImageAlign")));
            this.lnkAvailUnSelAll.ImageIndex = ((int)(resources.GetObject("lnkAvailUnSelAll.ImageIndex")));
            this.lnkAvailUnSelAll.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lnkAvailUnSelAll.ImeMode")));
            this.lnkAvailUnSelAll.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("lnkAvailUnSelAll.LinkArea")));
            this.lnkAvailUnSelAll.Location = ((System.Drawing.Point)(resources.GetObject("lnkAvailUnSelAll.Location")));
            this.lnkAvailUnSelAll.Name = "lnkAvailUnSelAll";
            this.lnkAvailUnSelAll.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lnkAvailUnSelAll.RightToLeft")));
            this.lnkAvailUnSelAll.Size = ((System.Drawing.Size)(resources.GetObject("lnkAvailUnSelAll.Size")));
            this.lnkAvailUnSelAll.TabIndex = ((int)(resources.GetObject("lnkAvailUnSelAll.TabIndex")));
            this.lnkAvailUnSelAll.TabStop = true;
            this.lnkAvailUnSelAll.Text = resources.GetString("lnkAvailUnSelAll.Text");
            this.lnkAvailUnSelAll.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lnkAvailUnSelAll.TextAlign")));
            this.lnkAvailUnSelAll.Visible = ((bool)(resources.GetObject("lnkAvailUnSelAll.Visible")));
            this.lnkAvailUnSelAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkAvailUnSelAll_LinkClicked);
            // 
            // lnkAvailSelAll
            // 
            this.lnkAvailSelAll.AccessibleDescription = resources.GetString("lnkAvailSelAll.AccessibleDescription");
            this.lnkAvailSelAll.AccessibleName = resources.GetString("lnkAvailSelAll.AccessibleName");
            this.lnkAvailSelAll.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lnkAvailSelAll.Anchor")));
            this.lnkAvailSelAll.AutoSize = ((bool)(resources.GetObject("lnkAvailSelAll.AutoSize")));
            this.lnkAvailSelAll.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lnkAvailSelAll.Dock")));
            this.lnkAvailSelAll.Enabled = ((bool)(resources.GetObject("lnkAvailSelAll.Enabled")));
            this.lnkAvailSelAll.Font = ((System.Drawing.Font)(resources.GetObject("lnkAvailSelAll.Font")));
            this.lnkAvailSelAll.Image = ((System.Drawing.Image)(resources.GetObject("lnkAvailSelAll.Image")));
            this.lnkAvailSelAll.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lnkAvailSelAll.ImageAlign")));
            this.lnkAvailSelAll.ImageIndex = ((int)(resources.GetObject("lnkAvailSelAll.ImageIndex")));
            this.lnkAvailSelAll.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lnkAvailSelAll.ImeMode")));
            this.lnkAvailSelAll.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("lnkAvailSelAll.LinkArea")));
            this.lnkAvailSelAll.Location = ((System.Drawing.Point)(resources.GetObject("lnkAvailSelAll.Location")));
            this.lnkAvailSelAll.Name = "lnkAvailSelAll";
            this.lnkAvailSelAll.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lnkAvailSelAll.RightToLeft")));
            this.lnkAvailSelAll.Size = ((System.Drawing.Size)(resources.GetObject("lnkAvailSelAll.Size")));
            this.lnkAvailSelAll.TabIndex = ((int)(resources.GetObject("lnkAvailSelAll.TabIndex")));
            this.lnkAvailSelAll.TabStop = true;
            this.lnkAvailSelAll.Text = resources.GetString("lnkAvailSelAll.Text");
            this.lnkAvailSelAll.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lnkAvailSelAll.TextAlign")));
            this.lnkAvailSelAll.Visible = ((bool)(resources.GetObject("lnkAvailSelAll.Visible")));
            this.lnkAvailSelAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkAvailSelAll_LinkClicked);
            // 
            // treeViewAvailable
            // 
            this.treeViewAvailable.AccessibleDescription = resources.GetString("treeViewAvailable.AccessibleDescription");
            this.treeViewAvailable.AccessibleName = resources.GetString("treeViewAvailable.AccessibleName");
            this.treeViewAvailable.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("treeViewAvailable.Anchor")));
            this.treeViewAvailable.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("treeViewAvailable.BackgroundImage")));
            this.treeViewAvailable.CheckBoxes = true;
            this.treeViewAvailable.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("treeViewAvailable.Dock")));
            this.treeViewAvailable.Enabled = ((bool)(resources.GetObject("treeViewAvailable.Enabled")));
            this.treeViewAvailable.Font = ((System.Drawing.Font)(resources.GetObject("treeViewAvailable.Font")));
            this.treeViewAvailable.FullRowSelect = true;
            this.treeViewAvailable.ImageIndex = ((int)(resources.GetObject("treeViewAvailable.ImageIndex")));
            this.treeViewAvailable.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("treeViewAvailable.ImeMode")));
            this.treeViewAvailable.Indent = ((int)(resources.GetObject("treeViewAvailable.Indent")));
            this.treeViewAvailable.ItemHeight = ((int)(resources.GetObject("treeViewAvailable.ItemHeight")));
            this.treeViewAvailable.Location = ((System.Drawing.Point)(resources.GetObject("treeViewAvailable.Location")));
            this.treeViewAvailable.Name = "treeViewAvailable";
            this.treeViewAvailable.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("treeViewAvailable.RightToLeft")));
            this.treeViewAvailable.SelectedImageIndex = ((int)(resources.GetObject("treeViewAvailable.SelectedImageIndex")));
            this.treeViewAvailable.Size = ((System.Drawing.Size)(resources.GetObject("treeViewAvailable.Size")));
            this.treeViewAvailable.TabIndex = ((int)(resources.GetObject("treeViewAvailable.TabIndex")));
            this.treeViewAvailable.Text = resources.GetString("treeViewAvailable.Text");
            this.treeViewAvailable.Visible = ((bool)(resources.GetObject("treeViewAvailable.Visible")));
            this.treeViewAvailable.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewAvailable_AfterCheck);
            this.treeViewAvailable.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewAvailable_BeforeExpand);
            // 
            // grSelected
            // 
            this.grSelected.AccessibleDescription = resources.GetString("grSelected.AccessibleDescription");
            this.grSelected.AccessibleName = resources.GetString("grSelected.AccessibleName");
            this.grSelected.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grSelected.Anchor")));
            this.grSelected.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grSelected.BackgroundImage")));
            this.grSelected.Controls.Add(this.lnkSelectedUnSelAll);
            this.grSelected.Controls.Add(this.lnkSelectedSelAll);
            this.grSelected.Controls.Add(this.treeViewSelected);
            this.grSelected.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grSelected.Dock")));
            this.grSelected.Enabled = ((bool)(resources.GetObject("grSelected.Enabled")));
            this.grSelected.Font = ((System.Drawing.Font)(resources.GetObject("grSelected.Font")));
            this.grSelected.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grSelected.ImeMode")));
            this.grSelected.Location = ((System.Drawing.Point)(resources.GetObject("grSelected.Location")));
            this.grSelected.Name = "grSelected";
            this.grSelected.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grSelected.RightToLeft")));
            this.grSelected.Size = ((System.Drawing.Size)(resources.GetObject("grSelected.Size")));
            this.grSelected.TabIndex = ((int)(resources.GetObject("grSelected.TabIndex")));
            this.grSelected.TabStop = false;
            this.grSelected.Text = resources.GetString("grSelected.Text");
            this.grSelected.Visible = ((bool)(resources.GetObject("grSelected.Visible")));
            // 
            // lnkSelectedUnSelAll
            // 
            this.lnkSelectedUnSelAll.AccessibleDescription = resources.GetString("lnkSelectedUnSelAll.AccessibleDescription");
            this.lnkSelectedUnSelAll.AccessibleName = resources.GetString("lnkSelectedUnSelAll.AccessibleName");
            this.lnkSelectedUnSelAll.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lnkSelectedUnSelAll.Anchor")));
            this.lnkSelectedUnSelAll.AutoSize = ((bool)(resources.GetObject("lnkSelectedUnSelAll.AutoSize")));
            this.lnkSelectedUnSelAll.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lnkSelectedUnSelAll.Dock")));
            this.lnkSelectedUnSelAll.Enabled = ((bool)(resources.GetObject("lnkSelectedUnSelAll.Enabled")));
            this.lnkSelectedUnSelAll.Font = ((System.Drawing.Font)(resources.GetObject("lnkSelectedUnSelAll.Font")));
            this.lnkSelectedUnSelAll.Image = ((System.Drawing.Image)(resources.GetObject("lnkSelectedUnSelAll.Image")));
            this.lnkSelectedUnSelAll.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lnkSelectedUnSelAll.ImageAlign")));
            this.lnkSelectedUnSelAll.ImageIndex = ((int)(resources.GetObject("lnkSelectedUnSelAll.ImageIndex")));
            this.lnkSelectedUnSelAll.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lnkSelectedUnSelAll.ImeMode")));
            this.lnkSelectedUnSelAll.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("lnkSelectedUnSelAll.LinkArea")));
            this.lnkSelectedUnSelAll.Location = ((System.Drawing.Point)(resources.GetObject("lnkSelectedUnSelAll.Location")));
            this.lnkSelectedUnSelAll.Name = "lnkSelectedUnSelAll";
            this.lnkSelectedUnSelAll.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lnkSelectedUnSelAll.RightToLeft")));
            this.lnkSelectedUnSelAll.Size = ((System.Drawing.Size)(resources.GetObject("lnkSelectedUnSelAll.Size")));
            this.lnkSelectedUnSelAll.TabIndex = ((int)(resources.GetObject("lnkSelectedUnSelAll.TabIndex")));
            this.lnkSelectedUnSelAll.TabStop = true;
            this.lnkSelectedUnSelAll.Text = resources.GetString("lnkSelectedUnSelAll.Text");
            this.lnkSelectedUnSelAll.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lnkSelectedUnSelAll.TextAlign")));
            this.lnkSelectedUnSelAll.Visible = ((bool)(resources.GetObject("lnkSelectedUnSelAll.Visible")));
            this.lnkSelectedUnSelAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSelectedUnSelAll_LinkClicked);
            // 
            // lnkSelectedSelAll
            // 
            this.lnkSelectedSelAll.AccessibleDescription = resources.GetString("lnkSelectedSelAll.AccessibleDescription");
            this.lnkSelectedSelAll.AccessibleName = resources.GetString("lnkSelectedSelAll.AccessibleName");
            this.lnkSelectedSelAll.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lnkSelectedSelAll.Anchor")));
            this.lnkSelectedSelAll.AutoSize = ((bool)(resources.GetObject("lnkSelectedSelAll.AutoSize")));
            this.lnkSelectedSelAll.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lnkSelectedSelAll.Dock")));
            this.lnkSelectedSelAll.Enabled = ((bool)(resources.GetObject("lnkSelectedSelAll.Enabled")));
            this.lnkSelectedSelAll.Font = ((System.Drawing.Font)(resources.GetObject("lnkSelectedSelAll.Font")));
            this.lnkSelectedSelAll.Image = ((System.Drawing.Image)(resources.GetObject("lnkSelectedSelAll.Image")));
            this.lnkSelectedSelAll.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lnkSelectedSelAll.ImageAlign")));
            this.lnkSelectedSelAll.ImageIndex = ((int)(resources.GetObject("lnkSelectedSelAll.ImageIndex")));
            this.lnkSelectedSelAll.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lnkSelectedSelAll.ImeMode")));
            this.lnkSelectedSelAll.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("lnkSelectedSelAll.LinkArea")));
            this.lnkSelectedSelAll.Location = ((System.Drawing.Point)(resources.GetObject("lnkSelectedSelAll.Location")));
            this.lnkSelectedSelAll.Name = "lnkSelectedSelAll";
            this.lnkSelectedSelAll.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lnkSelectedSelAll.RightToLeft")));
            this.lnkSelectedSelAll.Size = ((System.Drawing.Size)(resources.GetObject("lnkSelectedSelAll.Size")));
            this.lnkSelectedSelAll.TabIndex = ((int)(resources.GetObject("lnkSelectedSelAll.TabIndex")));
            this.lnkSelectedSelAll.TabStop = true;
            this.lnkSelectedSelAll.Text = resources.GetString("lnkSelectedSelAll.Text");
            this.lnkSelectedSelAll.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lnkSelectedSelAll.TextAlign")));
            this.lnkSelectedSelAll.Visible = ((bool)(resources.GetObject("lnkSelectedSelAll.Visible")));
            this.lnkSelectedSelAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSelectedSelAll_LinkClicked);
            // 
            // treeViewSelected
            // 
            this.treeViewSelected.AccessibleDescription = resources.GetString("treeViewSelected.AccessibleDescription");
            this.treeViewSelected.AccessibleName = resources.GetString("treeViewSelected.AccessibleName");
            this.treeViewSelected.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("treeViewSelected.Anchor")));
            this.treeViewSelected.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("treeViewSelected.BackgroundImage")));
            this.treeViewSelected.CheckBoxes = true;
            this.treeViewSelected.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("treeViewSelected.Dock")));
            this.treeViewSelected.Enabled = ((bool)(resources.GetObject("treeViewSelected.Enabled")));
            this.treeViewSelected.Font = ((System.Drawing.Font)(resources.GetObject("treeViewSelected.Font")));
            this.treeViewSelected.FullRowSelect = true;
            this.treeViewSelected.ImageIndex = ((int)(resources.GetObject("treeViewSelected.ImageIndex")));
            this.treeViewSelected.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("treeViewSelected.ImeMode")));
            this.treeViewSelected.Indent = ((int)(resources.GetObject("treeViewSelected.Indent")));
            this.treeViewSelected.ItemHeight = ((int)(resources.GetObject("treeViewSelected.ItemHeight")));
            this.treeViewSelected.Location = ((System.Drawing.Point)(resources.GetObject("treeViewSelected.Location")));
            this.treeViewSelected.Name = "treeViewSelected";
            this.treeViewSelected.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("treeViewSelected.RightToLeft")));
            this.treeViewSelected.SelectedImageIndex = ((int)(resources.GetObject("treeViewSelected.SelectedImageIndex")));
            this.treeViewSelected.Size = ((System.Drawing.Size)(resources.GetObject("treeViewSelected.Size")));
            this.treeViewSelected.TabIndex = ((int)(resources.GetObject("treeViewSelected.TabIndex")));
            this.treeViewSelected.Text = resources.GetString("treeViewSelected.Text");
            this.treeViewSelected.Visible = ((bool)(resources.GetObject("treeViewSelected.Visible")));
            this.treeViewSelected.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewSelected_AfterCheck);
            this.treeViewSelected.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewSelected_BeforeExpand);
            // 
            // ImportFileDialog
            // 
            this.ImportFileDialog.Filter = resources.GetString("ImportFileDialog.Filter");
            this.ImportFileDialog.Title = resources.GetString("ImportFileDialog.Title");
            // 
            // grSymbolFile
            // 
            this.grSymbolFile.AccessibleDescription = resources.GetString("grSymbolFile.AccessibleDescription");
            this.grSymbolFile.AccessibleName = resources.GetString("grSymbolFile.AccessibleName");
            this.grSymbolFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grSymbolFile.Anchor")));
            this.grSymbolFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grSymbolFile.BackgroundImage")));
            this.grSymbolFile.Controls.Add(this.txtSymFile);
            this.grSymbolFile.Controls.Add(this.btImport);
            this.grSymbolFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grSymbolFile.Dock")));
            this.grSymbolFile.Enabled = ((bool)(resources.GetObject("grSymbolFile.Enabled")));
            this.grSymbolFile.Font = ((System.Drawing.Font)(resources.GetObject("grSymbolFile.Font")));
            this.grSymbolFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grSymbolFile.ImeMode")));
            this.grSymbolFile.Location = ((System.Drawing.Point)(resources.GetObject("grSymbolFile.Location")));
            this.grSymbolFile.Name = "grSymbolFile";
            this.grSymbolFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grSymbolFile.RightToLeft")));
            this.grSymbolFile.Size = ((System.Drawing.Size)(resources.GetObject("grSymbolFile.Size")));
            this.grSymbolFile.TabIndex = ((int)(resources.GetObject("grSymbolFile.TabIndex")));
            this.grSymbolFile.TabStop = false;
            this.grSymbolFile.Text = resources.GetString("grSymbolFile.Text");
            this.grSymbolFile.Visible = ((bool)(resources.GetObject("grSymbolFile.Visible")));
            // 
            // txtSymFile
            // 
            this.txtSymFile.AccessibleDescription = resources.GetString("txtSymFile.AccessibleDescription");
            this.txtSymFile.AccessibleName = resources.GetString("txtSymFile.AccessibleName");
            this.txtSymFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtSymFile.Anchor")));
            this.txtSymFile.AutoSize = ((bool)(resources.GetObject("txtSymFile.AutoSize")));
            this.txtSymFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtSymFile.BackgroundImage")));
            this.txtSymFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtSymFile.Dock")));
            this.txtSymFile.Enabled = ((bool)(resources.GetObject("txtSymFile.Enabled")));
            this.txtSymFile.Font = ((System.Drawing.Font)(resources.GetObject("txtSymFile.Font")));
            this.txtSymFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtSymFile.ImeMode")));
            this.txtSymFile.Location = ((System.Drawing.Point)(resources.GetObject("txtSymFile.Location")));
            this.txtSymFile.MaxLength = ((int)(resources.GetObject("txtSymFile.MaxLength")));
            this.txtSymFile.Multiline = ((bool)(resources.GetObject("txtSymFile.Multiline")));
            this.txtSymFile.Name = "txtSymFile";
            this.txtSymFile.PasswordChar = ((char)(resources.GetObject("txtSymFile.PasswordChar")));
            this.txtSymFile.ReadOnly = true;
            this.txtSymFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtSymFile.RightToLeft")));
            this.txtSymFile.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtSymFile.ScrollBars")));
            this.txtSymFile.Size = ((System.Drawing.Size)(resources.GetObject("txtSymFile.Size")));
            this.txtSymFile.TabIndex = ((int)(resources.GetObject("txtSymFile.TabIndex")));
            this.txtSymFile.TabStop = false;
            this.txtSymFile.Text = resources.GetString("txtSymFile.Text");
            this.txtSymFile.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtSymFile.TextAlign")));
            this.txtSymFile.Visible = ((bool)(resources.GetObject("txtSymFile.Visible")));
            this.txtSymFile.WordWrap = ((bool)(resources.GetObject("txtSymFile.WordWrap")));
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
            this.btImport.Click += new System.EventHandler(this.btImport_Click);
            // 
            // lnkOption
            // 
            this.lnkOption.AccessibleDescription = resources.GetString("lnkOption.AccessibleDescription");
            this.lnkOption.AccessibleName = resources.GetString("lnkOption.AccessibleName");
            this.lnkOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lnkOption.Anchor")));
            this.lnkOption.AutoSize = ((bool)(resources.GetObject("lnkOption.AutoSize")));
            this.lnkOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lnkOption.Dock")));
            this.lnkOption.Enabled = ((bool)(resources.GetObject("lnkOption.Enabled")));
            this.lnkOption.Font = ((System.Drawing.Font)(resources.GetObject("lnkOption.Font")));
            this.lnkOption.Image = ((System.Drawing.Image)(resources.GetObject("lnkOption.Image")));
            this.lnkOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lnkOption.ImageAlign")));
            this.lnkOption.ImageIndex = ((int)(resources.GetObject("lnkOption.ImageIndex")));
            this.lnkOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lnkOption.ImeMode")));
            this.lnkOption.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("lnkOption.LinkArea")));
            this.lnkOption.Location = ((System.Drawing.Point)(resources.GetObject("lnkOption.Location")));
            this.lnkOption.Name = "lnkOption";
            this.lnkOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lnkOption.RightToLeft")));
            this.lnkOption.Size = ((System.Drawing.Size)(resources.GetObject("lnkOption.Size")));
            this.lnkOption.TabIndex = ((int)(resources.GetObject("lnkOption.TabIndex")));
            this.lnkOption.TabStop = true;
            this.lnkOption.Text = resources.GetString("lnkOption.Text");
            this.lnkOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lnkOption.TextAlign")));
            this.lnkOption.Visible = ((bool)(resources.GetObject("lnkOption.Visible")));
            this.lnkOption.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkOption_LinkClicked);
            // 
            // DatapointImport
            // 
            this.AcceptButton = this.btOK;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.btCancel;
            this.CausesValidation = false;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.lnkOption);
            this.Controls.Add(this.grSymbolFile);
            this.Controls.Add(this.grSelected);
            this.Controls.Add(this.grAvailable);
            this.Controls.Add(this.grSelection);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "DatapointImport";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.grSelection.ResumeLayout(false);
            this.grAvailable.ResumeLayout(false);
            this.grSelected.ResumeLayout(false);
            this.grSymbolFile.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// This function sets driver storage object
        /// Loads info from INI file
        /// </summary>
        /// <param name="driverStorage">Driver Storage</param>
        public void Initialize(DriverStorage driverStorage) 
        {
            // The storage is needed before the user can import, because each row's object name is
            // checked against it.
            m_DriverStorage = driverStorage;
            // Reads the INI at this point, so the last file path and the type filter appear before
            // the dialog is shown.
            LoadInfoFromINI();
        }

        /// <summary>
        /// Alloc type filter list
        /// used to show/hide member
        /// </summary>
        void InitTypesFilterList()
        {
            // Clearing first makes the method repeatable. Any earlier INI values are lost until
            // LoadInfoFromINI runs again.
            m_TypesFilterList.Clear();
            // first entry null, ignore it
            for (int i = (int)GARRITRO_SAPSDef.GARRITRO_SAPS_DATAPOINT_TYPES.TYPE_BOOL; i < (int)GARRITRO_SAPSDef.GARRITRO_SAPS_DATAPOINT_TYPES.TYPE_MAX; i++)
            {
                // The key is the type's display name, as GetDataTypeName returns it. A value of
                // true means members of that type are shown and selectable.
                m_TypesFilterList[GARRITRO_SAPSDef.DATAPOINT_TYPE_NAMES[i]] = true;
            }
        }

        /// <summary>
        /// Return DP file name
        /// </summary>
        /// <returns></returns>
        public string GetDatapointFileName()
        {
            // Returns the path of the last accepted import file, even if none of its rows
            // imported. Before any import it returns an empty string.
            return m_strDatapointFile;
        }

        # region Private Methods
        /// <summary>
        /// Handles To add Datapoint to Driver Storage
        /// </summary>
        /// <param name="bImport"></param>
        /// <returns></returns>
        private bool OnOK(bool bImport)
        {
            // needed due to unknown tree changes
            Refresh();
            // check for max limit
            if (!m_DriverStorage.IsDataPointCountWithinLimit(m_SelectedDatapoints.Count)) 
            {
                // Nothing is added and the dialog stays open. The limit is checked against the
                // number of selected objects, not members.
                return false;
            }
            // add
            AddDatapoints();
            // log
            if (m_alImportInfo.Count > 0)
            {
                // The log holds the entries from reading the file as well as the conflicts
                // AddDatapoints just recorded.
                LogFailedData();
            }
            // Returning true lets btOKClick save the INI and close with DialogResult.OK.
            return true;
        }
        
        /// <summary>
        /// Add Datapoints to the driver storage
        /// </summary>
        private void AddDatapoints()
        {
            // Holds the formatted question shown when a member id already exists with a different
            // name or type.
            string szTemp;

            // ObjectEntry comes from the selection list, and StorageEntry is the matching entry
            // already in storage.
            ObjectTypeEntry ObjectEntry;
            ObjectTypeEntry StorageEntry;

            MemberEntry MemberEntry;

            // -1 from GetObjectIndex means the object/type pair is not yet in storage.
            int ObjectIndex;
            int MemIndex;
            // Output slot for IsMemberNameExist. It is reset before each use.
            ushort nMemIndex;

            // Progress
            SetProgressMax(m_SelectedDatapoints.Count);

            // Goes through the selected objects in key order, one storage lookup each.
            for (int i=0; i < m_SelectedDatapoints.Count; i++) 
            {
                // get item from selected list
                ObjectEntry = (ObjectTypeEntry)m_SelectedDatapoints.GetByIndex(i);

                // check if already exist
                ObjectIndex = m_DriverStorage.GetObjectIndex(ObjectEntry.ObjectID, ObjectEntry.ObjectType);

                // A new object is added whole, with every selected member, so no member-by-member
                // check is needed.
                if (ObjectIndex == -1)
                {
                    // add object entry
                    m_DriverStorage.AddObjectType(ObjectEntry);
                }
                else 
                {
                    // alittle more work is to be done
                    StorageEntry = m_DriverStorage.GetObjectTypeEntry(ObjectIndex);
                    
                    // Members are merged only when storage returns a real entry for the index it
                    // reported.
                    if (StorageEntry != null)
                    {
                        // select all members, add member one by one...
                        for (MemIndex=0; MemIndex < ObjectEntry.SortedMemberList.Count; MemIndex++) 
                        {
                            // Each selected member is offered to the existing storage entry. A
                            // refused add leads to the conflict checks below.
                            MemberEntry = (BradeVel.Drivers.GARRITRO_SAPS.MemberEntry)ObjectEntry.SortedMemberList.GetByIndex(MemIndex);
                            
                            // AddMemberInfo refused the member, so the reason is worked out below.
                            // An object that is not yet in storage is added whole by AddObjectType above.
                            if (!StorageEntry.AddMemberInfo(MemberEntry))
                            {
                                // possible causes
                                // member already exist member id = better not to import
                                // member already exist member id, datatype and name misinfo -> replace
                                nMemIndex = 0;
                                
                                // Declared per member so each conflict gets a fresh log object.
                                BradeVel.Drivers.GARRITRO_SAPS.MemberEntry oldMember;
                                GARRITRO_SAPS.ImportLog ConflictLog;
                                GARRITRO_SAPS.ImportLog ConflictLogOverwrite;

                                // member name check
                                if (StorageEntry.IsMemberNameExist(MemberEntry.MemberName, ref nMemIndex))
                                {
                                    // dup mem info found
                                    ConflictLog = new GARRITRO_SAPS.ImportLog();
                                    // A name clash is always refused and logged, even when the ids
                                    // differ. Member names must stay unique within one object.
                                    ConflictLog.Message = "Member Name already exist. Duplicate member name not allowed.";
                                    ConflictLog.ObjectInfo = StorageEntry.ObjectName + "( " + StorageEntry.ObjectInfoString() + " )";
                                    ConflictLog.MemberInfo = MemberEntry.MemberID.ToString("X4") + "," + MemberEntry.MemberName;
                                    m_alImportInfo.Add(ConflictLog);
                                    // Moves to the next member, so the id check below never runs
                                    // for a name clash.
                                    continue;
                                }

                                // member id check
                                if (StorageEntry.IsMemberExist(MemberEntry.MemberID)) 
                                {
                                    // member id already exist msg
                                    oldMember = (MemberEntry)StorageEntry.SortedMemberList[MemberEntry.MemberID];
                                    // Both sides have the same id. The user is asked only if the
                                    // data type or the name differs, and the name comparison is
                                    // case-sensitive. An identical member is skipped without a log
                                    // entry.
                                    if (oldMember.DataType != MemberEntry.DataType || String.Compare(oldMember.MemberName, MemberEntry.MemberName, false) != 0)
                                    {
                                        // The format arguments in order are: new member id (4 hex
                                        // digits), object name, object type (4 hex), object id (8
                                        // hex), old name, old type name, new name and new type
                                        // name.
                                        string message = m_RM.GetString("IOI_MSG_MEMBER_INFO_DIFFERENT");
                                        // For example, member 0x001A of an object with type 0x0003
                                        // and id 0x00000010 yields the arguments "001A", "0003"
                                        // and "00000010".
                                        szTemp = string.Format(message,
                                            MemberEntry.MemberID.ToString("X4"),
                                            StorageEntry.ObjectName,
                                            StorageEntry.ObjectType.ToString("X4"),
                                            StorageEntry.ObjectID.ToString("X8"),
                                            oldMember.MemberName,
                                            GARRITRO_SAPS.GARRITRO_SAPSDef.GetDataTypeName(oldMember.DataType),
                                            MemberEntry.MemberName,
                                            GARRITRO_SAPS.GARRITRO_SAPSDef.GetDataTypeName(MemberEntry.DataType)
                                            );

                                        // ask for confirmation to over write or not
                                        if (DialogResult.Yes == MessageBox.Show(this, szTemp, 
                                            m_RM.GetString("DATAPOINT_DATA_IMPORT_TITLE"),
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question)) // default do not overwrite member
                                        {
                                            // Removing first frees the id, so the following
                                            // AddMemberInfo can take the imported member.
                                            StorageEntry.RemoveMemberInfo(MemberEntry.MemberID);
                                            // A "No" answer skips this block and leaves the stored
                                            // member untouched, with no log entry.
                                            StorageEntry.AddMemberInfo(MemberEntry);

                                            // The overwrite is logged as well, so the saved log
                                            // shows which stored members were replaced.
                                            ConflictLogOverwrite = new GARRITRO_SAPS.ImportLog();
                                            ConflictLogOverwrite.Message = "Existing member is overwritten.";
                                            ConflictLogOverwrite.ObjectInfo = StorageEntry.ObjectName + " (" + StorageEntry.ObjectInfoString() + " )";
                                            ConflictLogOverwrite.MemberInfo = MemberEntry.MemberID.ToString("X4") + "," + MemberEntry.MemberName;
                                            m_alImportInfo.Add(ConflictLogOverwrite);
                                        }
                                    }
                                }
                                
                            } // !AddMemberInfo
                        } // for

                        //update progress
                        UpdateProgress();

                    } // obj is valid
                } // !(ObjectIndex == -1)
            } // for

            // Progress
            ShowProgress(false);
        }

        /// <summary>
        /// Handles Symbol selction from available trevie view tree
        /// </summary>
        /// <param name="bAll">If not all only selected ones</param>
        private void SelectSymbols(bool bAll)
        {
            // this is used to check if tree to be refreshed or not
            bool changed = false;
            // ToEntry is the target in the selection list, and FromEntry is the source entry from
            // the node's Tag.
            ObjectTypeEntry ToEntry, FromEntry;
            MemberEntry member;            
            // Records whether ToEntry was created in this pass and still has to be put into
            // m_SelectedDatapoints.
            bool bAdd = false;

            // Any exception ends the scan quietly. Members added before it stay selected, and the
            // tree is still refreshed if something changed.
            try
            {
                // Only the top-level object nodes are walked. Members are reached through their
                // parent.
                foreach (TreeNode node in treeViewAvailable.Nodes) 
                {
                    // to select or not...
                    if (bAll || node.Checked) 
                    {
                        // one or more member shall be selected
                        if (1 <= node.Nodes.Count)
                        {
                            // load available object info
                            FromEntry = (BradeVel.Drivers.GARRITRO_SAPS.ObjectTypeEntry)node.Tag;
                            // new selected object entry?
                            if (m_SelectedDatapoints.ContainsKey(FromEntry.ObjectIDType)) 
                            {
                                // An object that is already selected is reused, so newly chosen
                                // members merge into it rather than replacing it.
                                ToEntry = (BradeVel.Drivers.GARRITRO_SAPS.ObjectTypeEntry)m_SelectedDatapoints[FromEntry.ObjectIDType];
                                bAdd = false;
                            }
                            else
                            {
                                // The new entry keeps the source's name, id and type but starts
                                // with no members.
                                ToEntry = new BradeVel.Drivers.GARRITRO_SAPS.ObjectTypeEntry(FromEntry.ObjectName, FromEntry.ObjectID, FromEntry.ObjectType);
                                bAdd = true;
                            }

                            // A null Tag on the first child means the node was never expanded. Its
                            // members come straight from the data and pass through the type filter
                            // here.
                            if (node.Nodes[0].Tag == null)
                            {
                                // all are selected
                                for (int i=0; i < FromEntry.SortedMemberList.Count; i++)
                                {
                                    member = (BradeVel.Drivers.GARRITRO_SAPS.MemberEntry)FromEntry.SortedMemberList.GetByIndex(i);
                                    // check if member is disabled or not
                                    if (IsMemberTypeFiltered(GARRITRO_SAPSDef.GetDataTypeName(member.DataType))) 
                                    {
                                        // Only members whose type is switched on are copied. For
                                        // example, with every type but one enabled, members of
                                        // that one type are left out.
                                        ToEntry.AddMemberInfo(member.MemberName, member.MemberID, member.DataType);
                                        // Set for any copy attempt, even when the member was
                                        // already in ToEntry.
                                        changed = true;
                                    }
                                }
                            }
                            else
                            {
                                // check each one
                                foreach (TreeNode child in node.Nodes) 
                                {
                                    // Expanded children were filtered when they were built, so
                                    // only their check state or bAll decides here.
                                    if (bAll || child.Checked) 
                                    {
                                        // The child's Tag holds the boxed member id, which is used
                                        // as the key back into the source member list.
                                        member = (BradeVel.Drivers.GARRITRO_SAPS.MemberEntry)FromEntry.SortedMemberList[(ushort)child.Tag];
                                        ToEntry.AddMemberInfo(member.MemberName, member.MemberID, member.DataType);
                                        changed = true;
                                    }
                                } // foreach
                            }

                            // new object to selected list
                            if (bAdd && ToEntry.SortedMemberList.Count > 0) 
                            {
                                // A new object is added only if at least one member passed. An
                                // object whose members were all filtered out is not selected at
                                // all.
                                m_SelectedDatapoints.Add(ToEntry.ObjectIDType, ToEntry);
                                changed = true;
                            }

                        } // if atleast one member is selected
                    } // if all or node selected
                } // foreach
            }
            catch (Exception)
            {
            }

            // Rebuilding the right tree also collapses and unchecks it, and enables or disables
            // OK.
            if (changed) 
            {
                UpdateSelectedTreeView();
            }
        }

        /// <summary>
        /// Unselect from selected list
        /// </summary>
        /// <param name="bAll">if not, only selected items</param>
        private void UnSelectSymbols(bool bAll)
        {
            // Tells whether the right tree must be rebuilt.
            bool changed = false;

            // Is it all?
            if (bAll) 
            {
                // remove all
                m_SelectedDatapoints.Clear();
                // Clearing the whole selection does not depend on any check marks.
                changed = true;
            }
            else
            {
                // The node Tags are the selection entries themselves, so removing members from
                // them changes m_SelectedDatapoints directly.
                ObjectTypeEntry entry;
                foreach (TreeNode node in treeViewSelected.Nodes) 
                {
                    // selected?
                    if (node.Checked) 
                    {
                        // A parent that is only partly checked also counts as Checked (see
                        // TreeViewAfterCheck), so it arrives here too.
                        entry = (ObjectTypeEntry)node.Tag;
                        // Only an expanded node, whose children carry member ids, is handled
                        // member by member. A node never expanded, or left with no children, is
                        // removed whole.
                        if (0 < node.Nodes.Count && node.Nodes[0].Tag != null)
                        {
                            foreach( TreeNode child in node.Nodes) 
                            {
                                if (child.Checked) 
                                {
                                    // Tag is the boxed member id set in treeViewBeforeExpand.
                                    entry.RemoveMemberInfo((ushort)child.Tag);
                                    changed = true;
                                }
                            }
                            // all members removed?
                            if (entry.SortedMemberList.Count < 1)
                            {
                                // An object left with no members is dropped, so OK never sends an
                                // empty object to storage.
                                m_SelectedDatapoints.Remove(entry.ObjectIDType);
                                changed = true;
                            }
                        }
                        else
                        {
                            // The node is checked but its members were never listed, so the whole
                            // object goes.
                            m_SelectedDatapoints.Remove(entry.ObjectIDType);
                            changed = true;
                        }
                    }
                }
            }

            if (changed) 
            {
                UpdateSelectedTreeView();
            }
        }

        /// <summary>
        /// Select or unselect tree nodes
        /// </summary>
        /// <param name="bSelect">true to select, false un select</param>
        private void SelectTreeNodes(bool bSelect, TreeView tvToUpdate)
        {
            // Only the given tree changes. The two lists are not touched until the select or
            // unselect buttons are used.
            foreach (TreeNode node in tvToUpdate.Nodes) 
            {
                // Setting Checked from code raises AfterCheck with TreeViewAction.Unknown, which
                // TreeViewAfterCheck ignores. That is why the colours are set here directly.
                node.Checked = bSelect;
                // This also checks the placeholder child of an unexpanded node, so the members
                // built later on expansion take on the parent's state.
                CheckAllChildNodes(node, bSelect);
                node.ForeColor = bSelect? tvNodeSelected : tvNodeUnSelected;
            }
        }

        /// <summary>
        /// Handles import button clicks
        /// </summary>
        /// <returns></returns>
        private bool ImportFile()
        {
            // setup last import filename
            if (this.txtSymFile.Text != string.Empty) 
            {
                // Starts the file dialog at the last path, taken from the INI or from the previous
                // import.
                ImportFileDialog.FileName = this.txtSymFile.Text;
            }
            if (DialogResult.OK != ImportFileDialog.ShowDialog())
            {
                // A cancelled file dialog changes nothing, so the earlier trees and log stay.
                return false;
            }

            // Trimmed so trailing blanks do not hide the extension check.
            string strFileName = ImportFileDialog.FileName.Trim();
            string fileExtension = System.IO.Path.GetExtension(strFileName);
            
            // The comparison ignores case, so "points.Csv" passes and "points.xls" is refused with
            // a warning.
            if (string.Compare(fileExtension, ".CSV", true) != 0 &&
                string.Compare(fileExtension, ".TXT", true) != 0)
            {
                MessageBox.Show(this, this.m_RM.GetString("DATAPOINT_DATA_FILE_TYPE_ERROR"),
                    this.m_RM.GetString("DATAPOINT_DATA_IMPORT_TITLE"), MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return false;
            }
            // Layout is paused while the trees are rebuilt, and ResumeLayout at the end lets it
            // run again.
            SuspendLayout();

            // clear old import log
            m_alImportInfo.Clear();

            // Stored before reading, so the path is kept and shown even if reading the file fails.
            m_strDatapointFile = strFileName;
            txtSymFile.Text = m_strDatapointFile;
            
            // call import file
            ImportCSV(System.IO.Path.GetFileName(strFileName),
                System.IO.Path.GetDirectoryName(strFileName));

            // update tree view
            UpdateAvailableTreeView();
            // Rebuilt as well, so the OK button state matches the selection that is kept.
            UpdateSelectedTreeView();
            ShowProgress(false);

            ResumeLayout();
            // True only means a file was accepted. It says nothing about how many rows imported.
            return true;
        }
        
        /// <summary>
        /// Import comma separated values
        /// </summary>
        /// <param name="strFile"></param>
        /// <param name="strFilePath"></param>
        private void ImportCSV(string strFile, string strFilePath)
        {
            OdbcDataAdapter myCommand;
            DataSet myDataSet = new DataSet();
            OdbcConnection myConnection = null;

            // nOKCount counts rows added to the available list. nErrCount counts rows with too few
            // columns, rows that failed to convert and rows that threw. Rows refused only with a
            // log entry fall in neither count.
            int nOKCount = 0, nErrCount = 0;

            // Repaints the form before the possibly slow ODBC read.
            Refresh();

            try
            {
                // Dbq names the directory. Every file in it is a table of this data source.
                string connectionString = "Driver={Microsoft Text Driver (*.txt; *.csv)};Dbq=" + strFilePath;
                myConnection = new OdbcConnection(connectionString.Trim());
                myConnection.Open();
                // The file name is bracket-quoted with "]" doubled, so for example "a]b.csv"
                // becomes "[a]]b.csv]" and stays one identifier.
                string strCommandString = "select * from [" + strFile.Replace("]", "]]") + "]";
                myCommand = new OdbcDataAdapter(strCommandString, myConnection);
                // All rows are read into memory at once, into a table named "DataPoints".
                myCommand.Fill(myDataSet, "DataPoints");
                int nCount = myDataSet.Tables["DataPoints"].Rows.Count;

                // progress bar inits;
                ushort nOTyType = 0;
                // These parsed values are reused for each row and set again before use.
                uint nOTyID = 0;
                ushort nMemID = 0;
                ushort nMemDataType = 0;
                // One progress step per row, whether the row imports or not.
                SetProgressMax(nCount);
                Refresh();

                for (int i = 0; i < nCount; i++)
                {
                    // The bar advances before the row is checked, so skipped rows still move it.
                    UpdateProgress();
                    // load
                    // [object name] [object type] [object id]
                    // [member id] [datatype]

                    try
                    {
                        string szObjName = string.Empty;
                        string szMemberDataType = string.Empty;
                        string szObjType = string.Empty;
                        string szObjID = string.Empty;
                        string szMemType = string.Empty;

                        // ignore invalids
                        if (myDataSet.Tables["DataPoints"].Rows[i].ItemArray.Length < 4)
                        {
                            // ItemArray length equals the table's column count. A file with fewer
                            // than four columns therefore fails on every row, and no log entry is
                            // written.
                            nErrCount++;
                            continue;
                        }

                        if (myDataSet.Tables["DataPoints"].Rows[i].ItemArray.Length > 4)
                        {
                            // The fifth column, the data type name, is optional.
                            szMemberDataType = myDataSet.Tables["DataPoints"].Rows[i].ItemArray[4].ToString();
                        }

                        // A missing or empty data-type column falls back to LONG, the same default
                        // as the fallback for an unknown type further down.
                        if (string.Empty == szMemberDataType)                            
                        {
                            szMemberDataType = GARRITRO_SAPSDef.DATAPOINT_TYPE_NAMES[(int)GARRITRO_SAPSDef.GARRITRO_SAPS_DATAPOINT_TYPES.TYPE_LONG];
                        }

                        // The column order is: object name, object type, object id and member id,
                        // the last three in hex. An empty cell gives an empty string here.
                        szObjName = myDataSet.Tables["DataPoints"].Rows[i].ItemArray[0].ToString();
                        szObjType = myDataSet.Tables["DataPoints"].Rows[i].ItemArray[1].ToString();
                        szObjID = myDataSet.Tables["DataPoints"].Rows[i].ItemArray[2].ToString();
                        szMemType = myDataSet.Tables["DataPoints"].Rows[i].ItemArray[3].ToString();

                        // All spaces are removed, not just outer ones. For example "My Obj"
                        // becomes "MyObj" and "00 1A" becomes "001A".
                        szObjName = szObjName.Replace(" ", "");
                        szMemberDataType = szMemberDataType.Replace(" ", "");
                        szObjType = szObjType.Replace(" ", "");
                        szObjID = szObjID.Replace(" ", "");
                        szMemType = szMemType.Replace(" ", "");

                        // any missing?
                        if (string.Empty == szObjName || string.Empty == szMemberDataType 
                            || string.Empty == szObjType || string.Empty == szObjID || string.Empty == szMemType) 
                        {
                            // The row is logged but counted neither as OK nor as an error. i is
                            // the zero-based index of the data row.
                            ImportLog Log = new ImportLog();
                            Log.Message = "Data Point could not be imported from Line : " + i.ToString();
                            Log.ObjectInfo = szObjName + "," + szObjType + "," + szObjID;
                            Log.MemberInfo = szMemType;
                            m_alImportInfo.Add(Log);
                            continue;
                        }

                        // valid name?
                        if (!m_DriverStorage.IsValidName(szObjName))
                        {
                            // The storage decides which object names are allowed, and a refused
                            // name skips the row.
                            ImportLog Log = new ImportLog();
                            Log.Message = "ObjectType Name is invalid.";
                            Log.ObjectInfo = szObjName + "," + szObjType + "," + szObjID;
                            Log.MemberInfo = szMemType;
                            m_alImportInfo.Add(Log);
                            continue;
                        }

                        // convert
                        try
                        {
                            // Parsed as base 16. For example "1A" gives 26. A value too large for
                            // the target type, such as "10000" for the 16-bit type, throws and
                            // lands in the catch below.
                            nOTyType = Convert.ToUInt16(szObjType, 16);
                            nOTyID = Convert.ToUInt32(szObjID, 16);
                            nMemID = Convert.ToUInt16(szMemType, 16);

                            // -1 means the name is not one of the known data type names.
                            int nDataType = GARRITRO_SAPSDef.StringToDataPointType(szMemberDataType);
                            // unknown type? fall back to default data type
                            if (nDataType == -1)
                            {
                                // An unknown type does not reject the row. The row is imported
                                // as LONG and counted as OK, and a log entry is added as well.
                                nDataType = (int)GARRITRO_SAPSDef.GARRITRO_SAPS_DATAPOINT_TYPES.TYPE_LONG;

                                ImportLog Log = new ImportLog();
                                Log.Message = "Unknown Member's Datatype. Changed to default type";
                                Log.ObjectInfo = szObjName + "," + szObjType + "," + szObjID;
                                Log.MemberInfo = szMemType + "," + szMemberDataType;
                                m_alImportInfo.Add(Log);
                            }
                            // The type index is narrowed to 16 bits for the member entry.
                            nMemDataType = (ushort)nDataType;
                        }
                        catch (Exception)
                        {
                            // Conversion failures are both counted as errors and logged, unlike
                            // the checks above.
                            nErrCount++;
                            ImportLog Log = new ImportLog();
                            Log.Message = "Error occured in Object/Member range.";
                            Log.ObjectInfo = szObjName + "," + szObjType + "," + szObjID;
                            Log.MemberInfo = szMemType + "," + szMemberDataType;
                            m_alImportInfo.Add(Log);
                            continue;
                        }

                        // member name
                        string szMemName;
                        // The member name is made from the object name. "Pump01" with member id
                        // 0x1A gives "Pum_001A", and "Ab" gives "Mem_001A".
                        if (szObjName.Length > 3) 
                        {
                            szMemName = szObjName.Substring(0, 3) + "_" + nMemID.ToString("X4");
                        }
                        else
                        {
                            szMemName = "Mem_" + nMemID.ToString("X4");
                        }

                        // check for duplicate/alloc generic meber for object
                        ObjectTypeEntry ObjectEntry = new ObjectTypeEntry(szObjName, nOTyID, nOTyType);
                        
                        // Rows sharing an object id and type merge into one entry. The name from
                        // the first such row is kept.
                        if (m_AvailableDatapoints.ContainsKey(ObjectEntry.ObjectIDType))
                        {
                            ObjectEntry = (ObjectTypeEntry)m_AvailableDatapoints[ObjectEntry.ObjectIDType];
                            ObjectEntry.AddMemberInfo(szMemName, nMemID, nMemDataType);
                        }
                        else
                        {
                            // A new entry gets its first member before it is stored, so no stored
                            // entry is ever empty.
                            ObjectEntry.AddMemberInfo(szMemName, nMemID, nMemDataType);
                            m_AvailableDatapoints.Add(ObjectEntry.ObjectIDType, ObjectEntry);
                        }

                        // Import is succesful
                        nOKCount++;
                    }
                    catch (Exception)
                    {
                        // Any other failure in the row counts as an error without a log entry, and
                        // the loop goes on with the next row.
                        nErrCount++;
                    }
                } // for (int i=0; i<nCount; i++)
            }
            catch (Exception ex)
            {
                // Connection or read failures end the whole import. The summary below still
                // follows.
                MessageBox.Show(this, ex.Message, m_RM.GetString("DATAPOINT_DATA_IMPORT_TITLE"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Null only when the connection constructor itself threw.
                if (myConnection != null)
                {
                    // Closed in finally so the file is released even when reading fails. In that
                    // case the error is shown, the counters stay 0 and the "none imported" message
                    // follows.
                    myConnection.Close();
                }
            }

            string strMsg;
            // The summary reports imported rows, or the "none" text when there are none. For
            // example 5 OK and 2 errors give "5" plus the count text, a new line, then "2" plus
            // the error text.
            if (nOKCount == 0)
            {
                strMsg = m_RM.GetString("MSG_DATAPOINT_IMPORT_NONE");
            }
            else
            {
                strMsg = nOKCount.ToString() + m_RM.GetString("MSG_DATAPOINT_IMPORT_COUNT");
            }
            
            // Errors are appended only when there are some. Log-only rejections never show up in
            // this message.
            if(nErrCount > 0)
            {
                strMsg += Environment.NewLine;
                strMsg += nErrCount.ToString() + m_RM.GetString("MSG_DATAPOINT_IMPORT_ERR");
            }

            MessageBox.Show(this, strMsg, m_RM.GetString("DATAPOINT_DATA_IMPORT_TITLE"), 
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    
        /// <summary>
        /// Updates Available Datapoints
        /// </summary>
        private void UpdateAvailableTreeView()
        {
            // empty
            treeViewAvailable.Nodes.Clear();
            // Clearing beforehand also drops any expanded children and check marks. UpdateTreeView
            // clears again when needed.
            UpdateTreeView(treeViewAvailable, m_AvailableDatapoints);
        }

        /// <summary>
        /// Updates Selected Datapoints
        /// </summary>
        private void UpdateSelectedTreeView()
        {
            UpdateTreeView(treeViewSelected, m_SelectedDatapoints);
            // OK can only be pressed while at least one object is selected.
            btOK.Enabled = (treeViewSelected.Nodes.Count > 0);
        }

        /// <summary>
        /// Generic tree view updater
        /// </summary>
        /// <param name="trView">Tree View to be updated</param>
        /// <param name="sortedList"> contains ObjectTypeEntry</param>
        private void UpdateTreeView(TreeView trView, SortedList sortedList)
        {
            // Exceptions while building the tree are swallowed. The finally block still restores
            // the cursor, the painting and the progress bar.
            try
            {
                // Needed due to unknown chagnes before tree initd
                Refresh();
                // The wait cursor is shown for the rebuild and reset in finally.
                Cursor.Current = Cursors.WaitCursor;
                               
                // this is needed because of new stuff
                trView.BeginUpdate();

                // clear
                if (trView.Nodes.Count > 0)
                {
                    // Every node is rebuilt from the list, so earlier expansion and check states
                    // are lost.
                    trView.Nodes.Clear();
                }

                // go !!
                SetProgressMax(sortedList.Count);
                // Parent nodes only. Members are built on demand in treeViewBeforeExpand.
                for (int i = 0; i < sortedList.Count; i++)
                {
                    ObjectTypeEntry entry = (ObjectTypeEntry)sortedList.GetByIndex(i);

                    // parent create
                    TreeNode parent = new TreeNode((entry.ObjectInfoString() + " (" + entry.ObjectName + ")"));
                    // The Tag holds the list entry itself. Select, unselect and expand all read it
                    // back from here.
                    parent.Tag = entry;

                    // The placeholder gives the node an expand button, and its null Tag marks the
                    // members as not yet built.
                    parent.Nodes.Add("Dummy").Tag = null;
                    trView.Nodes.Add(parent);

                    // One step per object, with the maximum set from the list count above.
                    UpdateProgress();
                }

                // Any earlier status text is cleared after a successful rebuild.
                UpdateStatus();
            }
            catch (Exception)
            {
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                // Painting resumes even if building failed, so the tree does not stay frozen.
                trView.EndUpdate();
                ShowProgress(false);
            }
        }
        
        /// <summary>
        /// Check if type is show or not
        /// </summary>
        /// <param name="strDataType">Member type string</param>
        /// <returns>true: available</returns>
        private bool IsMemberTypeFiltered(string strDataType)
        {
            // A type name missing from the filter, or a failed lookup, yields false, which hides
            // the member.
            try
            {
                if (m_TypesFilterList.ContainsKey(strDataType))
                {
                    // The stored flag decides. true means the type is shown and may be selected.
                    return (bool)m_TypesFilterList[strDataType];
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Clear status
        /// </summary>
        private void UpdateStatus()
        {
            // Clears the status text after a tree rebuild.
            lblStatus.Text = string.Empty;
        }
        
        /// <summary>
        /// Update status label with resource ID
        /// </summary>
        /// <param name="resourceID">resource id</param>
        private void UpdateStatus(string resourceID)
        {
            // Cleared first, so a failed resource lookup leaves an empty label rather than the old
            // text.
            lblStatus.Text = string.Empty;
            try
            {
                lblStatus.Text = m_RM.GetString(resourceID);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Update progress bar
        /// </summary>
        private void UpdateProgress()
        {
            // Steps beyond the maximum are ignored, so extra calls cannot push Value out of range.
            if (progressBar1.Value < progressBar1.Maximum)
            {
                progressBar1.Value += 1;
            }
            // Forces a repaint while the UI thread is busy in a loop.
            progressBar1.Update();
        }

        /// <summary>
        /// Show/Hide progress bar
        /// </summary>
        /// <param name="bShow">true to show, false to hide</param>
        private void ShowProgress(bool bShow)
        {
            // Every progress run ends with this call set to false, so the bar hides again.
            this.progressBar1.Visible = bShow;
        }

        /// <summary>
        /// Set the max progress 
        /// </summary>
        /// <param name="MaxVal">Max value of progress</param>
        private void SetProgressMax(int MaxVal) 
        {
            // Value is reset before the new maximum is set, so it never lies above a smaller
            // maximum.
            progressBar1.Value = 0;
            progressBar1.Maximum = MaxVal;
            // The bar is made visible for each new run.
            ShowProgress(true);
        }
        
        # endregion // Private Methods

        #region Registered Handlers
        /// <summary>
        /// Handles import button clicks
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event data</param>
        private void btImport_Click(object sender, System.EventArgs e)
        {
            // Its result is not used here. A cancelled or refused file simply leaves the dialog as
            // it was.
            ImportFile();
        }

        /// <summary>
        /// Handler OK button clicked event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btOKClick(object sender, System.EventArgs e)
        {
            // A false result, for example when the count limit is exceeded, keeps the dialog open
            // with nothing saved.
            if (!OnOK(false))
            {
                return;
            }
            // The INI is written only after a successful merge. Cancel closes without saving the
            // path or the filter.
            SaveInfoToINI();
            this.DialogResult = DialogResult.OK;
            // DialogResult is set before closing, so ShowDialog returns OK to the caller.
            Close();
        }

        /// <summary>
        /// Select all clicked
        /// </summary>
        private void btSelAll_Click(object sender, System.EventArgs e)
        {
            // Copies every available object and member, subject to the type filter, whatever is
            // checked.
            SelectSymbols(true);
        }
        
        /// <summary>
        /// Select One clicked
        /// </summary>
		private void btnSelOne_Click(object sender, System.EventArgs e)
		{
            // Copies only checked objects, or checked members of expanded objects.
            SelectSymbols(false);        
        }
        
        /// <summary>
        /// Unselect one clicked
        /// </summary>
		private void btUnSelOne_Click(object sender, System.EventArgs e)
		{
            // Removes checked objects, or checked members of expanded objects, from the selection.
            UnSelectSymbols(false);
		}

        /// <summary>
        /// unselect all clicked
        /// </summary>
        private void btnUnSelAll_Click(object sender, System.EventArgs e)
        {
            // Empties the whole selection, whatever is checked.
            UnSelectSymbols(true);
        }

        /// <summary>
        /// select all leftview items
        /// </summary>
        private void lnkAvailSelAll_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Only the check marks change here. The selection list stays as it is until a select
            // button is used.
            SelectTreeNodes(true, treeViewAvailable);
        }

        /// <summary>
        /// unselect all leftview items
        /// </summary>
        private void lnkAvailUnSelAll_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Unchecks every available node and its children, including placeholders.
            SelectTreeNodes(false, treeViewAvailable);
        }
        
        
        /// <summary>
        /// select rightview items
        /// </summary>
        private void lnkSelectedSelAll_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Check marks only. The selection list changes only through the unselect buttons.
            SelectTreeNodes(true, treeViewSelected);
        }
        
        /// <summary>
        /// unselect all rightview items
        /// </summary>
        private void lnkSelectedUnSelAll_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Unchecks every selected node and its built children.
            SelectTreeNodes(false, treeViewSelected);
        }

        /// <summary>
        /// clicked type selection option
        /// </summary>
        private void lnkOption_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // A new filter dialog each time, loaded with the current filter list.
            TypeSelection showType = new TypeSelection();
            showType.SetDataTypesShowList(m_TypesFilterList);
            showType.UpdateDataTypeShowGrid();

            // Only the available tree is rebuilt. The selected tree lists members unfiltered, so
            // it is left as it is.
            if (showType.ShowDialog() == DialogResult.OK)
            {
                // filter list may have changed
                // refresh the tree view :avail
                UpdateAvailableTreeView();
            }
        }

        /// <summary>
        /// Used to check&uncheck all child nodes
        /// according to parent node check state
        /// </summary>
        /// <param name="treeNode">parent node</param>
        /// <param name="nodeChecked">parent node check state</param>
        private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
        {
            // Walks every level below the node, including placeholders.
            foreach (TreeNode node in treeNode.Nodes)
            {
                // Set from code, so each change raises AfterCheck with an Unknown action, which is
                // ignored, and no recursion occurs there.
                node.Checked = nodeChecked;
                node.ForeColor = nodeChecked ? tvNodeSelected : tvNodeUnSelected;
                // Member nodes have no children, so the recursion normally stops one level down.
                if (node.Nodes.Count > 0)
                {
                    // If the current node has child nodes, call the CheckAllChildsNodes method recursively.
                    this.CheckAllChildNodes(node, nodeChecked);
                }
            }
        }

        /// <summary>
        /// Handles tree view check changes
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event data</param>
        void TreeViewAfterCheck(object sender, TreeViewEventArgs e) 
        {
            // ignore internal changes
            if (e.Action == TreeViewAction.Unknown) 
            {
                // Only user clicks or key presses are handled here. The changes made from code
                // below would otherwise trigger this handler again.
                return;
            }

            // To check parent node
            if (e.Node.Parent != null)     //the changed item is a child node
            {
                // Counts the unchecked siblings, the changed node included, to work out the
                // parent's state.
                int ChildUncheckedCount = 0;
                foreach (TreeNode node in e.Node.Parent.Nodes)
                {
                    if (node.Checked == false)
                    {
                        ChildUncheckedCount++;
                    }
                }
                // no child checked: uncheck parent; all checked: check parent; else mark parent as partly selected
                if (ChildUncheckedCount == e.Node.Parent.Nodes.Count)
                {
                    // For example, 0 of 3 children checked unchecks the parent and paints it
                    // black.
                    e.Node.Parent.Checked = false;
                    e.Node.Parent.ForeColor = tvNodeUnSelected;
                }
                else if (ChildUncheckedCount == 0)
                {
                    // 3 of 3 checked checks the parent and paints it red.
                    e.Node.Parent.Checked = true;
                    e.Node.Parent.ForeColor = tvNodeSelected;
                }
                else
                {
                    // 1 or 2 of 3 keeps the parent checked but blue. Select and unselect then
                    // treat it as checked and look at its children one by one.
                    e.Node.Parent.Checked = true;
                    e.Node.Parent.ForeColor = tvNodeSemiSelected;
                }
            }

            // To check All Child node
            if (e.Node.Nodes.Count > 0)
            {
                // A user click on a parent passes its new state down to every child.
                CheckAllChildNodes(e.Node, e.Node.Checked);
            }

            // update selected node color
            e.Node.ForeColor = e.Node.Checked ? tvNodeSelected : tvNodeUnSelected;
        }

        /// <summary>
        /// Handles available objects view changes
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event data</param>
        private void treeViewAvailable_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Both trees share the same check logic.
            TreeViewAfterCheck(sender, e);
        }

        /// <summary>
        /// Handles selected objects view changes
        /// </summary>
        /// <param name="sender">sender</param> 
        /// <param name="e">event data</param>
        private void treeViewSelected_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Same handling as the available tree.
            TreeViewAfterCheck(sender, e);
        }

        /// <summary>
        /// Handles About to expand
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event data</param>
        private void treeViewAvailable_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            // The available tree hides members whose type is switched off in the filter.
            treeViewBeforeExpand(sender, e, true);
        }

        /// <summary>
        /// Handles About to expand 
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event data</param>
        private void treeViewSelected_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            // The selected tree lists every member of the entry, with no filtering.
            treeViewBeforeExpand(sender, e, false);
        }

        /// <summary>
        /// Does common treeview handling about to expand sub items
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event data</param>
        /// <param name="bFilter">if true filter items</param>
        private void treeViewBeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e, bool bFilter)
        {
            // should be dummy
            if (e.Node.Nodes[0].Tag != null) 
            {
                // Children already built keep their state, so expanding again does not reset the
                // check marks.
                return;
            }

            // clear dummy
            try
            {
                // Removes the placeholder before the real member nodes are added.
                e.Node.Nodes.Clear();

                // Nodes whose Tag is not an ObjectTypeEntry end up with no children.
                BradeVel.Drivers.GARRITRO_SAPS.ObjectTypeEntry parent = null;
                // load if possible
                if (e.Node.Tag is BradeVel.Drivers.GARRITRO_SAPS.ObjectTypeEntry)
                {
                    parent = e.Node.Tag as BradeVel.Drivers.GARRITRO_SAPS.ObjectTypeEntry;
                }

                if (parent != null)
                {
                    BradeVel.Drivers.GARRITRO_SAPS.MemberEntry info;
                    TreeNode node;
                    string datatypeString = string.Empty;
                    // Members come in member id order, as the entry's sorted list holds them.
                    for (int i = 0; i < parent.SortedMemberList.Count; i++)
                    {
                        info = (BradeVel.Drivers.GARRITRO_SAPS.MemberEntry)parent.SortedMemberList.GetByIndex(i);

                        // filters?
                        datatypeString = GARRITRO_SAPS.GARRITRO_SAPSDef.GetDataTypeName(info.DataType);
                        // A hidden member never gets a node, so SelectSymbols cannot pick it from
                        // an expanded node.
                        if (bFilter && !IsMemberTypeFiltered(datatypeString))
                        {
                           continue;
                        }
                        // Add Child Nodes
                        node = new TreeNode("0x" + info.MemberID.ToString("X04") + " (" + info.MemberName + " / " + datatypeString + ")");
                        // The boxed member id. SelectSymbols and UnSelectSymbols use it as the key
                        // into the member list.
                        node.Tag = info.MemberID;
                        // New children take the parent's state, so a parent checked before
                        // expansion shows all its members checked.
                        node.Checked = e.Node.Checked;
                        node.ForeColor = e.Node.ForeColor;
                    
                        e.Node.Nodes.Add(node);
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Write Logs to file
        /// </summary>
        private void LogFailedData()
        {
            // prompt ro save?
            string msg = String.Format(m_RM.GetString("DATAPOINT_ASK_LOG"), m_alImportInfo.Count);
            // {0} receives the number of log entries. Any answer but Yes skips saving.
            if (DialogResult.Yes != MessageBox.Show(msg, 
                m_RM.GetString("DATAPOINT_DATA_IMPORT_TITLE"), MessageBoxButtons.YesNo))
            {
                return;
            }

            // ask filename
            StreamWriter outFile = null;
            // Errors from the dialog or from writing are shown in a message box, and finally still
            // closes the file.
            try
            {
                // The suggested name is the import file's name without extension. For example
                // "C:\data\points.csv" gives "points", and the dialog adds the "log" default
                // extension.
                SaveFileDialog.FileName = System.IO.Path.GetFileNameWithoutExtension(m_strDatapointFile);
                if (DialogResult.OK != SaveFileDialog.ShowDialog()) 
                {
                    return;
                }
                
                // An existing file with that name is overwritten.
                outFile = new StreamWriter(SaveFileDialog.FileName);

                // print the header
                outFile.WriteLine("SAPHIR - Data Point Import Log File");
                // The header is followed by the creation time, the source path and storage
                // figures.
                outFile.WriteLine("------------------------------");
                outFile.WriteLine(string.Empty);
                outFile.WriteLine("Created On: " + DateTime.Now.ToString());
                outFile.WriteLine(string.Empty);

                outFile.WriteLine("Source File Name:");
                outFile.WriteLine(string.Format("\t{0}", m_strDatapointFile));
                outFile.WriteLine(string.Empty);
                
                outFile.WriteLine("Storage Information:");
                // The storage size is measured after the merge, so it includes what was just
                // added.
                uint DataSize = m_DriverStorage.CalculateByteLength();
                if (DataSize > GARRITRO_SAPS_Config.EXT_FILE_SIZE_1KB)
                {
                    // Integer division truncates. For example, a size of two and a half units
                    // prints as 2 KB.
                    DataSize = DataSize / GARRITRO_SAPS_Config.EXT_FILE_SIZE_1KB;
                    outFile.WriteLine(string.Format("\tSize {0} KB", DataSize));
                }
                else
                {
                    outFile.WriteLine(string.Format("\tSize {0} Bytes", DataSize));
                }
                // ObjectTypeCount counts objects, not members.
                outFile.WriteLine(string.Format("\tData Point Count {0}", m_DriverStorage.ObjectTypeCount));
                outFile.WriteLine(string.Empty);

                // log info
                ImportLog log;
                for (int i = 0; i < m_alImportInfo.Count; i++)
                {
                    log = (ImportLog)m_alImportInfo[i];
                    // Each entry is written as its own LogMsg text, followed by a blank line.
                    outFile.WriteLine(log.LogMsg);
                    outFile.WriteLine(string.Empty);
                }
                outFile.WriteLine(string.Empty);
                outFile.WriteLine(" -= End =- " );
                // Flushed before the finally block closes the writer.
                outFile.Flush();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, m_RM.GetString("DATAPOINT_DATA_IMPORT_TITLE"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Null when the user cancelled the save dialog or the writer could not be created.
                if (outFile != null)
                {
                    // Close the file
                    outFile.Close();
                }
            }
        }

        /// <summary>
        /// Saves info to INI file
        /// </summary>
        private void SaveInfoToINI()
        {
            // The INI object handles file location and access, and this method only supplies
            // sections, keys and values.
            GARRITRO_SAPS_INI INI = new GARRITRO_SAPS_INI();
            string strKey, strValue;

            // save dp file
            INI.WriteValue(GARRITRO_SAPS_INI.INI_SECTION_DATAPOINT_FILE, GARRITRO_SAPS_INI.INI_KEY_DATAPOINT_FILE, m_strDatapointFile);
            
            // save type lists
            for (int i = 0; i < m_TypesFilterList.Count; i++)
            {
                // Each key is tried on its own, so one failed write does not stop the rest.
                try
                {
                    strKey = (string)m_TypesFilterList.GetKey(i);
                    // A bool converts to "True" or "False", which bool.Parse in LoadInfoFromINI
                    // reads back.
                    strValue = m_TypesFilterList.GetByIndex(i).ToString();
                    INI.WriteValue(GARRITRO_SAPS_INI.INI_SECTION_TYPE_FILTER, strKey, strValue);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Read info from INI file
        /// </summary>
        private void LoadInfoFromINI()
        {
            // Mirrors SaveInfoToINI, using the same sections and keys.
            GARRITRO_SAPS_INI INI = new GARRITRO_SAPS_INI();
            string strKey, strValue;

            // display import file name
            txtSymFile.Text = INI.ReadValue(GARRITRO_SAPS_INI.INI_SECTION_DATAPOINT_FILE, GARRITRO_SAPS_INI.INI_KEY_DATAPOINT_FILE);

            // set type filter list
            for (int i = 0; i < m_TypesFilterList.Count; i++)
            {
                // A bad value affects only its own key. That key keeps its current setting.
                try
                {
                    strKey = (string)m_TypesFilterList.GetKey(i);
                    strValue = INI.ReadValue(GARRITRO_SAPS_INI.INI_SECTION_TYPE_FILTER, strKey);
                    // A missing or empty value keeps the default, which InitTypesFilterList set to
                    // shown.
                    if (strValue != null && strValue != string.Empty)
                    {
                        // Text that is not "True" or "False" in any case throws and is ignored.
                        // INI keys for types not in the list are never read.
                        m_TypesFilterList[strKey] = bool.Parse(strValue);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
	}
}
