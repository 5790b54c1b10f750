/*
 * Reads and writes string values in an INI file through the Windows profile-string API. The file
 * path is worked out once from the assembly's location and then cached. Both calls swallow
 * exceptions, so a failing read returns the same empty string as a missing key, and a failing
 * write gives no sign.
 */
namespace BradeVel.Drivers.GARRITRO_SAPS
{
    using System;
    using System.Reflection;
    using System.IO;
    using System.Text;
    using System.Runtime.InteropServices;
    /// <summary>
    /// Abstract the INI file from DriverRef 
    /// </summary>
    public class GARRITRO_SAPS_INI
    {
        #region Constants
        public const string INI_SECTION_DATAPOINT_FILE = "DATAPOINT_FILE";
        public const string INI_SECTION_TYPE_FILTER = "DATATYPE_FILTER";

        public const string INI_KEY_DATAPOINT_FILE = "DATAPOINT_FILE";
        #endregion

        #region Member Variables
        /// <summary>
        /// Empty means the path has not been built yet; the INIFile getter fills it on first use
        /// and reuses it afterwards.
        /// </summary>
        string m_strIniFile = string.Empty;
        #endregion

        #region Functions
        // To write data to INIFile
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string strSection,
            string strKey, string strValue, string strPath);

        // To Retrieve data from INIFile
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string strSection,
                 string strKey, string strDefault, StringBuilder retVal,
                 int iSize, string strPath);
        #endregion

        #region Properties
        /// <summary>
        /// Get the ini file name
        /// </summary>
        private string INIFile
        {
            get
            {
                if (m_strIniFile == string.Empty)
                {
                    Assembly asm = Assembly.GetAssembly(this.GetType());
                    string strDllFolder = Path.GetDirectoryName(asm.Location);
                    // The file name comes from the name of the folder holding the assembly, not
                    // from the assembly itself: an assembly in C:\Drv\Saps gives Saps.INI, so the
                    // full path becomes C:\Drv\Saps\Saps.INI.
                    string strFileName = Path.ChangeExtension(Path.GetFileName(strDllFolder),"INI");
                    m_strIniFile =
                                string.Format("{0}{1}{2}", strDllFolder, Path.DirectorySeparatorChar, strFileName);

                }
                return m_strIniFile;
            }
        }
        /// <summary>
        /// write the Value to the INI file
        /// </summary>
        /// <param name="strSection"></param>
        /// <param name="strKey"></param>
        /// <param name="strValue"></param>
        public void WriteValue(String strSection, String strKey, String strValue)
        {
            try
            {
                // The API's return value is ignored, so a write that fails goes unreported.
                WritePrivateProfileString(strSection, strKey, strValue, INIFile);
            }
            catch
            {
            }
        }
        /// <summary>
        /// read Value from the INI file
        /// </summary>
        /// <param name="strSection"></param>
        /// <param name="strKey"></param>
        /// <returns></returns>
        public string ReadValue(String strSection, String strKey)
        {
            try
            {
                // This capacity and the size passed below must match; the API cuts longer values
                // to fit the buffer.
                StringBuilder str_ret = new StringBuilder(255);
                // An absent section or key yields the empty default.
                GetPrivateProfileString(strSection, strKey, String.Empty, str_ret, 255, INIFile);
                return str_ret.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
        #endregion
    }
}
