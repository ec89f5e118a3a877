/*
 * Small static byte helpers: array comparison, filling, and splitting values into high and low
 * parts; HexInterpreter uses Fill to pad regions with 0xff and HiByte/LoByte for record addresses.
 */
using System;

namespace Utils
{
	/// <summary>
	/// Byte helpers shared by the chip image and the bootloader command layer.
	/// </summary>
	public static class Utils
	{
		public static bool Compare(byte[] a, byte[] b)
		{
			// Two null arrays also compare unequal.
			if(a == null || b == null || a.Length != b.Length)
				return false;
			for(int i = 0; i < a.Length; i++)
			{
				if(a[i] != b[i])
					return false;
			}
			return true;
		}

		public static void Fill(byte[] array, byte value)
		{
			for(int i = 0; i < array.Length; i++)
				array[i] = value;
		}

		public static byte HiByte(ushort value)
		{
			return (byte)(value >> 8);
		}

		public static byte LoByte(ushort value)
		{
			return (byte)(value & 0xFF);
		}

		public static ushort LoWord(int value)
		{
			// Keeps only the low 16 bits, so 0x12345 gives 0x2345.
			return (ushort)(value & 0xFFFF);
		}
	}
}
