using System;
using System.Text;

namespace UtilLibrary.Text
{
	/// <summary>
	/// Turns bytes into upper-case hex digits.
	/// </summary>
	public static class HexEncoding
	{
		public static string ToString(byte[] bytes)
		{
			return ToString(bytes, false);
		}

		/// <summary>
		/// With spaced set, the bytes are separated by single spaces ("FF 00 1A"), so that
		/// "[0800]" + bytes lines up under the six-space header of PIC.ToString.
		/// </summary>
		public static string ToString(byte[] bytes, bool spaced)
		{
			StringBuilder sb = new StringBuilder();
			foreach(byte b in bytes)
			{
				if(spaced && sb.Length > 0)
					sb.Append(' ');
				sb.Append(b.ToString("X2"));
			}
			return sb.ToString();
		}
	}
}
