/*
 * A driver settings panel lets the user pick a target, whose ID and name pairs come from an XML
 * file beside the assembly, and pick or create a data point file held in an EXTFile.
 * DoDataExchange is the entry point. On load it reads the EXT data and the current model from
 * m_api, then the target ID. On save it offers to delete an unused model, writes the model, file
 * name and target ID back to m_api and saves the EXT file. m_HTTargets is shared:
 * ReadTargetFromFile fills it, and the target methods map between IDs and names through it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using System.Xml;
using System.Reflection;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.GARRITRO_SAPS
{
	/// <summary>
	/// Summary description for MachineSIOControl.
	/// </summary>
	public partial class MachineSIOControl : DriverControl
	{
		private System.Windows.Forms.GroupBox grpTargetSettings;
		private System.Windows.Forms.Label lblTarget;
		private System.Windows.Forms.ComboBox cmbTarget;
		private System.Windows.Forms.Label lblDataPoint;
		private System.Windows.Forms.ComboBox cmbDataPoint;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnEdit;

		private ResourceManager m_RM;
		/// <summary>
		/// Keys are uint target IDs and values are display names; names are matched
		/// case-insensitively to turn a combo selection back into an ID.
		/// </summary>
		private Hashtable m_HTTargets;
		private uint m_uiTargetID;
		private EXTFile m_EXTFile;
		private GARRITRO_SAPS_Config m_GARRITROConfig;
		/// <summary>
		/// Index of the selected model in m_EXTFile; every loop here examines only index 0, so in
		/// practice this is 0.
		/// </summary>
		private ushort m_CurModel = 0;
		/// <summary>
		/// Set after a new data point is created or the selection changes; with m_bForceSaveEXTData
		/// it decides at save time whether "model" is reset to -1.
		/// </summary>
		private bool m_bNewChangeTagData = false;
		private bool m_bForceSaveEXTData = false;
		private bool m_bEnableEdit = true;
		private bool m_bShowedMessage = false;

		public MachineSIOControl()
		{
			InitializeComponent();

			Group = "guimachinesio";

			// Registers the target label text as the title shown for the target ID property.
			m_TitleTbl[string.Format("[node],{0}",GARRITRO_SAPSDef.GARRITRO_SAPS_PROP_TARGETID)] = lblTarget.Text;

			string str = string.Format("{0}.String", this.GetType().Namespace);
			// Resource base name is the namespace plus ".String"; every message box text comes
			// from here.
			m_RM = new ResourceManager(str, Assembly.GetExecutingAssembly());

			m_uiTargetID = GARRITRO_SAPSDef.GARRITRO_SAPS_TARGETID_DEFAULT;
			m_HTTargets = new Hashtable();

			m_GARRITROConfig = new GARRITRO_SAPS_Config();
			m_EXTFile = new EXTFile();
			m_EXTFile.m_ulMaxEXTFileSize = m_GARRITROConfig.m_ulMaxEXTFileSize;
		}

		public override string Group {
			get { return base.Group; }
			set {
				// Fills the data point list and applies edit permission before the base setter
				// stores the group.
				if (m_api != null) {
					//In DRIVERCONFIGURATION MES, this setting return null(Because m_api was not initialized).

					LoadDataPointFileList();
					SetExtEdit();
				}
				base.Group = value;
			}
		}

		public override uint DoDataExchange(bool bSave)
		{
			if (bSave) {
				//Delete no using data point file
				string mdl_name;
				int used;
				for (ushort i = 0; i < 1; i++) {
					m_EXTFile.GetEXTModelInfo(i, out mdl_name, out used);
					// A model that has a name but a use count below 1 is treated as unused and the
					// user is asked to delete it.
					if ((mdl_name != null) && (mdl_name.Length > 0) && (used < 1)) {
						string info = string.Format(m_RM.GetString("MSG_DATAPOINT_DELETE_FILE"), mdl_name);
						if (MessageBox.Show(info, m_RM.GetString("TITLE_DATAPOINT_DELETE_FILE"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
							// Answering No aborts the whole save with uint.MaxValue, so nothing is
							// written to m_api or the file.
							return uint.MaxValue;
						}
						m_EXTFile.DeleteModel(i);
						LoadDataPointFileList();
						// When the deleted model was the current one, mdl_name still holds the
						// deleted name.
						if (m_CurModel != i) {
							mdl_name = m_EXTFile.GetModelName(m_CurModel);
						}
						cmbDataPoint.SelectedItem = mdl_name;
					}
				}

				if (DDX_DataPointFileList(bSave) != 0) {
					return uint.MaxValue;
				}

				// "model" becomes -1 unless a data point was newly created or changed without the
				// force flag, e.g. right after NewDataPoint.
				if (!m_bNewChangeTagData || m_bForceSaveEXTData) {
					m_api[string.Format("[node],{0}", "model")] = -1;
				}

				//Save current file name
				DDX_Text(bSave, cmbDataPoint, string.Format("[node],{0}",GARRITRO_SAPSDef.INT_EXT_FILE_NAME));

				//Write down data point file
				m_EXTFile.SaveEXTFile();
			}
			else {
				m_EXTFile.LoadEXTFile(m_api, 1);

				string value = (string)m_api[string.Format("[node],{0}", "model")];
				// A missing or non-numeric value leaves m_CurModel unchanged, which is 0 on first
				// use.
				try {
					m_CurModel = ushort.Parse(value);
				}
				catch { }

				if (m_CurModel < 1) {
					DDX_DataPointFileList(bSave);
				}
			}
			// Both paths end here, so the target exchange result is the method's result.
			return DDX_TargetID(bSave);
		}

		private void ReadTargetFromFile()
		{
			try {
				m_HTTargets.Clear();
				Assembly assembly = Assembly.GetAssembly(this.GetType());
				string sPath = string.Format("{0}{1}", Path.GetDirectoryName(assembly.Location), Path.DirectorySeparatorChar);
				sPath += GARRITRO_SAPSDef.GARRITRO_SAPS_TARGET_CONF_FILE;
				if (File.Exists(sPath)) {
					XmlTextReader xr = null;
					try {
						xr = new XmlTextReader(sPath);
						// With no resolver, external DTDs and entities are not fetched while
						// reading.
						xr.XmlResolver = null;

						bool bFind = false;
						// Skips ahead to the first SAPHIRTargets element; without one, no targets
						// are read.
						while (xr.Read() && !bFind) {
							if (xr.NodeType == XmlNodeType.Element) {
								if (string.Compare(xr.Name, "SAPHIRTargets", false) == 0) {
									bFind = true;
									break;
								}
							}
						}

						if (bFind) {
							xr.MoveToContent();

							string str;
							string sWK;
							uint uiID = 0;

							while (!xr.EOF) {
								if (!xr.Read()) {
									break;
								}

								uiID = 0;
								str = string.Empty;
								switch (xr.NodeType) {
									case XmlNodeType.Element:
										// Only Target elements with exactly one attribute are
										// used; a second attribute makes the element be ignored.
										if ((xr.Name == "Target")&& (xr.AttributeCount == 1)) {
											try {
												uiID = uint.Parse(xr.GetAttribute("ID"));
												sWK = xr.ReadString();
												// Commas in the name become slashes, e.g. "A,B" is
												// shown as "A/B".
												str = sWK.Replace(",", "/");
											}
											catch (Exception) {
												// An ID that is missing, non-numeric or out of uint
												// range skips just this element.
												continue;
											}

											try {
												// For a duplicate ID the first name wins.
												if (!m_HTTargets.ContainsKey(uiID)) {
													m_HTTargets.Add(uiID, str);
												}
											}
											catch (Exception) {
												continue;
											}
										}
										break;

									case XmlNodeType.Text:
										break;

									case XmlNodeType.CDATA:
										break;

									case XmlNodeType.ProcessingInstruction:
										break;

									case XmlNodeType.Comment:
										break;

									case XmlNodeType.DocumentType:
										break;

									case XmlNodeType.Whitespace:
										break;

									case XmlNodeType.SignificantWhitespace:
										break;

									case XmlNodeType.EndElement:
										break;

									case XmlNodeType.EntityReference:
										break;

									case XmlNodeType.Entity:
										break;

									case XmlNodeType.XmlDeclaration:
										break;
								}
							}
						}
					}
					finally {
						if (xr != null) {
							xr.Close();
							xr = null;
						}
					}
				}
			}
			catch (Exception) {
			}

			//if target file is not read, set initial value.
			if (m_HTTargets.Count < 1) {
				// Any read failure or empty file leaves one default target so the combo is never
				// empty.
				m_HTTargets.Add((uint)GARRITRO_SAPSDef.GARRITRO_SAPS_TARGETID_DEFAULT, GARRITRO_SAPSDef.GARRITRO_SAPS_DEFAULT_TARGET_NAME);
			}
		}

		private uint DDX_TargetID(bool bSave)
		{
			string sValue;
			IDictionaryEnumerator enumerator = m_HTTargets.GetEnumerator();

			if (bSave) {
				//Editing save to api

				if (cmbTarget.SelectedIndex == -1) {
					return uint.MaxValue;
				}
				// The selected name is mapped back to its ID by a case-insensitive search; no
				// selection or no match fails with uint.MaxValue.
				sValue = (string)cmbTarget.SelectedItem;

				while(enumerator.MoveNext()) {
					if (string.Compare((string)enumerator.Value, sValue, true) == 0) {
						m_api[string.Format("[node],{0}", GARRITRO_SAPSDef.GARRITRO_SAPS_PROP_TARGETID)] = enumerator.Key.ToString();
						return 0;
					}
				}
				return uint.MaxValue;
			}

			//load from api
			sValue = (string)m_api[string.Format("[node],{0}", GARRITRO_SAPSDef.GARRITRO_SAPS_PROP_TARGETID)];
			try {
				// Parsed as ushort, so an ID above 65535 or a non-numeric value falls back to the
				// default.
				m_uiTargetID = ushort.Parse(sValue);
			} catch(Exception) {
				m_uiTargetID = GARRITRO_SAPSDef.GARRITRO_SAPS_TARGETID_DEFAULT;
			}

			UpdateTargets();
			if (m_IsSummary) {
				AddSummary(string.Format("[node],{0}",GARRITRO_SAPSDef.GARRITRO_SAPS_PROP_TARGETID), cmbTarget.Text);
			}
			return 0;
		}

		private void UpdateTargets()
		{
			if (m_HTTargets.Count < 1) {
				// The file is read only when the table is empty, so later calls reuse the cached
				// targets.
				ReadTargetFromFile();
			}
			if (!m_HTTargets.ContainsKey(m_uiTargetID)) {
				// An ID absent from the file is added under the missing-target name with the ID in
				// brackets, e.g. ID 7 gives the name plus "[7]", so the stored value stays
				// selectable.
				m_HTTargets.Add(m_uiTargetID, GARRITRO_SAPSDef.GARRITRO_SAPS_MISSING_TARGET_NAME + "[" + m_uiTargetID + "]");
			}

			cmbTarget.Items.Clear();
			IDictionaryEnumerator enumerator = m_HTTargets.GetEnumerator();
			while(enumerator.MoveNext()) {
				// The combo is Sorted, so entries appear alphabetically regardless of hashtable
				// order.
				cmbTarget.Items.Add(enumerator.Value);
			}
			if (m_HTTargets.ContainsKey(m_uiTargetID)) {
				cmbTarget.SelectedItem = m_HTTargets[m_uiTargetID];
			}
		}

		private void LoadDataPointFileList()
		{
			cmbDataPoint.Items.Clear();
			string fname;
			for (int i = 0; i < 1; i++) {
				fname = m_EXTFile.GetModelName(i);
				if (!string.IsNullOrEmpty(fname)) {
					cmbDataPoint.Items.Add(fname);
				}
			}

			// With a file listed, Edit is offered and New is not; with none, only New is offered,
			// so at most one data point file exists.
			if (cmbDataPoint.Items.Count > 0) {
				cmbDataPoint.Enabled = true;
				btnNew.Enabled = false;
				btnEdit.Enabled = true;
			} else {
				cmbDataPoint.Enabled = false;
				btnNew.Enabled = true;
				btnEdit.Enabled = false;
			}
		}

		/// <summary>
		/// Exchanges the "model" value, using sWK to map combo positions to model indices as
		/// strings; any exception returns uint.MaxValue.
		/// </summary>
		private uint DDX_DataPointFileList(bool bSave)
		{
			int iValid = 0;
			try {
				if (cmbDataPoint.Items.Count < 1) {
					LoadDataPointFileList();
				}

				int iWinValid = cmbDataPoint.Items.Count;

				if (bSave) {
					// On save an empty list or no selection shows a warning, moves focus to New
					// and fails.
					if ((iWinValid == 0) || (cmbDataPoint.SelectedIndex == -1)) {
						MessageBox.Show(m_RM.GetString("NO_DATAPOINT_ERROR"), m_RM.GetString("DATAPOINT_ERROR_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						btnNew.Focus();
						return uint.MaxValue;
					}
				}

				string[] sWK = new string[iWinValid];

				int i;
				for (i = 0; i < 1; i++) {
					// The length check avoids writing into a zero-length array when the combo is
					// empty on load.
					if (m_EXTFile.IsValidModel(i) && (sWK.Length > 0)) {
						sWK[iValid++] = i.ToString();
					}
					if (iValid == iWinValid) {
						break;
					}
				}

				// In summary mode only a summary line is added and m_api is not written.
				if(m_IsSummary){
					AddSummary(lblDataPoint.Text,cmbDataPoint.Text);
				}else {
					DDX_Combo(bSave, cmbDataPoint, string.Format("[node],{0}","model"), sWK);
				}

				return 0;
			}
			catch (Exception) {
			}
			return uint.MaxValue;
		}

		private void NewDataPoint(bool bImport)
		{
			DriverStorage driverData = new DriverStorage();
			// A new model entry is created in m_EXTFile before the dialog opens.
			driverData.InitNew(m_EXTFile);

			IOIEntryList dlg = new IOIEntryList();
			INIT_RET_VALUE iRet = dlg.Initialize(m_EXTFile, m_GARRITROConfig, driverData.Model, driverData.Name, bImport, true);
			if (iRet != INIT_RET_VALUE.FAILED) {
				// VALID_NO_DLG accepts the data point without showing the dialog.
				if ((iRet == INIT_RET_VALUE.VALID_NO_DLG) || (dlg.ShowDialog() == DialogResult.OK)) {
					LoadDataPointFileList();
					cmbDataPoint.SelectedItem = m_EXTFile.GetModelName(driverData.Model);
					m_bNewChangeTagData = true;
					return;
				}
			}
			// On failure or cancel the model created above is deleted so no empty entry remains.
			m_EXTFile.DeleteModel(driverData.Model);
		}

		private void EditDataPoint(bool bImport)
		{
			IOIEntryList dlg = new IOIEntryList();
			// m_bEnableEdit is passed to the dialog, which opens the current model read-only when
			// editing is not allowed.
			INIT_RET_VALUE iRet = dlg.Initialize(m_EXTFile, m_GARRITROConfig, m_CurModel, m_EXTFile.GetModelName(m_CurModel), bImport, m_bEnableEdit);
			if (iRet != INIT_RET_VALUE.FAILED) {
				if ((iRet == INIT_RET_VALUE.VALID_NO_DLG) || (dlg.ShowDialog() == DialogResult.OK)) {
					LoadDataPointFileList();
					cmbDataPoint.SelectedItem = m_EXTFile.GetModelName(m_CurModel);
				}
			}
		}

		private void cmbTarget_SelectedValueChanged(object sender, System.EventArgs e)
		{
			IDictionaryEnumerator enumerator = m_HTTargets.GetEnumerator();
			while(enumerator.MoveNext()) {
				if (string.Compare((string)cmbTarget.SelectedItem, (string)enumerator.Value, true) == 0) {
					// No matching name leaves m_uiTargetID unchanged.
					m_uiTargetID = (uint)enumerator.Key;
					break;
				}
			}
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			NewDataPoint(false);
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			EditDataPoint(false);
		}

		private void cmbDataPoint_SelectedValueChanged(object sender, System.EventArgs e)
		{
			string sName;
			int iUse = 0;
			ushort okModel = 0;
			for (ushort i = 0; i < 1; i++) {
				m_EXTFile.GetEXTModelInfo(i, out sName, out iUse);
				// If no name matches, okModel stays 0.
				if (sName == (string)cmbDataPoint.SelectedItem) {
					okModel = i;
					break;
				}
			}

			if (m_CurModel != okModel) {
				// References move to the new model only if the old one is released; both flags are
				// then set so the next save resets "model" to -1.
				if (m_EXTFile.ReleaseModel(m_CurModel)) {
					m_EXTFile.AddRefModel(okModel);
					m_CurModel = okModel;
					m_bNewChangeTagData = true;
					m_bForceSaveEXTData = true;
				}
			} else if (iUse == 0) {
				// The same model with a use count of 0 gets a reference added here.
				m_EXTFile.AddRefModel(okModel);
				//forcing data save in DML case
				m_bNewChangeTagData = true;
				m_bForceSaveEXTData = true;
			}

			if (cmbDataPoint.SelectedIndex == -1) {
				btnEdit.Enabled = false;
			}
			else {
				btnEdit.Enabled = true;
			}
		}

		private void SetExtEdit()
		{
			m_bEnableEdit = DriverProperty.IsEditableExtFile(m_api);
			// When the EXT file is not editable, New is disabled and Edit is relabelled with the
			// view text.
			if (!m_bEnableEdit) {
				btnNew.Enabled = false;
				btnEdit.Text = m_RM.GetString("DATAPOINT_EDIT_VIEW");
				cmbDataPoint.DropDownStyle = ComboBoxStyle.DropDownList;
			}
		}

		// The message is shown on first paint, because DoDataExchange can't find the parent window position.
		private void MachineSIOControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Runs once, only in read-only mode and outside summary view, then disables the data
			// point controls.
			if (!m_bShowedMessage && !m_bEnableEdit && !m_IsSummary) {
				m_bShowedMessage = true;
				cmbDataPoint.Enabled = m_bEnableEdit;
				btnNew.Enabled = m_bEnableEdit;
				// The caption joins the resource "Name" string with the application name from
				// m_api.
				MessageBox.Show(string.Format(m_RM.GetString("IOI_MSG_NATIVE_PS"), lblDataPoint.Text), m_RM.GetString("Name") + " : " + m_api["@string@appname"].ToString(), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
	}
}
