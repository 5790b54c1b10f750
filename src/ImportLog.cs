/*
 * Stores one import message with optional object and member details, and joins the non-empty parts
 * into a single log line.
 */
namespace BradeVel.Drivers.GARRITRO_SAPS
{
	/// <summary>
	/// ImportLog は、インポート時のメッセージの情報を保存します
	/// </summary>
	public class ImportLog
	{
		private string m_strMsg = null;
		private string m_strObjectInfo = null;
		private string m_strMemberInfo = null;

        /// <summary>constructor</summary>
        public ImportLog()
        {
        }

		public string Message { get {return m_strMsg;} set {m_strMsg = value;} }
		public string ObjectInfo { get {return m_strObjectInfo;} set {m_strObjectInfo = value;} }
		public string MemberInfo { get {return m_strMemberInfo;} set {m_strMemberInfo = value;} }
		
		public string LogMsg
		{
			get
			{
				string strMsg = string.Empty;
				// Null and empty parts are skipped, so with all three unset the result is an empty
				// string.
				if (Message != null && string.Empty != Message) {
					strMsg += Message;
				}
				if (ObjectInfo != null && string.Empty != ObjectInfo) {
					strMsg += (" [" + ObjectInfo + "]");
				}
				// For example, "Failed", "A" and "B" give "Failed [A] (B)"; without a message, it
				// starts with a space: " [A] (B)".
				if (MemberInfo != null && string.Empty != MemberInfo) {
					strMsg += (" (" + MemberInfo + ")");
				}
				return strMsg;
			}
		}

	}
}
