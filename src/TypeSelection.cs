/*
 * Shows a dialog with a grid that lists type names, each beside a checkbox, backed by a SortedList
 * mapping each name to a bool flag. The caller passes in its list with SetDataTypesShowList, then
 * must call UpdateDataTypeShowGrid to copy the entries into the two-column DataTable bound to the
 * grid. Show all and Hide all rewrite every flag in the list and rebuild the grid. OK copies the
 * grid rows back into the list by name and closes the form. The list is held by reference, so
 * GetDataTypesShowList returns the caller's own object with those changes.
 */
namespace BradeVel.Drivers.GARRITRO_SAPS
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class TypeSelection : Form
    {
        private System.ComponentModel.Container components = null;
        private DataGrid dgTypeShow;
        private DataSet dsTypeNames;
        private GroupBox groupBox1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Resources.ResourceManager m_RM;
        private string DATASET_NAME = "TypeList";
        /// <summary>
        /// Serves as the table's name, the table style's MappingName and the binding member, so the
        /// grid applies the style only while all three match.
        /// </summary>
        private string DATATABLE_NAME = "TypeTable";
        private string COLUMN_DATATYPE_NAME = "DataType";
        private string COLUMN_SHOW_NAME = "bShow";
        private DataTable dtTypeTable;
        /// <summary>
        /// Values must be boxed bools, because UpdateDataTypeShowGrid casts each one.
        /// </summary>
        private SortedList m_TypesList;
        private LinkLabel lnkShowAll;
        private LinkLabel lnkHideAll;

        public TypeSelection()
        {
            this.InitializeComponent();
            // Loads header strings from the "<namespace>.String" resources; it must be set before
            // InitDataTypeShowGrid reads the column titles.
            this.m_RM = new System.Resources.ResourceManager(string.Format("{0}.String", base.GetType().Namespace), System.Reflection.Assembly.GetExecutingAssembly());
            this.m_TypesList = new SortedList();
            this.InitDataTypeShowGrid();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BradeVel.Drivers.GARRITRO_SAPS.TypeSelection));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lnkShowAll = new System.Windows.Forms.LinkLabel();
            this.dgTypeShow = new System.Windows.Forms.DataGrid();
            this.lnkHideAll = new System.Windows.Forms.LinkLabel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.dgTypeShow.BeginInit();
            base.SuspendLayout();
            this.groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
            this.groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
            this.groupBox1.Anchor = (System.Windows.Forms.AnchorStyles) resources.GetObject("groupBox1.Anchor");
            this.groupBox1.BackgroundImage = (Image) resources.GetObject("groupBox1.BackgroundImage");
            this.groupBox1.Controls.Add(this.lnkShowAll);
            this.groupBox1.Controls.Add(this.dgTypeShow);
            this.groupBox1.Controls.Add(this.lnkHideAll);
            this.groupBox1.Dock = (System.Windows.Forms.DockStyle) resources.GetObject("groupBox1.Dock");
            this.groupBox1.Enabled = (bool) resources.GetObject("groupBox1.Enabled");
            this.groupBox1.Font = (Font) resources.GetObject("groupBox1.Font");
            this.groupBox1.ImeMode = (System.Windows.Forms.ImeMode) resources.GetObject("groupBox1.ImeMode");
            this.groupBox1.Location = (Point) resources.GetObject("groupBox1.Location");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.RightToLeft = (System.Windows.Forms.RightToLeft) resources.GetObject("groupBox1.RightToLeft");
            this.groupBox1.Size = (Size) resources.GetObject("groupBox1.Size");
            this.groupBox1.TabIndex = (int) resources.GetObject("groupBox1.TabIndex");
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = resources.GetString("groupBox1.Text");
            this.groupBox1.Visible = (bool) resources.GetObject("groupBox1.Visible");
            this.lnkShowAll.AccessibleDescription = resources.GetString("lnkShowAll.AccessibleDescription");
            this.lnkShowAll.AccessibleName = resources.GetString("lnkShowAll.AccessibleName");
            this.lnkShowAll.Anchor = (System.Windows.Forms.AnchorStyles) resources.GetObject("lnkShowAll.Anchor");
            this.lnkShowAll.AutoSize = (bool) resources.GetObject("lnkShowAll.AutoSize");
            this.lnkShowAll.Dock = (System.Windows.Forms.DockStyle) resources.GetObject("lnkShowAll.Dock");
            this.lnkShowAll.Enabled = (bool) resources.GetObject("lnkShowAll.Enabled");
            this.lnkShowAll.Font = (Font) resources.GetObject("lnkShowAll.Font");
            this.lnkShowAll.Image = (Image) resources.GetObject("lnkShowAll.Image");
            this.lnkShowAll.ImageAlign = (ContentAlignment) resources.GetObject("lnkShowAll.ImageAlign");
            this.lnkShowAll.ImageIndex = (int) resources.GetObject("lnkShowAll.ImageIndex");
            this.lnkShowAll.ImeMode = (System.Windows.Forms.ImeMode) resources.GetObject("lnkShowAll.ImeMode");
            this.lnkShowAll.LinkArea = (System.Windows.Forms.LinkArea) resources.GetObject("lnkShowAll.LinkArea");
            this.lnkShowAll.Location = (Point) resources.GetObject("lnkShowAll.Location");
            this.lnkShowAll.Name = "lnkShowAll";
            this.lnkShowAll.RightToLeft = (System.Windows.Forms.RightToLeft) resources.GetObject("lnkShowAll.RightToLeft");
            this.lnkShowAll.Size = (Size) resources.GetObject("lnkShowAll.Size");
            this.lnkShowAll.TabIndex = (int) resources.GetObject("lnkShowAll.TabIndex");
            this.lnkShowAll.TabStop = true;
            this.lnkShowAll.Text = resources.GetString("lnkShowAll.Text");
            this.lnkShowAll.TextAlign = (ContentAlignment) resources.GetObject("lnkShowAll.TextAlign");
            this.lnkShowAll.Visible = (bool) resources.GetObject("lnkShowAll.Visible");
            this.lnkShowAll.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkShowAll_LinkClicked);
            this.dgTypeShow.AccessibleDescription = resources.GetString("dgTypeShow.AccessibleDescription");
            this.dgTypeShow.AccessibleName = resources.GetString("dgTypeShow.AccessibleName");
            this.dgTypeShow.Anchor = (System.Windows.Forms.AnchorStyles) resources.GetObject("dgTypeShow.Anchor");
            this.dgTypeShow.BackgroundImage = (Image) resources.GetObject("dgTypeShow.BackgroundImage");
            this.dgTypeShow.CaptionFont = (Font) resources.GetObject("dgTypeShow.CaptionFont");
            this.dgTypeShow.CaptionText = resources.GetString("dgTypeShow.CaptionText");
            this.dgTypeShow.CaptionVisible = false;
            this.dgTypeShow.DataMember = "";
            this.dgTypeShow.Dock = (System.Windows.Forms.DockStyle) resources.GetObject("dgTypeShow.Dock");
            this.dgTypeShow.Enabled = (bool) resources.GetObject("dgTypeShow.Enabled");
            this.dgTypeShow.Font = (Font) resources.GetObject("dgTypeShow.Font");
            this.dgTypeShow.HeaderForeColor = SystemColors.ControlText;
            this.dgTypeShow.ImeMode = (System.Windows.Forms.ImeMode) resources.GetObject("dgTypeShow.ImeMode");
            this.dgTypeShow.Location = (Point) resources.GetObject("dgTypeShow.Location");
            this.dgTypeShow.Name = "dgTypeShow";
            this.dgTypeShow.RightToLeft = (System.Windows.Forms.RightToLeft) resources.GetObject("dgTypeShow.RightToLeft");
            this.dgTypeShow.RowHeaderWidth = 10;
            this.dgTypeShow.Size = (Size) resources.GetObject("dgTypeShow.Size");
            this.dgTypeShow.TabIndex = (int) resources.GetObject("dgTypeShow.TabIndex");
            this.dgTypeShow.Visible = (bool) resources.GetObject("dgTypeShow.Visible");
            this.lnkHideAll.AccessibleDescription = resources.GetString("lnkHideAll.AccessibleDescription");
            this.lnkHideAll.AccessibleName = resources.GetString("lnkHideAll.AccessibleName");
            this.lnkHideAll.Anchor = (System.Windows.Forms.AnchorStyles) resources.GetObject("lnkHideAll.Anchor");
            this.lnkHideAll.AutoSize = (bool) resources.GetObject("lnkHideAll.AutoSize");
            this.lnkHideAll.Dock = (System.Windows.Forms.DockStyle) resources.GetObject("lnkHideAll.Dock");
            this.lnkHideAll.Enabled = (bool) resources.GetObject("lnkHideAll.Enabled");
            this.lnkHideAll.Font = (Font) resources.GetObject("lnkHideAll.Font");
            this.lnkHideAll.Image = (Image) resources.GetObject("lnkHideAll.Image");
            this.lnkHideAll.ImageAlign = (ContentAlignment) resources.GetObject("lnkHideAll.ImageAlign");
            this.lnkHideAll.ImageIndex = (int) resources.GetObject("lnkHideAll.ImageIndex");
            this.lnkHideAll.ImeMode = (System.Windows.Forms.ImeMode) resources.GetObject("lnkHideAll.ImeMode");
            this.lnkHideAll.LinkArea = (System.Windows.Forms.LinkArea) resources.GetObject("lnkHideAll.LinkArea");
            this.lnkHideAll.Location = (Point) resources.GetObject("lnkHideAll.Location");
            this.lnkHideAll.Name = "lnkHideAll";
            this.lnkHideAll.RightToLeft = (System.Windows.Forms.RightToLeft) resources.GetObject("lnkHideAll.RightToLeft");
            this.lnkHideAll.Size = (Size) resources.GetObject("lnkHideAll.Size");
            this.lnkHideAll.TabIndex = (int) resources.GetObject("lnkHideAll.TabIndex");
            this.lnkHideAll.TabStop = true;
            this.lnkHideAll.Text = resources.GetString("lnkHideAll.Text");
            this.lnkHideAll.TextAlign = (ContentAlignment) resources.GetObject("lnkHideAll.TextAlign");
            this.lnkHideAll.Visible = (bool) resources.GetObject("lnkHideAll.Visible");
            this.lnkHideAll.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkHideAll_LinkClicked);
            this.btnOK.AccessibleDescription = resources.GetString("btnOK.AccessibleDescription");
            this.btnOK.AccessibleName = resources.GetString("btnOK.AccessibleName");
            this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles) resources.GetObject("btnOK.Anchor");
            this.btnOK.BackgroundImage = (Image) resources.GetObject("btnOK.BackgroundImage");
            this.btnOK.Dock = (System.Windows.Forms.DockStyle) resources.GetObject("btnOK.Dock");
            this.btnOK.Enabled = (bool) resources.GetObject("btnOK.Enabled");
            this.btnOK.FlatStyle = (FlatStyle) resources.GetObject("btnOK.FlatStyle");
            this.btnOK.Font = (Font) resources.GetObject("btnOK.Font");
            this.btnOK.Image = (Image) resources.GetObject("btnOK.Image");
            this.btnOK.ImageAlign = (ContentAlignment) resources.GetObject("btnOK.ImageAlign");
            this.btnOK.ImageIndex = (int) resources.GetObject("btnOK.ImageIndex");
            this.btnOK.ImeMode = (System.Windows.Forms.ImeMode) resources.GetObject("btnOK.ImeMode");
            this.btnOK.Location = (Point) resources.GetObject("btnOK.Location");
            this.btnOK.Name = "btnOK";
            this.btnOK.RightToLeft = (System.Windows.Forms.RightToLeft) resources.GetObject("btnOK.RightToLeft");
            this.btnOK.Size = (Size) resources.GetObject("btnOK.Size");
            this.btnOK.TabIndex = (int) resources.GetObject("btnOK.TabIndex");
            this.btnOK.Text = resources.GetString("btnOK.Text");
            this.btnOK.TextAlign = (ContentAlignment) resources.GetObject("btnOK.TextAlign");
            this.btnOK.Visible = (bool) resources.GetObject("btnOK.Visible");
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.AccessibleDescription = resources.GetString("btnCancel.AccessibleDescription");
            this.btnCancel.AccessibleName = resources.GetString("btnCancel.AccessibleName");
            this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles) resources.GetObject("btnCancel.Anchor");
            this.btnCancel.BackgroundImage = (Image) resources.GetObject("btnCancel.BackgroundImage");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Dock = (System.Windows.Forms.DockStyle) resources.GetObject("btnCancel.Dock");
            this.btnCancel.Enabled = (bool) resources.GetObject("btnCancel.Enabled");
            this.btnCancel.FlatStyle = (FlatStyle) resources.GetObject("btnCancel.FlatStyle");
            this.btnCancel.Font = (Font) resources.GetObject("btnCancel.Font");
            this.btnCancel.Image = (Image) resources.GetObject("btnCancel.Image");
            this.btnCancel.ImageAlign = (ContentAlignment) resources.GetObject("btnCancel.ImageAlign");
            this.btnCancel.ImageIndex = (int) resources.GetObject("btnCancel.ImageIndex");
            this.btnCancel.ImeMode = (System.Windows.Forms.ImeMode) resources.GetObject("btnCancel.ImeMode");
            this.btnCancel.Location = (Point) resources.GetObject("btnCancel.Location");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.RightToLeft = (System.Windows.Forms.RightToLeft) resources.GetObject("btnCancel.RightToLeft");
            this.btnCancel.Size = (Size) resources.GetObject("btnCancel.Size");
            this.btnCancel.TabIndex = (int) resources.GetObject("btnCancel.TabIndex");
            this.btnCancel.Text = resources.GetString("btnCancel.Text");
            this.btnCancel.TextAlign = (ContentAlignment) resources.GetObject("btnCancel.TextAlign");
            this.btnCancel.Visible = (bool) resources.GetObject("btnCancel.Visible");
            base.AcceptButton = this.btnOK;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = (Size) resources.GetObject("$this.AutoScaleBaseSize");
            this.AutoScroll = (bool) resources.GetObject("$this.AutoScroll");
            this.AutoScrollMargin = (Size) resources.GetObject("$this.AutoScrollMargin");
            this.AutoScrollMinSize = (Size) resources.GetObject("$this.AutoScrollMinSize");
            this.BackgroundImage = (Image) resources.GetObject("$this.BackgroundImage");
            base.CancelButton = this.btnCancel;
            this.ClientSize = (Size) resources.GetObject("$this.ClientSize");
            base.ControlBox = false;
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.groupBox1);
            this.Enabled = (bool) resources.GetObject("$this.Enabled");
            this.Font = (Font) resources.GetObject("$this.Font");
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            this.ImeMode = (System.Windows.Forms.ImeMode) resources.GetObject("$this.ImeMode");
            this.Location = (Point) resources.GetObject("$this.Location");
            this.MaximumSize = (Size) resources.GetObject("$this.MaximumSize");
            base.MinimizeBox = false;
            this.MinimumSize = (Size) resources.GetObject("$this.MinimumSize");
            base.Name = "TypeSelection";
            this.RightToLeft = (System.Windows.Forms.RightToLeft) resources.GetObject("$this.RightToLeft");
            base.ShowInTaskbar = false;
            base.StartPosition = (FormStartPosition) resources.GetObject("$this.StartPosition");
            this.Text = resources.GetString("$this.Text");
            this.groupBox1.ResumeLayout(false);
            this.dgTypeShow.EndInit();
            base.ResumeLayout(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // OnOK returns true in every case, so OK always closes with DialogResult.OK.
            if (this.OnOK(false))
            {
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        private bool OnOK(bool bImport)
        {
            // Uses the smaller of the row count and the list count. For example, with three list
            // entries and two rows, only two entries are written.
            int count = this.m_TypesList.Count;
            if (this.dtTypeTable.Rows.Count < this.m_TypesList.Count)
            {
                count = this.dtTypeTable.Rows.Count;
            }
            for (int i = 0; i < count; i++)
            {
                // Column 0 holds the name and column 1 the flag, so the write matches by key
                // rather than position. The indexer replaces an existing key's value and adds any
                // name not yet present.
                this.m_TypesList[this.dtTypeTable.Rows[i][0]] = this.dtTypeTable.Rows[i][1];
            }
            return true;
        }

        private void InitDataTypeShowGrid()
        {
            this.dgTypeShow.Enabled = true;
            this.dgTypeShow.AlternatingBackColor = Color.AliceBlue;
            this.dgTypeShow.ColumnHeadersVisible = true;
            this.dsTypeNames = new DataSet(this.DATASET_NAME);
            // Builds a read-only string column for the name and an editable Boolean column for the
            // flag, so users can only toggle flags.
            this.dtTypeTable = new DataTable(this.DATATABLE_NAME);
            this.dsTypeNames.Tables.Add(this.dtTypeTable);
            DataColumn column = null;
            column = this.dtTypeTable.Columns.Add();
            column.ColumnName = this.COLUMN_DATATYPE_NAME;
            column.DefaultValue = string.Empty;
            column.DataType = Type.GetType("System.String");
            column.ReadOnly = true;
            column = this.dtTypeTable.Columns.Add();
            column.ColumnName = this.COLUMN_SHOW_NAME;
            column.DefaultValue = "true";
            column.DataType = Type.GetType("System.Boolean");
            column.ReadOnly = false;
            DataGridTableStyle tableStyle = new DataGridTableStyle();
            tableStyle.MappingName = this.DATATABLE_NAME;
            tableStyle.RowHeadersVisible = false;
            tableStyle.RowHeaderWidth = 20;
            tableStyle.ColumnHeadersVisible = false;
            tableStyle.RowHeaderWidth = 10;
            tableStyle.AlternatingBackColor = Color.AliceBlue;
            DataGridTextBoxColumn typeColumn = new DataGridTextBoxColumn();
            typeColumn.MappingName = this.COLUMN_DATATYPE_NAME;
            typeColumn.HeaderText = this.m_RM.GetString("TITLE_COLUMN_DATATYPE_NAME");
            typeColumn.Width = 155;
            typeColumn.TextBox.BackColor = Color.White;
            typeColumn.TextBox.Enabled = false;
            tableStyle.GridColumnStyles.Add(typeColumn);
            DataGridBoolColumn showColumn = new DataGridBoolColumn();
            showColumn.MappingName = this.COLUMN_SHOW_NAME;
            showColumn.HeaderText = this.m_RM.GetString("TITLE_COLUMN_SHOW_NAME");
            showColumn.Width = 110;
            // Keeps the checkbox two-state so no DBNull reaches the list, where the bool cast on
            // the next rebuild would fail.
            showColumn.AllowNull = false;
            tableStyle.GridColumnStyles.Add(showColumn);
            this.dgTypeShow.TableStyles.Clear();
            this.dgTypeShow.TableStyles.Add(tableStyle);
            this.dgTypeShow.SetDataBinding(this.dsTypeNames, this.DATATABLE_NAME);
        }

        /// <summary>
        /// Only stores the reference; the grid shows nothing new until UpdateDataTypeShowGrid is
        /// called.
        /// </summary>
        public void SetDataTypesShowList(SortedList sListDataTypes)
        {
            this.m_TypesList = sListDataTypes;
        }

        public SortedList GetDataTypesShowList()
        {
            return this.m_TypesList;
        }

        public void UpdateDataTypeShowGrid()
        {
            base.SuspendLayout();
            this.dtTypeTable.DefaultView.AllowNew = false;
            // Requires that InitDataTypeShowGrid has run. The style is held here so it can be
            // re-added after the clear below.
            DataGridTableStyle style = this.dgTypeShow.TableStyles[0];
            this.dgTypeShow.DataSource = null;
            if (this.dtTypeTable.Rows.Count > 0)
            {
                this.dtTypeTable.Rows.Clear();
            }
            // Rows follow the list's index order, which is sorted by key.
            for (int i = 0; i < this.m_TypesList.Count; i++)
            {
                DataRow row = this.dtTypeTable.NewRow();
                row[0] = this.m_TypesList.GetKey(i);
                row[1] = (bool) this.m_TypesList.GetByIndex(i);
                this.dtTypeTable.Rows.Add(row);
            }
            this.dtTypeTable.DefaultView.AllowNew = false;
            this.dgTypeShow.TableStyles.Clear();
            style.ReadOnly = false;
            this.dgTypeShow.TableStyles.Add(style);
            // A fresh view with adding and deleting disabled replaces the earlier binding. The
            // style still maps because the view carries the table's name.
            DataView view = new DataView(this.dtTypeTable);
            view.AllowNew = false;
            view.AllowDelete = false;
            this.dgTypeShow.DataSource = view;
            base.ResumeLayout();
        }

        private void lnkShowAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Writes straight to the list, not just the grid, so the change remains even if the
            // dialog is then cancelled. The rebuild also drops any checkbox edits not yet copied
            // back by OK.
            for (int i = 0; i < this.m_TypesList.Count; i++)
            {
                this.m_TypesList.SetByIndex(i, true);
            }
            this.UpdateDataTypeShowGrid();
        }

        private void lnkHideAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same as Show all, but clears every flag.
            for (int i = 0; i < this.m_TypesList.Count; i++)
            {
                this.m_TypesList.SetByIndex(i, false);
            }
            this.UpdateDataTypeShowGrid();
        }
    }
}
