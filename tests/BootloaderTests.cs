/*
 * Runs Bootloader_Interface end to end: each test gets its own instance and an empty temporary
 * device file named through MPUSBAPI_DEVICE. Each test writes or erases an image loaded from
 * ImageTests.HexFile, then reads or verifies it back. A return of 1 means success throughout;
 * Verify gives 2 on a mismatch or with no device, and Write gives 3 when its erase fails.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HexFileReader;
using usb_api;
using Xunit;

namespace PMflash.Tests
{
	/// <summary>
	/// Runs Bootloader_Interface against the device stand-in, on a fresh device file each test.
	/// </summary>
	public class BootloaderTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test starts from a fresh empty file
		/// that Dispose deletes.
		/// </summary>
		private readonly string device = Path.GetTempFileName();
		private readonly Bootloader_Interface bli = new Bootloader_Interface();
		private readonly BackgroundWorker bw = new BackgroundWorker { WorkerReportsProgress = true };

		public BootloaderTests()
		{
			Environment.SetEnvironmentVariable("MPUSBAPI_DEVICE", device);
		}

		public void Dispose()
		{
			bli.ClosePipes();
			Environment.SetEnvironmentVariable("MPUSBAPI_DEVICE", null);
			File.Delete(device);
		}

		private PIC Read()
		{
			PIC read = new PIC(PIC.ChipType.PIC18F4550);
			Assert.Equal(1u, bli.Read(bw, ref read));
			return read;
		}

		[Fact]
		public void WriteThenVerifyAndReadGiveTheImageBack()
		{
			PIC pic = ImageTests.Load(ImageTests.HexFile);

			Assert.Equal(1u, bli.Write(bw, ref pic));
			Assert.Equal(1u, bli.Verify(bw, ref pic));
			PIC read = Read();

			// Flash is compared only from 0x800 on, the same bound the erase test checks.
			Assert.Equal(pic.Flash.Skip(0x800), read.Flash.Skip(0x800));
			Assert.Equal(pic.EEPROM, read.EEPROM);
			Assert.Equal(pic.ID, read.ID);
			Assert.Equal(pic.Config, read.Config);

			// Flipping one bit at 0x1234, inside the compared range, must make Verify report a
			// mismatch.
			pic.Flash[0x1234] ^= 0x01;
			Assert.Equal(2u, bli.Verify(bw, ref pic));
		}

		[Fact]
		public void EraseSetsFlashFrom0x800AndTheEepromToFF()
		{
			PIC pic = ImageTests.Load(ImageTests.HexFile);
			Assert.Equal(1u, bli.Write(bw, ref pic));

			// 32768 and 256 are the flash and EEPROM lengths that loading the sample file gives.
			Assert.Equal(1u, bli.Erase(bw, 32768, 256));
			PIC read = Read();

			Assert.All(read.Flash.Skip(0x800), b => Assert.Equal(0xff, b));
			Assert.All(read.EEPROM, b => Assert.Equal(0xff, b));
		}

		[Fact]
		public void WriteStopsWhenTheEraseFails()
		{
			PIC pic = ImageTests.Load(ImageTests.HexFile);
			// The device has 32 KB of flash, so erasing the block at 0x8000 fails.
			pic.FlashSize = 0x8040;
			// Closes the message box that reports the erase error.
			Timer timer = new Timer { Interval = 100 };
			// ToList copies OpenForms before closing, because each Close removes a form from that
			// collection.
			timer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(box => box.Close());
			timer.Start();

			uint ret = bli.Write(bw, ref pic);
			timer.Stop();

			Assert.Equal(3u, ret);
		}

		[Fact]
		public void ExecuteLeavesBootMode()
		{
			Assert.Equal(1u, bli.GetDeviceCount(bli.vid_pid_boot));

			Assert.Equal(1u, bli.Execute());

			Assert.Equal(0u, bli.GetDeviceCount(bli.vid_pid_boot));
		}

		[Fact]
		public void WithoutADeviceNothingIsSeenAndVerifyFails()
		{
			Environment.SetEnvironmentVariable("MPUSBAPI_DEVICE", null);
			PIC pic = ImageTests.Load(ImageTests.HexFile);

			Assert.Equal(0u, bli.GetDeviceCount(bli.vid_pid_boot));
			Assert.Equal(2u, bli.Verify(bw, ref pic));
		}
	}
}
