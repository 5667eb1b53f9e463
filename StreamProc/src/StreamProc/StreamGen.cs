/*
 * Assembles a line-oriented text script into a fixed-size binary image and writes that image to a
 * file. GenerateStream reads the script once and drops '#' comments. Each block opened by a
 * "stream N" line and closed by "return" becomes one Streamdat, which gets one opcode byte per
 * instruction in InstrM and the operand bytes in a separate DataM list. Register names r0 to r7
 * are resolved through GetRegister and named addresses through SpiReg. After the last line,
 * StreamImageGen lays out a header, a per-stream address table, all instruction bytes, all data
 * bytes, 0xff fill and a trailing CRC-32 from Crc32. Every bad line is printed with its line
 * number and rethrown, and the output file is created only after the whole script has assembled
 * and fit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Text;

namespace StreamProc
{
    /// <summary>
    /// The class has no fields. Each GenerateStream call builds its own stream list and SpiReg
    /// lookup, so separate calls share no state through this class.
    /// </summary>
    public class StreamGen
    {
        /// <summary>
        /// Returns normally only after the ImgSize-byte image has been written to outputFile. Every
        /// error path prints to the console and throws. The image is built in memory first, so a
        /// failure during parsing or layout leaves any existing outputFile as it was.
        /// </summary>
        public void GenerateStream(string inputFile, string outputFile)
        {
            // Holds one Streamdat per accepted "stream" header, in header order. While a stream is
            // open, the last entry is the stream being filled, which is why every command below
            // indexes Streamdata[Streamdata.Count - 1] rather than looking a stream up by number.
            List<Streamdat> Streamdata = new List<Streamdat>();//numstreams streams
            // Receives each non-blank line read while no stream is open. The add happens at the
            // very end of the loop body, after the stream dispatch has been skipped.
            List<string> NoCommentInputArray = new List<string>();//input array without comments

            // SpiReg turns a register name token into a 16-bit address for the wr, wra, wrmask,
            // rdwait and rd commands. Each of them stores that address in DataM low byte first.
            SpiReg myRegister = new SpiReg();

            // StreamImageGen writes this into header bytes 12 to 15, low byte first, so the value
            // 1 appears in the image as 01 00 00 00.
            UInt32 BinImageVersionID = 0x1;

            // Open the input file
            try
            {
                // This opens and closes the file only to turn a missing or locked file into a
                // logged error before reading starts. Read access is enough, so a read-only file opens.
                FileStream inFilestream = new FileStream(inputFile, FileMode.Open, FileAccess.Read);
                // The file is closed at once. The using block below reopens it with a StreamReader
                // for the actual reading.
                inFilestream.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error opening file " + inputFile + "\n" + ex.Message);
                // Rethrowing after the console message hands the caller the same exception object.
                // This print-then-rethrow form is repeated for every error in the method, so the
                // console line and the exception together describe each failure.
                throw ex;
            }

            // The reader stays open until the image has been written, because the output step sits
            // inside this using block. It is disposed on every exit, including when a parse error
            // is thrown.
            using (StreamReader sr = new StreamReader(inputFile))
            {
                // Holds 0 between streams and 1 from a "stream" header until its "return". It
                // decides whether a line is assembled into bytes or set aside, and whether a new
                // header is accepted.
                byte StreamReception = 0;
                // Counts every physical line, including blank and comment-only ones, so the line
                // numbers in error messages match the line numbers of the script file.
                int lnbr = 0;
                string line;
                // Reused for every line. After ProcessTextLine it holds only the non-empty tokens,
                // so token 0 is the command word and tokens 1 to 3 are its operands in order.
                List<string> textLineNoSpace = new List<string>();
                List<string> lineArray;
                // These three are assigned only after the loop, to the fixed layout values passed
                // to StreamImageGen.
                UInt32 NumStreams, ImgSize, BaseAddress;
                byte[] BinImage;

                // ReadLine returns null at end of file, which ends assembly. A stream whose
                // "return" never appeared raises no error here, and its Streamdat is still passed
                // on to the image.
                while ((line = sr.ReadLine()) != null)
                {
                    lnbr = lnbr + 1;
                    // Everything after the first '#' is treated as a comment and dropped. A line
                    // holding only a comment or whitespace then is skipped.
                    line = line.Split(new char[] { '#' })[0];

                    // IsNullOrWhiteSpace also skips lines of only spaces or tabs. Such lines would
                    // produce an empty token list, and the indexing of token 0 below would then
                    // fail.
                    if (!String.IsNullOrWhiteSpace(line))
                    {
                        // The whole line is lowercased before splitting, so "STREAM", "Stream" and
                        // "stream" headers are all recognised. Command words, register names and
                        // hex digits also reach the comparisons below in lowercase.
                        line = line.ToLower();
                        // Splitting on single spaces and tabs yields an empty entry for each extra
                        // separator. For example, "wr  reg 5" with two spaces splits into wr, "",
                        // reg, 5 before ProcessTextLine removes the empty one.
                        lineArray = new List<string>(line.Split(new char[] { ' ', '\t' }));
                        textLineNoSpace.Clear();

                        // Tokens are added to textLineNoSpace, which is cleared before each line.
                        ProcessTextLine(lineArray, textLineNoSpace);
                        //check for new stream label
                        if (line.ToLower().StartsWith("stream") && StreamReception == 0)
                        {
                            // The header test uses the raw lowered line. A header indented with
                            // spaces or tabs does not match, so it is set aside as outside-stream
                            // text. Any line beginning with "stream", such as "streams 2", opens a
                            // stream using token 1. A "stream" line seen while a stream is still
                            // open skips this test and is rejected further down as an unknown
                            // instruction.
                            try
                            {
                                // The Streamdat is added before its number is parsed. If parsing
                                // fails, the exception ends generation, so the half-built entry
                                // never reaches StreamImageGen.
                                Streamdata.Add(new Streamdat());
                                // The stream number is parsed as decimal and must be 0-255.
                                // StreamImageGen later uses it as an index into a table sized for
                                // NumStreams and refuses a number past it. A missing number throws
                                // ArgumentOutOfRange, which is rethrown.
                                Streamdata[Streamdata.Count - 1].StreamNb = Convert.ToByte(textLineNoSpace[1]);
                                // StreamCount is the stream's position in the list. Image
                                // placement follows list order, not StreamNb.
                                Streamdata[Streamdata.Count - 1].StreamCount = Streamdata.Count - 1;
                                // The stream is now open, and every following line is dispatched
                                // as a command until "return" sets this back to 0.
                                StreamReception = 1;
                                // This skips the command dispatch, so the header line itself
                                // contributes no bytes to InstrM or DataM.
                                continue;
                            }
                            catch (Exception ex)
                            {
                                // The "Argument" figure printed in this and every later message is
                                // the line's token count, not the position of the token that
                                // failed.
                                Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect Stream number " + "\n" + ex.Message);
                                throw ex;
                            }
                        }

                        // Lines outside a stream block are not assembled. Only lines that reach
                        // the end of this block, outside a stream, are added to
                        // NoCommentInputArray.
                        if (StreamReception == 1)
                        {
                            /***************** WrMask address, Param1(16b), Param2(8b) ****************************/
                            if (string.Equals(textLineNoSpace[0], "wr", StringComparison.OrdinalIgnoreCase))//look for write command
                            {
                                //first 8 bits instructions
                                UInt16 RegisterAddress = 0;

                                // "wr NAME VALUE" emits opcode 0xc0 and three data bytes: address
                                // low, address high, value. For example, if SpiReg maps NAME to
                                // 0x0123 and VALUE is "5a", InstrM gains c0 and DataM gains 23 01
                                // 5a.
                                try
                                {
                                    // Register names are resolved by SpiReg. An unknown name
                                    // throws here before anything is appended, so the stream lists
                                    // stay consistent.
                                    RegisterAddress = myRegister.GetRegisterAddr(textLineNoSpace[1]);
                                    Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                    // Adding a 0 and then overwriting the last element is the
                                    // pattern used throughout. The list ends up the same as if the
                                    // value had been added directly.
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xc0;
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1]
              = (Byte)(RegisterAddress & 0xff);//first 8 bits of Register address;
                                    // RegisterAddress is a UInt16, so shifting right by 8 leaves
                                    // exactly bits 8 to 15 and the byte cast loses nothing.
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1]
              = (Byte)(RegisterAddress >> 8);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[1] + "\n" + ex.Message);
                                    throw ex;
                                }

                                try
                                {
                                    //corresponding value
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    // Values are parsed as hexadecimal and must fit in a byte.
                                    // "1ff" throws OverflowException. This throw happens after the
                                    // opcode and address bytes have been appended, but the
                                    // exception ends generation anyway.
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = Convert.ToByte(textLineNoSpace[2], 16);

                                    // The continue returns to the read loop. Each recognised
                                    // command ends either this way or by throwing, so none of them
                                    // falls through to the unknown-instruction error at the bottom
                                    // of the dispatch.
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[2] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }
                            /***************** WrMask direct, Param1(8b), Param2(16b), Param3(8b) ****************************/
                            if (string.Equals(textLineNoSpace[0], "wrd", StringComparison.OrdinalIgnoreCase))//look for write direct command
                            {
                                // "wrd rX VALUE" emits 0x40 | X and one hex data byte. For
                                // example, "wrd r3 7f" gives opcode 0x43 and data byte 7f.
                                UInt32 RegisterHex = 0;
                                //first 8 bits instructions
                                Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0x40;
                                // This call is outside a try. An unknown register name therefore
                                // reaches the caller as GetRegister's ArgumentException, without
                                // the line-number message the other commands print, and after 0x40
                                // is already in InstrM.
                                GetRegister(textLineNoSpace[1], out RegisterHex);
                                // The low 3 bits of the opcode select r0 to r7. A name GetRegister
                                // does not recognise throws.
                                Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1]
                                          |= (byte)RegisterHex;//Register address offset in 8 bits instrM

                                //corresponding value
                                try
                                {
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    // Token 2 is read as hexadecimal and must fit in a byte. A
                                    // line with fewer than three tokens raises an exception here,
                                    // and generation stops.
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = Convert.ToByte(textLineNoSpace[2], 16);

                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[2] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }
                            /***************** WrMask direct, Param1(8b), Param2(8b), Param3(16b), Param4(8b) ****************************/
                            if (string.Equals(textLineNoSpace[0], "wra", StringComparison.OrdinalIgnoreCase))//look for write alias command
                            {
                                // "wra rX NAME" emits 0x48 | X and the two address bytes of NAME,
                                // low byte first, with no value byte. For example, "wra r2 NAME"
                                // with an address of 0x0456 gives opcode 0x4a and data bytes 56
                                // 04.
                                UInt32 AliasHex = 0;
                                UInt16 RegisterAddress = 0;

                                try
                                {
                                    //first 8 bits instructions
                                    Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0x48;
                                    GetRegister(textLineNoSpace[1], out AliasHex);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1]
                                                |= (byte)AliasHex;//Register address offset in 8 bits instrM
                                    // The address lookup runs after the opcode and its register
                                    // field are already in InstrM. An unknown NAME throws from
                                    // here into the catch below.
                                    RegisterAddress = myRegister.GetRegisterAddr(textLineNoSpace[2]);
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1]
              = (Byte)(RegisterAddress & 0xff);//first 8 bits of Register address;
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1]
              = (Byte)(RegisterAddress >> 8);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[1] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }
                            /***************** WrMask direct, Param1(8b), Param2(16b), Param3(8b) ****************************/
                            if (string.Equals(textLineNoSpace[0], "wrad", StringComparison.OrdinalIgnoreCase))//look for write direct alias command
                            {
                                // "wrad rA rB" emits a single opcode byte and no data. Its base
                                // value is 0x00, so the byte consists only of the two register
                                // fields.
                                UInt32 testregister = 0;
                                //first 8 bits instructions
                                Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0x00;//Register address offset in 8 bitsinstrM
                                try
                                {
                                    GetRegister(textLineNoSpace[1], out testregister);
                                    // Here the first register goes in bits 3-5 and the second in
                                    // bits 0-2. For example, "wrad r2 r5" gives (2 << 3) | 5 =
                                    // 0x15.
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1]
                                                |= (byte)(testregister << 3);//Register address offset in 8 bits instrM
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[1] + "\n" + ex.Message);
                                    throw ex;
                                }
                                try
                                {
                                    // The second register fills bits 0 to 2. GetRegister only
                                    // yields 0 to 7, so this field cannot spill into the first
                                    // register's bits 3 to 5.
                                    GetRegister(textLineNoSpace[2], out testregister);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1]
                                                |= (byte)testregister;//Register address offset in 8 bits instrM

                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[2] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }
                            /***************** WrMask direct, Param1(8b), Param2(16b), Param3(8b), Param4(8b) ****************************/
                            if (string.Equals(textLineNoSpace[0], "wrmask", StringComparison.OrdinalIgnoreCase))//look for write mask command
                            {
                                // "wrmask NAME VALUE MASK" emits 0xC1 and four data bytes: address
                                // low, address high, value, mask. For example, an address of
                                // 0x0010 with value "0f" and mask "f0" gives DataM bytes 10 00 0f
                                // f0.
                                UInt16 RegisterAddress = 0;

                                try
                                {
                                    //first 8 bits instructions
                                    Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xC1;
                                    RegisterAddress = myRegister.GetRegisterAddr(textLineNoSpace[1]);
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1]
              = (Byte)(RegisterAddress & 0xff);//first 8 bits of Register address;
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1]
              = (Byte)(RegisterAddress >> 8);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[1] + "\n" + ex.Message);
                                    throw ex;
                                }
                                try
                                {
                                    //corresponding value
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = Convert.ToByte(textLineNoSpace[2], 16);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[2] + "\n" + ex.Message);
                                    throw ex;
                                }

                                // The mask is token 3, so a line with only three tokens fails here
                                // after three data bytes are already in DataM. The exception still
                                // stops generation before any image is built.
                                try
                                {
                                    //mask
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = Convert.ToByte(textLineNoSpace[3], 16);

                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[3] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }
                            /***************** RDwait address, value, mask ****************************/
                            if (string.Equals(textLineNoSpace[0], "rdwait", StringComparison.OrdinalIgnoreCase))//look for read wait command
                            {
                                // "rdwait NAME VALUE MASK" uses the same four-byte data layout as
                                // wrmask, under opcode 0xC2. Here the opcode is appended before
                                // the address lookup, so it is already in InstrM if the name is
                                // rejected.
                                UInt16 RegisterAddress = 0;
                                //first 8 bits instructions
                                Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xC2;

                                try
                                {
                                    RegisterAddress = myRegister.GetRegisterAddr(textLineNoSpace[1]);
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1]
              = (Byte)(RegisterAddress & 0xff);//first 8 bits of Register address;
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1]
              = (Byte)(RegisterAddress >> 8);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[1] + "\n" + ex.Message);
                                    throw ex;
                                }
                                try
                                {
                                    //corresponding value
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = Convert.ToByte(textLineNoSpace[2], 16);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[2] + "\n" + ex.Message);
                                    throw ex;
                                }

                                try
                                {
                                    //mask
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = Convert.ToByte(textLineNoSpace[3], 16);

                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[3] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }
                            /***************** RDwait direct, Param1(8b), Param2(16b) ****************************/
                            if (string.Equals(textLineNoSpace[0], "rd", StringComparison.OrdinalIgnoreCase))//look for read command
                            {
                                // "rd rX NAME" emits 0x98 | X followed by the address of NAME, low
                                // byte first. For example, "rd r1 NAME" gives opcode 0x99.
                                UInt32 testregister = 0;
                                UInt16 RegisterAddress = 0;
                                //first 8 bits instructions
                                Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0x98;
                                try
                                {
                                    GetRegister(textLineNoSpace[1], out testregister);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1]
                                                |= (byte)testregister;//Register address offset in 8 bits instrM
                                    RegisterAddress = myRegister.GetRegisterAddr(textLineNoSpace[2]);
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1]
              = (Byte)(RegisterAddress & 0xff);//first 8 bits of Register address;
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1]
              = (Byte)(RegisterAddress >> 8);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[1] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }

                            /***************** Math add operations ****************************/
                            if (string.Equals(textLineNoSpace[0], "and", StringComparison.OrdinalIgnoreCase) && string.Equals(textLineNoSpace[1], "r0", StringComparison.OrdinalIgnoreCase))//look for r0 = and r0, register
                            {
                                // "and r0 rX" emits 0x80 | X with no data. Token 1 must be r0:
                                // "and r1 r2" fails the test above, and since "and" does not start
                                // with "r" the line ends at the unknown-instruction error.
                                UInt32 testregister = 0;
                                try
                                {
                                    //add 8 bits instructions
                                    Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0x80;
                                    GetRegister(textLineNoSpace[2], out testregister);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1]
                                                |= (byte)testregister;//Register address offset in 8 bits instrM

                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[2] + "\n" + ex.Message);
                                    throw ex;
                                }


                            }
                            // The or, xor, add, sub and mul blocks follow the same form as "and",
                            // with base opcodes 0x88, 0x90, 0x68, 0x70 and 0x78 ORed with the
                            // register index from token 2.
                            if (string.Equals(textLineNoSpace[0], "or", StringComparison.OrdinalIgnoreCase) && string.Equals(textLineNoSpace[1], "r0", StringComparison.OrdinalIgnoreCase))//look for r0 = or r0, register
                            {
                                UInt32 testregister = 0;
                                try
                                {
                                    //add 8 bits instructions
                                    Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0x88;
                                    GetRegister(textLineNoSpace[2], out testregister);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1]
                                                |= (byte)testregister;//Register address offset in 8 bits instrM

                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[2] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }

                            // For example, "xor r0 r7" gives 0x90 | 7 = 0x97.
                            if (string.Equals(textLineNoSpace[0], "xor", StringComparison.OrdinalIgnoreCase) && string.Equals(textLineNoSpace[1], "r0", StringComparison.OrdinalIgnoreCase))//look for r0 = xor r0, register
                            {
                                UInt32 testregister = 0;
                                try
                                {
                                    //add 8 bits instructions
                                    Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0x90;
                                    GetRegister(textLineNoSpace[2], out testregister);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1]
                                                |= (byte)testregister;//Register address offset in 8 bits instrM

                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[2] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }
                            // For example, "add r0 r4" gives 0x68 | 4 = 0x6c.
                            if (string.Equals(textLineNoSpace[0], "add", StringComparison.OrdinalIgnoreCase) && string.Equals(textLineNoSpace[1], "r0", StringComparison.OrdinalIgnoreCase))//look for r0 = add r0, register
                            {
                                UInt32 testregister = 0;
                                try
                                {
                                    //add 8 bits instructions
                                    Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0x68;
                                    GetRegister(textLineNoSpace[2], out testregister);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1]
                                                |= (byte)testregister;//Register address offset in 8 bits instrM

                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[2] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }
                            // For example, "sub r0 r1" gives 0x70 | 1 = 0x71.
                            if (string.Equals(textLineNoSpace[0], "sub", StringComparison.OrdinalIgnoreCase) && string.Equals(textLineNoSpace[1], "r0", StringComparison.OrdinalIgnoreCase))//look for r0 = sub r0, register
                            {
                                UInt32 testregister = 0;
                                try
                                {
                                    //add 8 bits instructions
                                    Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0x70;
                                    GetRegister(textLineNoSpace[2], out testregister);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1]
                                                |= (byte)testregister;//Register address offset in 8 bits instrM

                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[2] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }

                            // For example, "mul r0 r2" gives 0x78 | 2 = 0x7a.
                            if (string.Equals(textLineNoSpace[0], "mul", StringComparison.OrdinalIgnoreCase) && string.Equals(textLineNoSpace[1], "r0", StringComparison.OrdinalIgnoreCase))//look for r0 = mul r0, register
                            {
                                UInt32 testregister = 0;
                                try
                                {
                                    //add 8 bits instructions
                                    Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0x78;
                                    GetRegister(textLineNoSpace[2], out testregister);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1]
                                                |= (byte)testregister;//Register address offset in 8 bits instrM

                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[2] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }

                            // "neg r0" emits the single byte 0xc7 with no data, and any tokens
                            // after r0 are ignored. With a register other than r0 the test fails,
                            // and "neg" then reaches the unknown-instruction error.
                            if (string.Equals(textLineNoSpace[0], "neg", StringComparison.OrdinalIgnoreCase) && string.Equals(textLineNoSpace[1], "r0", StringComparison.OrdinalIgnoreCase))
                            {
                                Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xc7;
                                continue;

                            }

                            /***************** Math r0 = simple operations ****************************/
                            if (string.Equals(textLineNoSpace[0], "r0", StringComparison.OrdinalIgnoreCase))//look for r0 = register
                            {
                                // "r0 = rX" emits 0xA0 | X. This branch is tested before the
                                // general rX branch below, so "r0 = r0" is encoded here as 0xa0,
                                // not as 0xa8.
                                try
                                {
                                    if (string.Equals(textLineNoSpace[1], "=", StringComparison.OrdinalIgnoreCase))
                                    {
                                        UInt32 testregister = 0;
                                        //first 8 bits instructions
                                        Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                        Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xA0;
                                        GetRegister(textLineNoSpace[2], out testregister);
                                        Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1]
                                                    |= (byte)testregister;//Register address offset in 8 bits instrM
                                    }
                                    else
                                    {
                                        // Any second token other than "=" is rejected, for example
                                        // "r0 + r1".
                                        throw new FormatException("expected r0 = rX");
                                    }
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[2] + "\n" + ex.Message);
                                    throw ex;
                                }

                            }
                            // This catches any other token starting with "r", including command
                            // names such as "rd" that were not matched earlier. The Count check
                            // avoids indexing token 1 on a one-word line. Token 2 can still be
                            // missing, which throws.
                            if (textLineNoSpace[0].StartsWith("r") && textLineNoSpace.Count() > 1)//look for rX = r0
                            {
                                // Besides "rX = r0", this branch receives any still-unmatched word
                                // starting with "r" that has more than one token. "return"
                                // followed by another token therefore fails here with "expected rX
                                // = r0", while a bare "return" skips this branch and is handled
                                // further down.
                                try
                                {
                                    // A line not of the pattern "rX = r0" is an error.
                                    if (string.Equals(textLineNoSpace[1], "=", StringComparison.OrdinalIgnoreCase) && string.Equals(textLineNoSpace[2], "r0", StringComparison.OrdinalIgnoreCase))
                                    {
                                        UInt32 testregister = 0;
                                        //first 8 bits instructions
                                        Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                        Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xA8;
                                        // The destination register comes from token 0. For
                                        // example, "r5 = r0" gives 0xA8 | 5 = 0xad, and a token 0
                                        // such as "rate" is rejected by GetRegister.
                                        GetRegister(textLineNoSpace[0], out testregister);
                                        Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1]
                                                    |= (byte)testregister;//Register address offset in 8 bits instrM
                                    }
                                    else
                                    {
                                        throw new FormatException("expected rX = r0");
                                    }
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[0] + " or operator " + textLineNoSpace[1] + "\n" + ex.Message);
                                    throw ex;
                                }

                            }
                            // "shift r0 N" emits 0xc8 and one data byte N, parsed as hexadecimal.
                            if (string.Equals(textLineNoSpace[0], "shift", StringComparison.OrdinalIgnoreCase))
                            {
                                // Only r0 can be shifted; any other register is an error.
                                try
                                {
                                    if (string.Equals(textLineNoSpace[1], "r0", StringComparison.OrdinalIgnoreCase))
                                    {
                                        //first 8 bits instructions
                                        Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                        Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xc8;
                                    }
                                    else
                                    {
                                        throw new FormatException("shift takes r0");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[1] + "\n" + ex.Message);
                                    throw ex;
                                }
                                try
                                {
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    // N must lie between 0 and ff. No further range check is
                                    // applied to it here.
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = Convert.ToByte(textLineNoSpace[2], 16);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[2] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }


                            /***************** LD Register (desitnation), Constant (value) ****************************/
                            if (string.Equals(textLineNoSpace[0], "ld", StringComparison.OrdinalIgnoreCase))//look for ld command
                            {
                                // "ld rX VALUE" emits 0x50 | X and two data bytes. For example,
                                // "ld r3 1234" gives opcode 0x53 followed by 34 12.
                                UInt32 RegisterHex = 0;
                                //first 8 bits instructions
                                try
                                {
                                    Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0x50;
                                    GetRegister(textLineNoSpace[1], out RegisterHex);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1]
                                              |= (byte)RegisterHex;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[1] + "\n" + ex.Message);
                                    throw ex;
                                }

                                try
                                {
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    // Token 2 is read as a 32-bit hexadecimal value and only its
                                    // low 16 bits are kept, low byte first. For example, 0x1234
                                    // gives 34 12.
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = (Byte)Convert.ToUInt32(textLineNoSpace[2], 16);
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    // Token 2 is parsed a second time and yields the same value.
                                    // Bits above 15 are dropped by the byte casts, so "12345" is
                                    // stored as 45 23.
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] =
                                        (Byte)(Convert.ToUInt32(textLineNoSpace[2], 16) >> 8);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[2] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }
                            /***************** ldlc value from local  ****************************/
                            if (string.Equals(textLineNoSpace[0], "ldlc", StringComparison.OrdinalIgnoreCase))//look for ldlc command
                            {
                                //first 8 bits instructions
                                try
                                {
                                    // "ldlc VALUE" emits 0xc3 with no register field, followed by
                                    // the low 16 bits of hex VALUE from token 1, low byte first.
                                    Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xc3;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line" + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter" + ex.Message);
                                    throw ex;
                                }

                                try
                                {
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] =
                                        (Byte)Convert.ToUInt32(textLineNoSpace[1], 16);
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] =
                                        (Byte)(Convert.ToUInt32(textLineNoSpace[1], 16) >> 8);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[1] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }
                            /***************** LOOP registerAlias (how many times to loop), value  ****************************/
                            if (string.Equals(textLineNoSpace[0], "loop", StringComparison.OrdinalIgnoreCase))//look for loop command
                            {
                                UInt32 RegisterHex = 0;
                                //first 8 bits instructions
                                Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                // "loop rX" emits 0xb0 | X with no data. For example, "loop r2"
                                // gives 0xb2.
                                Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xb0;
                                try
                                {
                                    GetRegister(textLineNoSpace[1], out RegisterHex);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1]
                                              |= (byte)RegisterHex;
                                    continue;

                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[1] + "\n" + ex.Message);

                                    throw ex;
                                }
                            }

                            /***************** LOOPI registerAlias (how many times to loop)  ****************************/
                            if (string.Equals(textLineNoSpace[0], "loopi", StringComparison.OrdinalIgnoreCase))//look for loopi command
                            {

                                //first 8 bits instructions
                                try
                                {
                                    Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                    // "loopi N" takes a hex byte in token 1, but only its low 3
                                    // bits enter the opcode.
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xB8;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line" + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter" + ex.Message);
                                    throw ex;
                                }
                                try
                                {
                                    // "loopi 9" gives 0xb8 | (9 & 7) = 0xb9. "loopi 100" overflows
                                    // the byte parse and throws before the mask is applied.
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1]
                                              |= (byte)(Convert.ToByte(textLineNoSpace[1], 16) & 0x7);
                                    continue;

                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[1] + "\n" + ex.Message);

                                    throw ex;
                                }
                            }
                            /***************** INC registerAlias (register to increment)   ****************************/
                            if (string.Equals(textLineNoSpace[0], "inc", StringComparison.OrdinalIgnoreCase))//look for inc command
                            {
                                UInt32 RegisterHex = 0;
                                //first 8 bits instructions
                                Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                // "inc rX" emits 0x58 | X with no data. For example, "inc r1"
                                // gives 0x59.
                                Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0x58;
                                try
                                {
                                    GetRegister(textLineNoSpace[1], out RegisterHex);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1]
                                              |= (byte)RegisterHex;
                                    continue;

                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[1] + "\n" + ex.Message);

                                    throw ex;
                                }
                            }
                            /***************** DEC registerAlias (register to decrement)  ****************************/
                            if (string.Equals(textLineNoSpace[0], "dec", StringComparison.OrdinalIgnoreCase))//look for dec command
                            {
                                UInt32 RegisterHex = 0;
                                //first 8 bits instructions
                                Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                // "dec rX" emits 0x60 | X with no data. For example, "dec r7"
                                // gives 0x67.
                                Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0x60;
                                try
                                {
                                    GetRegister(textLineNoSpace[1], out RegisterHex);
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1]
                                              |= (byte)RegisterHex;
                                    continue;

                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[1] + "\n" + ex.Message);

                                    throw ex;
                                }
                            }
                            /***************** CALL label  ****************************/
                            if (string.Equals(textLineNoSpace[0], "call", StringComparison.OrdinalIgnoreCase))//look for call command
                            {

                                //first 8 bits instructions
                                try
                                {
                                    Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                    // "call N" emits 0xc4 and one hex data byte. N must fit in a
                                    // byte, so "call 1ff" throws.
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xc4;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line" + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter" + ex.Message);
                                    throw ex;
                                }
                                try
                                {
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = Convert.ToByte(textLineNoSpace[1], 16);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[1] + "\n" + ex.Message);

                                    throw ex;
                                }
                            }

                            /***************** CONDCALL label  ****************************/
                            if (string.Equals(textLineNoSpace[0], "condcall", StringComparison.OrdinalIgnoreCase))//look for condcall command
                            {

                                //first 8 bits instructions
                                try
                                {
                                    Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                    // "condcall N" has the same layout as call, under opcode 0xc5.
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xc5;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line" + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter" + ex.Message);
                                    throw ex;
                                }
                                try
                                {
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = Convert.ToByte(textLineNoSpace[1], 16);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[1] + "\n" + ex.Message);

                                    throw ex;
                                }
                            }

                            /***************** Return  ****************************/
                            if (string.Equals(textLineNoSpace[0], "return", StringComparison.OrdinalIgnoreCase))//look for return command
                            {

                                //first 8 bits instructions
                                try
                                {
                                    Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                    // The 0xc6 byte is appended before the padding check, so it
                                    // counts toward the multiple of 4. A stream with 3 instruction
                                    // bytes before return reaches exactly 4 and gets no padding.
                                    Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xc6;
                                    // "return" ends the stream. It pads InstrM with zeros to a
                                    // multiple of 4, so 5 bytes become 8. This keeps every stream,
                                    // and the data block after them, 4-byte aligned.
                                    if (Streamdata[Streamdata.Count - 1].InstrM.Count % 4 != 0)
                                    {
                                        int Idata = 0;
                                        int remain_8 = 0;
                                        remain_8 = Streamdata[Streamdata.Count - 1].InstrM.Count % 4;
                                        // Idata is always 1 to 3 here, because the branch runs
                                        // only when the remainder is nonzero.
                                        Idata = 4 - remain_8;

                                        for (int ptr = 0; ptr < Idata; ptr++)
                                        {
                                            Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                            Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0x00;
                                        }
                                    }

                                    // DataM gets the same padding. A stream with 3 data bytes
                                    // gains 1 zero byte.
                                    if (Streamdata[Streamdata.Count - 1].DataM.Count % 4 != 0)
                                    {
                                        int Ddata = 0;
                                        int remain_16 = 0;
                                        remain_16 = Streamdata[Streamdata.Count - 1].DataM.Count % 4;
                                        // For example, 6 data bytes leave a remainder of 2, so 2
                                        // zeros are added and DataM reaches 8.
                                        Ddata = 4 - remain_16;

                                        for (int ptr = 0; ptr < Ddata; ptr++)
                                        {
                                            Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                            Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = 0x00;
                                        }
                                    }

                                    // Closing the stream lets the next "stream" header be
                                    // accepted. A stream with no "return" is never padded and
                                    // never closed.
                                    StreamReception = 0;
                                    continue;

                                }
                                catch (Exception ex)
                                {
                                    // Only the line number is printed here, since return takes no
                                    // operands.
                                    Console.WriteLine("Error at line " + lnbr + "\n" + ex.Message);
                                    throw ex;
                                }
                            }
                            /***************** Checkeq  ****************************/
                            if (string.Equals(textLineNoSpace[0], "checkeq", StringComparison.OrdinalIgnoreCase))//look for checkeq command
                            {
                                Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                // "checkeq A B" emits 0xc9 and two hex data bytes, A then B.
                                Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xc9;
                                try
                                {
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = Convert.ToByte(textLineNoSpace[1], 16);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[1] + "\n" + ex.Message);

                                    throw ex;
                                }
                                try
                                {
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = Convert.ToByte(textLineNoSpace[2], 16);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[2] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }

                            /***************** Checkneq  ****************************/
                            if (string.Equals(textLineNoSpace[0], "checkneq", StringComparison.OrdinalIgnoreCase))//look for checkneq command
                            {
                                Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                // "checkneq A B" uses 0xca with the same two-byte data layout as
                                // checkeq.
                                Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xca;
                                try
                                {
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = Convert.ToByte(textLineNoSpace[1], 16);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[1] + "\n" + ex.Message);

                                    throw ex;
                                }
                                try
                                {
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = Convert.ToByte(textLineNoSpace[2], 16);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[2] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }

                            /***************** Checklt  ****************************/
                            if (string.Equals(textLineNoSpace[0], "checklt", StringComparison.OrdinalIgnoreCase))//look for checklt command
                            {
                                Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                // "checklt A B" uses 0xcb. Both operands must parse as hex bytes,
                                // so "checklt 100 1" throws on the first one after the opcode is
                                // already in InstrM.
                                Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xcb;
                                try
                                {
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = Convert.ToByte(textLineNoSpace[1], 16);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[1] + "\n" + ex.Message);

                                    throw ex;
                                }
                                try
                                {
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = Convert.ToByte(textLineNoSpace[2], 16);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[2] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }
                            /***************** Checkgt  ****************************/
                            if (string.Equals(textLineNoSpace[0], "checkgt", StringComparison.OrdinalIgnoreCase))//look for checkgt command
                            {
                                Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                // "checkgt A B" uses 0xcc with the same two-byte data layout.
                                Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xcc;
                                try
                                {
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = Convert.ToByte(textLineNoSpace[1], 16);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[1] + "\n" + ex.Message);

                                    throw ex;
                                }
                                try
                                {
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] = Convert.ToByte(textLineNoSpace[2], 16);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[2] + "\n" + ex.Message);
                                    throw ex;
                                }
                            }

                            /***************** Wait  ****************************/
                            if (string.Equals(textLineNoSpace[0], "wait", StringComparison.OrdinalIgnoreCase))//look for wait command
                            {
                                Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                // "wait N" emits 0xcd and the low 16 bits of hex N, low byte
                                // first. For example, "wait 3e8" stores e8 03.
                                Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xcd;
                                try
                                {
                                    //wait value is 16 bits, stored in two data bytes
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] =
                                        (Byte)Convert.ToUInt32(textLineNoSpace[1], 16);
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] =
                                        (Byte)(Convert.ToUInt32(textLineNoSpace[1], 16) >> 8);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[1] + "\n" + ex.Message);

                                    throw ex;
                                }
                            }
                            /***************** Timeout  ****************************/
                            if (string.Equals(textLineNoSpace[0], "timeout", StringComparison.OrdinalIgnoreCase))//look for timeout command
                            {
                                Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                // "timeout N" uses 0xce with the same two-byte layout as wait.
                                // Values above ffff lose their upper bits in the byte casts.
                                Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xce;
                                try
                                {
                                    //timeout value is 16 bits, stored in two data bytes
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] =
                                        (Byte)Convert.ToUInt32(textLineNoSpace[1], 16);
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] =
                                        (Byte)(Convert.ToUInt32(textLineNoSpace[1], 16) >> 8);
                                    continue;

                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect register name " + textLineNoSpace[1] + "\n" + ex.Message);

                                    throw ex;
                                }
                            }

                            /***************** Interrupt  ****************************/
                            if (string.Equals(textLineNoSpace[0], "interrupt", StringComparison.OrdinalIgnoreCase))//look for interrupt command
                            {
                                Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                // "interrupt N" emits 0xcf and one hex byte. Unlike wait, N must
                                // fit in a byte or the parse throws.
                                Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xcf;
                                try
                                {
                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] =
                                        Convert.ToByte(textLineNoSpace[1], 16);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[1] + "\n" + ex.Message);

                                    throw ex;
                                }
                            }

                            //semlock, Data1(Semaphore ID8), Data2(ownerid8)
                            if (string.Equals(textLineNoSpace[0], "semlock", StringComparison.OrdinalIgnoreCase))//look for semlock command
                            {
                                Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                // "semlock A B" emits 0xd0 and two hex data bytes, token 1 then
                                // token 2.
                                Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xd0;
                                try
                                {

                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] =
                                        Convert.ToByte(textLineNoSpace[1], 16);

                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[1] + "\n" + ex.Message);

                                    throw ex;
                                }
                                try
                                {

                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] =
                                        Convert.ToByte(textLineNoSpace[2], 16);
                                    continue;
                                }

                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[2] + "\n" + ex.Message);

                                    throw ex;
                                }
                            }

                            if (string.Equals(textLineNoSpace[0], "semunlock", StringComparison.OrdinalIgnoreCase))//look for semunlock command
                            {
                                Streamdata[Streamdata.Count - 1].InstrM.Add(0);
                                // "semunlock A" emits 0xd1 and one hex data byte from token 1.
                                Streamdata[Streamdata.Count - 1].InstrM[Streamdata[Streamdata.Count - 1].InstrM.Count - 1] = 0xd1;
                                try
                                {

                                    Streamdata[Streamdata.Count - 1].DataM.Add(0);
                                    Streamdata[Streamdata.Count - 1].DataM[Streamdata[Streamdata.Count - 1].DataM.Count - 1] =
                                        Convert.ToByte(textLineNoSpace[1], 16);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect parameter " + textLineNoSpace[1] + "\n" + ex.Message);

                                    throw ex;
                                }
                            }

                            // Any token that matched nothing is an error, thrown as the other errors are.
                            Console.WriteLine("Error at line " + lnbr + ",Argument " + textLineNoSpace.Count() + ": incorrect instruction name " + textLineNoSpace[0]);
                            // The exception message repeats the line number and the token, so a
                            // caller that does not read the console still sees which line failed.
                            throw new FormatException("Error at line " + lnbr + ": incorrect instruction name " + textLineNoSpace[0]);
                        }
                        // This is reached only when no stream is open, because every path inside
                        // the stream branch above either continues or throws.
                        NoCommentInputArray.Add(line);
                    }
                }//process all lines

                // These values fix the image layout: 50 stream slots, a 4096-byte file and a base
                // address 0x200 past the start of RAM.
                NumStreams = 50;
                // ImgSize is both the length of BinImage and the value of the 16-bit size field in
                // the header. 4096 is 0x1000, which fits that field.
                ImgSize = 4096;
                // BaseAddress becomes the first header word. 0x20000000 + 0x200 is 0x20000200,
                // stored as 00 02 00 20.
                BaseAddress = 0x20000000 + 0x200;//ram address + 0x200

                //create stream image
                BinImage = new byte[ImgSize];
                // The file is written only if the streams fit. When they do not, nothing is
                // written and the error is thrown to the caller.
                if (StreamImageGen(Streamdata, BaseAddress, BinImageVersionID, ref BinImage, ImgSize, NumStreams) == true)
                {

                    try
                    {
                        FileStream outFileStream = new FileStream(outputFile, FileMode.Create);
                        // FileMode.Create makes a new file or empties an existing one. The writer
                        // then puts out bytes exactly as they sit in BinImage.
                        BinaryWriter outFileBinaryWriter = new BinaryWriter(outFileStream);

                        // This writes exactly ImgSize bytes, one byte per call. The output file is
                        // replaced if it already exists.
                        for (int i = 0; i < BinImage.Length; i++)
                        {
                            outFileBinaryWriter.Write(BinImage[i]);
                        }

                        // Closing the BinaryWriter flushes its buffered bytes into the file before
                        // the stream is closed.
                        outFileBinaryWriter.Close();
                        outFileStream.Close();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Error in file " + outputFile + "\n" + ex.Message);
                        throw ex;

                    }

                }
                else
                {
                    // This is reached when StreamImageGen returned false after printing the byte
                    // counts. The output file has not been opened at this point.
                    throw new InvalidOperationException("The streams do not fit in the " + ImgSize + "-byte image");
                }
            }
        }

        /// <summary>
        /// Get the correct hex code of a register from its name
        /// </summary>
        /// <param name="registerString"></param>
        /// <param name="registerHex"></param>
        /// <returns></returns>
        private bool GetRegister(string registerString, out UInt32 registerHex)
        {
            // Only r0 to r7 are recognised, matched case-insensitively. Any other name throws, as
            // callers take registerHex as it is.
            registerHex = 0;
            // Each match returns true. The callers in this class ignore the result and rely on the
            // exception for unknown names, taking registerHex as set.
            try
            {
            if (string.Equals(registerString, "r0", StringComparison.OrdinalIgnoreCase))//look for r0 = ,register
            {
                registerHex = 0;
                return true;
            }

            if (string.Equals(registerString, "r1", StringComparison.OrdinalIgnoreCase))//look for r1 = ,register
            {
                registerHex = 1;
                return true;
            }


            if (string.Equals(registerString, "r2", StringComparison.OrdinalIgnoreCase))//look for r2 = ,register
            {
                registerHex = 2;
                return true;
            }


            if (string.Equals(registerString, "r3", StringComparison.OrdinalIgnoreCase))//look for r3 = ,register
            {
                registerHex = 3;
                return true;
            }


            if (string.Equals(registerString, "r4", StringComparison.OrdinalIgnoreCase))//look for r4 = ,register
            {
                registerHex = 4;
                return true;
            }


            if (string.Equals(registerString, "r5", StringComparison.OrdinalIgnoreCase))//look for r5 = ,register
            {
                registerHex = 5;
                return true;
            }


            if (string.Equals(registerString, "r6", StringComparison.OrdinalIgnoreCase))//look for r6 = ,register
            {
                registerHex = 6;
                return true;
            }


            if (string.Equals(registerString, "r7", StringComparison.OrdinalIgnoreCase))//look for r7 = ,register
            {
                registerHex = 7;
                return true;
            }

            }
            catch
            {
                return false;
            }
            // This is reached for any string other than r0 to r7, including null and names such as
            // "r8" or "rate". string.Equals with a null argument returns false rather than
            // throwing, so null also ends here.
            throw new ArgumentException("unknown register " + registerString);
        }

        /// <summary>
        /// Calculate the CRC of the input stream image
        /// <param name="streamImage"></param> : binary stream image
        /// </summary>
        private static UInt32 Crc32(byte[] streamImage)
        {
            // crc holds the running 32-bit remainder. With a zero start, leading zero bytes leave
            // it at zero. With an image starting 00 02 00 20, crc after four bytes is simply
            // 0x00020020, since no nonzero byte has reached the top yet.
            UInt32 crc = 0;
            UInt32 highBit = 0;
            UInt32 poly = 0x04C11DB7;

            for (int i = 0; i < streamImage.Length; i++)
            {
                // This is an MSB-first CRC-32 with polynomial 0x04C11DB7, zero initial value and
                // no final XOR. The top byte is taken out before the shift, and the next input
                // byte is shifted into the low byte.
                highBit = (crc & 0xff000000);
                // Shifting left by 8 drops the top byte, already saved in highBit, and frees the
                // low byte for the next input byte.
                crc <<= 8;
                crc |= streamImage[i];

                // The 8 steps reduce the removed top byte by the polynomial. The remainder is then
                // XORed into crc. This is the bitwise form of a table-driven step.
                for (int j = 0; j < 8; j++)
                {
                    // Each step tests bit 31, shifts left and XORs in poly when the tested bit was
                    // set. After 8 steps, highBit holds the removed byte times x^32, reduced
                    // modulo poly.
                    uint testBit = highBit & 0x80000000;
                    highBit <<= 1;
                    if (testBit > 0)
                    {
                        highBit ^= poly;
                    }
                }

                // Because the bytes are shifted in rather than XORed into the top, this is the
                // augmented-message form. The result depends on the trailing zero bytes the image
                // already contains.
                crc ^= highBit;
            }

            // StreamImageGen writes this value low byte first into the last four bytes of the
            // image.
            return crc;
        }

        /// <summary>
        /// Fill binary image
        /// </summary>
        /// <returns></returns>
        /// <param name="streamData"></param> : stream instruction / data
        /// <param name="binBase">binary base address</param> :
        /// <param name="versionID">binary version ID</param> :
        /// <param name="image">binary image</param> :
        /// <param name="imageSize">binary image size</param> :
        /// <param name="numberOfStreams">number of streams</param> :
        internal static bool StreamImageGen(List<Streamdat> streamData, UInt32 binBase, UInt32 versionID, ref byte[] image, UInt32 imageSize, UInt32 numberOfStreams)
        {
            // This holds two 32-bit addresses per stream number: the instruction start at index 2n
            // and the data start at index 2n+1.
            UInt32[] streamHeaderLocationArray = new UInt32[2 * numberOfStreams];
            byte[] convertedFourBytes = new byte[4];

            // currIdx is the next free byte in image and only grows. After the header it is 16,
            // and after the table it is 16 + 8 * numberOfStreams, which is 416 for 50 streams.
            UInt32 currIdx = 0;

            // This fixed handler address sits 0x10 past BaseAddress (0x20000200). The handlers
            // take 8 bytes per stream, so the first stream instruction starts at this address plus
            // numberOfStreams * 8.
            UInt32 implicitStreamsHandlerBase = 0x20000210; // Address for Implicit Stream Handlers
            // 0x20000210 equals 0x20000200 plus the 16-byte header, and numberOfStreams * 8 equals
            // the table size. The addresses computed here therefore match image offsets only when
            // binBase is 0x20000200, since binBase is not used in this calculation.
            UInt32 streamsBase = implicitStreamsHandlerBase + numberOfStreams * 8; // Address of the first stream instruction

            // Make sure memory is clear before starting
            Array.Clear(streamHeaderLocationArray, 0, streamHeaderLocationArray.Length);

            //the first four bytes represent the base address of config
            convertedFourBytes = BitConverter.GetBytes(binBase);
            // BitConverter uses the host's byte order. On Windows x86 or x64 that is
            // little-endian, which is the layout every header field here assumes.
            image[currIdx++] = convertedFourBytes[0];
            image[currIdx++] = convertedFourBytes[1];
            image[currIdx++] = convertedFourBytes[2];
            image[currIdx++] = convertedFourBytes[3];

            // Now need to add the implicit stream handlers base address
            convertedFourBytes = BitConverter.GetBytes(implicitStreamsHandlerBase);
            // Bytes 4 to 7 of the header hold the fixed handler base, little-endian.
            image[currIdx++] = convertedFourBytes[0];
            image[currIdx++] = convertedFourBytes[1];
            image[currIdx++] = convertedFourBytes[2];
            image[currIdx++] = convertedFourBytes[3];

            // Num Streams
            convertedFourBytes = BitConverter.GetBytes(numberOfStreams);
            // Only the low 2 bytes of numberOfStreams are stored, so the header holds it as a
            // 16-bit little-endian value.
            image[currIdx++] = convertedFourBytes[0];
            image[currIdx++] = convertedFourBytes[1];
            //Image size
            convertedFourBytes = BitConverter.GetBytes(imageSize);
            // Only the low 2 bytes of imageSize are stored, so 4096 is written as 00 10.
            image[currIdx++] = convertedFourBytes[0];
            image[currIdx++] = convertedFourBytes[1];
            // Image ID
            convertedFourBytes = BitConverter.GetBytes(versionID);
            // Bytes 12 to 15 hold versionID, which brings currIdx to 16, the end of the header.
            image[currIdx++] = convertedFourBytes[0];
            image[currIdx++] = convertedFourBytes[1];
            image[currIdx++] = convertedFourBytes[2];
            image[currIdx++] = convertedFourBytes[3];

            // These running sums give the per-stream offsets in the two loops below, and their
            // final values feed the space check.
            UInt32 totalInstructionSize = 0;
            UInt32 instructionOffsetCalc = 0;
            UInt32 totalDataSize = 0;
            UInt32 dataOffsetCalc = 0;

            // Compute instructionOffset and dataOffset
            for (int i = 0; i <= streamData.Count - 1; i++)
            {
                instructionOffsetCalc = (UInt32)streamData[i].InstrM.Count;
                // Instruction bytes of all streams are packed back to back in list order, starting
                // at streamsBase. The even slot of entry StreamNb gets that stream's first
                // instruction address. For example, with streams of 8 and 12 instruction bytes and
                // 50 streams, streamsBase is 0x20000210 + 400 = 0x200003A0. The first stream then
                // starts there and the second at 0x200003A8. A StreamNb of 50 or more has no entry
                // and is refused.
                if (streamData[i].StreamNb >= numberOfStreams)
                {
                    throw new FormatException("STREAM " + streamData[i].StreamNb + ": stream numbers run from 0 to " + (numberOfStreams - 1));
                }
                // If two streams share a StreamNb, the later stream's address overwrites the
                // earlier one's slot, while both streams' bytes are still counted and written.
                streamHeaderLocationArray[streamData[i].StreamNb * 2] = streamsBase + totalInstructionSize;
                totalInstructionSize += instructionOffsetCalc;
            }
            for (int i = 0; i <= streamData.Count - 1; i++)
            {
                // Data bytes of all streams follow the whole instruction block, so each odd slot
                // is streamsBase plus totalInstructionSize plus the data sizes of earlier streams.
                // This loop must run after the instruction loop has finished, because it needs the
                // final totalInstructionSize.
                streamHeaderLocationArray[streamData[i].StreamNb * 2 + 1] = streamsBase + totalInstructionSize + totalDataSize;
                // Continuing the earlier example with data sizes 4 and 8, the total instruction
                // size is 20. The first data block then starts at 0x200003A0 + 20 = 0x200003B4 and
                // the second at 0x200003B8.
                dataOffsetCalc = (UInt32)streamData[i].DataM.Count;
                totalDataSize += dataOffsetCalc;
            }

            // All 2 * numberOfStreams slots are written, even for stream numbers that never appear
            // in the script. Unused slots stay 0.
            for (int i = 0; i < 2 * numberOfStreams; i++)
            {
                // Each slot is written as 4 bytes, low byte first. With 50 streams, the 100 slots
                // fill image offsets 16 to 415.
                convertedFourBytes = BitConverter.GetBytes(streamHeaderLocationArray[i]);
                image[currIdx++] = convertedFourBytes[0];
                image[currIdx++] = convertedFourBytes[1];
                image[currIdx++] = convertedFourBytes[2];
                image[currIdx++] = convertedFourBytes[3];
            }

            // This checks that the header, the location table, all instruction and data bytes and
            // the 4-byte CRC fit. With 50 streams the header and table take 16 + 400 = 416 bytes,
            // which leaves 3680 of the 4096. imageSize - currIdx is unsigned, so if the table ever
            // grew past imageSize it would wrap to a large value and this check would pass.
            if ((imageSize - currIdx) < (totalInstructionSize + totalDataSize + 4))
            {
                // Returning false leaves image partly filled. GenerateStream then throws without
                // writing anything.
                Console.WriteLine("ERROR : NOT ENOUGH SPACE LEFT IN IMAGE TO HOLD STREAMS INFO \n");
                Console.WriteLine("Bytes Remaining = {0} \n", (imageSize - currIdx));
                Console.WriteLine("Bytes Needed = {0} \n", (totalInstructionSize + totalDataSize + 4));
                return false;
            }

            // Write instruction and data
            for (int i = 0; i <= streamData.Count - 1; i++)
            {
                // Instruction bytes are copied in list order, matching the addresses computed
                // above. Streams are not sorted by StreamNb.
                for (int j = 0; j < streamData[i].InstrM.Count; j++)
                    image[currIdx++] = streamData[i].InstrM[j];
            }

            // Data bytes start right after the last instruction byte, at the address recorded in
            // the odd slots.
            for (int i = 0; i <= streamData.Count - 1; i++)
            {
                for (int j = 0; j < streamData[i].DataM.Count; j++)
                    image[currIdx++] = streamData[i].DataM[j];
            }

            // Fill in 0xFF's for remaining memory up to CRC 32 value
            UInt32 numFillBytes = 0;
            // This fills everything between the last data byte and the CRC slot with 0xff. The
            // check above guarantees the result is not negative. For example, with 416 bytes of
            // header and 20 bytes of stream content, 4096 - 436 - 4 = 3656 bytes are filled.
            numFillBytes = imageSize - currIdx - 4;
            // The int i is compared with a UInt32, which C# promotes to long, so the loop runs
            // exactly numFillBytes times.
            for (int i = 0; i < numFillBytes; i++)
            {
                image[currIdx++] = 0xff;
            }

            // Compute CRC 32
            convertedFourBytes = BitConverter.GetBytes(Crc32(image));
            image[currIdx++] = convertedFourBytes[0];
            image[currIdx++] = convertedFourBytes[1];
            image[currIdx++] = convertedFourBytes[2];
            image[currIdx++] = convertedFourBytes[3];

            // true means every byte of image, from offset 0 to imageSize - 1, has been written.
            return true;
        }

        /// <summary>
        /// Remove empty entries of a split input line
        /// </summary>
        /// <param name="lineToProcess"></param> : input line
        /// <param name="listNoSpaces"></param> : string array of the corresponding line without empty entries
        private void ProcessTextLine(List<string> lineToProcess, List<String> listNoSpaces)
        {
            // Tokens are appended to listNoSpaces, so the caller must clear it beforehand, because
            // earlier entries stay. A line made only of separators adds nothing.
            for (int i = 0; i < lineToProcess.Count(); i++)
            {
                // Consecutive spaces or tabs give empty split entries. Removing them makes the
                // token indices match argument positions.
                if (!String.IsNullOrEmpty(lineToProcess[i]))
                {
                    listNoSpaces.Add(lineToProcess[i]);
                }

            }
        }
    }
}
