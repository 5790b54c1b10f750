// Stand-in for the HMI editor's driver SDK: the editor's settings store for one driver, kept in a
// plain text file. Each line is "key=value"; a line "*<model>=<base64>" holds the data point file
// of that model.
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace BradeVel.BaseClasses.EditDriver
{
	public class DriverSettingsStore : IDriverAPIs
	{
		private readonly Hashtable m_Values = new Hashtable();
		private readonly SortedList m_ExtFiles = new SortedList();
		private int m_DeviceStringSize = int.MaxValue;

		/// <summary>
		/// Values are kept as text, as in the file; null removes the key.
		/// </summary>
		public object this[string key]
		{
			get { return m_Values[key]; }
			set
			{
				if (value == null)
					m_Values.Remove(key);
				else
					m_Values[key] = value.ToString();
			}
		}

		public static DriverSettingsStore Load(string path)
		{
			DriverSettingsStore store = new DriverSettingsStore();
			if (!File.Exists(path))
				return store;

			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				int eq = line.IndexOf('=');
				if (eq < 1)
					continue;
				string key = line.Substring(0, eq);
				string value = line.Substring(eq + 1);
				if (key[0] == '*')
					store.m_ExtFiles[ushort.Parse(key.Substring(1))] = Convert.FromBase64String(value);
				else
					store.m_Values[key] = value;
			}
			return store;
		}

		public void Save(string path)
		{
			StringBuilder text = new StringBuilder();
			ArrayList keys = new ArrayList(m_Values.Keys);
			keys.Sort(StringComparer.Ordinal);
			foreach (string key in keys)
				text.AppendLine(key + "=" + m_Values[key]);
			foreach (DictionaryEntry entry in m_ExtFiles)
				text.AppendLine("*" + entry.Key + "=" + Convert.ToBase64String((byte[])entry.Value));
			File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
		}

		/// <summary>
		/// A model with no data point file gives null and size 0.
		/// </summary>
		public int GetExtFileData(ushort model, ref ulong size, ref byte[] data)
		{
			byte[] stored = (byte[])m_ExtFiles[model];
			data = stored == null ? null : (byte[])stored.Clone();
			size = data == null ? 0 : (ulong)data.Length;
			return 0;
		}

		public int SetExtFileData(ushort model, ref ulong offset, byte[] data)
		{
			if (data == null)
				return -1;
			m_ExtFiles[model] = data.Clone();
			offset = (ulong)data.Length;
			return 0;
		}

		public void SetDeviceStringSize(int size)
		{
			m_DeviceStringSize = size;
		}

		/// <summary>
		/// The device bytes are the model (2 bytes), the bit flag (1 byte) and the address text in
		/// UTF-8. An empty address or one longer than the device string size is refused.
		/// </summary>
		public int StringToDeviceItem(ushort model, string address, ref byte[] device, bool bit)
		{
			if (string.IsNullOrEmpty(address) || address.Length > m_DeviceStringSize)
				return -1;

			byte[] text = Encoding.UTF8.GetBytes(address);
			device = new byte[3 + text.Length];
			BitConverter.GetBytes(model).CopyTo(device, 0);
			device[2] = (byte)(bit ? 1 : 0);
			text.CopyTo(device, 3);
			return 0;
		}

		public int DeviceItemToString(ushort model, byte[] device, ref string address, bool bit)
		{
			if (device == null || device.Length <= 3 || BitConverter.ToUInt16(device, 0) != model)
				return -1;

			address = Encoding.UTF8.GetString(device, 3, device.Length - 3);
			return 0;
		}
	}
}
