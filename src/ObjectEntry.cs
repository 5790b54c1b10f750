/*
 * A dialog that collects an object name, a 32-bit object ID, a 16-bit object type and one member
 * (name, 16-bit ID and data type), then writes them into a DriverStorage. The caller first calls
 * Initialize to supply the storage and choose add or edit mode. It may then prefill the fields
 * with SetObjectTypeInfo and SetMemberInfo before showing the form. OK runs OnOK, which validates
 * the input and changes the storage, and the form closes with DialogResult.OK only when OnOK
 * returns true. In edit mode only the member name and data type can change, by replacing the
 * member that has the same ID.
 */
using System;
using System.Windows.Forms;

namespace BradeVel.Drivers.GARRITRO_SAPS
{
    /// <summary>
    /// Summary description for ObjectEntry.
    /// </summary>
    public class ObjectEntry : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.GroupBox grpObjectType;
        private System.Windows.Forms.TextBox txtObjectName;
        private System.Windows.Forms.Label lblObjectName;
        private System.Windows.Forms.Label lblObjectType;
        private System.Windows.Forms.Label lblObjectID;
        private System.Windows.Forms.GroupBox grpMemberEntry;
		private System.Windows.Forms.Label lblMemberID;
		private System.Windows.Forms.Label lblMemberName;
        private System.Windows.Forms.Label lblMemberType;
        private System.Windows.Forms.TextBox txtMemberName;
        private System.Windows.Forms.ComboBox cmbMemberType;
        private HexNumericUpDown udObjectType;
		private HexNumericUpDown udObjectID;
		private HexNumericUpDown udMemberID;

        /// <summary>
        /// Supplies the dialog titles and the error message texts shown by OnOK.
        /// </summary>
        private System.Resources.ResourceManager m_RM;
        /// <summary>
        /// Set only by Initialize, and OnOK dereferences it without a null check, so Initialize
        /// must run before OK is pressed.
        /// </summary>
        private DriverStorage m_DriverStorage;
        private ObjectTypeEntry m_ObjectTypeEntry;
        private MemberEntry m_MemberEntry;
        /// <summary>
        /// Chooses both the enabled state of the identity fields and which branch of OnOK runs.
        /// </summary>
        private bool m_bIsEditMode;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ObjectEntry()
        {
            // Runs first because every control configured below is created here.
            InitializeComponent();

            // create the resource manager
			string strRMName = string.Format("{0}.String", GetType().Namespace);
			// The base name is the namespace plus ".String", which resolves to
			// "BradeVel.Drivers.GARRITRO_SAPS.String" for this class.
			m_RM = new System.Resources.ResourceManager(strRMName, System.Reflection.Assembly.GetExecutingAssembly());

            // Initialize the hexnumericupdown controls
            udObjectID.Minimum = 0;
            // The (uint) cast in OnOK cannot overflow.
            udObjectID.Maximum = uint.MaxValue;
            udObjectType.Minimum = 0;
            // This matches the (ushort) casts of object type and member ID in OnOK.
            udObjectType.Maximum = ushort.MaxValue;
            udMemberID.Minimum = 0;
			udMemberID.Maximum = ushort.MaxValue; 
            udObjectID.Use32BitValue = true;
            udObjectType.Use32BitValue = false;
            udMemberID.Use32BitValue = false;
            udObjectID.Value = 1;
            udObjectID.Value = 0;

            // create the object type and its members
            m_ObjectTypeEntry = new ObjectTypeEntry();
            m_MemberEntry = new MemberEntry();

            // Fills the data type list and selects WORD as the default.
            InitMemberType();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectEntry));
            this.grpMemberEntry = new System.Windows.Forms.GroupBox();
			this.udMemberID = new HexNumericUpDown();
			this.lblMemberID = new System.Windows.Forms.Label();
			this.cmbMemberType = new System.Windows.Forms.ComboBox();
			this.txtMemberName = new System.Windows.Forms.TextBox();
			this.lblMemberName = new System.Windows.Forms.Label();
			this.lblMemberType = new System.Windows.Forms.Label();
			this.btOK = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.grpObjectType = new System.Windows.Forms.GroupBox();
			this.udObjectID = new HexNumericUpDown();
			this.udObjectType = new HexNumericUpDown();
			this.txtObjectName = new System.Windows.Forms.TextBox();
			this.lblObjectName = new System.Windows.Forms.Label();
			this.lblObjectType = new System.Windows.Forms.Label();
			this.lblObjectID = new System.Windows.Forms.Label();
            this.grpMemberEntry.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udMemberID)).BeginInit();
            this.grpObjectType.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udObjectID)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udObjectType)).BeginInit();
            this.SuspendLayout();
            // 
            // grpMemberEntry
            // 
            resources.ApplyResources(this.grpMemberEntry, "grpMemberEntry");
			this.grpMemberEntry.Controls.Add(this.udMemberID);
			this.grpMemberEntry.Controls.Add(this.lblMemberID);
			this.grpMemberEntry.Controls.Add(this.cmbMemberType);
            this.grpMemberEntry.Controls.Add(this.txtMemberName);
            this.grpMemberEntry.Controls.Add(this.lblMemberName);
            this.grpMemberEntry.Controls.Add(this.lblMemberType);
            this.grpMemberEntry.Name = "grpMemberEntry";
            this.grpMemberEntry.TabStop = false;
			// 
			// udMemberID
			// 
			resources.ApplyResources(this.udMemberID, "udMemberID");
			this.udMemberID.Hexadecimal = true;
			this.udMemberID.Name = "udMemberID";
			this.udMemberID.Validating += new System.ComponentModel.CancelEventHandler(this.udMemberID_Validating);
			// 
			// lblMemberID
			// 
			resources.ApplyResources(this.lblMemberID, "lblMemberID");
			this.lblMemberID.Name = "lblMemberID";
			// 
			// cmbMemberType
			// 
			resources.ApplyResources(this.cmbMemberType, "cmbMemberType");
			this.cmbMemberType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbMemberType.Name = "cmbMemberType";
			// 
			// txtMemberName
			// 
			resources.ApplyResources(this.txtMemberName, "txtMemberName");
			this.txtMemberName.Name = "txtMemberName";
			// 
			// lblMemberName
			// 
			resources.ApplyResources(this.lblMemberName, "lblMemberName");
			this.lblMemberName.Name = "lblMemberName";
			// 
			// lblMemberType
			// 
			resources.ApplyResources(this.lblMemberType, "lblMemberType");
			this.lblMemberType.Name = "lblMemberType";
			// 
			// btOK
			// 
			resources.ApplyResources(this.btOK, "btOK");
			this.btOK.Name = "btOK";
			this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // grpObjectType
            // 
            resources.ApplyResources(this.grpObjectType, "grpObjectType");
			this.grpObjectType.Controls.Add(this.udObjectID);
			this.grpObjectType.Controls.Add(this.udObjectType);
            this.grpObjectType.Controls.Add(this.txtObjectName);
            this.grpObjectType.Controls.Add(this.lblObjectName);
            this.grpObjectType.Controls.Add(this.lblObjectType);
            this.grpObjectType.Controls.Add(this.lblObjectID);
            this.grpObjectType.Name = "grpObjectType";
            this.grpObjectType.TabStop = false;
			// 
			// udObjectID
			// 
			resources.ApplyResources(this.udObjectID, "udObjectID");
			this.udObjectID.Hexadecimal = true;
			this.udObjectID.Name = "udObjectID";
			this.udObjectID.Validating += new System.ComponentModel.CancelEventHandler(this.udObjectID_Validating);
			// 
			// udObjectType
			// 
			resources.ApplyResources(this.udObjectType, "udObjectType");
			this.udObjectType.Hexadecimal = true;
			this.udObjectType.Name = "udObjectType";
			this.udObjectType.Validating += new System.ComponentModel.CancelEventHandler(this.udObjectType_Validating);
			// 
			// txtObjectName
			// 
			resources.ApplyResources(this.txtObjectName, "txtObjectName");
			this.txtObjectName.Name = "txtObjectName";
			// 
			// lblObjectName
			// 
			resources.ApplyResources(this.lblObjectName, "lblObjectName");
			this.lblObjectName.Name = "lblObjectName";
			// 
			// lblObjectType
			// 
			resources.ApplyResources(this.lblObjectType, "lblObjectType");
			this.lblObjectType.Name = "lblObjectType";
			// 
			// lblObjectID
			// 
			resources.ApplyResources(this.lblObjectID, "lblObjectID");
			this.lblObjectID.Name = "lblObjectID";
			// 
			// ObjectEntry
			// 
			this.AcceptButton = this.btOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.CancelButton = this.btCancel;
			this.Controls.Add(this.grpObjectType);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.grpMemberEntry);
			this.Controls.Add(this.btCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ObjectEntry";
			this.ShowInTaskbar = false;
			this.Validating += new System.ComponentModel.CancelEventHandler(this.udMemberID_Validating);
			this.grpMemberEntry.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.udMemberID)).EndInit();
			this.grpObjectType.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.udObjectID)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udObjectType)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// Initialize the member type.
        /// </summary>
        private void InitMemberType()
        {
            cmbMemberType.Items.Clear();
            // Adds one name for each enum value from TYPE_BOOL up to but excluding TYPE_MAX, so
            // the list depends on how the enum is ordered.
            for( int i=(int)GARRITRO_SAPSDef.GARRITRO_SAPS_DATAPOINT_TYPES.TYPE_BOOL; i<(int)GARRITRO_SAPSDef.GARRITRO_SAPS_DATAPOINT_TYPES.TYPE_MAX; i++ ) 
                cmbMemberType.Items.Add(GARRITRO_SAPSDef.DATAPOINT_TYPE_NAMES[i]);
			// Sorting after the items are added reorders them alphabetically, so an item's
			// position no longer matches its enum value. For this reason, selection and OnOK work
			// through the type name rather than the item index.
			cmbMemberType.Sorted = true;
			cmbMemberType.SelectedItem = GARRITRO_SAPSDef.GetDataTypeName((int)GARRITRO_SAPSDef.GARRITRO_SAPS_DATAPOINT_TYPES.TYPE_WORD);
        }

        /// <summary>
        /// Initializes the object entry with the provided information.
        /// </summary>
        /// <param name="oDriverStorage">Driver storage</param>
        /// <param name="bIsEditMode">Specifies if we are in a edit mode.</param>
        public void Initialize(DriverStorage oDriverStorage, bool bIsEditMode)
        {
            // OnOK calls into this storage for name validation, lookups and changes.
            m_DriverStorage = oDriverStorage;
            m_bIsEditMode = bIsEditMode;

            if (m_bIsEditMode) this.Text = m_RM.GetString("TITLE_DATAPOINT_EDIT");
            else this.Text = m_RM.GetString("TITLE_DATAPOINT_ADD");

            // In edit mode the object name, object ID, object type and member ID are locked. The
            // member ID then acts as the key that OnOK uses to find the member to replace.
            txtObjectName.Enabled = !bIsEditMode;
            udObjectID.Enabled = !bIsEditMode;
            udObjectType.Enabled = !bIsEditMode;
            udMemberID.Enabled = !bIsEditMode;
        }

        /// <summary>
        /// Sets the object name, object ID, and object type.
        /// </summary>
        /// <param name="strName">Name of the object</param>
        /// <param name="iObjID">Object ID</param>
        /// <param name="usObjType">Object type</param>
        public void SetObjectTypeInfo(string strName, uint iObjID, ushort usObjType)
        {
            txtObjectName.Text = strName;
            // The constructor ranges cover every uint and ushort, so these assignments always fall
            // within Minimum..Maximum.
            udObjectID.Value = iObjID;
            udObjectType.Value = usObjType;
        }

        /// <summary>
        /// Sets the member name, member ID, and data type.
        /// </summary>
        /// <param name="strName">Member name</param>
        /// <param name="usMemID">Member ID</param>
        /// <param name="usDataType">Data type</param>
        public void SetMemberInfo(string strName, ushort usMemID, ushort usDataType)
        {
            txtMemberName.Text = strName;
            udMemberID.Value = usMemID;
            // Selection is by name because the sorted list has no fixed index for each type.
            cmbMemberType.SelectedItem = GARRITRO_SAPSDef.GetDataTypeName(usDataType);
        }

        /// <summary>
        /// OK button is clicked.
        /// </summary>
        private bool OnOK()
        {
			// Each failed check returns false, which keeps the dialog open, and moves focus to the
			// offending field. These range checks repeat the clamping that the Validating handlers
			// perform.
			if( udObjectID.Value<udObjectID.Minimum || udObjectID.Value>udObjectID.Maximum )
			{
				udObjectID.Focus();
				return false;
			}
            if( udObjectType.Value<udObjectType.Minimum || udObjectType.Value>udObjectType.Maximum )
            {
                udObjectType.Focus();
                return false;
            }
            if( udMemberID.Value<udMemberID.Minimum || udMemberID.Value>udMemberID.Maximum )
            {
                udMemberID.Focus();
                return false;
            }
            // The same IsValidName rule applies to both the object name and the member name.
            if (!m_DriverStorage.IsValidName(txtObjectName.Text))
            {
                MessageBox.Show(this, 
					 m_RM.GetString("IOI_MSG_ILLEGAL_OBJECT_NAME"),
					 m_RM.GetString("TITLE_DATAPOINT"),
					 MessageBoxButtons.OK,
					 MessageBoxIcon.Error);
                txtObjectName.Focus();
                return false;
            }
            if( !m_DriverStorage.IsValidName(txtMemberName.Text) )
            {
                MessageBox.Show(this, 
					 m_RM.GetString("IOI_MSG_ILLEGAL_MEMBER_NAME"),
					 m_RM.GetString("TITLE_DATAPOINT"),
					 MessageBoxButtons.OK,
					 MessageBoxIcon.Error);
                txtMemberName.Focus();
                return false;
            }
			int iGARRITROType=GARRITRO_SAPSDef.StringToDataPointType((string)cmbMemberType.SelectedItem);
			// A result of -1 means the selected text is not recognised as a data point type.
			if( iGARRITROType==-1 )
			{
				cmbMemberType.Focus();
				return false;
			}
			// get all the parameters
			uint uiObjectID = (uint)udObjectID.Value;
			ushort usObjectType = (ushort)udObjectType.Value;
			ushort usMemberID = (ushort)udMemberID.Value;

			// we need to find the object type first
			int iObjectType = m_DriverStorage.GetObjectIndex(txtObjectName.Text);
			int iObjectTypeID = m_DriverStorage.GetObjectIndex(uiObjectID, usObjectType);
			// The two indices differ when the name and the ID pair point to different objects, or
			// when only one of them exists. For example, if the name matches index 2 and the pair
			// matches nothing (-1), the dialog reports a conflict with entry 2 and accepts
			// nothing.
			if( iObjectType!=iObjectTypeID )
			{
				// eaither the name or the id is mapped to another object
				// make sure they point at the same thing
				ObjectTypeEntry oEntry=null;
				// The entry found by name is the one named in the message; the entry found by ID
				// pair is used only when the name is unknown.
				if( iObjectType!=-1 ) oEntry=m_DriverStorage.GetObjectTypeEntry(iObjectType);
				else if( iObjectTypeID!=-1 ) oEntry=m_DriverStorage.GetObjectTypeEntry(iObjectTypeID);
				if( oEntry!=null )
				{
					string strMessage=string.Format(m_RM.GetString("IOI_MSG_OBJECT_EXISTS"), oEntry.ObjectName, oEntry.ObjectInfoString());
					MessageBox.Show(this, 
						strMessage,
						m_RM.GetString("TITLE_DATAPOINT"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return false;
				}
			}
			// the returned object type must be unique
			if( iObjectType==-1 )
			{
				// the object type does not exist, create it
				if( m_bIsEditMode ) return false;
				ObjectTypeEntry oObjTypeEntry = new ObjectTypeEntry(txtObjectName.Text, uiObjectID, usObjectType);
				oObjTypeEntry.AddMemberInfo(txtMemberName.Text, usMemberID, (ushort)iGARRITROType);
				// A new object type is stored already holding its first member.
				m_DriverStorage.AddObjectType(oObjTypeEntry);
			}
			else
			{
				// the object type already exists, find the object type
				ObjectTypeEntry oObjTypeEntry = m_DriverStorage.GetObjectTypeEntry(iObjectType);
				// check the member 
				ushort usPrevMemberID=0;
				if( !m_bIsEditMode )
				{
					// In add mode a member must be new in both its ID and its name within this
					// object type.
					if( oObjTypeEntry.IsMemberExist(usMemberID) )
					{
                        MessageBox.Show(this, 
							 m_RM.GetString("IOI_MSG_MEMBER_ID_EXISTS"),
							 m_RM.GetString("TITLE_DATAPOINT"),
							 MessageBoxButtons.OK,
							 MessageBoxIcon.Error);
						return false;
					}
					if( oObjTypeEntry.IsMemberNameExist(txtMemberName.Text, ref usPrevMemberID) )
					{
						MessageBox.Show(this, 
							m_RM.GetString("IOI_MSG_MEMBER_NAME_EXISTS"),
							m_RM.GetString("TITLE_DATAPOINT"),
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
						return false;
					}
					// The member is added to the entry returned by storage, and no further storage
					// call follows.
					oObjTypeEntry.AddMemberInfo(txtMemberName.Text, usMemberID, (ushort)iGARRITROType);
				}
				else
				{
					// A name clash counts only when the name belongs to a different member ID. For
					// example, editing member 0x0002 while keeping its current name passes,
					// because usPrevMemberID is also 0x0002.
					if( oObjTypeEntry.IsMemberNameExist(txtMemberName.Text, ref usPrevMemberID)
						&& usPrevMemberID!=usMemberID )
					{
						MessageBox.Show(this, 
							m_RM.GetString("IOI_MSG_MEMBER_NAME_EXISTS"),
							m_RM.GetString("TITLE_DATAPOINT"),
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
						return false;
					}
					if( oObjTypeEntry.IsMemberExist(usMemberID) )
					{
						// Remove then add replaces the member under the same ID with the new name
						// and data type.
						oObjTypeEntry.RemoveMemberInfo(usMemberID);
						oObjTypeEntry.AddMemberInfo(txtMemberName.Text, usMemberID, (ushort)iGARRITROType);
						return true;
					}
					// Reached when the locked member ID does not exist in this object type;
					// nothing changes and the dialog stays open.
					return false;
				}
			}
            return true;
        }
        private void btOK_Click(object sender, System.EventArgs e)
        {
            // On failure the dialog stays open so the user can correct the field that OnOK
            // focused.
            if( !OnOK() ) return;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        private void btCancel_Click(object sender, System.EventArgs e)
        {
            // btCancel is also the form's CancelButton, so the Escape key reaches the same result.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private void udObjectType_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clamps an out-of-range entry to the nearest bound when the control loses focus,
            // instead of rejecting it.
            if( udObjectType.Value<udObjectType.Minimum ) udObjectType.Value = udObjectType.Minimum;
            else if( udObjectType.Value>udObjectType.Maximum ) udObjectType.Value = udObjectType.Maximum;
        }
        private void udObjectID_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
			if( udObjectID.Value<udObjectID.Minimum ) udObjectID.Value = udObjectID.Minimum;
			else if( udObjectID.Value>udObjectID.Maximum ) udObjectID.Value = udObjectID.Maximum;
        }
        /// <summary>
        /// Besides the member ID control, this handler is also attached to the form's own
        /// Validating event, so the member ID is clamped when the form validates too.
        /// </summary>
        private void udMemberID_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if(udMemberID.Value<udMemberID.Minimum) udMemberID.Value = udMemberID.Minimum;
            else if(udMemberID.Value>udMemberID.Maximum) udMemberID.Value = udMemberID.Maximum;
        }
    }
}
