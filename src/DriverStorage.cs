/*
 * Stores a catalog of object types and their members for one model of an EXTFile as a single byte
 * array, and reads it back. DriverStorage.Save first sizes the whole record through
 * CalculateByteLength and each entry's SizeOf, then allocates it in one piece. It writes a header
 * (total size, version, ref count, fixed-width name and timestamp, type count), and each
 * ObjectTypeEntry and MemberEntry then writes itself at a shared running position. Load walks the
 * same layout in the same order, so the two must change together. Two hashtables map an object
 * type's name and its packed ID/type key to its list position, and AddObjectType and
 * DeleteDataPoint keep them in step with the list.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Globalization;

namespace BradeVel.Drivers.GARRITRO_SAPS
{
	/// <summary>
	/// One member of an object type. It is serialized as a padded, length-prefixed name followed by
	/// the ushort ID and the ushort data type.
	/// </summary>
	public class MemberEntry
	{
        private string	m_strName = "";
        private ushort	m_usMemberID = 0;
		private ushort	m_usDataType = 0;

		public string MemberName
		{
			get { return m_strName; }
			set
			{
				// A name longer than MaxNameLength is ignored without error and the old name
				// stays; a null value throws on Length.
				if (value.Length <= GARRITRO_SAPSDef.MaxNameLength)
					m_strName = value;
			}
		}
		public ushort MemberID
		{
			get { return m_usMemberID; }
			set { m_usMemberID = value; }
		}
		public ushort DataType
		{
			get { return m_usDataType; }
			set { m_usDataType = value; }
		}

		public override string ToString()
		{
			return MemberName;
		}

		// API

		public uint SizeOf()
		{
			// no padded at the end
			uint	uiLen = (uint)(DriverStorage.GetStringWriteLength(MemberName.Length) + Marshal.SizeOf(m_usMemberID) + Marshal.SizeOf(m_usDataType));
			// Example: the name "Speed" (5 chars) takes GetStringWriteLength(5) = 8 bytes, plus 2
			// for the ID and 2 for the type, giving 12.
			return uiLen;
		}

		/// <summary>
		/// Reads fields in exactly the order Save writes them; ReadString moves curPos past the
		/// name's padding, then each ushort takes 2 bytes in machine byte order.
		/// </summary>
		public void Load(ref int curPos, byte[] tagDataBytes)
		{
			DriverStorage.ReadString(out m_strName, ref curPos, ref tagDataBytes);

			m_usMemberID = BitConverter.ToUInt16(tagDataBytes, curPos);
			curPos += Marshal.SizeOf(m_usMemberID);
			m_usDataType = BitConverter.ToUInt16(tagDataBytes, curPos);
			curPos += Marshal.SizeOf(m_usDataType);
		}

		/// <summary>
		/// The caller must have sized tagDataBytes beforehand, normally through SizeOf; CopyTo
		/// throws rather than grow the array when it is too short.
		/// </summary>
		public void Save(ref int curPos, ref byte[] tagDataBytes)
		{
			DriverStorage.WriteString(MemberName, ref curPos, ref tagDataBytes);

			Byte[] data = BitConverter.GetBytes(m_usMemberID);
			data.CopyTo(tagDataBytes, curPos);
			curPos += data.Length;

			data = BitConverter.GetBytes(m_usDataType);
			data.CopyTo(tagDataBytes, curPos);
			curPos += data.Length;
		}
    }

    /// <summary>
    /// An object type holds a name, a 32-bit object ID, a 16-bit type and its members. The members
    /// are keyed by MemberID in a SortedList and are also indexed by name.
    /// </summary>
    public class ObjectTypeEntry
    {
        private string  m_strName = "";
		private uint	m_uiObjectID = 0;
		private ushort	m_usObjectType = 0;
        /// <summary>
        /// Keyed by the boxed ushort MemberID, so members iterate and save in ascending ID order.
        /// </summary>
        private SortedList m_MemberList = new SortedList();
        /// <summary>
        /// Maps member name to MemberID; AddMember and RemoveMemberInfo update it together with the
        /// sorted list, while assigning SortedMemberList replaces only the list.
        /// </summary>
        private Hashtable m_NameToID = new Hashtable();

		public ObjectTypeEntry() {}

		public ObjectTypeEntry(string strName, uint uiObjID, ushort usObjType)
		{
			m_strName = strName;
			m_uiObjectID = uiObjID;
			m_usObjectType = usObjType;
		}
				
        public string ObjectName
        {
            get { return m_strName; }
            set
            {
                if (value.Length <= GARRITRO_SAPSDef.MaxNameLength)
                    m_strName = value;
            }
        }

		public uint ObjectID
		{
			get { return m_uiObjectID; }
			set { m_uiObjectID = value; }
		}

		public ushort ObjectType
		{
			get { return m_usObjectType; }
			set { m_usObjectType = value; }
		}

		public ulong ObjectIDType
		{
			// Places the 32-bit ID in bits 16 to 47 and the type in the low 16 bits. Example: ID
			// 0x12 with type 0x3 gives 0x120003, so each ID/type pair gets its own key.
			get { return (((ulong)ObjectID << 16) | ObjectType); }
		}

		public SortedList SortedMemberList
		{
			get { return m_MemberList; }
			set { m_MemberList = value; }
		}
		
        public override string ToString()
        {
            return ObjectName;
        }

        public string ObjectInfoString()
        {
            // Example: type 3 and ID 0x12 produce "0x0003 0x00000012".
            return "0x" + ObjectType.ToString("X4") + " 0x" + ObjectID.ToString("X8");
        }

        // API

        public uint SizeOf()
        {
            // Counts the padded name, 4 bytes for the ID, 2 for the type and 2 for the member
            // count. Example: "Tank" gives 8 + 4 + 2 + 2 = 16 bytes before the members are added.
            uint	uiLen = (uint)(DriverStorage.GetStringWriteLength(ObjectName.Length) + 
                       Marshal.SizeOf(m_uiObjectID) + Marshal.SizeOf(m_usObjectType)
                       + Marshal.SizeOf((ushort)SortedMemberList.Count));
            for (int i=0; i<SortedMemberList.Count; i++)
                uiLen += ((MemberEntry)SortedMemberList.GetByIndex(i)).SizeOf();

            return uiLen;
        }

        public void Load(ref int curPos, byte[] tagDataBytes)
        {
			DriverStorage.ReadString(out m_strName, ref curPos, ref tagDataBytes);
            
            m_uiObjectID = BitConverter.ToUInt32(tagDataBytes, curPos);
            curPos += Marshal.SizeOf(m_uiObjectID);

			m_usObjectType = BitConverter.ToUInt16(tagDataBytes, curPos);
			curPos += Marshal.SizeOf(m_usObjectType);

            // The member count is stored as 16 bits, matching the ushort cast in Save.
            ushort  usCount = BitConverter.ToUInt16(tagDataBytes, curPos);
            curPos += Marshal.SizeOf(usCount);
            SortedMemberList.Clear();
            for (int i = 0; i < usCount; i++)
            {
                MemberEntry cMemberEntry = new MemberEntry();
                cMemberEntry.Load(ref curPos, tagDataBytes);
                // AddMemberInfo rejects an entry whose ID or name is already present, so such an
                // entry from the data is dropped even though curPos has already moved past it.
                AddMemberInfo(cMemberEntry);
            }
        }

        public void Save(ref int curPos, ref byte[] tagDataBytes)
        {
            DriverStorage.WriteString(ObjectName, ref curPos, ref tagDataBytes);

            Byte[] data = BitConverter.GetBytes(m_uiObjectID);
            data.CopyTo(tagDataBytes, curPos);
            curPos += data.Length;

            data = BitConverter.GetBytes(m_usObjectType);
            data.CopyTo(tagDataBytes, curPos);
			curPos += data.Length;

            // The count is cast to ushort to match the 2 bytes that Load and SizeOf expect.
            data = BitConverter.GetBytes((ushort)SortedMemberList.Count);
            data.CopyTo(tagDataBytes, curPos);
            curPos += data.Length;

            // Members are written in SortedList order, so a load followed by a save leaves them
            // sorted by ID whatever their order in the source bytes.
            for (int i = 0; i < SortedMemberList.Count; i++)
                ((MemberEntry)SortedMemberList.GetByIndex(i)).Save(ref curPos, ref tagDataBytes);
        }

        public bool IsMemberExist(ushort usMemberID)
        {
            return SortedMemberList.ContainsKey(usMemberID);
        }

        /// <summary>
        /// usMemberID is changed only when the name is found; on false it keeps the caller's value.
        /// </summary>
        public bool IsMemberNameExist(string strMemberName, ref ushort usMemberID)
        {
            if (m_NameToID.ContainsKey(strMemberName) == false)
                return false;

            usMemberID = (ushort)m_NameToID[strMemberName];
            return true;
        }

		/// <summary>
		/// Returns false and adds nothing when either the ID or the name is already used. The name
		/// is checked as passed, before the MemberName setter can refuse it.
		/// </summary>
		public bool AddMemberInfo(string strMemberName, ushort usMemberID, ushort usDataType)
		{
			if (IsMemberExist(usMemberID))
				return false;

			if (m_NameToID.ContainsKey(strMemberName))
				return false;

			MemberEntry cMemberEntry = new MemberEntry();
			cMemberEntry.MemberName = strMemberName;
			cMemberEntry.DataType = usDataType;
			cMemberEntry.MemberID = usMemberID;

			AddMember(cMemberEntry);

			return true;
		}

		public bool AddMemberInfo(MemberEntry cMemberEntry)
		{
			if (IsMemberExist(cMemberEntry.MemberID))
				return false;

			if (m_NameToID.ContainsKey(cMemberEntry.MemberName))
				return false;

			AddMember(cMemberEntry);

			return true;
		}

        /// <summary>
        /// Hashtable.Add and SortedList.Add both throw on a duplicate key, so callers check both
        /// maps first, as the AddMemberInfo overloads do.
        /// </summary>
        private void AddMember(MemberEntry cMemberEntry)
        {
            m_NameToID.Add(cMemberEntry.MemberName, cMemberEntry.MemberID);
            SortedMemberList.Add(cMemberEntry.MemberID, cMemberEntry);
        }

        /// <summary>
        /// An unknown ID leaves the entry unchanged. The name mapping is looked up through the
        /// stored entry, so it goes out together with the list entry.
        /// </summary>
        public void RemoveMemberInfo(ushort usMemberID)
        {
            if (SortedMemberList.ContainsKey(usMemberID))
            {
                MemberEntry cMemberEntry = (MemberEntry)SortedMemberList[usMemberID];
                if (m_NameToID.ContainsKey(cMemberEntry.MemberName))
                    m_NameToID.Remove(cMemberEntry.MemberName);

                SortedMemberList.Remove(usMemberID);
            }
        }
    }

	public partial class DriverStorage
    {
        // Database information
        private static uint	m_CurrentVersion = 0;

        // File based information
        private ushort      m_Model;

        // IDF based information
        private string      m_strName;
        private string      m_TimeStamp;
        private uint        m_RefCount;
        /// <summary>
        /// The order of this list is the order of the saved record. The two hashtables below map
        /// ObjectName and ObjectIDType to a position in it.
        /// </summary>
        private ArrayList   m_ObjectTypeList;
        private Hashtable   m_ObjectTypeNameToIndex;
        private Hashtable   m_ObjectIDTypeToIndex;

		ResourceManager m_RM;
		/// <summary>
		/// Upper limit on object types, read once from the configuration in the constructor.
		/// </summary>
		int				m_MaxDataPointCount;

		public string Name
		{
			get { return m_strName; }
			set
			{
				// A name longer than MaxDSNameLength is ignored, because WriteName writes exactly
				// that many characters.
				if (value.Length > GARRITRO_SAPSDef.MaxDSNameLength)
					return;
				m_strName = value;
			}
		}
		public string TimeStamp
		{
			get { return m_TimeStamp; }
			set
			{
				// 32 matches the fixed 32-character field that WriteTimeStamp writes and
				// ReadFixedString reads.
				if (value.Length > 32)
					return;
				m_TimeStamp = value;
			}
		}
        public ushort Model
        {
            get { return m_Model; }
        }
        public int ObjectTypeCount
        {
            get { return m_ObjectTypeList.Count; }
        }

        public uint RefCount
        {
            get { return m_RefCount;  }
            set { m_RefCount = value; }
        }

        // Helper methods
        public static void WriteString(string strData, ref int curPos, ref byte[] tagDataBytes)
        {
            // Writes one length byte, then each character truncated to its low 8 bits, then zero
            // bytes up to the padded length. Example: "ABCD" gives length byte 4, four chars and
            // three zeros, 8 bytes in all.
            int  nExtra;

            int  nLength = strData.Length;
            tagDataBytes[curPos] = (byte)nLength;
            curPos++;

            // The padded total includes the length byte, so 1 is subtracted to leave the count of
            // character and padding bytes.
            nExtra = GetStringWriteLength(nLength) - 1;
            for (int i = 0; i < nExtra; i++)
            {
                if (i < strData.Length)
                    tagDataBytes[curPos] = (byte)strData[i];
                else
                    tagDataBytes[curPos] = 0;
                curPos++;
            }
        }

        /// <summary>
        /// Reads the characters with a local cursor, then advances curPos by the full padded length
        /// so the padding is skipped. Each byte becomes a char in the range 0 to 255.
        /// </summary>
        public static void ReadString(out string strData, ref int curPos, ref byte[] tagDataBytes)
        {
            strData = "";
			int		pos = curPos;

			byte	length = tagDataBytes[pos];
			pos += 1;

			for (int i = 0; i < length; i++)
			{
				strData += (char)tagDataBytes[pos];
				pos++;
			}
			
			curPos += GetStringWriteLength(length);
        }

        public static int GetStringWriteLength(int length)
        {
			// 1 extra for preceding length and padded with 0 to align by 4
            length += 1;
            // Examples: length 5 becomes 6, the remainder is 2 and 2 is added, giving 8. Length 3
            // becomes 4 with no padding. An empty string still takes 4 bytes.
            byte remainder = (byte)(length % 4);
            if (remainder != 0)
                length += (byte)(4 - remainder);
            return length;
        }

        public DriverStorage()
        {
            m_ObjectTypeList = new ArrayList();
            m_ObjectTypeNameToIndex = new Hashtable();
            m_ObjectIDTypeToIndex = new Hashtable();

			// The resource base name is the namespace plus ".String" in this assembly;
			// CheckDataPointCount reads its message texts from it.
			String		resourceName = String.Format("{0}.String", GetType().Namespace);
			m_RM = new ResourceManager(resourceName, Assembly.GetExecutingAssembly());			

			// The configured limit is copied once, so later changes to the configuration do not
			// affect this instance.
			GARRITRO_SAPS_Config		cfg = new GARRITRO_SAPS_Config();
			m_MaxDataPointCount = cfg.m_MaxDataPointCount;
        }

        /// <summary>
        /// Takes the next model number and name from the file, clears the timestamp and saves at
        /// once, writing whatever object types the instance holds; a fresh instance holds none.
        /// </summary>
        public bool InitNew(EXTFile extFile)
		{
			ushort	usModel;
			string	strName;
			
			if (!extFile.GetNextModelInfo(out usModel, out strName))
				return false;
			
			m_Model = usModel;
			m_strName = strName;
			m_TimeStamp = "";

			return Save(extFile);
		}

		/// <summary>
		/// Builds a header-sized record with the size, version and a zero ref count; every byte
		/// after the ref count stays zero.
		/// </summary>
		public static byte[] GetInitTagDataBytes()
		{
			byte[]	newTag = new byte[GARRITRO_SAPSDef.SizeOfHeader];
			byte[]	data = null;
			int		curPos = 0;

			// set length = 144
			data = BitConverter.GetBytes(newTag.Length);
			data.CopyTo(newTag, curPos);
			curPos += data.Length;

			data = BitConverter.GetBytes(m_CurrentVersion);
			data.CopyTo(newTag, curPos);
			curPos += data.Length;

            uint ui_RefCount = 0;
            data = BitConverter.GetBytes(ui_RefCount);
            data.CopyTo(newTag, curPos);
            curPos += data.Length;

			return newTag;
		}

        /// <summary>
        /// Parses the record in the same field order Save writes it. It returns false for a version
        /// newer than m_CurrentVersion, after m_Model is set but before any other state changes.
        /// </summary>
        public bool Load(EXTFile extFile, ushort model)
        {
			m_Model = model;
			byte[]	tagDataBytes = null;
			extFile.GetDataBytes(m_Model, out tagDataBytes);
			int curPos = 0;

            uint    totalSize = BitConverter.ToUInt32(tagDataBytes, curPos);
            curPos += Marshal.SizeOf(totalSize);
            uint    dataVersion = BitConverter.ToUInt32(tagDataBytes, curPos);
            if (dataVersion > m_CurrentVersion) // can do up to current version only
                return false;
            curPos += Marshal.SizeOf(m_CurrentVersion);

            // Get m_RefCount
            m_RefCount = BitConverter.ToUInt32(tagDataBytes, curPos);
            curPos += Marshal.SizeOf(m_RefCount);

            ReadName(ref curPos, ref tagDataBytes);
            ReadTimeStamp(ref curPos, ref tagDataBytes);

            uint    uiCount = BitConverter.ToUInt32(tagDataBytes, curPos);
            curPos += Marshal.SizeOf(uiCount);
            // All three collections are cleared together, so indices restart at 0 as AddObjectType
            // assigns each one from the current count.
            m_ObjectTypeList.Clear();
            m_ObjectTypeNameToIndex.Clear();
            m_ObjectIDTypeToIndex.Clear();
            for (int i = 0; i < uiCount; i++)
            {
                ObjectTypeEntry cObjectTypeEntry = new ObjectTypeEntry();
                cObjectTypeEntry.Load(ref curPos, tagDataBytes);
                // AddObjectType overwrites map entries, so if the data repeats a name or ID/type,
                // the maps point at the later entry while both stay in the list.
                AddObjectType(cObjectTypeEntry);
            }

            return true;
        }

        public bool CheckObjectTypeCount()
        {
            return CheckDataPointCount(ObjectTypeCount);
        }

		/// <summary>
		/// When over the limit, shows a modal Stop message box and returns false. Example: limit
		/// 100 and newCount 103 format the message with 100 and 3.
		/// </summary>
		public bool CheckDataPointCount(int newCount)
        {
			if (newCount > m_MaxDataPointCount)
            {
				String	strFmt = m_RM.GetString("IOI_MSG_DATAPOINT_COUNT_EXCEED");
				String	msg = String.Format(strFmt, m_MaxDataPointCount, newCount - m_MaxDataPointCount);

                MessageBox.Show(msg, m_RM.GetString("TITLE_DATAPOINT"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same check as CheckDataPointCount, including its message box.
        /// </summary>
        public bool IsDataPointCountWithinLimit(int newCount)
        {
            return CheckDataPointCount(newCount);
        }

		/// <summary>
		/// Nothing is written to the file unless both the size check and the type-count check pass.
		/// The timestamp is refreshed on every successful save, and the field order must mirror
		/// Load.
		/// </summary>
		public bool Save(EXTFile extFile)
        {
            uint	totalSize = CalculateByteLength();
			byte[]	newTag = new byte[totalSize];
            byte[]  data;
			int curPos = 0;

            // Check tag size
            if (!extFile.CheckEXTFileSize(m_Model, totalSize))
				return false;

			// check DataPoint count
			if (!CheckObjectTypeCount())
				return false;

            // New tag data bytes
            data = BitConverter.GetBytes(totalSize);
            data.CopyTo(newTag, curPos);
            curPos += data.Length;

            data = BitConverter.GetBytes(m_CurrentVersion);
            data.CopyTo(newTag, curPos);
            curPos += data.Length;

            data = BitConverter.GetBytes(m_RefCount);
            data.CopyTo(newTag, curPos);
            curPos += data.Length;

            WriteName(ref curPos, ref newTag);

			TimeStamp = DateTime.Now.ToString("u", DateTimeFormatInfo.InvariantInfo /* to be same across locales for DB */ );
            WriteTimeStamp(ref curPos, ref newTag);
            // ObjectTypeCount is an int, so it takes 4 bytes, matching the uint that Load reads
            // back.
            data = BitConverter.GetBytes(ObjectTypeCount);
            data.CopyTo(newTag, curPos);
            curPos += data.Length;

            foreach (ObjectTypeEntry cObjectTypeEntry in m_ObjectTypeList)
                cObjectTypeEntry.Save(ref curPos, ref newTag);

            // Bytes after the last entry, the alignment padding from CalculateByteLength, stay
            // zero from the allocation.
            extFile.SetDataBytes(m_Model, newTag);

            return true;
        }

        public ulong GetObjectIDType(uint iObjID, ushort usObjType)
        {
            // Same packing as ObjectTypeEntry.ObjectIDType, so the keys match those stored in
            // m_ObjectIDTypeToIndex.
            return (((ulong)iObjID << 16) | usObjType);
		}

		/// <summary>
		/// The ID/type key is tried first and the name only when no key matches; the result is -1
		/// when neither is found or a lookup throws.
		/// </summary>
		public int GetObjectIndex(string strObjName, uint iObjID, ushort usObjType)
		{
			int			ndx = -1;
			try
			{
				ulong		idt = GetObjectIDType(iObjID, usObjType);
				if (m_ObjectIDTypeToIndex.ContainsKey(idt))
				{
					ndx = (int)m_ObjectIDTypeToIndex[idt];
				}
				else if (m_ObjectTypeNameToIndex.ContainsKey(strObjName))
				{
					ndx = (int)m_ObjectTypeNameToIndex[strObjName];
				}
			}
			catch (Exception)
			{
				ndx = -1;
			}

			return ndx;
		}

		public int GetObjectIndex(string strObjName)
		{
			int			ndx = -1;
			try
			{
				if (m_ObjectTypeNameToIndex.ContainsKey(strObjName))
				{
					ndx = (int)m_ObjectTypeNameToIndex[strObjName];
				}
			}
			catch (Exception)
			{
				ndx = -1;
			}

			return ndx;
		}

		public int GetObjectIndex(uint iObjID, ushort usObjType)
		{
			int			ndx = -1;
			try
			{
     			ulong		l = GetObjectIDType(iObjID, usObjType);
     			if (m_ObjectIDTypeToIndex.ContainsKey(l))
				{
					ndx = (int)m_ObjectIDTypeToIndex[l];
				}
			}
			catch (Exception)
			{
				ndx = -1;
			}

            return ndx;
        }

        /// <summary>
        /// The new index equals the count before the add, so the maps must be set before the list
        /// grows; an existing key is overwritten, not rejected.
        /// </summary>
        public void AddObjectType(ObjectTypeEntry objectTypeEntry)
        {
			int	uiIndex = ObjectTypeCount;
			m_ObjectTypeNameToIndex[objectTypeEntry.ObjectName] = uiIndex;
			m_ObjectIDTypeToIndex[objectTypeEntry.ObjectIDType] = uiIndex;
			m_ObjectTypeList.Add(objectTypeEntry);
		}

        /// <summary>
        /// Removes one member from the matching object type, and removes the type itself once it
        /// has no members left. When a type is removed, every later index in both maps is shifted
        /// down by one.
        /// </summary>
        public void DeleteDataPoint(string strObjName, uint uiObjID, ushort usObjType, ushort usMemID)
        {
            int     nDataPointIndex = GetObjectIndex(strObjName, uiObjID, usObjType);
            if (nDataPointIndex == -1)
                return;

            ObjectTypeEntry cDataPointEntry = (ObjectTypeEntry)m_ObjectTypeList[nDataPointIndex];
            if (cDataPointEntry.IsMemberExist(usMemID) == false)
                return;
			
			cDataPointEntry.RemoveMemberInfo(usMemID);

			if (cDataPointEntry.SortedMemberList.Count == 0)
			{
				m_ObjectTypeNameToIndex.Remove(cDataPointEntry.ObjectName);
				m_ObjectIDTypeToIndex.Remove(cDataPointEntry.ObjectIDType);
				// Example: with list [A, B, C] and B removed at index 1, C's entries in both maps
				// change from 2 to 1, while A keeps 0.
				m_ObjectTypeList.RemoveAt(nDataPointIndex);

				int	objNdx = 0;
				foreach (ObjectTypeEntry cDataPointEntryRemain in m_ObjectTypeList)
				{
					objNdx = (int)m_ObjectTypeNameToIndex[cDataPointEntryRemain.ObjectName];
					if (objNdx != -1 && objNdx > nDataPointIndex)
					{
						m_ObjectTypeNameToIndex[cDataPointEntryRemain.ObjectName] = objNdx - 1;
					}

					objNdx = (int)m_ObjectIDTypeToIndex[cDataPointEntryRemain.ObjectIDType];
					if (objNdx != -1 && objNdx > nDataPointIndex)
					{
						m_ObjectIDTypeToIndex[cDataPointEntryRemain.ObjectIDType] = objNdx - 1;
					}
				}
			}
        }

        /// <summary>
        /// Returns null for an index at or past the end; a negative index reaches the ArrayList
        /// indexer, which throws ArgumentOutOfRangeException.
        /// </summary>
        public ObjectTypeEntry GetObjectTypeEntry(int iIndex)
        {
            if (iIndex >= m_ObjectTypeList.Count)
                return null;

            return (ObjectTypeEntry)m_ObjectTypeList[iIndex];
        }
		
		public uint	CalculateByteLength()
		{
			// Adds each entry's SizeOf to the header size, then rounds up to a multiple of 4; for
			// example, 150 becomes 152.
			uint	uiLen = GARRITRO_SAPSDef.SizeOfHeader; // general info: totallength + version + refcount + name[32] + timestamp[32] + uiCount
			foreach (ObjectTypeEntry objTypeEntry in m_ObjectTypeList)
			{
				uiLen += objTypeEntry.SizeOf();
			}

			// pad 0 at the end to make the total length align by 4
            uint	uiExtra = uiLen % (4);
            if (uiExtra != 0)
				uiLen += (4 - uiExtra);

			return uiLen;
		}

        /// <summary>
        /// A valid name has 1 to MaxNameLength characters: an ASCII letter or underscore first,
        /// then ASCII letters, digits or underscores. "_a1" passes, while "1a" and "a-b" fail; a
        /// null name throws.
        /// </summary>
        public bool IsValidName(string strName)
        {
            if (strName.Length <= 0 || strName.Length > GARRITRO_SAPSDef.MaxNameLength)
                return false;

            if (!IsValidFirstNameChar(strName[0]))
                return false;

            for (int i = 1; i < strName.Length; i++)
            {
                if (!IsValidNameChar(strName[i]))
                    return false;
            }
            return true;
        }

        private bool IsValidNameChar(char c)
        {
            return IsValidFirstNameChar(c) || IsAsciiDigit(c);
        }

        private bool IsValidFirstNameChar(char c)
        {
            if (c == '_' ||
                (c >= 'A' && c <= 'Z') ||
                (c >= 'a' && c <= 'z'))
                return true;
            else
                return false;
        }

        private bool IsAsciiDigit(char c)
        {
            if (c >= '0' && c <= '9')
                return true;
            else
                return false;
        }

        // Helper methods for reading and writing string to/from the byte arrays

		private void WriteName(ref int curPos, ref byte[] tagDataBytes)
		{
			// write the string out the max allowable number of characters
			char	c = ' ';
			// Always writes MaxDSNameLength characters at 2 bytes each, unlike WriteString's one
			// byte per character, and zero-fills past the end of the name.
			for (int i = 0; i < GARRITRO_SAPSDef.MaxDSNameLength; i++)
			{
				if (i < Name.Length)
					c = Name[i];
				else
					c = (char)0;
				
				Byte[]	data = BitConverter.GetBytes(c);
				data.CopyTo(tagDataBytes, curPos);
				curPos += data.Length;
			}
		}

		private void ReadName(ref int curPos, ref byte[] tagDataBytes)
		{
			m_strName = ReadFixedString(ref curPos, tagDataBytes);
		}

		private void ReadTimeStamp(ref int curPos, ref byte[] tagDataBytes)
		{
			m_TimeStamp = ReadFixedString(ref curPos, tagDataBytes);
		}

		// Reads back the fixed 32-char field that WriteName and WriteTimeStamp write, up to the
		// first zero char.
		private static string ReadFixedString(ref int curPos, byte[] tagDataBytes)
		{
			string str = "";
			bool bEnd = false;
			// Always consumes 32 chars (64 bytes) so the next field starts at a fixed offset;
			// characters after the first zero are skipped.
			for (int i = 0; i < 32; i++)
			{
				char c = BitConverter.ToChar(tagDataBytes, curPos);
				curPos += sizeof(char);
				if (c == (char)0)
					bEnd = true;
				if (!bEnd)
					str += c;
			}
			return str;
		}

		private void WriteTimeStamp(ref int curPos, ref byte[] tagDataBytes)
		{
			// write the string out the max allowable number of characters
			char	c = ' ';
			// Writes a fixed 32 characters at 2 bytes each, 64 bytes in all, zero-filled past the
			// end of the timestamp, the layout ReadFixedString expects.
			for (int i = 0; i < 32; i++)
			{
				if (i < TimeStamp.Length)
					c = TimeStamp[i];
				else
					c = (char)0;
				
				Byte[]	data = BitConverter.GetBytes(c);
				data.CopyTo(tagDataBytes, curPos);
				curPos += data.Length;
			}
		}
	}
}
