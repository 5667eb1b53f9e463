/*
 * Builds one stream's instruction memory and data memory. It can assemble them from text lines or
 * disassemble them from a binary image, and it can print the stream back as text. Both build paths
 * turn each instruction into a TalStreamInstruction, append its opcode to InstructionMem and any
 * data bytes to DataMem, and use a TalLoopInfo to pair each LDLC with a later LOOP. Both then
 * zero-pad the two memories to a multiple of four bytes. ToString writes a STREAM header followed
 * by each instruction's text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TaliseStreamGen
{
    /// <summary>
    /// This class holds information about the individual streams of code.
    /// </summary>
    public class TalStream
    {
        public byte StreamId;
        /// <summary>
        /// Set by the most recent LDLC and read at each following LOOP, so a loop's count and start
        /// position reach the LOOP handling.
        /// </summary>
        private TalLoopInfo loopInfo;

        /// <summary>
        /// One entry per instruction, in the same order as the opcodes in InstructionMem; only
        /// InstructionMem gets padding bytes afterwards.
        /// </summary>
        public List<TalStreamInstruction> Instructions = new List<TalStreamInstruction>();
        public List<byte> InstructionMem = new List<byte>(); // Just the Opcodes
        public List<byte> DataMem = new List<byte>();

        public TalStream()
        {
        }        

        /// <summary>
        /// Every line is parsed, but a line starting with "stream" only sets StreamId and adds
        /// nothing to the memories.
        /// </summary>
        public TalStream(Dictionary<string, ushort> spiRegs, List<string> listOfLines)
        {
            foreach (string line in listOfLines)
            {
                TalStreamInstruction instruction = new TalStreamInstruction(spiRegs, line);

                if (line.StartsWith("stream", StringComparison.OrdinalIgnoreCase))
                {
                   StreamId = instruction.streamId;
                }
                else // This is a regular stream instruction
                {
                    Instructions.Add(instruction);
                    InstructionMem.Add(instruction.Opcode);

                    if (instruction.Data != null)
                        DataMem.AddRange(instruction.Data);

                    if (instruction.InstructionString.StartsWith("LDLC", StringComparison.OrdinalIgnoreCase))
                    {
                        // The loop count is little-endian in the first two data bytes:
                        // Data[0]=0x10 and Data[1]=0x02 give 0x0210 = 528.
                        ushort loopCount = (ushort)((instruction.Data[1] << 8) | instruction.Data[0]);
                        // The position stored is the instruction count after LDLC was added, which
                        // is the index of the instruction that follows it.
                        loopInfo = new TalLoopInfo(loopCount, (ushort)Instructions.Count);
                    }

                    if (instruction.InstructionString.StartsWith("LOOP", StringComparison.OrdinalIgnoreCase))
                    {
                        // The whole stream is passed, so the loop info can work on what has been
                        // collected since the LDLC.
                        loopInfo.AddLoopedDataMem(this);
                    }
                }
            }

            // Pad instField and DataMem to multiple of 4 bytes
            int instMemRem = InstructionMem.Count % 4;
            // With 6 opcodes the remainder is 2, so 2 zeros are added to make 8; a remainder of 0
            // adds nothing.
            if (instMemRem > 0)
            {
                for (int i = 0; i < 4 - instMemRem; i++)
                {
                    InstructionMem.Add(0);
                }
            }

            // Data memory is padded the same way, independently of instruction memory.
            int dataMemRem = DataMem.Count % 4;
            if (dataMemRem > 0)
            {
                for (int i = 0; i < 4 - dataMemRem; i++)
                {
                    DataMem.Add(0);
                }
            }
        }

        /// <summary>
        /// This one is used when we disassemble existing stream binaries
        /// </summary>
        /// <param name="spiRegs"></param>
        /// <param name="streamImage"></param>
        /// <param name="instrOffset"></param>
        /// <param name="dataOffset"></param>
        public void Disassemble(Dictionary<string, ushort> spiRegs, byte streamId, byte[] streamImage, uint instrOffset, uint dataOffset)
        {
            // The instruction constructor reads data bytes at currDataOffset and moves it forward
            // by reference, so data is consumed in instruction order.
            StreamId = streamId;

            uint currDataOffset = dataOffset;

            TalStreamInstruction instruction;
            // Reaching opcode value 198 ends the scan.
            byte stopOpcode = 198;

            // Each step reads one opcode byte, and the scan never goes past the start of the data
            // area.
            for (uint i = instrOffset; i < dataOffset; i++)
            {
                instruction = new TalStreamInstruction(spiRegs, streamImage, i, ref currDataOffset);
                Instructions.Add(instruction);
                InstructionMem.Add(instruction.Opcode);

                if (instruction.Data != null)
                {
                    DataMem.AddRange(instruction.Data);
                }

                if (instruction.InstructionString.StartsWith("LDLC", StringComparison.OrdinalIgnoreCase))
                {
                    ushort loopCount = (ushort)((instruction.Data[1] << 8) | instruction.Data[0]);
                    loopInfo = new TalLoopInfo(loopCount, (ushort)Instructions.Count);
                }

                if (instruction.InstructionString.StartsWith("LOOP", StringComparison.OrdinalIgnoreCase))
                {
                    // Grab any looped data memory associated with this loop
                    ushort numBytes = loopInfo.GetLoopedDataMemNumBytes(this);
                    // At a LOOP, the looped data bytes are skipped in the image so the next
                    // instruction reads the data after them; those bytes are not added to DataMem
                    // here.
                    currDataOffset += numBytes;
                }

                // The check comes after the instruction is recorded, so the stop instruction
                // itself stays in the stream.
                if (streamImage[i] == stopOpcode)
                    break;
            }

            // Pad instField and DataMem to multiple of 4 bytes
            int instMemRem = InstructionMem.Count % 4;
            if (instMemRem > 0)
            {
                for (int i = 0; i < 4 - instMemRem; i++)
                {
                    InstructionMem.Add(0);
                }
            }

            int dataMemRem = DataMem.Count % 4;
            if (dataMemRem > 0)
            {
                for (int i = 0; i < 4 - dataMemRem; i++)
                {
                    DataMem.Add(0);
                }
            }
        }

        public override string ToString()
        {
            StringBuilder returnString = new StringBuilder();

            string streamExp = string.Empty;

            // Ids 5 to 29 get a trailing tab and a # note in the header line; any other id gets no
            // note.
            switch (StreamId)
            {
                case 5: streamExp = "\t#TX1 HIGH";
                    break;
                case 6: streamExp = "\t#RX1 HIGH";
                    break;
                case 7: streamExp = "\t#TX2 HIGH";
                    break;
                case 8: streamExp = "\t#RX2 HIGH";
                    break;
                case 9: streamExp = "\t#ORX1 HIGH";
                    break;
                case 10: streamExp = "\t#ORX2 HIGH";
                    break;
                case 11: streamExp = "\t#TX1 LOW";
                    break;
                case 12: streamExp = "\t#RX1 LOW";
                    break;
                case 13: streamExp = "\t#TX2 LOW";
                    break;
                case 14: streamExp = "\t#RX2 LOW";
                    break;
                case 15: streamExp = "\t#ORX1 LOW";
                    break;
                case 16: streamExp = "\t#ORX2 LOW";
                    break;
                case 17: streamExp = "\t#LPBK1 HIGH";
                    break;
                case 18: streamExp = "\t#LPBK2 HIGH";
                    break;
                case 19: streamExp = "\t#LPBK1 LOW";
                    break;
                case 20: streamExp = "\t#LPBK2 LOW";
                    break;
                case 21: streamExp = "\t#GP INT HIGH";
                    break;
                case 22: streamExp = "\t#GPIO0 RISE";
                    break;
                case 23: streamExp = "\t#GPIO1 RISE";
                    break;
                case 24: streamExp = "\t#GPIO2 RISE";
                    break;
                case 25: streamExp = "\t#GPIO3 RISE";
                    break;
                case 26: streamExp = "\t#GPIO0 FALL";
                    break;
                case 27: streamExp = "\t#GPIO1 FALL";
                    break;
                case 28: streamExp = "\t#GPIO2 FALL";
                    break;
                case 29: streamExp = "\t#GPIO3 FALL";
                    break;
                default: streamExp = string.Empty;
                    break;
            }

            
            // For example, StreamId 6 produces "STREAM 6\t#RX1 HIGH".
            returnString.AppendLine("STREAM " + StreamId.ToString() + streamExp);

            // Add in the instructions
            for (int i = 0; i < Instructions.Count; i++)
            {
                // Only the text forms are printed, so padding bytes and raw data bytes never
                // appear in the output.
                returnString.AppendLine(Instructions[i].InstructionString);
            }

            // The blank line separates this stream from the next when several streams are printed
            // one after another.
            returnString.AppendLine(string.Empty); // New line for space between streams

            return returnString.ToString();
        }
    }
}
