namespace BradeVel.Drivers.GARRITRO_SAPS
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Definetions for SAPHIR driver
    /// </summary>
    public class GARRITRO_SAPSDef
    {
        #region Constants

        public const int GARRITRO_SAPS_MAX_PLC_MODEL = 0;

        /// <summary>
        /// XML File contains the target ID against PLC model
        /// </summary>
        public const string GARRITRO_SAPS_TARGET_CONF_FILE = "GARRITRO_TARGETS.xml";

        /// <summary>
        /// Default PLC model name
        /// </summary>
        public const string GARRITRO_SAPS_DEFAULT_TARGET_NAME = "ACX 32/ACX 34";

        /// <summary>
        /// Unknown PLC model name
        /// </summary>
        public const string GARRITRO_SAPS_MISSING_TARGET_NAME = "Others";

        /// <summary>
        /// Key for PLC Model
        /// </summary>
        public const string GARRITRO_SAPS_PROP_TARGETID = "TargetId";

        /// <summary>
        /// default PLC model type
        /// </summary>
        public const int GARRITRO_SAPS_TARGETID_DEFAULT = 6;

        public const int MaxNameLength = 40;

        public const int MaxDSNameLength = 32;

        /// <summary>
        /// header size in bytes
        /// </summary>
        public const int SizeOfHeader = 144;

        public const int EXTFileHeaderSize = 8;

        public const string EXT_FILE_MODEL = "extfile@model";

        public const int MaxObjectCount = 65535;

        public const int MaxDeviceStringSize = 255;

        /// <summary>
        /// Separator for Bit Number
        /// </summary>
        public const string ADDRESS_SEPARATOR = ".";

        /// <summary>
        /// Separator for Bit Number
        /// </summary>
        public const char ADDRESS_SEPARATOR_CHR = '.';

        /// <summary>
        /// Integrated External File Name
        /// </summary>
        public static string INT_EXT_FILE_NAME = "IOIFile";

        /// <summary>
        /// String for GARRITRO SAPS data point types
        /// </summary>
        public static string[] DATAPOINT_TYPE_NAMES =  { "NULL", "BOOL", "ACCESS", "WORD15", 
                                                       "INT", "WORD", "FLOAT", "LONG", "ULONG", 
                                                       "DOUBLE", "STR6", "STR16", "STR20", 
                                                       "STR40", "STR80", "NULL" };

        /// <summary>
        /// Set of valid types for each datapoint type
        /// In order : "guibitdevice", "guiworddevice", "guidsystemdevice"
        /// </summary>
        public static bool[,] SUPPORTED_TYPES_IN_PROEX = { { false, false, false },  /* "NULL"   */
                                                          { true, false, false },   /* "BOOL"   */
                                                          { false, true, false },   /* "ACCESS" */  
                                                          { false, true, false },   /* "WORD15" */
                                                          { true, true, false },   /* "INT"    */
                                                          { true, true, true },   /* "WORD"   */
                                                          { false, true, false },   /* "FLOAT"  */
                                                          { true, true, false },   /* "LONG"   */
                                                          { true, true, false },   /* "ULONG"  */
                                                          { false, true, false },   /* "DOUBLE" */
                                                          { false, true, false },   /* "STR6"   */
                                                          { false, true, false },   /* "STR16"  */
                                                          { false, true, false },   /* "STR20"  */
                                                          { false, true, false },   /* "STR40"  */
                                                          { false, true, false },   /* "STR80"  */
                                                          { false, false, false }}; /* "MAX"    */ 
        #endregion

        #region Enumerations

        /// <summary>
        /// PLC Models
        /// </summary>
        public enum GARRITRO_SAPS_PLC_MODEL
        {
            /// <summary>
            /// Siemens Saphir
            /// </summary>
            MODEL_SAPHIR    = 0x0,

            /// <summary>
            /// Unknown
            /// </summary>
            MODEL_UNKNOWN   = 0x1
        };

        /// <summary>
        /// Data Point Types
        /// </summary>
        public enum GARRITRO_SAPS_DATAPOINT_TYPES
        {
            TYPE_INVALID    = 0x0,  /* NAN */
            TYPE_BOOL       = 0x1,  /* Bit device */
            TYPE_ACCESS     = 0x2,  /* Numeric Device, readOnly, unscaled  */
            TYPE_WORD15     = 0x3,  /* Numeric Device, intended for internal use */   
            TYPE_INT        = 0x4,  /* short */
            TYPE_WORD       = 0x5,  /* unsigned short */
            TYPE_FLOAT      = 0x6,  /* float */
            TYPE_LONG       = 0x7,  /* int */
            TYPE_ULONG      = 0x8,  /* unsigned int */
            TYPE_DOUBLE     = 0x9,  /* double */
            TYPE_STR6       = 0xA,  /* String */
            TYPE_STR16      = 0xB,  /* String */
            TYPE_STR20      = 0xC,  /* String */
            TYPE_STR40      = 0xD,  /* String */
            TYPE_STR80      = 0xE,  /* String */
            TYPE_MAX        = 0xF,  /* NAN */
        };


        #endregion

        #region Methods
        /// <summary>
        /// Case-insensitive lookup of a type name; returns its enum value from TYPE_BOOL to
        /// TYPE_STR80, or -1 when not found.
        /// </summary>
        public static int StringToDataPointType(string strType)
        {
            try
            {
                int i = 0;
                // Starts at TYPE_BOOL and stops before TYPE_MAX so the two "NULL" entries at
                // indexes 0 and 15 never match a name.
                for (i = (int)GARRITRO_SAPS_DATAPOINT_TYPES.TYPE_BOOL; i < (int)GARRITRO_SAPS_DATAPOINT_TYPES.TYPE_MAX; i++)
                {
                    // A null strType compares unequal to every name, so it also ends with -1.
                    if (String.Compare(DATAPOINT_TYPE_NAMES[i], strType, true) == 0)
                    {
                        return i;
                    }
                }
            }
            catch { }
            // not found
            return -1;
        }

        /// <summary>
        /// Returns an empty string for TYPE_INVALID, TYPE_MAX and any index outside the table.
        /// </summary>
        public static string GetDataTypeName(int iIndex)
        {
            if (iIndex > (int)GARRITRO_SAPS_DATAPOINT_TYPES.TYPE_INVALID && iIndex < (int)GARRITRO_SAPS_DATAPOINT_TYPES.TYPE_MAX)
            {
                return DATAPOINT_TYPE_NAMES[iIndex];
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Looks up the editor device group column in SUPPORTED_TYPES_IN_PROEX; group names must
        /// match exactly, including case.
        /// </summary>
        public static bool IsDataTypeSupported(int iIndex, string strGroup)
        {
            // The range check keeps the index inside the table's 16 rows and rejects the two
            // "NULL" rows.
            if (iIndex > (int)GARRITRO_SAPS_DATAPOINT_TYPES.TYPE_INVALID && iIndex < (int)GARRITRO_SAPS_DATAPOINT_TYPES.TYPE_MAX)
            {
                switch (strGroup)
                {
                    case "guibitdevice":
                        {
                            return SUPPORTED_TYPES_IN_PROEX[iIndex, 0];
                        }
                    case "guiworddevice":
                        {
                            return SUPPORTED_TYPES_IN_PROEX[iIndex, 1];
                        }
                    case "guidsystemdevice":
                        {
                            return SUPPORTED_TYPES_IN_PROEX[iIndex, 2];
                        }
                    // Unknown group names fall through to false rather than throwing.
                    default:
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Highest bit number usable for the given data type
        /// </summary>
        /// <param name="strDataType"></param>
        /// <returns>Returns 0 when the type has no bit access or is unknown</returns>
        public static int GetMaxBitNumber(string strDataType)
        {
            // An unknown or null name yields -1, which is treated as no bit access.
            int iDataPointType = StringToDataPointType(strDataType);
            if (iDataPointType == -1)
            {
                return 0;
            }

            // Bit numbers are zero-based: 16-bit INT and WORD allow bits 0 to 15, 32-bit LONG and
            // ULONG allow bits 0 to 31.
            switch ((GARRITRO_SAPS_DATAPOINT_TYPES)iDataPointType)
            {
                case GARRITRO_SAPS_DATAPOINT_TYPES.TYPE_INT:
                case GARRITRO_SAPS_DATAPOINT_TYPES.TYPE_WORD:
                    {
                        return 15;
                    }
                case GARRITRO_SAPS_DATAPOINT_TYPES.TYPE_LONG:
                case GARRITRO_SAPS_DATAPOINT_TYPES.TYPE_ULONG:
                    {
                        return 31;
                    }
                // FLOAT is listed only to make clear it has no bit access; every other type,
                // including strings and DOUBLE, also returns 0.
                case GARRITRO_SAPS_DATAPOINT_TYPES.TYPE_FLOAT:
                default:
                    {
                        return 0;
                    }
            }
        }
        #endregion
    }
}
