/*
 * Holds a PIC18F4550 memory image as four byte regions (flash, EEPROM, ID locations, config
 * bytes), each sized by the chip type, and renders it as a hex dump. The array constructor copies
 * each supplied region into a new 0xff-padded buffer, and Clone builds through that constructor,
 * so a clone does not share arrays with its source. ToString prints the regions in a fixed order
 * and uses DisplayArray for the two larger ones.
 */
using System;
using UtilLibrary.Text;

namespace HexFileReader
{
	/// <summary>
	/// Summary description for PIC.
	/// </summary>
	public class PIC
	{
		public enum ChipType { PIC18F4550 };
		public byte[] Flash;
		public byte[] EEPROM;
		public byte[] ID;
		public byte[] Config;
		public byte[] DeviceID;
		/// <summary>
		/// These defaults already equal the PIC18F4550 sizes, so the chip-only constructor
		/// reassigns the same values for that chip.
		/// </summary>
		public int FlashSize = 32768;
		public int EEPROMSize = 256;
		public int ConfigSize = 14;
		public int IDSize = 8;
		public PIC.ChipType Chip;

		public PIC(PIC.ChipType chip)
		{
			switch(chip)
			{
				case ChipType.PIC18F4550:
					FlashSize = 32768;
					EEPROMSize = 256;
					ConfigSize = 14;
					IDSize = 8;
					break;

			}
		}

		public PIC(PIC.ChipType chip, byte[] progMem, byte[] eeProm, byte[] id, byte[] config) 
			: this(chip)
		{
			// Each non-null region gets a new buffer of its chip size, filled with 0xff, then
			// takes as many source bytes as fit. A 10-byte config array fills Config[0..9] and
			// leaves Config[10..13] at 0xff, while a longer array is cut off at the size. A null
			// region stays null.
			if(progMem != null)
			{
				Flash = new byte[FlashSize];
				Utils.Utils.Fill(Flash, 0xff);
				Array.Copy(progMem, 0, Flash, 0, System.Math.Min(Flash.Length, progMem.Length));
			}
			else
				Flash = null;
			
			if(eeProm != null)
			{
				EEPROM = new byte[EEPROMSize];
				Utils.Utils.Fill(EEPROM, 0xff);
				Array.Copy(eeProm, 0, EEPROM, 0, System.Math.Min(EEPROM.Length, eeProm.Length));
			}
			else
				EEPROM = null;

			if(id != null)
			{
				ID = new byte[IDSize];
				Utils.Utils.Fill(ID, 0xff);
				Array.Copy(id, 0, ID, 0, System.Math.Min(ID.Length, id.Length));
			}
			else
				ID = null;
			
			if(config != null)
			{
				Config = new byte[ConfigSize];
				Utils.Utils.Fill(Config, 0xff);
				Array.Copy(config, 0, Config, 0, System.Math.Min(Config.Length, config.Length));
			}
			else
				Config = null;
		}

		public PIC Clone()
		{
			return new PIC(this.Chip, Flash, EEPROM, ID, Config);
		}

		/// <summary>
		/// Dumps the array in 16-byte rows, each prefixed by its offset. Rows whose bytes are all
		/// 0xff are left out, and a short final row is padded with 0xff. A null array yields an
		/// empty string, which ToString relies on when it passes Flash unchecked.
		/// </summary>
		private string DisplayArray(ref byte[] array)
		{
			bool empty = true;
			string result = "";
			if(array != null)
			{
				byte[] row = new byte[16];
				for(int x = 0; x < array.Length; x += row.Length)
				{
					empty = true;
					for(int y = 0; y < row.Length; y++)
					{
						if(x + y < array.Length)
						{
							row[y] = array[x+y];
							if(array[x+y] != 0xff)
								empty = false;
						}
						else
							row[y] = 0xff;
					}
					if(!empty)
					{
						// The row offset is written as a high byte and a low byte, so the row at
						// 0x0120 is labelled from bytes 0x01 and 0x20. The ushort cast holds
						// offsets up to 65535.
						result += "[" + HexEncoding.ToString(new byte[] { Utils.Utils.HiByte((ushort)x), Utils.Utils.LoByte((ushort)x) }) + "]";
						result += HexEncoding.ToString(row, true) + "\r\n";
					}
				}
			}
			return result;
		}
		
		public override string ToString()
		{
			string tmpString;
			tmpString  = "";

			tmpString += "Flash (Program Memory):\r\n\r\n";
			tmpString += "      00 01 02 03 04 05 06 07 08 09 0A 0B 0C 0D 0E 0F\r\n";
			
			tmpString += this.DisplayArray(ref Flash);

			tmpString += "\r\nEEPROM:\r\n\r\n";
			if(EEPROM != null)
				tmpString += this.DisplayArray(ref EEPROM);

			tmpString += "\r\nID Locations:\r\n\r\n";
			if(ID != null)
				tmpString += HexEncoding.ToString(ID, true);

			tmpString += "\r\n\r\nConfig Bytes:\r\n\r\n";
			if(Config != null)
				tmpString += HexEncoding.ToString(Config, true);

			return tmpString;
		}
	}
}
