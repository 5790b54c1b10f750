namespace BradeVel.Drivers.GARRITRO_SAPS
{
    using System;
    using System.Reflection;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// This class reads max size of EXT file and max number of datapoints allowed from a XML file
    /// </summary>
    public class GARRITRO_SAPS_Config
    {
        /// <summary>
        /// Shape of the optional settings file; element names must match the XML exactly for the
        /// serializer to fill them.
        /// </summary>
        [XmlRoot("GARRITRO_SAPSSettings")]
        public class GARRITRO_SAPSSettings
        {
            [XmlElement("MaxDataPointCount")]
            public int MaxDataPointCount;

            [XmlElement("MaxEXTFileSize")]
            public uint MaxEXTFileSize;
        };

        #region Constants
        /// <summary>
        /// Sizes in the XML are in KB and converted to bytes; for example 512 KB becomes 512 * 1024
        /// = 524288 bytes.
        /// </summary>
        public const int EXT_FILE_SIZE_1KB = 1024; // 1KB is 1024 bytes
        public const int EXT_FILE_SIZE_DEFAULT = 512; // default part file size in KB
        public const int EXT_FILE_SIZE_MIN = 5; // minimum part file size in KB
        public const int EXT_FILE_SIZE_MAX = 1024; // maximum part file size in KB
        public const int EXT_FILE_DEFULT_SIZE = EXT_FILE_SIZE_DEFAULT * EXT_FILE_SIZE_1KB; //524288
        public const int EXT_FILE_MAX_SIZE = 524288;

        public const int DATAPOINT_COUNT_DEFAULT = 65535;
        public const int DATAPOINT_COUNT_MIN = 1;
        public const int DATAPOINT_COUNT_MAX = 65535;

        public const string XML_FILE_NAME = "GARRITRO_SAPS.xml";
        #endregion

        #region Member Variables
        public int m_MaxDataPointCount;
        public uint m_ulMaxEXTFileSize; // This member is in bytes
        #endregion

        #region Constructor
        /// <summary>
        /// Constructors
        /// </summary>
        public GARRITRO_SAPS_Config()
        {
            // Default initialization
            m_MaxDataPointCount = DATAPOINT_COUNT_DEFAULT;
            // Defaults stay in effect whenever the file is missing, unreadable or holds values out
            // of range.
            m_ulMaxEXTFileSize = EXT_FILE_DEFULT_SIZE;

            // Reads the XML before the caller can use the limits, so callers see either file
            // values or defaults.
            GetGARRITRO_SAPSSettings();
        }

        /// <summary>
        /// Reads GARRITRO_SAPS.xml from the folder of this assembly; every failure is swallowed and
        /// leaves defaults.
        /// </summary>
        private void GetGARRITRO_SAPSSettings()
        {
            try
            {
                Assembly asm = Assembly.GetAssembly(this.GetType());
                string XMLFile = String.Format("{0}{1}", Path.GetDirectoryName(asm.Location), Path.DirectorySeparatorChar);
                XMLFile += XML_FILE_NAME;

                if (File.Exists(XMLFile))
                {
                    XmlSerializer Xsers = new XmlSerializer(typeof(GARRITRO_SAPSSettings));

                    GARRITRO_SAPSSettings objXMLConfig;
                    using (FileStream fs = new FileStream(XMLFile, FileMode.Open, FileAccess.Read))
                    {
                        try
                        {
                            XmlReaderSettings readerSettings = new XmlReaderSettings();
                            // DTDs are refused and no resolver is set, so the reader fetches no
                            // external entities while parsing.
                            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                            readerSettings.XmlResolver = null;
                            using (XmlReader reader = XmlReader.Create(fs, readerSettings))
                            {
                                objXMLConfig = (GARRITRO_SAPSSettings)Xsers.Deserialize(reader);
                            }
                        }
                        catch
                        {
                            // A malformed file leaves both limits at their defaults.
                            return;
                        }
                    }


                    // now initialize the member variables
                    if ((objXMLConfig.MaxDataPointCount >= DATAPOINT_COUNT_MIN) &&
                        (objXMLConfig.MaxDataPointCount <= DATAPOINT_COUNT_MAX))
                    {
                        // Out-of-range counts, including 0 or negative, are ignored and the
                        // default is kept.
                        this.m_MaxDataPointCount = objXMLConfig.MaxDataPointCount;
                    }

                    // For EXT file size if "5 <= x <= 1024" then convert it to bytes
                    if ((objXMLConfig.MaxEXTFileSize >= EXT_FILE_SIZE_MIN) &&
                            (objXMLConfig.MaxEXTFileSize <= EXT_FILE_SIZE_MAX))
                    {
                        // A value of 5 to 1024 KB gives 5120 to 1048576 bytes; anything outside
                        // that keeps the 524288-byte default.
                        this.m_ulMaxEXTFileSize = objXMLConfig.MaxEXTFileSize * EXT_FILE_SIZE_1KB;
                        return;
                    }
                }
            }
            catch (System.Exception)
            {

            }
        }
        #endregion
    }
}
