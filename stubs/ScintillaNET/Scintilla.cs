// Stand-in for the Windows-native ScintillaNET editor control: only the members the stream editor
// (TaliseStreamGen.Notepad) and its lexer call, on a RichTextBox. A style is a font, a size and a colour;
// SetStyling shows the style's colour on the text. Margins are kept as settings only (a RichTextBox has none).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScintillaNET
{
    public class Scintilla : RichTextBox
    {
        private string lastText = string.Empty;
        private int endStyled;
        private int stylingPosition;
        private bool styling;

        public Scintilla()
        {
            WordWrap = false;
            DetectUrls = false;
            AcceptsTab = true;
            Styles = new StyleCollection();
            Margins = new MarginCollection();
        }

        /// <summary>Raised after a change while text past GetEndStyled() is unstyled.</summary>
        public event EventHandler<StyleNeededEventArgs> StyleNeeded;

        public StyleCollection Styles { get; private set; }
        public MarginCollection Margins { get; private set; }
        public int ScrollWidth { get; set; }

        /// <summary>Resets the default style to the control's default font in black.</summary>
        public void StyleResetDefault()
        {
            Style def = Styles[Style.Default];
            def.Font = DefaultFont.Name;
            def.Size = (int)DefaultFont.SizeInPoints;
            def.ForeColor = Color.Black;
        }

        /// <summary>Copies the default style into every style and restyles the whole text.</summary>
        public void StyleClearAll()
        {
            Style def = Styles[Style.Default];
            for (int i = 0; i < StyleCollection.Count; i++)
            {
                Styles[i].Font = def.Font;
                Styles[i].Size = def.Size;
                Styles[i].ForeColor = def.ForeColor;
            }
            Font = new Font(def.Font, def.Size);
            ForeColor = def.ForeColor;
            endStyled = 0;
        }

        public int GetEndStyled()
        {
            return endStyled;
        }

        public void StartStyling(int position)
        {
            stylingPosition = position;
        }

        /// <summary>Gives the next length characters from the styling position the style's colour.</summary>
        public void SetStyling(int length, int style)
        {
            bool wasStyling = styling;
            styling = true;
            Select(stylingPosition, length);
            SelectionColor = Styles[style].ForeColor;
            stylingPosition += length;
            endStyled = stylingPosition;
            styling = wasStyling;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (styling)
            {
                return;
            }
            // Styling stays valid up to the first character that changed.
            string text = Text;
            int same = 0;
            while (same < endStyled && same < text.Length && same < lastText.Length && text[same] == lastText[same])
            {
                same++;
            }
            endStyled = same;
            lastText = text;
            if (endStyled >= text.Length || StyleNeeded == null)
            {
                return;
            }
            int selStart = SelectionStart, selLength = SelectionLength;
            styling = true;
            try
            {
                StyleNeeded(this, new StyleNeededEventArgs(text.Length));
            }
            finally
            {
                Select(selStart, selLength);
                styling = false;
            }
        }
    }

    public class Style
    {
        /// <summary>Index of the default style.</summary>
        public const int Default = 32;

        public string Font { get; set; }
        public int Size { get; set; }
        public Color ForeColor { get; set; }
    }

    public class StyleCollection
    {
        internal const int Count = 256;
        private readonly Style[] styles = new Style[Count];

        internal StyleCollection()
        {
            for (int i = 0; i < Count; i++)
            {
                styles[i] = new Style { Font = Control.DefaultFont.Name, Size = (int)Control.DefaultFont.SizeInPoints, ForeColor = Color.Black };
            }
        }

        public Style this[int index]
        {
            get { return styles[index]; }
        }
    }

    public enum MarginType
    {
        Symbol = 0,
        Number = 1
    }

    public class Margin
    {
        public MarginType Type { get; set; }
        public uint Mask { get; set; }
        public bool Sensitive { get; set; }
        public int Width { get; set; }
    }

    public class MarginCollection
    {
        private readonly Margin[] margins = { new Margin(), new Margin(), new Margin(), new Margin(), new Margin() };

        internal MarginCollection()
        {
        }

        public Margin this[int index]
        {
            get { return margins[index]; }
        }
    }

    public static class Marker
    {
        /// <summary>Mask of the marker numbers used for folding.</summary>
        public const uint MaskFolders = 0xFE000000;
    }

    public class StyleNeededEventArgs : EventArgs
    {
        internal StyleNeededEventArgs(int position)
        {
            Position = position;
        }

        /// <summary>Position up to which the text needs styling.</summary>
        public int Position { get; private set; }
    }
}
