using System.Collections.Generic;
using System.Linq;

namespace TaliseStreamGen
{
    /// <summary>
    /// An LDLC ... LOOP block. The stream processor's data pointer keeps running forward while the
    /// loop jumps back, so each pass after the first reads a fresh copy of the loop body's data:
    /// the assembler adds (loop count - 1) copies after the body, and the disassembler skips as many.
    /// </summary>
    public class TalLoopInfo
    {
        private readonly ushort loopCount;
        private readonly ushort loopStartIndex;

        /// <param name="loopCount">The LDLC operand.</param>
        /// <param name="loopStartIndex">Index in the stream's Instructions of the first body instruction.</param>
        public TalLoopInfo(ushort loopCount, ushort loopStartIndex)
        {
            this.loopCount = loopCount;
            this.loopStartIndex = loopStartIndex;
        }

        /// <summary>Appends the repeated body data to the stream's DataMem; call right after LOOP is added.</summary>
        public void AddLoopedDataMem(TalStream stream)
        {
            stream.DataMem.AddRange(LoopedData(stream));
        }

        /// <summary>
        /// For a disassembled stream: appends the repeated body data to DataMem, laid out as the assembler lays it,
        /// and returns its length, the number of image bytes to skip before the next instruction's data.
        /// </summary>
        public ushort GetLoopedDataMemNumBytes(TalStream stream)
        {
            List<byte> looped = LoopedData(stream);
            stream.DataMem.AddRange(looped);
            return (ushort)looped.Count;
        }

        private List<byte> LoopedData(TalStream stream)
        {
            List<byte> body = stream.Instructions.Skip(loopStartIndex).Where(i => i.Data != null).SelectMany(i => i.Data).ToList();
            List<byte> looped = new List<byte>();
            for (int pass = 1; pass < loopCount; pass++)
            {
                looped.AddRange(body);
            }
            return looped;
        }
    }
}
