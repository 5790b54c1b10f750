/*
 * Keeps an in-memory copy of per-model extension data and its index entries, read once from the
 * driver API by LoadEXTFile and written back by SaveEXTFile. Each slot pairs a data block with a
 * name and a reference counter, and the index entry for slot N is stored as "counter,name". Edits
 * mark a slot changed so that only changed slots are saved. AddRefModel and ReleaseModel move the
 * slot counter and the stored DriverStorage.RefCount together.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.GARRITRO_SAPS
{
	public class EXTFile
	{
		private int m_ModelNo_Max = 0;
		/// <summary>
		/// There is one slot per model number; m_bChanged decides whether SaveEXTFile writes the
		/// slot.
		/// </summary>
		private struct EXTFileInfo
		{
			public string m_strName;
			public int m_Counter;
			public bool m_bChanged;
			public byte[] m_FileData;
		}

		private EXTFileInfo[] m_ExtFileInfo = null;
		private IDriverAPIs m_api = null;
		private bool m_bEXTFileLoaded = false;

		private bool m_bEnableEdit = true;

		private ResourceManager m_RM = null;

		/// <summary>
		/// Upper bound in bytes for all slot data plus the header, checked by CheckEXTFileSize.
		/// </summary>
		public uint m_ulMaxEXTFileSize;  

		public EXTFile()
		{
			m_ModelNo_Max = 0;
			m_api = null;
			m_ExtFileInfo = null;
			m_bEXTFileLoaded = false;

			string resourceName = string.Format("{0}.String", GetType().Namespace);
			m_RM = new ResourceManager(resourceName, Assembly.GetExecutingAssembly());

			m_ulMaxEXTFileSize = GARRITRO_SAPS_Config.EXT_FILE_DEFULT_SIZE;
		}

		/// <summary>
		/// Loads slots 0 through MaxModelNumber, so MaxModelNumber 1 gives two slots. A second call
		/// returns true without reloading. Any exception leaves the loaded flag false and returns
		/// false; SaveEXTFile, GetEXTModelInfo, IsValidModel and SetModelName then do nothing or
		/// return false.
		/// </summary>
		public bool LoadEXTFile (IDriverAPIs api, int MaxModelNumber)
		{
			int Model;
			ulong extfilesize = 0;

			try
			{   
				if ( api == null || MaxModelNumber < 1 )
					return false;
		
				if ( m_bEXTFileLoaded == true )
				  return true;

				m_ModelNo_Max = MaxModelNumber;
				m_api = api;
				m_ExtFileInfo = new EXTFileInfo[m_ModelNo_Max+1];
     
				for(Model = 0;Model <= m_ModelNo_Max; Model++)
				{

					m_api.GetExtFileData((ushort)Model, ref extfilesize, ref m_ExtFileInfo[Model].m_FileData);

					GetEXTModelIndexerInfo(Model, out m_ExtFileInfo[Model].m_strName, out m_ExtFileInfo[Model].m_Counter);
					m_ExtFileInfo[Model].m_bChanged = false;
				}

				m_bEnableEdit = DriverProperty.IsEditableExtFile (m_api);

				m_bEXTFileLoaded = true;

				return true;
			}
			catch(Exception)
			{
				// Do nothing
			}

			return false;
		}
  

		/// <summary>
		/// Writes only the slots marked changed, and writes nothing when loading failed or the edit
		/// flag is off. Data is written from offset 0.
		/// </summary>
		public void SaveEXTFile()
		{
			
			if( m_bEXTFileLoaded == false || m_api == null)
				return;

			if ( m_bEnableEdit == false )
				return;

			for(int Model = 0; Model <= m_ModelNo_Max; Model++)
			{
				if(m_ExtFileInfo[Model].m_bChanged == true)
				{
					m_api[GARRITRO_SAPSDef.EXT_FILE_MODEL + Model.ToString()] = m_ExtFileInfo[Model].m_Counter.ToString() + "," + m_ExtFileInfo[Model].m_strName;
					ulong offset = 0;
					m_api.SetExtFileData((ushort)Model, ref offset, m_ExtFileInfo[Model].m_FileData);
				}
			}
		}

		public void GetDataBytes(int model, out byte[] tagDataBytes)
		{                            
			tagDataBytes = m_ExtFileInfo[model].m_FileData;
		}

		public void SetDataBytes(int model, byte[] tagDataBytes)
		{
			m_ExtFileInfo[model].m_FileData = tagDataBytes;
			m_ExtFileInfo[model].m_bChanged = true; 
		}

		/// <summary>
		/// Resetting the counter to 0 and the name to empty makes the slot eligible for
		/// GetNextModelInfo again.
		/// </summary>
		public void DeleteModel(ushort model)
		{
			m_ExtFileInfo[model].m_FileData = DriverStorage.GetInitTagDataBytes();
			
			m_ExtFileInfo[model].m_Counter = 0;
			m_ExtFileInfo[model].m_strName = String.Empty; 
			m_ExtFileInfo[model].m_bChanged = true;
		}
  
		/// <summary>
		/// Parses "counter,name"; for example, "3,Data1" gives 3 and "Data1". With no comma, a
		/// non-numeric counter, or a counter outside 1..16, the counter is 0 and the name null.
		/// </summary>
		private void GetEXTModelIndexerInfo(int Model, out string FileName, out int Counter)
		{
			FileName = null;
			Counter = 0;

			string strModelInfo = GARRITRO_SAPSDef.EXT_FILE_MODEL + Model.ToString();
			if((m_api == null) || (m_api[strModelInfo] == null))
			{
				return;
			}

			string strInfo = m_api[strModelInfo].ToString();
			int Index =  strInfo.IndexOf(',');
			if(Index  == -1)
			{
				return;
			}

			string strCounter = strInfo.Substring(0, Index);
			
			try 
			{
				Counter = int.Parse(strCounter);	
			}
			catch 
			{}

			if((Counter <= 0) || (Counter > 16))
			{
				Counter = 0;
				return;
			}

			FileName = strInfo.Substring(Index + 1);
		}
 
		public bool GetEXTModelInfo( int Model, out string FileName, out int Counter)
		{
			FileName = null;
			Counter = 0;

			if(m_bEXTFileLoaded == false )
				return false;

			Counter = m_ExtFileInfo[Model].m_Counter;
			FileName = m_ExtFileInfo[Model].m_strName;

			if(Counter <= 0)
				return false; 

			return true;
		}

		public bool IsValidModel(int model)
		{
			if(m_bEXTFileLoaded == false)
				return false;

			if(m_ExtFileInfo[model].m_Counter <= 0)
				return false;

			return true;
		}

		public bool SetModelName(int model, string name)
		{
			if(m_bEXTFileLoaded == false)
				return false;

			m_ExtFileInfo[model].m_strName = name;
			m_ExtFileInfo[model].m_bChanged = true;
			return true;
		}

		public string GetModelName(int model)
		{
			if ( model < m_ExtFileInfo.Length )
				return m_ExtFileInfo[model].m_strName;
			else
				return null;
		}

		/// <summary>
		/// Sums the header and every other slot's data, leaving out Model because NewSize replaces
		/// it, then adds NewSize. Integer division rounds the overrun down, so an overrun under one
		/// unit would show 0; it is raised to 1 for the message.
		/// </summary>
		public bool CheckEXTFileSize(int Model, uint NewSize)
		{  
				uint extfilesize = GARRITRO_SAPSDef.EXTFileHeaderSize;

				for (int i = 0; i <= m_ModelNo_Max; i++)
				{
					if(m_ExtFileInfo[i].m_FileData != null)
					{
				        if( i != Model)
							extfilesize += (uint)m_ExtFileInfo[i].m_FileData.Length;
					}
				}

				if ( (extfilesize + NewSize) > m_ulMaxEXTFileSize )
				{
					uint max = m_ulMaxEXTFileSize / GARRITRO_SAPS_Config.EXT_FILE_SIZE_1KB;
					uint over = (extfilesize + NewSize - m_ulMaxEXTFileSize) / GARRITRO_SAPS_Config.EXT_FILE_SIZE_1KB;
					if ( over < 1 ) over = 1;
					string strMessage = string.Format(m_RM.GetString("MSG_DATAPOINT_FILE_SIZE"), max, over);
					MessageBox.Show(strMessage, m_RM.GetString("TITLE_DATAPOINT"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}

				return true;

		}

		/// <summary>
		/// Formats the resource pattern with increasing numbers until the name is unused in any
		/// slot.
		/// </summary>
		public void GetNextName (out string strName)
		{
			int i = 1;
			string strFormat = m_RM.GetString("DATAPOINT_FILENAME");
			strName = string.Format(strFormat, i);
			while ( IsNameInUse(strName) == true )
			{
				strName = string.Format(strFormat, i++);
			}
		}

		public bool IsNameInUse (string strName)
		{
			for ( int i = 0; i < m_ExtFileInfo.Length; i++ )
				if ( string.Compare(m_ExtFileInfo[i].m_strName, strName, true) == 0 )
					return true;
			return false;
		}

		private bool IsValidFirstChar (string strName)
		{
			char c = strName[0];
			return (('A' <= c && c<= 'Z') || ('a' <= c && c <= 'z'));
		}

		public bool IsNameValid (string strName, bool bSilent)
		{
			// Rejects names with leading or trailing whitespace, empty names and names longer than
			// MaxDSNameLength; bSilent suppresses the warning.
			if ( String.Compare (strName, strName.Trim()) != 0 ||
				strName.Length == 0 || strName.Length > GARRITRO_SAPSDef.MaxDSNameLength )
			{
				if ( !bSilent )
					MessageBox.Show(m_RM.GetString("MSG_DATAPOINT_FILE_NAME_ERROR"), m_RM.GetString("TITLE_DATAPOINT"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Picks the lowest slot, slot 0 included, whose counter is 0 or less and whose name is
		/// empty, and proposes a fresh name for it. When no slot is free, it warns and returns slot
		/// 0 with an empty name and false.
		/// </summary>
		public bool GetNextModelInfo(out ushort model, out string strName)
		{
			model = 0;
			while ( model < m_ExtFileInfo.Length )
			{
				if ( m_ExtFileInfo[model].m_Counter <= 0 )
				{
					if ( m_ExtFileInfo[model].m_strName == null || m_ExtFileInfo[model].m_strName.Length <= 0 )
					{
						GetNextName(out strName);
						return true;
					}
				}
				model++;
			}

			MessageBox.Show(m_RM.GetString("MSG_DATAPOINT_DATA_LIMIT"), m_RM.GetString("TITLE_DATAPOINT"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			model = 0;
			strName = "";
			return false;
		}

		public void AddRefModel(ushort model)
		{
			if(model < 0 || model >= m_ExtFileInfo.Length)
				return;

			// Both counters rise together, and the slot is then marked so that SaveEXTFile writes
			// the change.
			m_ExtFileInfo[model].m_Counter++;

			DriverStorage ext = new DriverStorage();
			ext.Load(this, model);
			ext.RefCount++;
			ext.Save(this);

			m_ExtFileInfo[model].m_bChanged = true;
		}

		public bool ReleaseModel(ushort model)
		{

			// Slot 0 is never released; the call reports success without changing anything. A
			// counter already at 0 is not decremented, yet the slot is still marked changed.
			if(model == 0)
				return true;

			if(model >= m_ExtFileInfo.Length)
				return false;

			if(m_ExtFileInfo[model].m_Counter > 0)
			{
				m_ExtFileInfo[model].m_Counter--;
				
				DriverStorage ext = new DriverStorage();
				ext.Load(this, model);
				ext.RefCount--;
				ext.Save(this);
			}

			m_ExtFileInfo[model].m_bChanged = true;

			return true;
		}

	}
}
