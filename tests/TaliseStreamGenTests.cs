/*
 * Tests TaliseStreamGenerator. It assembles text into an image, disassembles an image back into
 * streams and a listing, and gives the same bytes as StreamGen on text both accept. Other tests
 * cover repeated loop data, builds from the template and settings when no source is given, the
 * Notepad Save As error, and error messages that name the bad line. TempFile registers each path
 * together with its .txt sibling, since assembling also writes a .txt beside the image.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using StreamProc;
using TaliseStreamGen;
using Xunit;

namespace Tests
{
    [Collection("WinForms")]
    public class TaliseStreamGenTests : IDisposable
    {
        private readonly List<string> files = new List<string>();

        public void Dispose()
        {
            // File.Delete does not throw for a missing file, so siblings that were never written
            // cause no error.
            foreach (string file in files)
                File.Delete(file);
        }

        private string TempFile(string extension)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
            files.Add(file);
            // Registers the .txt sibling too, so the listing written beside an image is also
            // removed.
            files.Add(Path.ChangeExtension(file, ".txt"));
            return file;
        }

        private byte[] Assemble(TaliseStreamGenerator gen, string text)
        {
            string src = TempFile(".txt"), bin = TempFile(".bin");
            File.WriteAllText(src, text);
            gen.AssembleStreams(src, bin);
            return File.ReadAllBytes(bin);
        }

        [Fact]
        public void ImageDisassemblesToTextThatAssemblesToTheSameBytes()
        {
            // Streams out of numeric order, every operand kind, a loop, a mixed-case register and a bare hex address.
            string text = "STREAM 9\nwr spi_addr_ADC_flash_cal_control 3\nld r2 1234\nwrd r1 7\nand r0 r3\nR5 = r0\n"
                + "ldlc 3\nwrmask spi_addr_scratch_pad 5a ff\nloop r1\nwait 100\nwra r4 0A01\nwrad r2 r5\nloopi 2\nreturn\n"
                + "stream 2\nsemlock 1 2\nrd r7 spi_addr_chip_type\nreturn\n";
            TaliseStreamGenerator gen = new TaliseStreamGenerator();
            // The first image is the reference that the listing's reassembly must match.
            byte[] first = Assemble(gen, text);

            string bin = TempFile(".bin"), listing = TempFile(".txt");
            File.WriteAllBytes(bin, first);
            // Disassembly fills TaliseStreams, and the listing is written from those streams.
            gen.DisassembleStreams(bin);
            gen.GenerateStreamTextFile(gen.TaliseStreams, listing);

            // The listing starts with stream 9 followed by a comment, so streams keep their source
            // order rather than numeric order.
            Assert.StartsWith("STREAM 9\t#ORX1 HIGH", File.ReadAllText(listing));
            // A fresh generator is used, so no state from the first assembly can help the listing
            // reassemble to the same bytes.
            Assert.Equal(first, Assemble(new TaliseStreamGenerator(), File.ReadAllText(listing)));
        }

        [Fact]
        public void UnambiguousTextGivesStreamGensBytes()
        {
            string text = "stream 5 # tx1 high\nwr spi_addr_chip_type 1f\nwrmask spi_addr_scratch_pad 0x5a ff\n"
                + "ldlc 0210\nwait 100\nreturn\nSTREAM 6\nwrd r1 7\nrd r3 spi_addr_scratch_pad\nr0 = r2\nreturn\n";
            string src = TempFile(".txt"), bin = TempFile(".bin");
            File.WriteAllText(src, text);
            new StreamGen().GenerateStream(src, bin);

            // Both assemblers must give the same bytes for text they both accept.
            Assert.Equal(File.ReadAllBytes(bin), Assemble(new TaliseStreamGenerator(), text));
        }

        [Fact]
        public void LoopBodyDataIsRepeatedAndSkipped()
        {
            TaliseStreamGenerator gen = new TaliseStreamGenerator();
            byte[] image = Assemble(gen, "STREAM 0\nldlc 3\nwr spi_addr_scratch_pad 5\nloopi 1\nwr spi_addr_chip_type 7\nreturn\n");

            // code at 0x1A0: C3 C0 B9 C0 C6 + 3 pad; data: LDLC 03 00, the body's 0A 00 05 three times, then 03 00 07
            byte[] data = { 0x03, 0x00, 0x0A, 0x00, 0x05, 0x0A, 0x00, 0x05, 0x0A, 0x00, 0x05, 0x03, 0x00, 0x07 };
            // The code takes 5 bytes padded to 8, so data starts at 0x1A0 + 8 = 0x1A8. The body's
            // data appears three times, the count that LDLC loaded.
            Assert.Equal(data, image.Skip(0x1A8).Take(data.Length));

            string bin = TempFile(".bin");
            File.WriteAllBytes(bin, image);
            gen.DisassembleStreams(bin);
            // The listing shows the body once, followed by LOOPI, so disassembly skips the
            // repeated data.
            Assert.Equal(new[] { "LDLC 0x0003", "WR spi_addr_scratch_pad 0x05", "LOOPI 1", "WR spi_addr_chip_type 0x07", "RETURN" },
                gen.TaliseStreams[0].Instructions.Select(i => i.InstructionString));
        }

        [Fact]
        public void StreamsFromTheTemplateFollowTheSettings()
        {
            TaliseStreamGenerator gen = new TaliseStreamGenerator();
            Func<string[]> build = () =>
            {
                string bin = TempFile(".bin");
                // An empty source path builds the streams from the template and TaliseSettings.
                // The text read next is the .txt written beside the image.
                gen.AssembleStreams("", bin);
                return new[] { Convert.ToBase64String(File.ReadAllBytes(bin)), File.ReadAllText(Path.ChangeExtension(bin, ".txt")) };
            };
            string[] defaults = build();
            gen.TaliseSettings.RxM = 2;
            string[] otherRxM = build();
            gen.TaliseSettings.AdcSettlingDelay = 2457;
            string[] otherDelay = build();

            // Split('#')[0] keeps each line's part before its first '#'. No "$" may remain there,
            // so every template placeholder was filled.
            Assert.DoesNotContain("$", defaults[1].Split('\n').Select(l => l.Split('#')[0]).Aggregate(string.Concat));
            // An AdcSettlingDelay of 2457 must appear in the text as "wait 999".
            Assert.Contains("wait 999", otherDelay[1]);
            // Each settings change alters both the image and the text, so the three builds give
            // three distinct values of each.
            Assert.Equal(3, new[] { defaults[0], otherRxM[0], otherDelay[0] }.Distinct().Count());
            Assert.Equal(3, new[] { defaults[1], otherRxM[1], otherDelay[1] }.Distinct().Count());
        }

        [Fact]
        public void EditorSaveAsToAReadOnlyFolderShowsTheError()
        {
            ProgramLayout.Ensure();
            using (Notepad notepad = new Notepad())
            {
                ToolStripMenuItem file = (ToolStripMenuItem)notepad.Controls.OfType<MenuStrip>().First().Items[0];
                ToolStripItem saveAs = file.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Save As");

                // The save dialog gets a path under /proc, which the test treats as a folder it
                // cannot write to. The only message box shown must be captioned Error.
                Assert.Equal(new[] { "Error" }, ConfigViewTest.WithDialogs(saveAs.PerformClick, "/proc/stream.txt"));
            }
        }

        [Theory]
        [InlineData("wr spi_addr_no_such_register 1")]
        [InlineData("wrt spi_addr_chip_type 1")]
        public void BadLineThrowsNamingIt(string line)
        {
            Exception ex = Assert.ThrowsAny<Exception>(() => Assemble(new TaliseStreamGenerator(), "STREAM 1\n" + line + "\nreturn\n"));
            // The message must contain the offending line exactly as written.
            Assert.Contains(line, ex.Message);
        }
    }
}
