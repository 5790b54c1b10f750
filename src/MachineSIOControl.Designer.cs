namespace BradeVel.Drivers.GARRITRO_SAPS
{
	partial class MachineSIOControl
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MachineSIOControl));
			this.grpTargetSettings = new System.Windows.Forms.GroupBox();
			this.cmbDataPoint = new System.Windows.Forms.ComboBox();
			this.lblDataPoint = new System.Windows.Forms.Label();
			this.cmbTarget = new System.Windows.Forms.ComboBox();
			this.lblTarget = new System.Windows.Forms.Label();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.grpTargetSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpTargetSettings
			// 
			this.grpTargetSettings.AccessibleDescription = resources.GetString("grpTargetSettings.AccessibleDescription");
			this.grpTargetSettings.AccessibleName = resources.GetString("grpTargetSettings.AccessibleName");
			this.grpTargetSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpTargetSettings.Anchor")));
			this.grpTargetSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpTargetSettings.BackgroundImage")));
			this.grpTargetSettings.Controls.Add(this.cmbDataPoint);
			this.grpTargetSettings.Controls.Add(this.lblDataPoint);
			this.grpTargetSettings.Controls.Add(this.cmbTarget);
			this.grpTargetSettings.Controls.Add(this.lblTarget);
			this.grpTargetSettings.Controls.Add(this.btnNew);
			this.grpTargetSettings.Controls.Add(this.btnEdit);
			this.grpTargetSettings.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpTargetSettings.Dock")));
			this.grpTargetSettings.Enabled = ((bool)(resources.GetObject("grpTargetSettings.Enabled")));
			this.grpTargetSettings.Font = ((System.Drawing.Font)(resources.GetObject("grpTargetSettings.Font")));
			this.grpTargetSettings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpTargetSettings.ImeMode")));
			this.grpTargetSettings.Location = ((System.Drawing.Point)(resources.GetObject("grpTargetSettings.Location")));
			this.grpTargetSettings.Name = "grpTargetSettings";
			this.grpTargetSettings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpTargetSettings.RightToLeft")));
			this.grpTargetSettings.Size = ((System.Drawing.Size)(resources.GetObject("grpTargetSettings.Size")));
			this.grpTargetSettings.TabIndex = ((int)(resources.GetObject("grpTargetSettings.TabIndex")));
			this.grpTargetSettings.TabStop = false;
			this.grpTargetSettings.Text = resources.GetString("grpTargetSettings.Text");
			this.grpTargetSettings.Visible = ((bool)(resources.GetObject("grpTargetSettings.Visible")));
			// 
			// cmbDataPoint
			// 
			this.cmbDataPoint.AccessibleDescription = resources.GetString("cmbDataPoint.AccessibleDescription");
			this.cmbDataPoint.AccessibleName = resources.GetString("cmbDataPoint.AccessibleName");
			this.cmbDataPoint.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbDataPoint.Anchor")));
			this.cmbDataPoint.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbDataPoint.BackgroundImage")));
			this.cmbDataPoint.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbDataPoint.Dock")));
			this.cmbDataPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDataPoint.Enabled = ((bool)(resources.GetObject("cmbDataPoint.Enabled")));
			this.cmbDataPoint.Font = ((System.Drawing.Font)(resources.GetObject("cmbDataPoint.Font")));
			this.cmbDataPoint.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbDataPoint.ImeMode")));
			this.cmbDataPoint.IntegralHeight = ((bool)(resources.GetObject("cmbDataPoint.IntegralHeight")));
			this.cmbDataPoint.ItemHeight = ((int)(resources.GetObject("cmbDataPoint.ItemHeight")));
			this.cmbDataPoint.Location = ((System.Drawing.Point)(resources.GetObject("cmbDataPoint.Location")));
			this.cmbDataPoint.MaxDropDownItems = ((int)(resources.GetObject("cmbDataPoint.MaxDropDownItems")));
			this.cmbDataPoint.MaxLength = ((int)(resources.GetObject("cmbDataPoint.MaxLength")));
			this.cmbDataPoint.Name = "cmbDataPoint";
			this.cmbDataPoint.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbDataPoint.RightToLeft")));
			this.cmbDataPoint.Size = ((System.Drawing.Size)(resources.GetObject("cmbDataPoint.Size")));
			this.cmbDataPoint.Sorted = true;
			this.cmbDataPoint.TabIndex = ((int)(resources.GetObject("cmbDataPoint.TabIndex")));
			this.cmbDataPoint.Text = resources.GetString("cmbDataPoint.Text");
			this.cmbDataPoint.Visible = ((bool)(resources.GetObject("cmbDataPoint.Visible")));
			this.cmbDataPoint.SelectedValueChanged += new System.EventHandler(this.cmbDataPoint_SelectedValueChanged);
			// 
			// lblDataPoint
			// 
			this.lblDataPoint.AccessibleDescription = resources.GetString("lblDataPoint.AccessibleDescription");
			this.lblDataPoint.AccessibleName = resources.GetString("lblDataPoint.AccessibleName");
			this.lblDataPoint.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDataPoint.Anchor")));
			this.lblDataPoint.AutoSize = ((bool)(resources.GetObject("lblDataPoint.AutoSize")));
			this.lblDataPoint.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDataPoint.Dock")));
			this.lblDataPoint.Enabled = ((bool)(resources.GetObject("lblDataPoint.Enabled")));
			this.lblDataPoint.Font = ((System.Drawing.Font)(resources.GetObject("lblDataPoint.Font")));
			this.lblDataPoint.Image = ((System.Drawing.Image)(resources.GetObject("lblDataPoint.Image")));
			this.lblDataPoint.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDataPoint.ImageAlign")));
			this.lblDataPoint.ImageIndex = ((int)(resources.GetObject("lblDataPoint.ImageIndex")));
			this.lblDataPoint.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDataPoint.ImeMode")));
			this.lblDataPoint.Location = ((System.Drawing.Point)(resources.GetObject("lblDataPoint.Location")));
			this.lblDataPoint.Name = "lblDataPoint";
			this.lblDataPoint.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDataPoint.RightToLeft")));
			this.lblDataPoint.Size = ((System.Drawing.Size)(resources.GetObject("lblDataPoint.Size")));
			this.lblDataPoint.TabIndex = ((int)(resources.GetObject("lblDataPoint.TabIndex")));
			this.lblDataPoint.Text = resources.GetString("lblDataPoint.Text");
			this.lblDataPoint.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDataPoint.TextAlign")));
			this.lblDataPoint.Visible = ((bool)(resources.GetObject("lblDataPoint.Visible")));
			// 
			// cmbTarget
			// 
			this.cmbTarget.AccessibleDescription = resources.GetString("cmbTarget.AccessibleDescription");
			this.cmbTarget.AccessibleName = resources.GetString("cmbTarget.AccessibleName");
			this.cmbTarget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbTarget.Anchor")));
			this.cmbTarget.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbTarget.BackgroundImage")));
			this.cmbTarget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbTarget.Dock")));
			this.cmbTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTarget.Enabled = ((bool)(resources.GetObject("cmbTarget.Enabled")));
			this.cmbTarget.Font = ((System.Drawing.Font)(resources.GetObject("cmbTarget.Font")));
			this.cmbTarget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbTarget.ImeMode")));
			this.cmbTarget.IntegralHeight = ((bool)(resources.GetObject("cmbTarget.IntegralHeight")));
			this.cmbTarget.ItemHeight = ((int)(resources.GetObject("cmbTarget.ItemHeight")));
			this.cmbTarget.Location = ((System.Drawing.Point)(resources.GetObject("cmbTarget.Location")));
			this.cmbTarget.MaxDropDownItems = ((int)(resources.GetObject("cmbTarget.MaxDropDownItems")));
			this.cmbTarget.MaxLength = ((int)(resources.GetObject("cmbTarget.MaxLength")));
			this.cmbTarget.Name = "cmbTarget";
			this.cmbTarget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbTarget.RightToLeft")));
			this.cmbTarget.Size = ((System.Drawing.Size)(resources.GetObject("cmbTarget.Size")));
			this.cmbTarget.Sorted = true;
			this.cmbTarget.TabIndex = ((int)(resources.GetObject("cmbTarget.TabIndex")));
			this.cmbTarget.Text = resources.GetString("cmbTarget.Text");
			this.cmbTarget.Visible = ((bool)(resources.GetObject("cmbTarget.Visible")));
			this.cmbTarget.SelectedValueChanged += new System.EventHandler(this.cmbTarget_SelectedValueChanged);
			// 
			// lblTarget
			// 
			this.lblTarget.AccessibleDescription = resources.GetString("lblTarget.AccessibleDescription");
			this.lblTarget.AccessibleName = resources.GetString("lblTarget.AccessibleName");
			this.lblTarget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTarget.Anchor")));
			this.lblTarget.AutoSize = ((bool)(resources.GetObject("lblTarget.AutoSize")));
			this.lblTarget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTarget.Dock")));
			this.lblTarget.Enabled = ((bool)(resources.GetObject("lblTarget.Enabled")));
			this.lblTarget.Font = ((System.Drawing.Font)(resources.GetObject("lblTarget.Font")));
			this.lblTarget.Image = ((System.Drawing.Image)(resources.GetObject("lblTarget.Image")));
			this.lblTarget.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTarget.ImageAlign")));
			this.lblTarget.ImageIndex = ((int)(resources.GetObject("lblTarget.ImageIndex")));
			this.lblTarget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTarget.ImeMode")));
			this.lblTarget.Location = ((System.Drawing.Point)(resources.GetObject("lblTarget.Location")));
			this.lblTarget.Name = "lblTarget";
			this.lblTarget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTarget.RightToLeft")));
			this.lblTarget.Size = ((System.Drawing.Size)(resources.GetObject("lblTarget.Size")));
			this.lblTarget.TabIndex = ((int)(resources.GetObject("lblTarget.TabIndex")));
			this.lblTarget.Text = resources.GetString("lblTarget.Text");
			this.lblTarget.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTarget.TextAlign")));
			this.lblTarget.Visible = ((bool)(resources.GetObject("lblTarget.Visible")));
			// 
			// btnNew
			// 
			this.btnNew.AccessibleDescription = resources.GetString("btnNew.AccessibleDescription");
			this.btnNew.AccessibleName = resources.GetString("btnNew.AccessibleName");
			this.btnNew.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnNew.Anchor")));
			this.btnNew.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNew.BackgroundImage")));
			this.btnNew.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnNew.Dock")));
			this.btnNew.Enabled = ((bool)(resources.GetObject("btnNew.Enabled")));
			this.btnNew.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnNew.FlatStyle")));
			this.btnNew.Font = ((System.Drawing.Font)(resources.GetObject("btnNew.Font")));
			this.btnNew.Image = ((System.Drawing.Image)(resources.GetObject("btnNew.Image")));
			this.btnNew.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnNew.ImageAlign")));
			this.btnNew.ImageIndex = ((int)(resources.GetObject("btnNew.ImageIndex")));
			this.btnNew.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnNew.ImeMode")));
			this.btnNew.Location = ((System.Drawing.Point)(resources.GetObject("btnNew.Location")));
			this.btnNew.Name = "btnNew";
			this.btnNew.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnNew.RightToLeft")));
			this.btnNew.Size = ((System.Drawing.Size)(resources.GetObject("btnNew.Size")));
			this.btnNew.TabIndex = ((int)(resources.GetObject("btnNew.TabIndex")));
			this.btnNew.Text = resources.GetString("btnNew.Text");
			this.btnNew.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnNew.TextAlign")));
			this.btnNew.Visible = ((bool)(resources.GetObject("btnNew.Visible")));
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.AccessibleDescription = resources.GetString("btnEdit.AccessibleDescription");
			this.btnEdit.AccessibleName = resources.GetString("btnEdit.AccessibleName");
			this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnEdit.Anchor")));
			this.btnEdit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnEdit.BackgroundImage")));
			this.btnEdit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnEdit.Dock")));
			this.btnEdit.Enabled = ((bool)(resources.GetObject("btnEdit.Enabled")));
			this.btnEdit.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnEdit.FlatStyle")));
			this.btnEdit.Font = ((System.Drawing.Font)(resources.GetObject("btnEdit.Font")));
			this.btnEdit.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit.Image")));
			this.btnEdit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnEdit.ImageAlign")));
			this.btnEdit.ImageIndex = ((int)(resources.GetObject("btnEdit.ImageIndex")));
			this.btnEdit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnEdit.ImeMode")));
			this.btnEdit.Location = ((System.Drawing.Point)(resources.GetObject("btnEdit.Location")));
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnEdit.RightToLeft")));
			this.btnEdit.Size = ((System.Drawing.Size)(resources.GetObject("btnEdit.Size")));
			this.btnEdit.TabIndex = ((int)(resources.GetObject("btnEdit.TabIndex")));
			this.btnEdit.Text = resources.GetString("btnEdit.Text");
			this.btnEdit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnEdit.TextAlign")));
			this.btnEdit.Visible = ((bool)(resources.GetObject("btnEdit.Visible")));
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// MachineSIOControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.grpTargetSettings);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "MachineSIOControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MachineSIOControl_Paint);
			this.grpTargetSettings.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
