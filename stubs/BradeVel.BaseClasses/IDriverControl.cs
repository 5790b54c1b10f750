// Stand-in for the HMI editor's driver SDK: what the editor asks of a driver's settings page.
namespace BradeVel.BaseClasses.EditDriver
{
	public interface IDriverControl
	{
		string Group { get; set; }

		uint UpdateData(bool save);

		object GetSummary();
	}
}
