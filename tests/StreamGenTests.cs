/*
 * Tests StreamGen, which assembles stream text into a 4096-byte image. The image holds a 16-byte
 * header, a table of 50 slots with each stream's code and data addresses, code and data from
 * offset 0x1A0, 0xFF fill, and a CRC-32 in its last four bytes. Assemble writes the text to a
 * temporary file, runs GenerateStream, returns the bytes and deletes both files.
 */
using System;
using System.IO;
using System.Linq;
using StreamProc;
using Xunit;

namespace Tests
{
    public class StreamGenTests
    {
        // CRC-32 as the image's last word: MSB first, polynomial 0x04C11DB7, initial value 0, no final XOR.
        private static uint Crc(byte[] data, int count)
        {
            // Each byte is folded into the top byte and shifted eight times. With an initial value
            // of 0, a run of zero bytes leaves the CRC at 0.
            uint crc = 0;
            for (int i = 0; i < count; i++)
            {
                crc ^= (uint)data[i] << 24;
                for (int b = 0; b < 8; b++)
                    crc = (crc & 0x80000000) != 0 ? (crc << 1) ^ 0x04C11DB7 : crc << 1;
            }
            return crc;
        }

        private static byte[] Assemble(string text)
        {
            // GetTempFileName creates both files empty, so the output path already exists when
            // GenerateStream writes it.
            string src = Path.GetTempFileName(), bin = Path.GetTempFileName();
            try
            {
                File.WriteAllText(src, text);
                new StreamGen().GenerateStream(src, bin);
                return File.ReadAllBytes(bin);
            }
            finally
            {
                File.Delete(src);
                File.Delete(bin);
            }
        }

        [Fact]
        public void SmallStreamFileAssemblesIntoTheImageLayout()
        {
            byte[] img = Assemble("stream 5 # tx1 high\nwr spi_addr_chip_type 1f\nwrmask spi_addr_scratch_pad 0x5a ff\n"
                + "ldlc 0210\nwait 100\nreturn\nSTREAM 6\nwrd r1 7\nreturn\n");

            Assert.Equal(4096, img.Length);
            // base 0x20000200, handler base 0x20000210, 50 slots, 4096 bytes, version 1
            Assert.Equal(new byte[] { 0x00, 0x02, 0x00, 0x20, 0x10, 0x02, 0x00, 0x20, 0x32, 0x00, 0x00, 0x10, 0x01, 0x00, 0x00, 0x00 }, img.Take(16));
            // code starts at 0x20000210 + 50 * 8 = 0x200003A0; stream 5 has 8 code bytes, 12 data bytes
            Assert.Equal(0x200003A0u, BitConverter.ToUInt32(img, 16 + 8 * 5));
            // Slot n's code address sits at offset 16 + 8n and its data address at 20 + 8n. Code
            // holds 8 bytes for stream 5 and 4 for stream 6, so data starts at 0x3A0 + 12 = 0x3AC.
            // Stream 6's code starts at 0x3A0 + 8 = 0x3A8, and its data at 0x3AC + 12 = 0x3B8.
            Assert.Equal(0x200003ACu, BitConverter.ToUInt32(img, 20 + 8 * 5));
            Assert.Equal(0x200003A8u, BitConverter.ToUInt32(img, 16 + 8 * 6));
            Assert.Equal(0x200003B8u, BitConverter.ToUInt32(img, 20 + 8 * 6));
            // Slot 0 has no stream and reads 0.
            Assert.Equal(0u, BitConverter.ToUInt32(img, 16));
            // Each instruction takes one code byte. Each stream's code ends in 0xC6 for return and
            // is padded with zeros to a multiple of four.
            byte[] code = { 0xC0, 0xC1, 0xC3, 0xCD, 0xC6, 0, 0, 0, 0x41, 0xC6, 0, 0 };
            byte[] data = { 0x03, 0x00, 0x1F, 0x0A, 0x00, 0x5A, 0xFF, 0x10, 0x02, 0x00, 0x01, 0x00, 0x07, 0, 0, 0 };
            // Offset 0x1A0 is 16 header bytes plus 50 slots of 8 bytes, and it maps to address
            // 0x20000200 + 0x1A0 = 0x200003A0.
            Assert.Equal(code.Concat(data), img.Skip(0x1A0).Take(code.Length + data.Length));
            Assert.All(img.Skip(0x1A0 + code.Length + data.Length).Take(4092 - 0x1A0 - code.Length - data.Length), b => Assert.Equal(0xFF, b));
            // The CRC covers the first 4092 bytes and is stored little-endian after them.
            Assert.Equal(Crc(img, 4092), BitConverter.ToUInt32(img, 4092));
        }

        [Fact]
        public void AluFormsReadOperatorAndR0AsTwoTokens()
        {
            byte[] img = Assemble("stream 0\nand r0 r1\nor r0 r2\nxor r0 r3\nadd r0 r4\nsub r0 r5\nmul r0 r6\nneg r0\nreturn\n");

            // Each two-register form puts the second register number in its opcode's low three
            // bits. For example, or r0 r2 gives 0x88 + 2 = 0x8A, and add r0 r4 gives 0x68 + 4 =
            // 0x6C.
            Assert.Equal(new byte[] { 0x81, 0x8A, 0x93, 0x6C, 0x75, 0x7E, 0xC7, 0xC6 }, img.Skip(0x1A0).Take(8));
        }

        [Fact]
        public void LdTakesItsOwnOpcodeBesideWrd()
        {
            // LD is 0x50+N, as TaliseStreamGenerator assembles and disassembles it; WRD is 0x40+N.
            byte[] img = Assemble("stream 0\nwrd r2 7\nld r2 1234\nreturn\n");

            // WRD stores its operand as one data byte and LD as two little-endian bytes: 07, then
            // 34 12, then one pad byte.
            Assert.Equal(new byte[] { 0x42, 0x52, 0xC6, 0, 0x07, 0x34, 0x12, 0 }, img.Skip(0x1A0).Take(8));
        }

        [Fact]
        public void BlankAndCommentOnlyLinesInAStreamAreSkipped()
        {
            byte[] img = Assemble("stream 0\n   \nwrd r1 7\n\t \n  # only a comment\nreturn\n");

            // Only wrd and return give code, so the blank and comment lines add no bytes.
            Assert.Equal(new byte[] { 0x41, 0xC6, 0, 0, 0x07, 0, 0, 0 }, img.Skip(0x1A0).Take(8));
        }

        [Fact]
        public void InputOpenForReadingOnlyAssembles()
        {
            // The script is held open as a read-only file is: for reading, shared for reading only.
            string src = Path.GetTempFileName(), bin = Path.GetTempFileName();
            try
            {
                File.WriteAllText(src, "stream 0\nwrd r1 7\nreturn\n");
                // While this handle is open, another open of the file succeeds only if it asks for
                // read access alone. GenerateStream therefore fails here if it opens its input for
                // writing.
                using (new FileStream(src, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    new StreamGen().GenerateStream(src, bin);
                }
                // The first code byte is 0x41, for wrd r1.
                Assert.Equal(0x41, File.ReadAllBytes(bin)[0x1A0]);
            }
            finally
            {
                File.Delete(src);
                File.Delete(bin);
            }
        }

        [Theory]
        [InlineData("wr spi_addr_no_such_register 1")]
        [InlineData("wrt spi_addr_chip_type 1")]
        public void BadLineThrows(string line)
        {
            // One line names an unknown register and the other an unknown mnemonic. ThrowsAny
            // accepts any exception type.
            Assert.ThrowsAny<Exception>(() => Assemble("stream 1\n" + line + "\nreturn\n"));
        }
    }
}
