using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TaliseStreamGen
{
    /// <summary>
    /// One stream instruction: a text line, its opcode byte and its operand bytes (data memory).
    /// The encoding is StreamProc.StreamGen's: LD takes 0x50+N, apart from WRD's 0x40+N, the ALU forms
    /// are written "AND R0 Rn", and NEG/SHIFT take R0 as their first operand.
    /// Immediates are hex (an optional 0x prefix is accepted); register names are looked up in the
    /// table passed in, case-sensitively, and a bare hex number is taken as an address.
    /// </summary>
    public class TalStreamInstruction
    {
        public byte streamId;
        public byte Opcode;
        /// <summary>The operand bytes in data-memory order; null when there are none.</summary>
        public byte[] Data;
        public string InstructionString;

        // Operand kinds in a form: reg = SPI register name or hex address (2 bytes, low first),
        // byte, word (2 bytes, low first), rN = r0..r7 in opcode bits 0-2, rH = r0..r7 in opcode
        // bits 3-5, 0-7 = a number in opcode bits 0-2. Any other token must stand in the line as it is.
        private static readonly KeyValuePair<byte, string>[] Forms =
        {
            Form(0xC0, "WR reg byte"), Form(0x40, "WRD rN byte"), Form(0x48, "WRA rN reg"), Form(0x00, "WRAD rH rN"),
            Form(0xC1, "WRMASK reg byte byte"), Form(0xC2, "RDWAIT reg byte byte"), Form(0x98, "RD rN reg"),
            Form(0x80, "AND R0 rN"), Form(0x88, "OR R0 rN"), Form(0x90, "XOR R0 rN"),
            Form(0x68, "ADD R0 rN"), Form(0x70, "SUB R0 rN"), Form(0x78, "MUL R0 rN"), Form(0xC7, "NEG R0"),
            Form(0xA0, "R0 = rN"), Form(0xA8, "rN = R0"), Form(0xC8, "SHIFT R0 byte"),
            Form(0x50, "LD rN word"), Form(0xC3, "LDLC word"), Form(0xB0, "LOOP rN"), Form(0xB8, "LOOPI 0-7"),
            Form(0x58, "INC rN"), Form(0x60, "DEC rN"), Form(0xC4, "CALL byte"), Form(0xC5, "CONDCALL byte"),
            Form(0xC6, "RETURN"), Form(0xC9, "CHECKEQ byte byte"), Form(0xCA, "CHECKNEQ byte byte"),
            Form(0xCB, "CHECKLT byte byte"), Form(0xCC, "CHECKGT byte byte"), Form(0xCD, "WAIT word"), Form(0xCE, "TIMEOUT word"),
            Form(0xCF, "INTERRUPT byte"), Form(0xD0, "SEMLOCK byte byte"), Form(0xD1, "SEMUNLOCK byte")
        };

        private static KeyValuePair<byte, string> Form(byte opcode, string pattern)
        {
            return new KeyValuePair<byte, string>(opcode, pattern);
        }

        /// <summary>Assembles one text line; a "stream N" line (N decimal) only sets streamId.</summary>
        public TalStreamInstruction(Dictionary<string, ushort> spiRegs, string line)
        {
            string[] tokens = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length == 0)
            {
                throw Error(line, "no instruction");
            }
            if (tokens[0].Equals("stream", StringComparison.OrdinalIgnoreCase))
            {
                if (tokens.Length != 2 || !byte.TryParse(tokens[1], out streamId))
                {
                    throw Error(line, "expected STREAM and a decimal number 0-255");
                }
                InstructionString = "STREAM " + streamId;
                return;
            }

            string[] pattern = null;
            foreach (KeyValuePair<byte, string> form in Forms)
            {
                string[] p = form.Value.Split(' ');
                if (p.Length == tokens.Length && p.Select((t, i) => IsOperand(t) || t.Equals(tokens[i], StringComparison.OrdinalIgnoreCase)).All(b => b))
                {
                    Opcode = form.Key;
                    pattern = p;
                    break;
                }
            }
            if (pattern == null)
            {
                string usage = string.Join(", ", Forms.Where(f => f.Value.StartsWith(tokens[0] + " ", StringComparison.OrdinalIgnoreCase)
                    || f.Value.Equals(tokens[0], StringComparison.OrdinalIgnoreCase)).Select(f => f.Value));
                throw Error(line, usage.Length > 0 ? "expected " + usage : "unknown instruction " + tokens[0]);
            }

            List<byte> data = new List<byte>();
            for (int i = 0; i < pattern.Length; i++)
            {
                string t = tokens[i];
                try
                {
                    switch (pattern[i])
                    {
                        case "reg":
                            ushort addr = TaliseSpiRegs.GetSpiRegAddr(spiRegs, t);
                            data.Add((byte)addr);
                            data.Add((byte)(addr >> 8));
                            break;
                        case "byte":
                            data.Add(Convert.ToByte(t, 16));
                            break;
                        case "word":
                            ushort word = Convert.ToUInt16(t, 16);
                            data.Add((byte)word);
                            data.Add((byte)(word >> 8));
                            break;
                        case "rN":
                            Opcode |= Register(t);
                            break;
                        case "rH":
                            Opcode |= (byte)(Register(t) << 3);
                            break;
                        case "0-7":
                            byte imm = Convert.ToByte(t, 16);
                            if (imm > 7)
                            {
                                throw new OverflowException("must be 0-7");
                            }
                            Opcode |= imm;
                            break;
                    }
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is ArgumentException)
                {
                    throw Error(line, "operand " + t + ": " + ex.Message);
                }
            }
            if (data.Count > 0)
            {
                Data = data.ToArray();
            }
            InstructionString = Text(spiRegs, pattern);
        }

        /// <summary>
        /// Disassembles the instruction whose opcode is at instrIndex; its operand bytes are read from
        /// dataOffset on, and dataOffset is moved past them.
        /// </summary>
        public TalStreamInstruction(Dictionary<string, ushort> spiRegs, byte[] streamImage, uint instrIndex, ref uint dataOffset)
        {
            Opcode = streamImage[instrIndex];
            string[] pattern = null;
            foreach (KeyValuePair<byte, string> form in Forms)
            {
                string[] p = form.Value.Split(' ');
                int mask = 0xFF & ~(p.Contains("rH") ? 0x38 : 0) & ~(p.Contains("rN") || p.Contains("0-7") ? 0x07 : 0);
                if ((Opcode & mask) == form.Key)
                {
                    pattern = p;
                    break;
                }
            }
            if (pattern == null)
            {
                throw new FormatException("Unknown opcode 0x" + Opcode.ToString("X2") + " at image offset 0x" + instrIndex.ToString("X"));
            }

            int count = pattern.Sum(t => t == "byte" ? 1 : t == "reg" || t == "word" ? 2 : 0);
            if (dataOffset + count > streamImage.Length)
            {
                throw new FormatException("Data of opcode 0x" + Opcode.ToString("X2") + " at image offset 0x" + instrIndex.ToString("X") + " runs past the image");
            }
            if (count > 0)
            {
                Data = new byte[count];
                Array.Copy(streamImage, dataOffset, Data, 0, count);
                dataOffset += (uint)count;
            }
            InstructionString = Text(spiRegs, pattern);
        }

        private static bool IsOperand(string patternToken)
        {
            return patternToken == "reg" || patternToken == "byte" || patternToken == "word" || patternToken == "rN" || patternToken == "rH" || patternToken == "0-7";
        }

        private static byte Register(string token)
        {
            if (token.Length == 2 && (token[0] == 'r' || token[0] == 'R') && token[1] >= '0' && token[1] <= '7')
            {
                return (byte)(token[1] - '0');
            }
            throw new FormatException("expected a register r0-r7");
        }

        /// <summary>The instruction as text from Opcode and Data, in a form that assembles to them again.</summary>
        private string Text(Dictionary<string, ushort> spiRegs, string[] pattern)
        {
            List<string> words = new List<string>();
            int d = 0;
            foreach (string t in pattern)
            {
                switch (t)
                {
                    case "reg":
                        ushort addr = (ushort)(Data[d] | Data[d + 1] << 8);
                        d += 2;
                        words.Add(spiRegs.ContainsValue(addr) ? TaliseSpiRegs.GetSpiRegName(spiRegs, addr) : addr.ToString("X4"));
                        break;
                    case "byte":
                        words.Add("0x" + Data[d++].ToString("X2"));
                        break;
                    case "word":
                        words.Add("0x" + (Data[d] | Data[d + 1] << 8).ToString("X4"));
                        d += 2;
                        break;
                    case "rN":
                        words.Add("R" + (Opcode & 7));
                        break;
                    case "rH":
                        words.Add("R" + ((Opcode >> 3) & 7));
                        break;
                    case "0-7":
                        words.Add((Opcode & 7).ToString(CultureInfo.InvariantCulture));
                        break;
                    default:
                        words.Add(t);
                        break;
                }
            }
            return string.Join(" ", words);
        }

        private static FormatException Error(string line, string reason)
        {
            return new FormatException("Line \"" + line.Trim() + "\": " + reason);
        }
    }
}
