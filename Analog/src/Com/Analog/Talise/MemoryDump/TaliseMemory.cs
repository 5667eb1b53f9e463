/*
 * Dumps a Talise device's memory after the user picks a .bin path. The API first writes a binary
 * dump to that path. Then two tab-separated text tables are written beside it: one from byte-wide
 * SPI reads and one from 32-bit FPGA reads. A non-modal status window is shown before the work and
 * closed at the end. Each of the three stages catches its own exceptions and shows them in a
 * message box, so a failure in one still lets the next run.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Analog.Generic;

namespace Com.Analog.Talise.MemoryDump
{
    public class TaliseMemory
    {
        /// <summary>
        /// ArmMemorySize gives 11312 / 16 = 707 full rows of SPI bytes, and FpgaMemorySize gives
        /// 1328 / 16 = 83 full FPGA rows. The 8 bytes from FpgaMemorySize up to FpgaMemoryEnd
        /// become a final short row of two 32-bit words.
        /// </summary>
        private const int ArmMemorySize = 11312, LoopStepSize = 16, FpgaMemorySize = 1328, FpgaMemoryEnd = 1336;
        /// <summary>
        /// Class Constructor
        /// </summary>
        public TaliseMemory()
        {
        }
        /// <summary>
        /// This function prompts the user with a file choose dialog that then saves all the memory within the device into
        /// 3 different files. 
        /// [filename].bin: the binary hardware dump as returned by the hardware
        /// [filename]_TaliseReg: datasheet of the registered the Talise uses for configuration
        /// [filename]_FpgaReg: datasheet of the registers the fpga uses
        /// </summary>
        public void SaveMemoryToFiles()
        {
            TaliseApiCommands.Api api = TaliseApiCommands.Api.Instance;
            UpdateStatus1 statusForm = null;

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = @"Memory Dump |*.bin";
            saveFileDialog.Title = @"Save Memory To File";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The status form is only created once the user confirms a file. Its buttons are
                // hidden so it just informs, and Refresh/Update paint it before the long reads
                // block the UI thread.
                statusForm = new UpdateStatus1();
                statusForm.label1.Text = @"Writing Data From Memory into file. This may take a few minutes" + "\n";
                statusForm.button1.Visible = false;
                statusForm.button2.Visible = false;
                statusForm.button3.Visible = false;
                statusForm.button4.Visible = false;
                statusForm.Text = @"Please wait";
                statusForm.pictureBox1.Image = SystemIcons.Asterisk.ToBitmap();
                statusForm.Show();
                statusForm.Refresh();
                statusForm.Update();
                try
                {
                    api.API_DumpMemory(saveFileDialog.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, @"Memory Dump", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                string extension = Path.GetExtension(saveFileDialog.FileName);
                // Strips the extension so the text files sit next to the dump; for example
                // "dump.bin" gives "dump_TaliseReg.txt" and "dump_FpgaReg.txt". A name with no
                // extension is kept whole.
                string pathWithoutExtension = saveFileDialog.FileName.Substring(0, saveFileDialog.FileName.Length - extension.Length);

                byte tmpData = 0;
                try
                {
                    using (StreamWriter talise = new StreamWriter(pathWithoutExtension + "_TaliseReg.txt"))
                    {
                        talise.WriteLine("0x00\t0x00\t0x01\t0x02\t0x03\t0x04\t0x05\t0x06\t0x07\t0x08\t0x09\t0x0A\t0x0B\t0x0C\t0x0D\t0x0E\t0x0F");
                        for (var i = 0; i < ArmMemorySize; i += LoopStepSize)
                        {
                            if ((i % LoopStepSize) == 0)
                            {
                                // Each row starts with its starting address; x2 is a minimum
                                // width, so offsets from 256 upward print as three or more hex
                                // digits (256 becomes 0x100).
                                talise.Write("0x{0:x2}\t", i);
                            }

                            for (ushort j = 0; j < LoopStepSize; j++)
                            {
                                // Row offset plus column; the highest address, 11311, fits in a
                                // ushort.
                                ushort addr = (ushort)(j + i);
                                tmpData = api.API_SpiRead(addr, false);
                                talise.Write("0x{0:x2}\t", tmpData);
                            }
                            talise.WriteLine(string.Empty);

                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, @"Memory Dump", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                try
                {
                    using (StreamWriter fpga = new StreamWriter(pathWithoutExtension + "_FpgaReg.txt"))
                    {
                        fpga.WriteLine("0x00\t\t0x00000000\t\t0x00000004\t\t0x00000008\t\t0x0000000C");
                        for (int i = 0; i < FpgaMemorySize; i += LoopStepSize)
                        {
                            if ((i % LoopStepSize) == 0)
                            {
                                fpga.Write("0x{0:x2}\t\t", i);
                            }

                            // Steps by 4 so each row holds four 32-bit reads at offsets i, i+4,
                            // i+8 and i+12, matching the four header columns.
                            for (var j = 0; j < LoopStepSize; j += 4)
                            {
                                uint tempdata32 = 0;
                                ushort addr = (ushort)(j + i);
                                tempdata32 = api.API_FpgaRead(addr);
                                fpga.Write("0x{0:x8}\t\t", tempdata32);
                            }
                            fpga.WriteLine(string.Empty);
                        }
                        // Writes the trailing short row for addresses 1328 and 1332; no line break
                        // follows it.
                        fpga.Write("0x{0:x2}\t\t", FpgaMemorySize);
                        for (var j = FpgaMemorySize; j < FpgaMemoryEnd; j += 4)
                        {
                            uint tempdata32 = 0;
                            ushort addr = (ushort)(j);
                            tempdata32 = api.API_FpgaRead(addr);
                            fpga.Write("0x{0:x8}\t\t", tempdata32);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, @"Memory Dump", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Reached even when a stage failed, because every catch above handles its
                // exception and lets execution continue.
                statusForm.Close();
            }
        }
    }
}
