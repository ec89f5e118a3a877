/*
 * Covers the HEX round trip of HexInterpreter and the PIC text dump. Load writes lines to a
 * temporary file, reads them into a new PIC18F4550 image and returns null if any line was
 * rejected, so tests can assert on validity. The assembly attribute turns off parallel tests,
 * since the other test classes set the process-wide MPUSBAPI_DEVICE variable.
 */
using System.IO;
using HexFileReader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PMflash.Tests
{
	/// <summary>
	/// In HexFile each checksum makes the record's bytes sum to zero: 02+00+00+04+00+00 = 06, and
	/// 0x100 - 0x06 = 0xFA.
	/// </summary>
	public class ImageTests
	{
		// Flash at 0x800, ID, config and EEPROM, each behind its extended linear address record.
		public static readonly string[] HexFile = {
			":020000040000FA",
			":10080000101112131415161718191A1B1C1D1E1F70",
			":020000040020DA",
			":080000000102030405060708D4",
			":020000040030CA",
			":0E000000000F3F1EFF8185FFFFC0FFE0FF40A5",
			":0200000400F00A",
			":04000000DEADBEEFC4",
			":00000001FF",
		};

		public static PIC Load(params string[] lines)
		{
			string path = Path.GetTempFileName();
			File.WriteAllLines(path, lines);
			PIC pic = new PIC(PIC.ChipType.PIC18F4550);
			HexInterpreter hex = new HexInterpreter(path);
			hex.ReadHex(pic);
			File.Delete(path);
			return hex.isValid ? pic : null;
		}

		[Fact]
		public void DumpShowsRowsWithDataAndTheIdAndConfigBytes()
		{
			byte[] flash = new byte[0x820];
			Utils.Utils.Fill(flash, 0xff);
			flash[0x800] = 0x12;
			flash[0x81F] = 0xAB;
			PIC pic = new PIC(PIC.ChipType.PIC18F4550, flash, new byte[] { 0x5A }, new byte[] { 1, 2 }, new byte[] { 0x0F });

			string dump = pic.ToString();

			Assert.Contains("      00 01 02 03 04 05 06 07 08 09 0A 0B 0C 0D 0E 0F\r\n[0800]12 FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF\r\n[0810]FF FF FF FF FF FF FF FF FF FF FF FF FF FF FF AB\r\n", dump);
			// Only the part before the EEPROM heading is searched, so the EEPROM row [0000] is not
			// counted.
			Assert.DoesNotContain("[0000]", dump.Substring(0, dump.IndexOf("EEPROM")));
			Assert.Contains("EEPROM:\r\n\r\n[0000]5A FF", dump);
			Assert.Contains("ID Locations:\r\n\r\n01 02 FF FF FF FF FF FF\r\n", dump);
			Assert.Contains("Config Bytes:\r\n\r\n0F FF FF FF FF FF FF FF FF FF FF FF FF FF", dump);
		}

		[Fact]
		public void LoadSetsEachRegionItHoldsDataFor()
		{
			PIC pic = Load(HexFile);

			// Flash gets its full 32768 bytes though the file holds 16, with 0xff around them.
			Assert.Equal(32768, pic.Flash.Length);
			Assert.Equal(0xff, pic.Flash[0x7FF]);
			Assert.Equal(new byte[] { 0x10, 0x11 }, new[] { pic.Flash[0x800], pic.Flash[0x801] });
			Assert.Equal(0x1F, pic.Flash[0x80F]);
			Assert.Equal(0xff, pic.Flash[0x810]);
			Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, pic.ID);
			Assert.Equal(14, pic.Config.Length);
			Assert.Equal(0x40, pic.Config[13]);
			Assert.Equal(256, pic.EEPROM.Length);
			Assert.Equal(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF, 0xFF }, new[] { pic.EEPROM[0], pic.EEPROM[1], pic.EEPROM[2], pic.EEPROM[3], pic.EEPROM[4] });
		}

		/// <summary>
		/// The first line is the flash record with its checksum raised by one. The second has a
		/// right checksum (0x100 - 0x82 = 0x7E) but puts one byte at 0x8000, past the 32768-byte
		/// flash.
		/// </summary>
		[Theory]
		[InlineData(":10080000101112131415161718191A1B1C1D1E1F71")]
		[InlineData(":01800000017E")]
		public void BadChecksumOrDataOutsideTheRegionsIsNotValid(string line)
		{
			Assert.Null(Load(":020000040000FA", line, ":00000001FF"));
		}

		[Fact]
		public void SavedImageLoadsBackUnchangedWithAnAbsentRegionNull()
		{
			PIC pic = Load(HexFile);
			pic.EEPROM = null;
			// Sets the last byte, in the final record at 0x7FF0, apart from the 0xff fill so that
			// record is checked too.
			pic.Flash[0x7FFF] = 0x00;
			string path = Path.GetTempFileName();

			new HexInterpreter(path).WriteHex(pic);
			PIC loaded = Load(File.ReadAllLines(path));
			File.Delete(path);

			Assert.Equal(pic.Flash, loaded.Flash);
			Assert.Null(loaded.EEPROM);
			Assert.Equal(pic.ID, loaded.ID);
			Assert.Equal(pic.Config, loaded.Config);
		}
	}
}
