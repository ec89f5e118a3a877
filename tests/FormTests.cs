/*
 * Builds Form_Bootloader as Program.Main does, with MPUSBAPI_DEVICE pointing at a temporary file
 * or cleared. The tests check the title, icon, status labels, the Power Monitor button, the About
 * box and where the help PDF sits. Controls are looked up by name, and a timer closes the dialog a
 * test opens so the test does not hang.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using USB_Bootloader;
using Xunit;

namespace PMflash.Tests
{
	/// <summary>
	/// Shows the main window as Program creates it, under Xvfb, and closes every window it opens.
	/// </summary>
	public class FormTests : IDisposable
	{
		private readonly string device = Path.GetTempFileName();
		private Form_Bootloader form;

		private void Show(bool attached)
		{
			Environment.SetEnvironmentVariable("MPUSBAPI_DEVICE", attached ? device : null);
			form = new Form_Bootloader();
			form.Show();
			// DoEvents runs the messages pending from Show, so the labels are set before they are
			// read.
			Application.DoEvents();
		}

		private Control Find(string name)
		{
			// Searches nested containers too; Single throws unless exactly one control has the
			// name.
			return form.Controls.Find(name, true).Single();
		}

		public void Dispose()
		{
			if(form != null)
				form.Dispose();
			Environment.SetEnvironmentVariable("MPUSBAPI_DEVICE", null);
			File.Delete(device);
		}

		[Fact]
		public void WithTheDeviceAttachedTheWindowShowsBootMode()
		{
			Show(true);

			Assert.Equal("Power Monitor Flash Utility", form.Text);
			Assert.NotNull(form.Icon);
			Assert.Equal("Device detected in BOOT mode", Find("labelConnectionStatus").Text);
			Assert.Equal("Idle", Find("labelStatus").Text);
		}

		[Fact]
		public void WithoutADeviceTheWindowShowsTheInstructions()
		{
			Show(false);

			Assert.Equal("No device detected", Find("labelConnectionStatus").Text);
			Assert.StartsWith("Press and hold the\r\n\"Output Enable\" button", Find("labelStatus").Text);
		}

		[Fact]
		public void PowerMonitorRunsTheFirmwareSoTheDeviceLeavesBootMode()
		{
			Show(true);
			Assert.True(Find("buttonPowerMonitor").Enabled);

			((Button)Find("buttonPowerMonitor")).PerformClick();

			// The label is read straight after the click, so it must already be updated when
			// PerformClick returns.
			Assert.Equal("No device detected", Find("labelConnectionStatus").Text);
		}

		[Fact]
		public void AboutFromTheSystemMenuShowsNameAndVersion()
		{
			Show(true);
			string shown = null;
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += (sender, e) =>
			{
				Form about = Application.OpenForms.OfType<About>().FirstOrDefault();
				if(about != null)
				{
					shown = about.Text + "|" + string.Join("|", about.Controls.Cast<Control>().Select(c => c.Text));
					timer.Stop();
					about.Close();
				}
			};
			// The timer starts first because the asserts expect the About text to be captured
			// before Invoke returns.
			timer.Start();

			// 0x112 is WM_SYSCOMMAND; WndProc is protected, so it is called through reflection
			// with the command 0x66.
			Message m = Message.Create(form.Handle, 0x112, (IntPtr)0x66, IntPtr.Zero);
			typeof(Form_Bootloader).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { m });

			Assert.StartsWith("About|", shown);
			Assert.Contains("Power Monitor Flash Utility", shown);
			Assert.Contains(typeof(About).Assembly.GetName().Version.ToString(), shown);
		}

		[Fact]
		public void HelpFileIsWhereHelpLooksForIt()
		{
			string path = Path.GetDirectoryName(typeof(Form_Bootloader).Assembly.Location) + "\\doc\\PMflash Installation and Usage.pdf";

			Assert.True(File.Exists(path), path);
		}
	}
}
