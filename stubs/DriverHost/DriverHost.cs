// Stand-in for the HMI editor: it does the editor's part for one driver and no more. It loads the
// settings store from a file, creates the driver's DriverProperty, attaches the store, and either
// opens the page of a group in a window with OK and Cancel, or prints the driver's identity and
// summaries.
using System;
using System.Drawing;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

namespace DriverHost
{
	public static class Program
	{
		private const uint DRIVER_ID = 1;

		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length != 2)
			{
				Console.Error.WriteLine("usage: DriverHost <settings file> <group|summary>");
				return 2;
			}

			string path = args[0];
			DriverSettingsStore store = DriverSettingsStore.Load(path);
			store["@string@appname"] = "DriverHost";

			BradeVel.Drivers.GARRITRO_SAPS.DriverProperty driver = new BradeVel.Drivers.GARRITRO_SAPS.DriverProperty();
			driver.AttachDriverAPIs(DRIVER_ID, store);

			if (args[1] == "summary")
			{
				Console.WriteLine("Name: " + driver.GetPropertyName(DRIVER_ID));
				Console.WriteLine("Maker: " + driver.GetPropertyMakerName(DRIVER_ID));
				Console.WriteLine("Device string size: " + driver.DeviceStringSize());
				Console.WriteLine("[node,summary]");
				Console.Write(driver.GetPropertySummary(DRIVER_ID, "[node,summary]"));
				Console.WriteLine("[sio,summary]");
				Console.Write(driver.GetPropertySummary(DRIVER_ID, "[sio,summary]"));
				return 0;
			}

			DriverControl page = (DriverControl)driver.NewGUI(DRIVER_ID, args[1]);
			if (page == null)
			{
				Console.Error.WriteLine("The driver has no page for the group \"" + args[1] + "\".");
				return 1;
			}

			Application.Run(CreateWindow(page, store, path, args[1]));
			return 0;
		}

		/// <summary>
		/// OK saves the page into the store and the store into the file; a page that fails to save
		/// keeps the window open. The page's own close request saves the file the same way.
		/// </summary>
		private static Form CreateWindow(DriverControl page, DriverSettingsStore store, string path, string group)
		{
			Form window = new Form();
			window.Text = group + " - " + path;
			window.AutoSize = true;
			window.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			window.Padding = new Padding(8);

			Button ok = new Button { Text = "OK", Name = "btnHostOK" };
			Button cancel = new Button { Text = "Cancel", Name = "btnHostCancel" };
			page.Location = new Point(8, 8);
			ok.Location = new Point(8, page.Bottom + 8);
			cancel.Location = new Point(ok.Right + 8, ok.Top);

			ok.Click += delegate
			{
				if (page.UpdateData(true) == 0)
					SaveAndClose(window, store, path);
			};
			page.ControlClosed += delegate { SaveAndClose(window, store, path); };
			cancel.Click += delegate { window.Close(); };

			window.Controls.Add(page);
			window.Controls.Add(ok);
			window.Controls.Add(cancel);
			window.CancelButton = cancel;
			return window;
		}

		private static void SaveAndClose(Form window, DriverSettingsStore store, string path)
		{
			store.Save(path);
			window.Close();
		}
	}
}
