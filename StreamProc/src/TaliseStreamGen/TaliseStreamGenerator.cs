using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using StreamProc;

namespace TaliseStreamGen
{
    /// <summary>
    /// Assembles stream text into the stream image the ARM loads, and disassembles an image back into
    /// streams. The image layout is the one StreamProc.StreamGen writes: 50 stream slots in 4096 bytes
    /// loaded at RAM + 0x200, with a CRC-32 in the last word.
    /// </summary>
    public class TaliseStreamGenerator
    {
        private const uint NumStreams = 50;
        private const uint ImageSize = 4096;
        private const uint BaseAddress = 0x20000000 + 0x200;
        private const uint ImageVersionId = 1;
        private const string TemplateResource = "TaliseStreamGen.TaliseStreamTemplate.txt";

        public TaliseStreamSettings TaliseSettings { get; set; } = new TaliseStreamSettings();

        /// <summary>The streams of the last assembly or disassembly.</summary>
        public List<TalStream> TaliseStreams = new List<TalStream>();

        /// <summary>
        /// Assembles streamTextFile into binFile. Each $Name outside a comment is replaced by the hex value
        /// of the TaliseSettings property Name (false/true as 0/1, an enum by its number). With "" as the
        /// text file, the built-in stream template is used and the filled text is written beside binFile
        /// as a .txt. Any error throws, naming the line.
        /// </summary>
        public void AssembleStreams(string streamTextFile, string binFile)
        {
            string text = streamTextFile == "" ? ReadTemplate() : File.ReadAllText(streamTextFile);
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = FillPlaceholders(lines[i], i + 1);
            }
            if (streamTextFile == "")
            {
                File.WriteAllText(Path.ChangeExtension(binFile, ".txt"), string.Join(Environment.NewLine, lines));
            }

            Dictionary<string, ushort> spiRegs = TaliseSpiRegs.LoadTaliseB0SpiRegisters();
            TaliseStreams = SplitStreams(lines).Select(stream => new TalStream(spiRegs, stream)).ToList();
            File.WriteAllBytes(binFile, BuildImage(TaliseStreams));
        }

        /// <summary>Reads a stream image into TaliseStreams, in the order their code lies in the image.</summary>
        public void DisassembleStreams(string binFile)
        {
            byte[] image = File.ReadAllBytes(binFile);
            int slots = image.Length >= 16 ? image[8] : 0;
            if (image.Length < 16 + 8 * slots)
            {
                throw new FormatException(binFile + " is too short for a stream image");
            }
            uint baseAddress = BitConverter.ToUInt32(image, 0);
            Dictionary<string, ushort> spiRegs = TaliseSpiRegs.LoadTaliseB0SpiRegisters();

            TaliseStreams = new List<TalStream>();
            foreach (int n in Enumerable.Range(0, slots).Where(n => SlotWord(image, n, 0) != 0).OrderBy(n => SlotWord(image, n, 0)))
            {
                uint instrOffset = SlotWord(image, n, 0) - baseAddress;
                uint dataOffset = SlotWord(image, n, 4) - baseAddress;
                if (instrOffset >= image.Length || dataOffset > image.Length)
                {
                    throw new FormatException("The slot of stream " + n + " points outside the image");
                }
                TalStream stream = new TalStream();
                stream.Disassemble(spiRegs, (byte)n, image, instrOffset, dataOffset);
                TaliseStreams.Add(stream);
            }
        }

        /// <summary>Writes the streams as text, one STREAM block each.</summary>
        public void GenerateStreamTextFile(List<TalStream> streams, string textFile)
        {
            File.WriteAllText(textFile, string.Concat(streams.Select(stream => stream.ToString())));
        }

        private static uint SlotWord(byte[] image, int slot, int offset)
        {
            return BitConverter.ToUInt32(image, 16 + 8 * slot + offset);
        }

        private static string ReadTemplate()
        {
            using (Stream resource = typeof(TaliseStreamGenerator).Assembly.GetManifestResourceStream(TemplateResource))
            using (StreamReader reader = new StreamReader(resource))
            {
                return reader.ReadToEnd();
            }
        }

        private string FillPlaceholders(string line, int lineNumber)
        {
            int comment = line.IndexOf('#');
            string code = comment < 0 ? line : line.Substring(0, comment);
            code = Regex.Replace(code, @"\$(\w+)", match =>
            {
                var property = typeof(TaliseStreamSettings).GetProperty(match.Groups[1].Value);
                if (property == null)
                {
                    throw LineError(lineNumber, line, "no setting named " + match.Value);
                }
                return Convert.ToUInt32(property.GetValue(TaliseSettings)).ToString("X");
            });
            return comment < 0 ? code : code + line.Substring(comment);
        }

        /// <summary>
        /// Splits the text into the lines of each STREAM ... RETURN block, without comments and blank
        /// lines (TalStream turns every line it is given into an instruction).
        /// </summary>
        private static List<List<string>> SplitStreams(string[] lines)
        {
            List<List<string>> streams = new List<List<string>>();
            List<string> current = null;
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Split('#')[0].Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                bool header = line.StartsWith("stream", StringComparison.OrdinalIgnoreCase);
                if (header && current != null)
                {
                    throw LineError(i + 1, line, "STREAM before the RETURN of " + current[0]);
                }
                if (!header && current == null)
                {
                    throw LineError(i + 1, line, "instruction outside a STREAM ... RETURN block");
                }
                if (header)
                {
                    current = new List<string>();
                    streams.Add(current);
                }
                current.Add(line);
                if (line.Split(' ', '\t')[0].Equals("return", StringComparison.OrdinalIgnoreCase))
                {
                    current = null;
                }
            }
            if (current != null)
            {
                throw new FormatException(current[0] + " has no RETURN");
            }
            return streams;
        }

        private static byte[] BuildImage(List<TalStream> streams)
        {
            List<Streamdat> streamData = new List<Streamdat>();
            foreach (TalStream stream in streams)
            {
                if (streamData.Any(s => s.StreamNb == stream.StreamId))
                {
                    throw new FormatException("STREAM " + stream.StreamId + " appears twice");
                }
                streamData.Add(new Streamdat { StreamNb = stream.StreamId, StreamCount = streamData.Count, InstrM = stream.InstructionMem, DataM = stream.DataMem });
            }
            byte[] image = new byte[ImageSize];
            if (!StreamGen.StreamImageGen(streamData, BaseAddress, ImageVersionId, ref image, ImageSize, NumStreams))
            {
                throw new InvalidOperationException("The streams take " + streamData.Sum(s => s.InstrM.Count + s.DataM.Count)
                    + " bytes; the image has room for " + (ImageSize - 16 - 8 * NumStreams - 4));
            }
            return image;
        }

        private static FormatException LineError(int lineNumber, string line, string reason)
        {
            return new FormatException("Line " + lineNumber + " \"" + line.Trim() + "\": " + reason);
        }
    }
}
