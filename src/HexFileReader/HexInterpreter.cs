using System;
using System.IO;
using UtilLibrary.Text;
using usb_api;

namespace HexFileReader
{
	/// <summary>
	/// Reads and writes a PIC image as an Intel HEX file: ":" + byte count, 16-bit address,
	/// record type, data and checksum on each line. The upper address byte selects the region,
	/// as in Bootloader_Interface.MemoryRegion.
	/// </summary>
	public class HexInterpreter
	{
		private const byte DataRecord = 0x00;
		private const byte EndOfFileRecord = 0x01;
		private const byte ExtendedLinearAddressRecord = 0x04;

		private string filename;
		public bool isValid = false;

		public HexInterpreter(string filename)
		{
			this.filename = filename;
		}

		/// <summary>
		/// A region the file holds data for is set at its full size, filled with 0xff, then
		/// gets the data; a region without data is left as it is.
		/// </summary>
		public void ReadHex(PIC pic)
		{
			isValid = true;
			int upper = 0;
			foreach(string text in File.ReadAllLines(filename))
			{
				string line = text.Trim();
				if(line.Length == 0)
					continue;
				byte[] record = ParseRecord(line);
				if(record == null)
				{
					isValid = false;
					continue;
				}
				switch(record[3])
				{
					case DataRecord:
						int address = (upper << 16) | (record[1] << 8) | record[2];
						for(int i = 0; i < record[0]; i++)
						{
							if(!Place(pic, address + i, record[4 + i]))
								isValid = false;
						}
						break;
					case ExtendedLinearAddressRecord:
						upper = (record[4] << 8) | record[5];
						break;
					case EndOfFileRecord:
						return;
				}
			}
		}

		/// <summary>
		/// Returns the record's bytes, or null when the line is not a well-formed record with the
		/// right checksum.
		/// </summary>
		private static byte[] ParseRecord(string line)
		{
			if(line.Length < 11 || line[0] != ':' || line.Length % 2 != 1)
				return null;
			byte[] record = new byte[(line.Length - 1) / 2];
			byte sum = 0;
			for(int i = 0; i < record.Length; i++)
			{
				if(!byte.TryParse(line.Substring(1 + 2 * i, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out record[i]))
					return null;
				sum += record[i];
			}
			if(sum != 0 || record.Length != record[0] + 5 || (record[3] == ExtendedLinearAddressRecord && record[0] != 2))
				return null;
			return record;
		}

		private static bool Place(PIC pic, int address, byte value)
		{
			int offset = address & 0xFFFF;
			switch((Bootloader_Interface.MemoryRegion)(address >> 16))
			{
				case Bootloader_Interface.MemoryRegion.Flash:
					return Place(ref pic.Flash, pic.FlashSize, offset, value);
				case Bootloader_Interface.MemoryRegion.IDlocs:
					return Place(ref pic.ID, pic.IDSize, offset, value);
				case Bootloader_Interface.MemoryRegion.Config:
					return Place(ref pic.Config, pic.ConfigSize, offset, value);
				case Bootloader_Interface.MemoryRegion.EEPROM:
					return Place(ref pic.EEPROM, pic.EEPROMSize, offset, value);
			}
			return false;
		}

		private static bool Place(ref byte[] region, int size, int offset, byte value)
		{
			if(offset >= size)
				return false;
			if(region == null)
			{
				region = new byte[size];
				Utils.Utils.Fill(region, 0xff);
			}
			region[offset] = value;
			return true;
		}

		/// <summary>
		/// Writes the non-null regions, each behind an extended linear address record, in
		/// 16-byte data records, then the end-of-file record.
		/// </summary>
		public void WriteHex(PIC pic)
		{
			using(StreamWriter writer = new StreamWriter(filename))
			{
				WriteRegion(writer, Bootloader_Interface.MemoryRegion.Flash, pic.Flash);
				WriteRegion(writer, Bootloader_Interface.MemoryRegion.EEPROM, pic.EEPROM);
				WriteRegion(writer, Bootloader_Interface.MemoryRegion.IDlocs, pic.ID);
				WriteRegion(writer, Bootloader_Interface.MemoryRegion.Config, pic.Config);
				WriteRecord(writer, 0, EndOfFileRecord, new byte[0]);
			}
		}

		private static void WriteRegion(StreamWriter writer, Bootloader_Interface.MemoryRegion region, byte[] data)
		{
			if(data == null)
				return;
			WriteRecord(writer, 0, ExtendedLinearAddressRecord, new byte[] { 0, (byte)region });
			for(int addr = 0; addr < data.Length; addr += 16)
			{
				byte[] row = new byte[Math.Min(16, data.Length - addr)];
				Array.Copy(data, addr, row, 0, row.Length);
				WriteRecord(writer, addr, DataRecord, row);
			}
		}

		private static void WriteRecord(StreamWriter writer, int address, byte type, byte[] data)
		{
			byte[] record = new byte[data.Length + 5];
			record[0] = (byte)data.Length;
			record[1] = Utils.Utils.HiByte((ushort)address);
			record[2] = Utils.Utils.LoByte((ushort)address);
			record[3] = type;
			Array.Copy(data, 0, record, 4, data.Length);
			byte sum = 0;
			for(int i = 0; i < record.Length - 1; i++)
				sum += record[i];
			record[record.Length - 1] = (byte)(0x100 - sum);
			writer.WriteLine(":" + HexEncoding.ToString(record));
		}
	}
}
