/*
 * Starts the application with the bootloader window as its main form.
 */
using System;
using System.Windows.Forms;
using USB_Bootloader;

namespace PMflash
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Form_Bootloader());
		}
	}
}
