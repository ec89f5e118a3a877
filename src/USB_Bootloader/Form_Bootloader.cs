/*
 * Drives a USB bootloader from a Windows form: it loads a hex file into a PIC image through
 * HexInterpreter, shows it as a hex dump, saves it back, and runs read, erase, write and verify
 * against the device through Bootloader_Interface on BackgroundWorkers. A one-second timer polls
 * for a device in boot mode whenever no operation is running. The flags isConnected, isRunning and
 * isLoaded are the shared state that EnableControls turns into enabled buttons. Each device
 * operation sets isRunning when it starts and clears it in its completed handler. Help and About
 * items are appended to the window's system menu and routed back through WndProc.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using HexFileReader;
using usb_api;
using PMflash;

namespace USB_Bootloader
{
	public class Form_Bootloader : System.Windows.Forms.Form
	{

		const int MF_SEPARATOR = 0xA00;
		const int IDM_HELP = 0x65;
		const int IDM_ABOUT = 0x66;
		const int WM_SYSCOMMAND        = 0x112;

		/// <summary>
		/// The user32 menu calls take handles as int, which is why Form1_Load passes
		/// Handle.ToInt32().
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetSystemMenu")]
		private static extern int GetSystemMenu(int hWnd,int bRevert);
		[DllImport("user32.dll", EntryPoint = "AppendMenu")]
		private static extern int AppendMenu(int hMenu,int Flagsw,int IDNewItem,string lpNewItem);

		/// <summary>
		/// Current memory image, either parsed from a hex file or read from the device. It is null
		/// until one of those succeeds or is cleared by a failed load; write and verify hand clones
		/// of it to their workers.
		/// </summary>
		private HexFileReader.PIC vpic;
		private HexFileReader.HexInterpreter hexint = null;
		private usb_api.Bootloader_Interface bli = new Bootloader_Interface();
		private bool isConnected = false;
		/// <summary>
		/// wasConnected and firstTime let the timer change the labels only when the connection
		/// state flips, or on the very first poll.
		/// </summary>
		private bool wasConnected = false;
		private bool isRunning = false;
		private bool isLoaded = false;
		private bool firstTime = true;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonLoad;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonRead;
		private System.Windows.Forms.Button buttonErase;
		private System.Windows.Forms.Button buttonWrite;
		private System.Windows.Forms.CheckBox checkBoxEEPROM;
		private System.Windows.Forms.CheckBox checkBoxIDLocs;
		private System.Windows.Forms.CheckBox checkBoxConfig;
		private System.Windows.Forms.TextBox textBoxMain;
		private System.Windows.Forms.Label labelConnectionStatus;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.GroupBox groupDevice;
		private System.Windows.Forms.GroupBox groupHex;
		private System.Windows.Forms.GroupBox groupData;
		private System.Windows.Forms.CheckBox checkBoxFlash;
		private System.Windows.Forms.GroupBox groupConnection;
		private System.Windows.Forms.Button buttonVerify;
		private System.Windows.Forms.Button buttonPowerMonitor;
		private System.Windows.Forms.GroupBox groupStatus;

		public Form_Bootloader()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Runs one timer tick at once so the connection status is set before the first one-second
		/// interval ends. The three appended menu items use the IDM ids that WmSysCommand
		/// recognizes.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			timer1_Tick(null, null);

			int hSysMenu = GetSystemMenu(this.Handle.ToInt32(), 0);
			AppendMenu(hSysMenu, MF_SEPARATOR, 0, null);
			AppendMenu(hSysMenu, 0, IDM_HELP, "&Help...");
			AppendMenu(hSysMenu, 0, IDM_ABOUT, "&About...");
			
			this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("PMflash.PMflash.ico"));
		}

		/// <summary>
		/// EnableControls runs even when the dialog is cancelled, so the buttons always match the
		/// current flags.
		/// </summary>
		private void buttonLoad_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "HEX files (*.hex)|*.hex|All files (*.*)|*.*";
			if(ofd.ShowDialog() == DialogResult.OK)
			{
				this.Cursor = Cursors.WaitCursor;
				LoadHex(ofd.FileName);
				this.Cursor = Cursors.Default;
			}
			
			EnableControls();
		}

		/// <summary>
		/// Every load starts from a fresh interpreter and a blank PIC that ReadHex fills in. On an
		/// invalid file both are dropped, which keeps Write and Verify disabled through isLoaded.
		/// </summary>
		private void LoadHex(string filename)
		{
			textBoxMain.Clear();
			hexint = new HexFileReader.HexInterpreter(filename);
			vpic = new HexFileReader.PIC(HexFileReader.PIC.ChipType.PIC18F4550);
			labelStatus.Text = "Loading...";
			hexint.ReadHex(vpic);

			if(hexint.isValid)
			{
				textBoxMain.AppendText(vpic.ToString());

				labelStatus.Text = "File loaded";
				isLoaded = true;
			}
			else
			{
				labelStatus.Text = "Errors loading file";
				hexint = null;
				vpic = null;
				isLoaded = false;
			}
			isLoaded = (hexint != null && hexint.isValid);
			EnableControls();
		}

		/// <summary>
		/// Calls Execute on the bootloader, then polls the connection immediately instead of
		/// waiting for the next timer tick.
		/// </summary>
		private void buttonPowerMonitor_Click(object sender, System.EventArgs e)
		{
			labelStatus.Text = "";
			bli.Execute();
			timer1_Tick(null,null); // Check device state
		}

		/// <summary>
		/// Writes a clone of vpic through a new interpreter bound to the chosen file; hexint is
		/// replaced by that interpreter.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = "HEX files (*.hex)|*.hex|All files (*.*)|*.*";
			if((sfd.ShowDialog() == DialogResult.OK))
			{
				hexint = new HexFileReader.HexInterpreter(sfd.FileName);
				HexFileReader.PIC tmpvpic = vpic.Clone();
				this.Cursor = Cursors.WaitCursor;
				hexint.WriteHex(tmpvpic);
				this.Cursor = Cursors.Default;
			}
				
			labelStatus.Text = "File saved";
		} 

		/// <summary>
		/// The worker reports progress through the shared handler. Setting isRunning stops the
		/// timer from polling and disables the buttons until bw_ReadCompleted clears it.
		/// </summary>
		private void buttonRead_Click(object sender, System.EventArgs e)
		{

			System.ComponentModel.BackgroundWorker bwRead = new BackgroundWorker();
			bwRead.DoWork += new DoWorkEventHandler(bw_Read);
			bwRead.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_ReadCompleted);
			bwRead.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
			bwRead.WorkerReportsProgress = true;

			labelStatus.Text = "Reading...";
			textBoxMain.Clear();
			bwRead.RunWorkerAsync();
			isRunning = true;
			EnableControls();

		}
        
		/// <summary>
		/// Shared by all four workers and raised on the UI thread, so it can touch controls
		/// directly. A string UserState replaces the status text; other states only move the bar.
		/// </summary>
		private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			progressBar1.Visible = true;
			//Receive the estimated current progress from BGW, and use it to update progress bar
			progressBar1.Minimum = 0;
			progressBar1.Maximum = 100;
			progressBar1.Step = 1;
			progressBar1.Style = ProgressBarStyle.Continuous;
			progressBar1.Value = e.ProgressPercentage;
			if(e.UserState != null && e.UserState is string)
				labelStatus.Text = (string)e.UserState;
		}

		/// <summary>
		/// Reads into a fresh PIC on the worker thread; a return code of 1 means success. On any
		/// other code a message box is shown and e.Result stays unset, so bw_ReadCompleted sees
		/// null and reports "Read Failed".
		/// </summary>
		private void bw_Read(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			HexFileReader.PIC tmp = new HexFileReader.PIC(HexFileReader.PIC.ChipType.PIC18F4550);
			uint retVal = bli.Read((BackgroundWorker)sender, ref tmp);
			
			if(retVal != 1)
			{
				MessageBox.Show("Read Failed, Error Code: " + retVal.ToString());
				return;
			}

			e.Result = tmp;
		}

		private void bw_ReadCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// isLoaded is cleared first, so a failed read leaves Write and Verify disabled even if
			// a file had been loaded before.
			isLoaded = false;
			if(e.Result != null)
			{
				vpic = (HexFileReader.PIC)e.Result;
				textBoxMain.AppendText(vpic.ToString());
				labelStatus.Text = "Read Complete";
				isLoaded = true;
			}
			else
				labelStatus.Text = "Read Failed";

			isRunning = false;
			EnableControls();

		}

		private void buttonErase_Click(object sender, System.EventArgs e)
		{
			// Button2, the No answer, is the default; only an explicit Yes starts the erase.
			if(MessageBox.Show("Erasing the unit will render it\r\ninoperable (except for bootloader\r\noperations) until valid firmware\r\nis written to the device.\r\n\r\nDo you wish to continue?", "Warning!", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				System.ComponentModel.BackgroundWorker bwErase = new BackgroundWorker();
				bwErase.DoWork += new DoWorkEventHandler(bw_Erase);
				bwErase.RunWorkerCompleted += new
					RunWorkerCompletedEventHandler(bw_EraseCompleted);
				bwErase.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
				bwErase.WorkerReportsProgress = true;

				labelStatus.Text = "Erasing...";
				textBoxMain.Clear();
				bwErase.RunWorkerAsync();
				isRunning = true;
				EnableControls();
			}
		}

		/// <summary>
		/// e.Result is set on both paths, because bw_EraseCompleted calls ToString on it
		/// unconditionally.
		/// </summary>
		private void bw_Erase(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			vpic = new HexFileReader.PIC(HexFileReader.PIC.ChipType.PIC18F4550);
			uint retVal = bli.Erase((BackgroundWorker)sender, vpic);

			if(retVal == 1)
			{
				e.Result = "Erased";
			}
			else
			{
				e.Result = "Erase Failed";

				MessageBox.Show("Erase Failed, Error Code: " + retVal.ToString()); 
			}
			
		}

		private void bw_EraseCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			labelStatus.Text = e.Result.ToString();
			isRunning = false;
			EnableControls();
		}

		private void buttonWrite_Click(object sender, System.EventArgs e)
		{
			if(vpic != null)
			{
				System.ComponentModel.BackgroundWorker bwWrite = new BackgroundWorker();
				bwWrite.DoWork += new DoWorkEventHandler(bw_Write);
				bwWrite.RunWorkerCompleted += new
					RunWorkerCompletedEventHandler(bw_WriteCompleted);
				bwWrite.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
				bwWrite.WorkerReportsProgress = true;
				
				// The worker receives a clone, so the image it writes has its own arrays, separate
				// from vpic.
				HexFileReader.PIC tmpvpic = vpic.Clone();
				//Pass parse string to BGW
				bwWrite.RunWorkerAsync(tmpvpic);
				labelStatus.Text = "Writing...";
				isRunning = true;
				EnableControls();
			}
		}

		private void bw_Write(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			HexFileReader.PIC tmp = (HexFileReader.PIC)e.Argument;
			// A return code of 1 is success; the result string set below is what bw_WriteCompleted
			// shows.
			uint retVal = bli.Write((BackgroundWorker)sender, ref tmp);

			if(retVal == 1)
				e.Result = "Write Complete";
			else
			{
				e.Result = "Write Failed";
				Exception ex = new Exception("Write Error, Code: " + retVal.ToString());
			}
		}

		private void bw_WriteCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			labelStatus.Text = e.Result.ToString();
			isRunning = false;
			EnableControls();
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Polling is skipped while isRunning is set, so the device is not counted during an
			// operation and the labels stay unchanged. Example transition: on the tick after
			// unplugging, wasConnected is true and isConnected is false, so the pipes are closed
			// and the instructions are shown once. On the following ticks wasConnected is false
			// and nothing repeats.
			timer1.Interval = 1000;

			// Determine current bootloader connection status
			if(!isRunning)
			{
				usb_interface usbint = new usb_interface();

				// Counts only devices matching the boot-mode vid/pid; one or more means connected.
				isConnected = (usbint.GetDeviceCount(usbint.vid_pid_boot) != 0);
				if(isConnected)
				{
					// We are currently connected
					if(firstTime || !wasConnected)
					{
						// boot connected
						labelConnectionStatus.Text = "Device detected in BOOT mode";
						labelStatus.Text = "Idle";
						groupStatus.Text = "Status";
					}
				}
				else //(!isConnected)
				{
					if(firstTime || wasConnected)
					{
						// boot not connected
						bli.ClosePipes();
						labelConnectionStatus.Text = "No device detected";
						labelStatus.Text = "Press and hold the\r\n\"Output Enable\" button\r\nwhile you turn on power\r\nto the device.";
						groupStatus.Text = "Instructions";
					}

				}
				wasConnected = isConnected;
				firstTime = false;
			}
			EnableControls();
		}

		/// <summary>
		/// Write and Verify need an idle form, a loaded image and a connected device; Power Monitor
		/// needs only idle and connected.
		/// </summary>
		private void EnableControls()
		{
			if(isRunning)
				this.Cursor = Cursors.WaitCursor;
			else
				this.Cursor = Cursors.Default;

			buttonLoad.Enabled = (!isRunning);
			buttonWrite.Enabled = (!isRunning && isLoaded && isConnected);
			buttonVerify.Enabled = (!isRunning && isLoaded && isConnected);
			buttonPowerMonitor.Enabled = (!isRunning && isConnected);
			progressBar1.Visible = isRunning;

			// The block runs only while textBoxMain is visible, and its first step hides it, so
			// the layout is collapsed once, on the first call. It hides the dump, Save, Read,
			// Erase and the Data options, which are fixed to Flash and Config checked, then
			// shrinks the form. With the designer sizes: dy = (155+317) - (98+51) = 323 pixels off
			// the height; x = (346+87) - (182+153) = 98 off the width; w = 332/4 = 83, which puts
			// Write at X = 3+83-41-20 = 25.
			if(textBoxMain.Visible)
			{
				textBoxMain.Enabled = textBoxMain.Visible = false;
				int dy = textBoxMain.Location.Y + textBoxMain.Size.Height - (groupDevice.Location.Y + groupDevice.Size.Height);
				this.Size = new Size(this.Size.Width, this.Size.Height - dy);
				buttonSave.Visible = buttonSave.Enabled = false;
				buttonRead.Visible = buttonRead.Enabled = false;
				buttonErase.Visible = buttonErase.Enabled = false;
				buttonLoad.Location = new Point(groupHex.Location.X + groupHex.Size.Width / 2 - buttonLoad.Size.Width / 2, buttonLoad.Location.Y);
				int w = groupDevice.Size.Width / 4;
				buttonWrite.Size = new Size(w, buttonWrite.Size.Height);
				buttonWrite.Location = new Point(groupDevice.Location.X + w - buttonWrite.Size.Width / 2 - w / 4, buttonWrite.Location.Y);
				buttonVerify.Size = new Size(w, buttonVerify.Size.Height);
				buttonVerify.Location = new Point(groupDevice.Location.X + w * 2 - buttonVerify.Size.Width / 2, buttonVerify.Location.Y);
				checkBoxFlash.Checked = true;
				checkBoxFlash.Visible = checkBoxFlash.Enabled = false;
				checkBoxEEPROM.Checked = false;
				checkBoxEEPROM.Visible = checkBoxEEPROM.Enabled = false;
				checkBoxIDLocs.Checked = false;
				checkBoxIDLocs.Visible = checkBoxIDLocs.Enabled = false;
				checkBoxConfig.Checked = true;
				checkBoxConfig.Visible = checkBoxConfig.Enabled = false;
				int x = groupData.Location.X + groupData.Size.Width - (groupStatus.Location.X + groupStatus.Size.Width);
				this.Size = new Size(this.Size.Width - x, this.Size.Height);
				groupData.Enabled = groupData.Visible = false;
			}
		}

		/// <summary>
		/// Same pattern as Write: verifies a clone of vpic in the background and reports the result
		/// through bw_VerifyCompleted.
		/// </summary>
		private void buttonVerify_Click(object sender, System.EventArgs e)
		{
			if(vpic != null)
			{
				BackgroundWorker bw = new BackgroundWorker();
				bw.DoWork += new DoWorkEventHandler(bw_Verify);
				bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_VerifyCompleted);
				bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
				bw.WorkerReportsProgress = true;

				HexFileReader.PIC tmpvpic = vpic.Clone();
				bw.RunWorkerAsync(tmpvpic);
				labelStatus.Text = "Verifying...";
				isRunning = true;
				EnableControls();
			}
		}

		private void bw_Verify(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			HexFileReader.PIC tmp = (HexFileReader.PIC)e.Argument;
			// A return code of 1 counts as a match; any other code yields "Verify Failed".
			uint retVal = bli.Verify((BackgroundWorker)sender, ref tmp);

			if(retVal == 1)
				e.Result = "Verify Succeeded";
			else
			{
				e.Result = "Verify Failed";
				Exception ex = new Exception("Verify Error, Code: " + retVal.ToString());
			}
		}

		private void bw_VerifyCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			labelStatus.Text = e.Result.ToString();
			isRunning = false;
			EnableControls();
		}


		protected override void WndProc(ref System.Windows.Forms.Message m)
		{			
			// The base class handles every message first; only WM_SYSCOMMAND is then checked for
			// the two appended menu ids.
			base.WndProc(ref m);

			switch(m.Msg)
			{
				case WM_SYSCOMMAND:
					WmSysCommand((int)m.WParam);
					break;
			}
			
		}
		
		/// <summary>
		/// The ids match those given to AppendMenu in Form1_Load. Other system commands, such as
		/// close or move, fall through with no extra action.
		/// </summary>
		private void WmSysCommand(int wParam)
		{
			switch(wParam)
			{
				case IDM_HELP: 
					helpMenuItem_Click(this,new System.EventArgs());
					break;
				case IDM_ABOUT: 
					aboutMenuItem_Click(this,new System.EventArgs());
					break;

			}
		}

		private void aboutMenuItem_Click(object sender, System.EventArgs e)
		{
			About aboutBox = new About();
			aboutBox.ShowDialog();
		}
		
		private void helpMenuItem_Click(object sender, System.EventArgs e)
		{
			// The help document is looked up in a doc folder beside the executable and opened
			// through the shell's file association. Any exception from starting it shows the
			// viewer message, and a missing file shows its full path.
			string path = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\doc\\PMflash Installation and Usage.pdf";
			if(System.IO.File.Exists(path))
			{
				try
				{
					System.Diagnostics.Process pr = new System.Diagnostics.Process();
					pr.EnableRaisingEvents = false;
					pr.StartInfo.FileName = path;
					pr.Start();
				}
				catch
				{
					MessageBox.Show( "An application capable of displaying PDF Format\nfiles, such as the free Adobe Reader, must be\ninstalled on this computer in order to view the help file.\n",
						"Error" );
				}
			}
			else
			{			
				MessageBox.Show( "Sorry, but file \""+path+"\" could not be found.\n\nYou may want to uninstall, then reinstall, PowerTool.",
					"Help file not found", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop );
				
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Bootloader));
			this.buttonLoad = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonRead = new System.Windows.Forms.Button();
			this.buttonErase = new System.Windows.Forms.Button();
			this.buttonWrite = new System.Windows.Forms.Button();
			this.checkBoxEEPROM = new System.Windows.Forms.CheckBox();
			this.checkBoxIDLocs = new System.Windows.Forms.CheckBox();
			this.checkBoxConfig = new System.Windows.Forms.CheckBox();
			this.textBoxMain = new System.Windows.Forms.TextBox();
			this.labelConnectionStatus = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.labelStatus = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.groupDevice = new System.Windows.Forms.GroupBox();
			this.buttonVerify = new System.Windows.Forms.Button();
			this.buttonPowerMonitor = new System.Windows.Forms.Button();
			this.groupHex = new System.Windows.Forms.GroupBox();
			this.groupData = new System.Windows.Forms.GroupBox();
			this.checkBoxFlash = new System.Windows.Forms.CheckBox();
			this.groupConnection = new System.Windows.Forms.GroupBox();
			this.groupStatus = new System.Windows.Forms.GroupBox();
			this.groupDevice.SuspendLayout();
			this.groupHex.SuspendLayout();
			this.groupConnection.SuspendLayout();
			this.groupStatus.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonLoad
			// 
			this.buttonLoad.Location = new System.Drawing.Point(8, 16);
			this.buttonLoad.Name = "buttonLoad";
			this.buttonLoad.Size = new System.Drawing.Size(75, 23);
			this.buttonLoad.TabIndex = 0;
			this.buttonLoad.Text = "&Load";
			this.buttonLoad.UseVisualStyleBackColor = true;
			this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(89, 16);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(75, 23);
			this.buttonSave.TabIndex = 1;
			this.buttonSave.Text = "&Save";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonRead
			// 
			this.buttonRead.Enabled = false;
			this.buttonRead.Location = new System.Drawing.Point(16, 19);
			this.buttonRead.Name = "buttonRead";
			this.buttonRead.Size = new System.Drawing.Size(58, 23);
			this.buttonRead.TabIndex = 0;
			this.buttonRead.Text = "&Read";
			this.buttonRead.UseVisualStyleBackColor = true;
			this.buttonRead.Click += new System.EventHandler(this.buttonRead_Click);
			// 
			// buttonErase
			// 
			this.buttonErase.Enabled = false;
			this.buttonErase.Location = new System.Drawing.Point(95, 19);
			this.buttonErase.Name = "buttonErase";
			this.buttonErase.Size = new System.Drawing.Size(58, 23);
			this.buttonErase.TabIndex = 1;
			this.buttonErase.Text = "&Erase";
			this.buttonErase.UseVisualStyleBackColor = true;
			this.buttonErase.Click += new System.EventHandler(this.buttonErase_Click);
			// 
			// buttonWrite
			// 
			this.buttonWrite.Enabled = false;
			this.buttonWrite.Location = new System.Drawing.Point(176, 19);
			this.buttonWrite.Name = "buttonWrite";
			this.buttonWrite.Size = new System.Drawing.Size(58, 23);
			this.buttonWrite.TabIndex = 2;
			this.buttonWrite.Text = "&Write";
			this.buttonWrite.UseVisualStyleBackColor = true;
			this.buttonWrite.Click += new System.EventHandler(this.buttonWrite_Click);
			// 
			// buttonVerify
			// 
			this.buttonVerify.Enabled = false;
			this.buttonVerify.Location = new System.Drawing.Point(259, 19);
			this.buttonVerify.Name = "buttonVerify";
			this.buttonVerify.Size = new System.Drawing.Size(58, 23);
			this.buttonVerify.TabIndex = 3;
			this.buttonVerify.Text = "&Verify";
			this.buttonVerify.UseVisualStyleBackColor = true;
			this.buttonVerify.Click += new System.EventHandler(this.buttonVerify_Click);
			// 
			// buttonPowerMonitor
			// 
			this.buttonPowerMonitor.Enabled = false;
			this.buttonPowerMonitor.Location = new System.Drawing.Point(231, 19);
			this.buttonPowerMonitor.Name = "buttonPowerMonitor";
			this.buttonPowerMonitor.Size = new System.Drawing.Size(83, 23);
			this.buttonPowerMonitor.TabIndex = 4;
			this.buttonPowerMonitor.Text = "Power &Monitor";
			this.buttonPowerMonitor.UseVisualStyleBackColor = true;
			this.buttonPowerMonitor.Click += new System.EventHandler(this.buttonPowerMonitor_Click);
			// 
			// checkBoxEEPROM
			// 
			this.checkBoxEEPROM.AutoSize = true;
			this.checkBoxEEPROM.Location = new System.Drawing.Point(357, 59);
			this.checkBoxEEPROM.Name = "checkBoxEEPROM";
			this.checkBoxEEPROM.Size = new System.Drawing.Size(72, 17);
			this.checkBoxEEPROM.TabIndex = 1;
			this.checkBoxEEPROM.Text = "EEPROM";
			this.checkBoxEEPROM.UseVisualStyleBackColor = true;
			// 
			// checkBoxIDLocs
			// 
			this.checkBoxIDLocs.AutoSize = true;
			this.checkBoxIDLocs.Location = new System.Drawing.Point(357, 82);
			this.checkBoxIDLocs.Name = "checkBoxIDLocs";
			this.checkBoxIDLocs.Size = new System.Drawing.Size(37, 17);
			this.checkBoxIDLocs.TabIndex = 2;
			this.checkBoxIDLocs.Text = "ID";
			this.checkBoxIDLocs.UseVisualStyleBackColor = true;
			// 
			// checkBoxConfig
			// 
			this.checkBoxConfig.AutoSize = true;
			this.checkBoxConfig.Location = new System.Drawing.Point(357, 106);
			this.checkBoxConfig.Name = "checkBoxConfig";
			this.checkBoxConfig.Size = new System.Drawing.Size(56, 17);
			this.checkBoxConfig.TabIndex = 3;
			this.checkBoxConfig.Text = "Config";
			this.checkBoxConfig.UseVisualStyleBackColor = true;
			// 
			// textBoxMain
			// 
			this.textBoxMain.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxMain.Location = new System.Drawing.Point(3, 155);
			this.textBoxMain.Multiline = true;
			this.textBoxMain.Name = "textBoxMain";
			this.textBoxMain.ReadOnly = true;
			this.textBoxMain.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxMain.Size = new System.Drawing.Size(430, 317);
			this.textBoxMain.TabIndex = 10;
			// 
			// labelConnectionStatus
			// 
			this.labelConnectionStatus.AutoSize = true;
			this.labelConnectionStatus.Location = new System.Drawing.Point(6, 17);
			this.labelConnectionStatus.Name = "labelConnectionStatus";
			this.labelConnectionStatus.Size = new System.Drawing.Size(86, 13);
			this.labelConnectionStatus.TabIndex = 11;
			this.labelConnectionStatus.Text = "No PIC detected";
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// labelStatus
			// 
			this.labelStatus.AutoSize = true;
			this.labelStatus.Location = new System.Drawing.Point(6, 20);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(24, 13);
			this.labelStatus.TabIndex = 12;
			this.labelStatus.Text = "Idle";
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(6, 51);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(128, 22);
			this.progressBar1.TabIndex = 13;
			// 
			// groupDevice
			// 
			this.groupDevice.Controls.Add(this.buttonPowerMonitor);
			this.groupDevice.Controls.Add(this.buttonVerify);
			this.groupDevice.Controls.Add(this.buttonWrite);
			this.groupDevice.Controls.Add(this.buttonErase);
			this.groupDevice.Controls.Add(this.buttonRead);
			this.groupDevice.Location = new System.Drawing.Point(3, 98);
			this.groupDevice.Name = "groupDevice";
			this.groupDevice.Size = new System.Drawing.Size(332, 51);
			this.groupDevice.TabIndex = 2;
			this.groupDevice.TabStop = false;
			this.groupDevice.Text = "Device";
			// 
			// groupHex
			// 
			this.groupHex.Controls.Add(this.buttonSave);
			this.groupHex.Controls.Add(this.buttonLoad);
			this.groupHex.Location = new System.Drawing.Point(3, 48);
			this.groupHex.Name = "groupHex";
			this.groupHex.Size = new System.Drawing.Size(170, 48);
			this.groupHex.TabIndex = 0;
			this.groupHex.TabStop = false;
			this.groupHex.Text = "Hex file";
			// 
			// groupData
			// 
			this.groupData.Location = new System.Drawing.Point(346, 4);
			this.groupData.Name = "groupData";
			this.groupData.Size = new System.Drawing.Size(87, 144);
			this.groupData.TabIndex = 1;
			this.groupData.TabStop = false;
			this.groupData.Text = "Data";
			// 
			// checkBoxFlash
			// 
			this.checkBoxFlash.AutoSize = true;
			this.checkBoxFlash.Location = new System.Drawing.Point(357, 36);
			this.checkBoxFlash.Name = "checkBoxFlash";
			this.checkBoxFlash.Size = new System.Drawing.Size(51, 17);
			this.checkBoxFlash.TabIndex = 0;
			this.checkBoxFlash.Text = "Flash";
			this.checkBoxFlash.UseVisualStyleBackColor = true;
			// 
			// groupConnection
			// 
			this.groupConnection.Controls.Add(this.labelConnectionStatus);
			this.groupConnection.Location = new System.Drawing.Point(3, 5);
			this.groupConnection.Name = "groupConnection";
			this.groupConnection.Size = new System.Drawing.Size(170, 37);
			this.groupConnection.TabIndex = 17;
			this.groupConnection.TabStop = false;
			this.groupConnection.Text = "Connection";
			// 
			// groupStatus
			// 
			this.groupStatus.Controls.Add(this.labelStatus);
			this.groupStatus.Controls.Add(this.progressBar1);
			this.groupStatus.Location = new System.Drawing.Point(182, 5);
			this.groupStatus.Name = "groupStatus";
			this.groupStatus.Size = new System.Drawing.Size(153, 91);
			this.groupStatus.TabIndex = 18;
			this.groupStatus.TabStop = false;
			this.groupStatus.Text = "Status";
			// 
			// Form_Bootloader
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(437, 483);
			this.Controls.Add(this.checkBoxFlash);
			this.Controls.Add(this.checkBoxConfig);
			this.Controls.Add(this.groupStatus);
			this.Controls.Add(this.checkBoxIDLocs);
			this.Controls.Add(this.groupConnection);
			this.Controls.Add(this.checkBoxEEPROM);
			this.Controls.Add(this.groupData);
			this.Controls.Add(this.groupHex);
			this.Controls.Add(this.textBoxMain);
			this.Controls.Add(this.groupDevice);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form_Bootloader";
			this.Text = "Power Monitor Flash Utility";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.groupDevice.ResumeLayout(false);
			this.groupHex.ResumeLayout(false);
			this.groupConnection.ResumeLayout(false);
			this.groupConnection.PerformLayout();
			this.groupStatus.ResumeLayout(false);
			this.groupStatus.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
