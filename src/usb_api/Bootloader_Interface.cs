/*
 * Drives a PIC USB bootloader over two pipes and builds whole-device operations from its commands.
 * BootCommand packs each command as a length byte followed by the three-byte address in reversed
 * order (low byte first), then hands it to a lower-level overload together with the expected
 * response size. Write erases, then programs flash from 0x800, EEPROM, ID locations and config in
 * that order, reading each block back to compare it. Verify repeats those read-backs without
 * writing, Read fills a PIC object's arrays in chunks of up to 59 bytes, and Execute sends a
 * reset. Every routine returns 1 on success and another code on failure, and reports progress
 * through a BackgroundWorker.
 */
using System;
using Utils;
using System.ComponentModel;
using System.Windows.Forms;

namespace usb_api
{
    public class Bootloader_Interface : usb_interface
    {
        /// <summary>
        /// Each value is sent as the command byte of a request; ReadVersion has no case in
        /// BootCommand and falls to its default branch.
        /// </summary>
        public enum Commands : byte { ReadVersion = 0x00, ReadFlash = 0x01, WriteFlash = 0x02, EraseFlash = 0x03, ReadEEPROM = 0x04, WriteEEPROM = 0x05, ReadConfig = 0x06, WriteConfig = 0x07, Reset = 0xFF };
        /// <summary>
        /// These values go in address[0], the top byte of the three-byte address, so one address
        /// space can select ID locations or config instead of plain flash.
        /// </summary>
        public enum MemoryRegion : byte { Flash = 0x00, IDlocs = 0x20, Config = 0x30, EEPROM = 0xF0 };

        /// <summary>
        /// Opens the output and input pipes against the bootloader's vid_pid_boot device, then sets
        /// prvPipesOpen to mark both pipes as opened.
        /// </summary>
        protected override void OpenPipes()
        {
            myOutPipe = _MPUSBOpen(0, vid_pid_boot, out_pipe, 0, 0);
            myInPipe = _MPUSBOpen(0, vid_pid_boot, in_pipe, 1, 0);
            prvPipesOpen = true;
        }

        #region Low level functions
        /// <summary>
        /// address is given high byte first (address[0] high, address[2] low), and every case sends
        /// it as low, middle, high after a count byte. For example, the address {0x00, 0x08, 0x10}
        /// for 0x0810 becomes the header {count, 0x10, 0x08, 0x00}. The result is the status of the
        /// lower-level BootCommand overload, whose second argument is the expected response length.
        /// </summary>
        public uint BootCommand(Commands cmd, byte length, byte[] address, byte[] data, out byte[] dataout)
        {
            byte[] buffer;
            // 1 means success; each command case returns a code passed up from the lower overload.
            uint ret = 1;	//Status variable. If we return a non-1 value, then something bad happened.
            byte[] readData;
            switch (cmd)
            {
                case Commands.WriteFlash:
                case Commands.WriteEEPROM:
                case Commands.WriteConfig:
                    {
                        buffer = new byte[4 + data.Length];
                        // The count byte comes from data.Length and not from the length argument,
                        // so callers that pass 0 as length, as Write does for EEPROM and config,
                        // still send the real byte count.
                        buffer[0] = (byte)data.Length;				//The number of bytes to program (per the specification, this should be 16)
                        buffer[1] = address[2];
                        buffer[2] = address[1];
                        buffer[3] = address[0];
                        System.Array.Copy(data, 0, buffer, 4, data.Length);	//add the hex file data
                        // Write requests expect a one-byte reply; a failed status returns at once,
                        // and a good one breaks out to the final return 1.
                        ret = BootCommand((byte)cmd, 0x01, buffer, out dataout);
                        if (ret != 1)
                        {
                            return ret;
                        }
                        break;
                    }
                case Commands.ReadFlash:
                case Commands.ReadEEPROM:
                case Commands.ReadConfig:
                    {
                        // A read sends only the count and address, and the expected reply is 5 +
                        // length bytes. The first five reply bytes are skipped, so a 16-byte read
                        // expects 21 bytes and returns bytes 5 through 20.
                        buffer = new byte[] { length, address[2], address[1], address[0] };
                        ret = BootCommand((byte)cmd, (byte)(5 + length), buffer, out readData);
                        dataout = new byte[length];
                        System.Array.Copy(readData, 5, dataout, 0, length);
                        return ret;
                    }
                case Commands.EraseFlash:
                    {
                        // An erase puts 1 in the count position; a failure is shown in a message
                        // box before its code is returned.
                        buffer = new byte[] { 0x01, address[2], address[1], address[0] };
                        ret = BootCommand((byte)cmd, 0x01, buffer, out dataout);
                        if (ret != 1)
                        {
                            MessageBox.Show("Error Code: " + ret.ToString());
                        }
                        return ret;
                    }
                case Commands.Reset:
                    {
                        // Reset ignores the caller's buffer and sends an empty payload with an
                        // expected reply length of 0.
                        buffer = new byte[0];
                        ret = BootCommand((byte)cmd, 0x00, buffer, out dataout);	//Reset is the only command that doesn't send a response.
                        return ret;
                    }
                default:
                    {
                        // Any command without a case here, such as ReadVersion, sends nothing,
                        // sets dataout to null and returns 0.
                        dataout = null;
                        return 0;
                    }
            }
            // Only the write cases reach this line, and only after a successful transfer.
            return 1;	//No errors. Whatever lame command we just did worked.
        }

        /// <summary>
        /// Writes one block, then reads the same address and length back. A transfer error is
        /// returned unchanged, and a read-back that differs from data gives 5.
        /// </summary>
        private uint WriteFlashPacket(byte[] address, byte[] data)
        {
            byte[] readData;
            uint ret = BootCommand(Commands.WriteFlash, (byte)data.Length, address, data, out readData);		//Write Flash
            if (ret != 1)
            {
                return ret;
            }
            ret = BootCommand(Commands.ReadFlash, (byte)data.Length, address, null, out readData);		//verify
            if (ret != 1)
            {
                return ret;
            }
            else if (!Utils.Utils.Compare(readData, data))
            {
                return 5;
            }
            return 1;
        }
        /// <summary>
        /// Same as the verify half of WriteFlashPacket: data is the expected content, not a
        /// destination, and nothing is written.
        /// </summary>
        private uint ReadFlashPacket(byte[] address, byte[] data)
        {
            byte[] readData;
            uint ret = BootCommand(Commands.ReadFlash, (byte)data.Length, address, null, out readData);
            if (ret != 1)
            {
                return ret;
            }
            else if (!Utils.Utils.Compare(readData, data))
            {
                return 5;
            }
            return 1;
        }
        #endregion

        #region Higher level functions
        /*** BULK WRITE ***/
        //Writes flash, eeprom, id's, and config bits from the hex file.
        public uint Write(BackgroundWorker bw, ref HexFileReader.PIC vpic)
        {
            // Return codes: an erase error is passed through unchanged, 2 means flash, 3 EEPROM, 4
            // ID and 5 config. Progress is measured in bytes against the total computed below.
            int numBytesWritten = 0;
            // Flash counts only the part from 2048 on, since programming starts at 0x800. For
            // example, Flash 16384, EEPROM 256, ID 8 and Config 14 give 14336 + 256 + 8 + 14 =
            // 14614.
            int numberOfBytesToWrite = ((vpic.Flash == null) ? 0 : (vpic.Flash.Length - 2048)) + ((vpic.EEPROM == null) ? 0 : vpic.EEPROM.Length) + ((vpic.ID == null) ? 0 : vpic.ID.Length) + ((vpic.Config == null) ? 0 : vpic.Config.Length);
            byte[] address = new byte[3];
            // This one 16-byte buffer is refilled for every flash and EEPROM block.
            byte[] data16Bytes = new byte[16];

            // The erase runs first because flash must be erased before it can be programmed. If it
            // fails, nothing is written and its error is returned.
            uint ret = this.Erase(bw, vpic);
            if (ret != 1)
            {
                return ret;
            }
            byte[] readData;
            string status = "Writing...";

            bw.ReportProgress(0, status);

            if (vpic.Flash != null)
            {
                status = "Writing Flash...";
                bw.ReportProgress((int)(100f * numBytesWritten / numberOfBytesToWrite), status);
                // The loop steps 16 bytes from 0x800, and the Length - 15 bound admits only full
                // blocks. For a 0x8000-byte image the last block starts at 0x7FF0, and trailing
                // bytes past the last full block are not written.
                for (ushort addr = 0x800; addr < (vpic.Flash.Length - 15); addr += 16)
                {
                    // Flash addresses here fit in the 16-bit addr, so the top address byte stays 0
                    // and selects plain flash.
                    address[0] = 0;
                    address[1] = Utils.Utils.HiByte(addr);
                    address[2] = Utils.Utils.LoByte(addr);
                    Array.Copy(vpic.Flash, addr, data16Bytes, 0, 16);
                    ret = WriteFlashPacket(address, data16Bytes);
                    if (ret != 1)
                    {
                        // Any packet failure, transfer error or mismatch alike, is reported as 2,
                        // so the underlying code is not returned.
                        return 2;
                    }
                    else
                    {
                        bw.ReportProgress((int)(100f * (numBytesWritten += 16) / numberOfBytesToWrite), status);
                    }
                }
            }

            if (vpic.EEPROM != null)
            {
                status = "Writing EEPROM...";
                bw.ReportProgress((int)(100f * numBytesWritten / numberOfBytesToWrite), status);
                for (ushort addr = 0; addr < (vpic.EEPROM.Length - 15); addr += 16)
                {
                    address[0] = 0;
                    address[1] = Utils.Utils.HiByte(addr);
                    address[2] = Utils.Utils.LoByte(addr);
                    Array.Copy(vpic.EEPROM, addr, data16Bytes, 0, 16);
                    // The 0x00 length is not used for writes; BootCommand takes the count from
                    // data16Bytes.Length, which is 16.
                    ret = BootCommand(Commands.WriteEEPROM, 0x00, address, data16Bytes, out readData);			//Write EEPROM
                    if (ret != 1)
                    {
                        return 3;
                    }
                    // Reads the block just written back into readData and compares it with
                    // data16Bytes; a transfer error or a difference both give 3.
                    ret = BootCommand(Commands.ReadEEPROM, (byte)data16Bytes.Length, address, null, out readData);	//verify
                    if (ret != 1)
                    {
                        return 3;
                    }
                    else if (!Utils.Utils.Compare(readData, data16Bytes))
                    {
                        return 3;
                    }
                    bw.ReportProgress((int)(100f * (numBytesWritten += 16) / numberOfBytesToWrite), status);
                }
            }

            if (vpic.ID != null)
            {
                status = "Writing ID...";
                bw.ReportProgress((int)(100f * numBytesWritten / numberOfBytesToWrite), status);
                // The region value in the top byte addresses the ID locations, with offset 0.
                address[0] = (byte)MemoryRegion.IDlocs;
                address[1] = 0;
                address[2] = 0;
                // The ID is copied into a 0xFF-filled 16-byte block, so a shorter ID keeps a 0xFF
                // tail and a longer one is cut to 16 bytes. Progress then advances by 16 whatever
                // the ID length.
                byte[] idBuf = new byte[16];
                Utils.Utils.Fill(idBuf, 0xFF);
                Array.Copy(vpic.ID, idBuf, Math.Min(vpic.ID.Length, idBuf.Length));
                // The erase and write statuses here are not checked; success of the ID step rests
                // only on the read-back comparison below.
                BootCommand(Commands.EraseFlash, 0x00, address, null, out readData);	//Erase IDlocs

                BootCommand(Commands.WriteFlash, 0x00, address, idBuf, out readData);	//Write IDlocs

                //Verify IDlocs
                BootCommand(Commands.ReadFlash, 16, address, null, out readData);
                if (!Utils.Utils.Compare(readData, idBuf))
                {
                    return 4;
                }
                bw.ReportProgress((int)(100f * (numBytesWritten += 16) / numberOfBytesToWrite), status);
            }

            if (vpic.Config != null)
            {
                status = "Writing Config...";
                bw.ReportProgress((int)(100f * numBytesWritten / numberOfBytesToWrite), status);
                //Write the configuration bits
                address[0] = (byte)MemoryRegion.Config;
                address[1] = 0;
                address[2] = 0;
                // The whole config array is sent in one request, with the count byte equal to
                // Config.Length.
                ret = BootCommand(Commands.WriteConfig, 0x00, address, vpic.Config, out readData);						//Write Config
                if (ret != 1)
                {
                    return 5;
                }
                ret = BootCommand(Commands.ReadConfig, (byte)vpic.Config.Length, address, null, out readData);	//verify
                if (ret != 1)
                {
                    return 5;
                }
                else if (!Utils.Utils.Compare(readData, vpic.Config))
                {
                    return 5;
                }
                // Config advances progress by its real length, not by 16.
                bw.ReportProgress((int)(100f * (numBytesWritten += vpic.Config.Length) / numberOfBytesToWrite), status);
            }
            return 1;
        }


        /// <summary>
        /// Performs the same read-backs as Write over the same regions, address ranges and return
        /// codes, without erasing or writing anything. numberOfBytesToWrite here counts the bytes
        /// to be checked.
        /// </summary>
        public uint Verify(BackgroundWorker bw, ref HexFileReader.PIC vpic)
        {
            int numBytesWritten = 0;
            int numberOfBytesToWrite = ((vpic.Flash == null) ? 0 : (vpic.Flash.Length - 2048)) + ((vpic.EEPROM == null) ? 0 : vpic.EEPROM.Length) + ((vpic.ID == null) ? 0 : vpic.ID.Length) + ((vpic.Config == null) ? 0 : vpic.Config.Length);
            byte[] address = new byte[3];
            byte[] data16Bytes = new byte[16];
            byte[] readData;
            string status = "Verifying...";

            bw.ReportProgress(0, status);

            if (vpic.Flash != null)
            {
                status = "Verifying Flash...";
                bw.ReportProgress((int)(100f * numBytesWritten / numberOfBytesToWrite), status);
                for (ushort addr = 0x800; addr < (vpic.Flash.Length - 15); addr += 16)
                {
                    address[0] = 0;
                    address[1] = Utils.Utils.HiByte(addr);
                    address[2] = Utils.Utils.LoByte(addr);
                    Array.Copy(vpic.Flash, addr, data16Bytes, 0, 16);
                    // ReadFlashPacket compares the device block against the matching 16 bytes of
                    // the hex image.
                    uint ret = ReadFlashPacket(address, data16Bytes);
                    if (ret != 1)
                    {
                        return 2;
                    }
                    else
                    {
                        bw.ReportProgress((int)(100f * (numBytesWritten += 16) / numberOfBytesToWrite), status);
                    }
                }
            }

            if (vpic.EEPROM != null)
            {
                status = "Verifying EEPROM...";
                bw.ReportProgress((int)(100f * numBytesWritten / numberOfBytesToWrite), status);
                for (ushort addr = 0; addr < (vpic.EEPROM.Length - 15); addr += 16)
                {
                    address[0] = 0;
                    address[1] = Utils.Utils.HiByte(addr);
                    address[2] = Utils.Utils.LoByte(addr);
                    Array.Copy(vpic.EEPROM, addr, data16Bytes, 0, 16);
                    uint ret = BootCommand(Commands.ReadEEPROM, (byte)data16Bytes.Length, address, null, out readData);
                    if (ret != 1)
                    {
                        return 3;
                    }
                    else if (!Utils.Utils.Compare(readData, data16Bytes))
                    {
                        return 3;
                    }
                    bw.ReportProgress((int)(100f * (numBytesWritten += 16) / numberOfBytesToWrite), status);
                }
            }

            if (vpic.ID != null)
            {
                status = "Verifying ID...";
                bw.ReportProgress((int)(100f * numBytesWritten / numberOfBytesToWrite), status);
                address[0] = (byte)MemoryRegion.IDlocs;
                address[1] = 0;
                address[2] = 0;
                // Builds the same 0xFF-padded block as Write, so the comparison matches what Write
                // programmed.
                byte[] idBuf = new byte[16];
                Utils.Utils.Fill(idBuf, 0xFF);
                Array.Copy(vpic.ID, idBuf, Math.Min(vpic.ID.Length, idBuf.Length));

                //Verify IDlocs
                BootCommand(Commands.ReadFlash, 16, address, null, out readData);
                if (!Utils.Utils.Compare(readData, idBuf))
                {
                    return 4;
                }
                bw.ReportProgress((int)(100f * (numBytesWritten += 16) / numberOfBytesToWrite), status);
            }

            if (vpic.Config != null)
            {
                status = "Verifying Config...";
                bw.ReportProgress((int)(100f * numBytesWritten / numberOfBytesToWrite), status);
                address[0] = (byte)MemoryRegion.Config;
                address[1] = 0;
                address[2] = 0;

                uint ret = BootCommand(Commands.ReadConfig, (byte)vpic.Config.Length, address, null, out readData);	//verify
                if (ret != 1)
                {
                    return 5;
                }
                else if (!Utils.Utils.Compare(readData, vpic.Config))
                {
                    return 5;
                }
                bw.ReportProgress((int)(100f * (numBytesWritten += vpic.Config.Length) / numberOfBytesToWrite), status);
            }
            return 1;
        }


        /*** UPLOAD ***/
        public uint Read(System.ComponentModel.BackgroundWorker bw, ref HexFileReader.PIC pic)
        {
            // Replaces pic's Flash, EEPROM, ID and Config arrays with new ones sized from its size
            // fields, reading flash from address 0, including the first 0x800 bytes that Write
            // skips. The first failing status is returned, leaving the arrays partly filled.
            uint ret = 1;
            int totalBytesToRead = pic.FlashSize + pic.EEPROMSize + pic.IDSize + pic.ConfigSize;
            int bytesRead = 0;

            string status = "Reading Flash...";
            bw.ReportProgress((int)(100f * bytesRead / totalBytesToRead), status);

            pic.Flash = new byte[pic.FlashSize];

            // 59 data bytes plus the 5 skipped reply bytes make a 64-byte reply.
            int readSize = 59;
            byte[] readData = new byte[readSize];
            for (int addr = 0; addr < pic.Flash.Length - 1; )
            {
                // Shortens the last chunk. For FlashSize 200, chunks start at 0, 59, 118 and 177;
                // 177 + 59 > 199, so the last read is 23 bytes and ends at 200.
                if (addr + readSize > pic.FlashSize - 1) { readSize = pic.FlashSize - addr; }
                // The int address is split through its low 16-bit word into high and low bytes,
                // with 0 in the top byte.
                ret = BootCommand(Commands.ReadFlash, (byte)readSize, new byte[3] { 0, Utils.Utils.HiByte(Utils.Utils.LoWord(addr)), Utils.Utils.LoByte(Utils.Utils.LoWord(addr)) }, null, out readData);
                if (ret != 1)
                {
                    return ret;
                }
                // readData already holds only the requested bytes, because BootCommand has skipped
                // the reply header.
                Array.Copy(readData, 0, pic.Flash, addr, readSize);

                bw.ReportProgress((int)(100f * (bytesRead += readSize) / totalBytesToRead), status);
                addr += readSize;
            }

            status = "Reading EEPROM...";
            bw.ReportProgress((int)(100f * bytesRead / totalBytesToRead), status);

            pic.EEPROM = new byte[pic.EEPROMSize];

            // Reset because the flash loop may have shortened readSize for its last chunk.
            readSize = 59;
            // The address splits into high and low bytes, as in Write.
            for (int addr = 0; addr < pic.EEPROM.Length - 1; )
            {
                // For EEPROMSize 256, reads start at 0, 59, 118, 177 and 236; 236 + 59 > 256, so
                // the last read is 20 bytes.
                if (addr + readSize > pic.EEPROM.Length) { readSize = pic.EEPROM.Length - addr; }
                ret = BootCommand(Commands.ReadEEPROM, (byte)readSize, new byte[3] { 0, Utils.Utils.HiByte(Utils.Utils.LoWord(addr)), Utils.Utils.LoByte(Utils.Utils.LoWord(addr)) }, null, out readData);
                if (ret != 1)
                {
                    return ret;
                }
                Array.Copy(readData, 0, pic.EEPROM, addr, readSize);

                bw.ReportProgress((int)(100f * (bytesRead += readSize) / totalBytesToRead), status);
                addr += readSize;
            }

            status = "Reading ID...";
            bw.ReportProgress((int)(100f * bytesRead / totalBytesToRead), status);

            pic.ID = new byte[pic.IDSize];

            // The ID is read with ReadConfig at the IDlocs region in one request of IDSize bytes,
            // where Write and Verify check it with ReadFlash.
            ret = BootCommand(Commands.ReadConfig, (byte)pic.IDSize, new byte[3] { (byte)MemoryRegion.IDlocs, 0, 0 }, null, out readData);
            if (ret != 1)
            {
                return ret;
            }
            Array.Copy(readData, pic.ID, pic.IDSize);

            bw.ReportProgress((int)(100f * (bytesRead += pic.IDSize) / totalBytesToRead), status);

            status = "Reading Config...";
            bw.ReportProgress((int)(100f * bytesRead / totalBytesToRead), status);

            pic.Config = new byte[pic.ConfigSize];

            // Config is read the same way at the Config region, in one request of ConfigSize
            // bytes.
            ret = BootCommand(Commands.ReadConfig, (byte)pic.ConfigSize, new byte[3] { (byte)MemoryRegion.Config, 0, 0 }, null, out readData);
            if (ret != 1)
            {
                return ret;
            }
            Array.Copy(readData, pic.Config, pic.ConfigSize);

            bw.ReportProgress((int)(100f * (bytesRead += pic.ConfigSize) / totalBytesToRead), status);

            return 1;
        }


        /*** EXECUTE ***/
        public uint Execute()
        {
            // The Reset case of BootCommand ignores the 0x01 length and the data, and sends an
            // empty request expecting no reply; the status it returns is passed through.
            byte[] data = new byte[0];
            uint ret = BootCommand(Commands.Reset, 0x01, data, data/*dummy*/, out data);		//size doesn't matter. Doesnt' respond.
            return ret;
        }


        /*** ERASE ***/
        public uint Erase(BackgroundWorker bw, int flashSize, int eepromSize)
        {
            // Progress units are flash bytes from 2048 on, EEPROM bytes, and 1 for the ID step.
            // For example, flash 16384 and EEPROM 256 give 14336 + 256 + 1 = 14593.
            int totalWrites = Math.Max(0, flashSize - 2048) + eepromSize + 1;
            int writesDone = 0;

            if (totalWrites < 0)
            {
                return 1;
            }

            string status = "Erasing Flash...";
            bw.ReportProgress(0, status);

            byte[] address = new byte[3];
            uint ret;
            byte[] dummy;
			// Flash is erased one request per 64-byte step from 2048, and progress advances by 64
			// each time. address[0] stays 0 from the new array, so plain flash is addressed.
			for (int i = 2048; i < flashSize; i += 64)
            {
                address[1] = (byte)((i & 0xFF00) >> 8);
                address[2] = (byte)(i & 0x00FF);
                ret = BootCommand(Commands.EraseFlash, 1, address, null, out dummy);
                if (ret != 1)
                {
                    return ret;
                }
                bw.ReportProgress((int)(100f * (writesDone += 64) / totalWrites), status);
            }

            status = "Erasing EEPROM...";
            bw.ReportProgress((int)(100f * writesDone / totalWrites), status);
            //Erase EEPROM by writing all 0xFF's to it

            byte[] data16Bytes = new byte[16];
            Utils.Utils.Fill(data16Bytes, 0xFF);
            // EEPROM has no erase command, so it is filled with 0xFF in 16-byte blocks; any failed
            // write returns its status at once.
            for (ushort i = 0; i < eepromSize; i += 16)
            {
                address[0] = 0;
                address[1] = Utils.Utils.HiByte(i);
                address[2] = Utils.Utils.LoByte(i);
                ret = BootCommand(Commands.WriteEEPROM, (byte)data16Bytes.Length, address, data16Bytes, out dummy);
                if (ret != 1)
                {
                    return ret;
                }
                bw.ReportProgress((int)(100f * (writesDone += 16) / totalWrites), status);
            }

            status = "Erasing ID...";
            bw.ReportProgress((int)(100f * writesDone / totalWrites), status);
            //Erase ID's
            BootCommand(Commands.EraseFlash, 0x01, new byte[] { (byte)MemoryRegion.IDlocs, 0x00, 0x00 }, null, out dummy);
            // The ID erase status is not checked, and the step counts as one progress unit.
            bw.ReportProgress((int)(100f * ++writesDone / totalWrites), status);

            //No need to erase config bits, because a new write will overwrite config bits every time.
            return 1;
        }


        /// <summary>
        /// Passes 0 for any region whose array is null, so its erase loop is skipped. Otherwise it
        /// uses the PIC's size fields rather than the array lengths.
        /// </summary>
        public uint Erase(BackgroundWorker bw, HexFileReader.PIC vpic)
        {
            return Erase(bw, (vpic.Flash == null) ? 0 : vpic.FlashSize, (vpic.EEPROM == null) ? 0 : vpic.EEPROMSize);
        }
        #endregion
    }
}
