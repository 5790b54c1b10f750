// Stand-in for the HMI editor's driver SDK: the settings API that the editor hands to a driver.
// Only the members the driver calls.
namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>
	/// The editor's settings for one driver: keyed values, the data point file of each model and
	/// the conversion of device addresses. Methods return 0 on success.
	/// </summary>
	public interface IDriverAPIs
	{
		object this[string key] { get; set; }

		int GetExtFileData(ushort model, ref ulong size, ref byte[] data);

		int SetExtFileData(ushort model, ref ulong offset, byte[] data);

		void SetDeviceStringSize(int size);

		int StringToDeviceItem(ushort model, string address, ref byte[] device, bool bit);

		int DeviceItemToString(ushort model, byte[] device, ref string address, bool bit);
	}
}
