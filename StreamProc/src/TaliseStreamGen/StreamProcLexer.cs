/*
 * Colours the stream language in a Scintilla editor by cutting the text into runs and giving each
 * run a style number. Style starts at the beginning of a line and sorts each run as a comment, a
 * word, or a stretch of spaces and signs. It passes each word to WordStyle, which checks register
 * names first, then keywords, then hex numbers.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ScintillaNET;

namespace TaliseStreamGen
{
    /// <summary>
    /// Colours stream text. Styles: 0 spaces and signs, 1 keyword, 2 other word, 3 number,
    /// 4 register (r0-r7 or a SPI register name), 5 comment (# to the end of the line).
    /// Keywords match case-sensitively, as listed.
    /// </summary>
    public class StreamProcLexer
    {
        private const int StyleDefault = 0;
        private const int StyleKeyword = 1;
        private const int StyleIdentifier = 2;
        private const int StyleNumber = 3;
        private const int StyleRegister = 4;
        private const int StyleComment = 5;

        /// <summary>
        /// Static, so the register table is read once and shared by every lexer instance.
        /// </summary>
        private static readonly Dictionary<string, ushort> spiRegs = TaliseSpiRegs.LoadTaliseB0SpiRegisters();
        private static readonly Regex registerPattern = new Regex("^[rR][0-7]$");
        private static readonly Regex numberPattern = new Regex("^(0[xX])?[0-9A-Fa-f]+$");
        private readonly HashSet<string> keywords;

        /// <param name="keywords">Keywords separated by white space.</param>
        public StreamProcLexer(string keywords)
        {
            // A null separator array splits on any white space, and empty entries from repeated
            // spaces are dropped, so "LD  WR\nRD" gives three keywords.
            this.keywords = new HashSet<string>(keywords.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>Styles the text from the start of the line holding startPos up to endPos.</summary>
        public void Style(Scintilla scintilla, int startPos, int endPos)
        {
            string text = scintilla.Text;
            endPos = Math.Min(endPos, text.Length);
            // Styling restarts at the start of the line so that a comment begun earlier on it is
            // styled whole. For text "ab\ncd" with startPos 4, LastIndexOf returns 2 and pos
            // becomes 3; with no earlier newline, -1 + 1 gives 0.
            int pos = startPos > 0 ? text.LastIndexOf('\n', startPos - 1) + 1 : 0;
            scintilla.StartStyling(pos);
            while (pos < endPos)
            {
                int end = pos + 1;
                int style = StyleDefault;
                if (text[pos] == '#')
                {
                    // The comment stops before the newline, which goes to the next run. A run may
                    // end past endPos, because every run is styled whole.
                    end = text.IndexOf('\n', pos);
                    if (end < 0)
                    {
                        end = text.Length;
                    }
                    style = StyleComment;
                }
                else if (IsWordChar(text[pos]))
                {
                    while (end < text.Length && IsWordChar(text[end]))
                    {
                        end++;
                    }
                    style = WordStyle(text.Substring(pos, end - pos));
                }
                else
                {
                    // Stops before a '#' or a word character, so the next pass starts a comment or
                    // a word there. Newlines fall into these runs.
                    while (end < text.Length && text[end] != '#' && !IsWordChar(text[end]))
                    {
                        end++;
                    }
                }
                scintilla.SetStyling(end - pos, style);
                pos = end;
            }
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }

        private int WordStyle(string word)
        {
            // Registers are tested first, so a register name that is also a keyword still gets
            // style 4. Keywords are tested before numbers because words made only of hex letters,
            // such as "ADD", match numberPattern. An unlisted "1F" or "0x1F" gets style 3.
            if (registerPattern.IsMatch(word) || spiRegs.ContainsKey(word))
            {
                return StyleRegister;
            }
            if (keywords.Contains(word))
            {
                return StyleKeyword;
            }
            if (numberPattern.IsMatch(word))
            {
                return StyleNumber;
            }
            return StyleIdentifier;
        }
    }
}
