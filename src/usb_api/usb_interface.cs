using System;
using System.Runtime.InteropServices;

namespace usb_api
{
	/// <summary>
	/// The USB transfer layer over Microchip's mpusbapi.dll. A command is sent as one packet on
	/// the out pipe and its reply is read from the in pipe. BootCommand returns 1 on success,
	/// 2 when the write fails or comes short and 3 when the read does.
	/// </summary>
	public class usb_interface
	{
		public string vid_pid_boot = "vid_04d8&pid_000b";
		public string out_pipe = "\\MCHP_EP1";
		public string in_pipe = "\\MCHP_EP1";
		public IntPtr myOutPipe = IntPtr.Zero;
		public IntPtr myInPipe = IntPtr.Zero;
		public bool prvPipesOpen = false;

		private const uint MPUSB_SUCCESS = 1;
		private const uint TimeoutMilliseconds = 1000;

		[DllImport("mpusbapi.dll")]
		private static extern uint _MPUSBGetDeviceCount(string pVID_PID);
		[DllImport("mpusbapi.dll")]
		protected static extern IntPtr _MPUSBOpen(uint instance, string pVID_PID, string pEP, uint dwDir, uint dwReserved);
		[DllImport("mpusbapi.dll")]
		private static extern uint _MPUSBWrite(IntPtr handle, byte[] pData, uint dwLen, ref uint pLength, uint dwMilliseconds);
		[DllImport("mpusbapi.dll")]
		private static extern uint _MPUSBRead(IntPtr handle, byte[] pData, uint dwLen, ref uint pLength, uint dwMilliseconds);
		[DllImport("mpusbapi.dll")]
		private static extern bool _MPUSBClose(IntPtr handle);

		protected virtual void OpenPipes()
		{
			myOutPipe = _MPUSBOpen(0, vid_pid_boot, out_pipe, 0, 0);
			myInPipe = _MPUSBOpen(0, vid_pid_boot, in_pipe, 1, 0);
			prvPipesOpen = true;
		}

		public void ClosePipes()
		{
			if(prvPipesOpen)
			{
				_MPUSBClose(myOutPipe);
				_MPUSBClose(myInPipe);
			}
			prvPipesOpen = false;
		}

		public uint GetDeviceCount(string vid_pid)
		{
			return _MPUSBGetDeviceCount(vid_pid);
		}

		/// <summary>
		/// Sends cmd followed by data, then reads replyLength bytes when replyLength is above 0.
		/// reply always holds replyLength bytes, also when the transfer fails.
		/// </summary>
		public uint BootCommand(byte cmd, byte replyLength, byte[] data, out byte[] reply)
		{
			reply = new byte[replyLength];
			if(!prvPipesOpen)
				OpenPipes();

			byte[] packet = new byte[1 + data.Length];
			packet[0] = cmd;
			Array.Copy(data, 0, packet, 1, data.Length);
			uint length = 0;
			if(_MPUSBWrite(myOutPipe, packet, (uint)packet.Length, ref length, TimeoutMilliseconds) != MPUSB_SUCCESS || length != packet.Length)
				return 2;

			length = 0;
			if(replyLength > 0 && (_MPUSBRead(myInPipe, reply, replyLength, ref length, TimeoutMilliseconds) != MPUSB_SUCCESS || length != replyLength))
				return 3;
			return 1;
		}
	}
}
