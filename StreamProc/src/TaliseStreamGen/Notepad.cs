/*
 * A WinForms user control for editing stream scripts in a Scintilla editor, colored by a
 * StreamProcLexer seeded with instruction keywords, and for converting between scripts and .bin
 * images through TaliseStreamGenerator. The constructor builds the menus and editor, creates a
 * generator that shares one TaliseStreamSettings object, then applies styles and margins. Loading,
 * saving and both conversions go through files: building writes the editor text to a temporary
 * stream.txt and passes that path to AssembleStreams, and disassembling writes a temporary text
 * file that LoadScript reads back into the editor. Each file operation catches its exceptions and
 * shows them in a message box instead of rethrowing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ScintillaNET;

namespace TaliseStreamGen
{
    /// <summary>
    /// Provides a text editing control configured for editing stream scripts.
    /// </summary>
    public class Notepad : UserControl
    {
        /// <summary>
        /// Replaced by a fresh generator on each build and each disassembly, so no generator state
        /// carries over from one run to the next.
        /// </summary>
        public TaliseStreamGenerator talStreamGen;
        /// <summary>
        /// Shared with talStreamGen at construction; runMenuItem_Click may replace it with the
        /// settings dialog's object, and the next build then uses that replacement.
        /// </summary>
        public TaliseStreamSettings streamSettings;
        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileMenuItem;
        private ToolStripMenuItem newMenuItem;
        private ToolStripMenuItem loadMenuItem;
        private ToolStripMenuItem saveAsMenuItem;
        private ToolStripMenuItem buildMenuItem;
        private ToolStripMenuItem runMenuItem;
        private Scintilla streamNotepad;
        private ToolStripMenuItem disassemblebinFileToolStripMenuItem;
        /// <summary>
        /// Each instruction keyword appears in both lowercase and uppercase; entries are joined by
        /// a line break plus indentation, and the logic and arithmetic ones carry the operand r0.
        /// </summary>
        private StreamProcLexer streamProcLexer = new StreamProcLexer(
            ("wr \r\n                " +
            "wrd \r\n                " +
            "wra \r\n                " +
            "wrad\r\n                " +
            "wrmask\r\n                " +
            "rdwait \r\n                " +
            "rd \r\n                " +
            "and r0 \r\n                " +
            "or r0 \r\n                " +
            "xor r0\r\n                " +
            "add r0\r\n                " +
            "sub r0\r\n                " +
            "mul r0\r\n                " +
            "neg r0\r\n                " +
            "shift\r\n                " +
            "ld\r\n                " +
            "ldlc\r\n                " +
            "loop\r\n                " +
            "loopi\r\n                " +
            "inc\r\n                " +
            "dec\r\n                " +
            "call\r\n                " +
            "condcall\r\n                " +
            "return\r\n                " +
            "checkeq\r\n                " +
            "checkneq\r\n                " +
            "checklt\r\n                " +
            "checkgt\r\n                " +
            "wait\r\n                " +
            "timeout\r\n                " +
            "interrupt\r\n                " +
            "semlock\r\n                " +
            "semunlock\r\n                " +
            "stream\r\n                " +
            "WR \r\n                " +
            "WRD \r\n                " +
            "WRA \r\n                " +
            "WRAD\r\n                " +
            "WRMASK\r\n                " +
            "RDWAIT \r\n                " +
            "RD \r\n                " +
            "AND R0 \r\n                " +
            "OR R0 \r\n                " +
            "XOR R0\r\n                " +
            "ADD R0\r\n                " +
            "SUB R0\r\n                " +
            "MUL R0\r\n                " +
            "NEG R0\r\n                " +
            "SHIFT\r\n                " +
            "LD\r\n                " +
            "LDLC\r\n                " +
            "LOOP\r\n                " +
            "LOOPI\r\n                " +
            "INC\r\n                " +
            "DEC\r\n                " +
            "CALL\r\n                " +
            "CONDCALL\r\n                " +
            "RETURN\r\n                " +
            "CHECKEQ\r\n                " +
            "CHECKNEQ\r\n                " +
            "CHECKLT\r\n                " +
            "CHECKGT\r\n                " +
            "WAIT\r\n                " +
            "TIMEOUT\r\n                " +
            "INTERRUPT\r\n                " +
            "SEMLOCK\r\n                " +
            "SEMUNLOCK\r\n                " +
            "STREAM\r\n                ")
        );

        public Notepad()
        {
            // Must run before form_Load below, because styling dereferences streamNotepad;
            // form_Load is then called directly with null arguments, which it never reads.
            InitializeComponent();
            talStreamGen = new TaliseStreamGenerator();
            streamSettings = new TaliseStreamSettings();
            // The generator and this control now hold the same settings object.
            talStreamGen.TaliseSettings = streamSettings;

            // initialize the control
            this.form_Load(null, null);
        }

        /// <summary>
        /// Configures Scintilla when the form opens.
        /// </summary>
        private void form_Load(object sender, EventArgs e)
        {
            // Order matters: after the reset, the default style is given Consolas 11, and
            // StyleClearAll copies it into every style, so the colors set afterwards are not
            // wiped.
            streamNotepad.StyleResetDefault();
            streamNotepad.Styles[Style.Default].Font = "Consolas";
            streamNotepad.Styles[Style.Default].Size = 11;
            streamNotepad.StyleClearAll();


            // Styles 0 to 5 get only a foreground color; which token kind each number means is
            // decided by StreamProcLexer.
            streamNotepad.Styles[0].ForeColor = System.Drawing.Color.Black;
            streamNotepad.Styles[1].ForeColor = System.Drawing.Color.Blue;
            streamNotepad.Styles[2].ForeColor = System.Drawing.Color.Black;
            streamNotepad.Styles[3].ForeColor = System.Drawing.Color.Red;
            streamNotepad.Styles[4].ForeColor = System.Drawing.Color.Teal;
            streamNotepad.Styles[5].ForeColor = System.Drawing.Color.Green;

            // Margin 2 shows fold markers and reacts to clicks; margin 1 shows line numbers in a
            // 50-pixel column.
            streamNotepad.Margins[2].Type = MarginType.Symbol;
            streamNotepad.Margins[2].Mask = Marker.MaskFolders;
            streamNotepad.Margins[2].Sensitive = true;
            streamNotepad.Margins[2].Width = 20;
            streamNotepad.Margins[1].Type = MarginType.Number;
            streamNotepad.Margins[1].Sensitive = false;
            streamNotepad.Margins[1].Width = 50;
        }


        /// <summary>
        /// Event handler that colors the text of the Scintilla control as needed
        /// </summary>
        private void scintilla_StyleNeeded(object sender, StyleNeededEventArgs e)
        {
            // Styling resumes from the last correctly styled position up to the position Scintilla
            // asks for, so only the unstyled range is passed to the lexer.
            int startPos = streamNotepad.GetEndStyled();
            int endPos = e.Position;

            streamProcLexer.Style(streamNotepad, startPos, endPos);
        }

        private void newMenuItem_Click(object sender, EventArgs e)
        {
            streamNotepad.Text = string.Empty; 
        }

        private void loadMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofDialog = new OpenFileDialog();
            ofDialog.Title = "Load Streams";
            // No filter is set, so any file type can be opened.
            if (ofDialog.ShowDialog() == DialogResult.OK)
            {
                string file = ofDialog.FileName;
                LoadScript(file);
            }
        }

        private void LoadScript(string file)
        {
            try
            {
                // The @ prefix only marks the identifier as verbatim; it is the same variable as
                // file.
                using (StreamReader streamReader = new StreamReader(@file))
                {
                    streamNotepad.Text = streamReader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                // On failure the assignment above never runs, so the editor keeps its previous
                // text.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK);
            }
        }

        private void saveAsMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog svDialog = new SaveFileDialog();
            svDialog.Filter = "Stream Files (.txt)|*.txt";
            svDialog.Title = "Save Stream Files";
            if (svDialog.ShowDialog() == DialogResult.OK)
            {
                string file = svDialog.FileName;
                try
                {
                    // StreamWriter overwrites an existing file of the same name.
                    using (StreamWriter streamWriter = new StreamWriter(file))
                    {
                        streamWriter.Write(streamNotepad.Text);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK);
                }
            }
        }

        private void runMenuItem_Click(object sender, EventArgs e)
        {
            // GetTempPath ends with a directory separator, so plain concatenation gives a valid
            // path; the same name is reused on every build.
            string file = System.IO.Path.GetTempPath() + @"stream.txt";
            try
            {
                using (StreamWriter streamWriter = new StreamWriter(@file))
                {
                    streamWriter.Write(streamNotepad.Text);
                }
                // A "$" in the script opens the settings dialog first; cancelling it deletes the
                // temporary script and abandons the build.
                if (streamNotepad.Text.Contains("$"))
                {
                    TaliseStreamSettingsDialog settingsDialog = new TaliseStreamSettingsDialog(streamSettings);
                    if (settingsDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // The edited settings replace the field and are handed to the new
                        // generator below.
                        streamSettings = settingsDialog.streamSettings;
                        settingsDialog.Dispose();
                    }
                    else
                    {
                        settingsDialog.Dispose();
                        System.IO.File.Delete(@file);
                        return;
                    }
                }
                // If this dialog is cancelled nothing is assembled, but the temporary script is
                // still deleted at the end.
                SaveFileDialog svDialog = new SaveFileDialog();
                svDialog.Filter = "Bin File (.bin)|*.bin";
                svDialog.Title = "Stream Binary File";
                if (svDialog.ShowDialog() == DialogResult.OK)
                {
                    // A new generator is created and given the current settings before every
                    // assembly.
                    talStreamGen = new TaliseStreamGenerator();
                    talStreamGen.TaliseSettings = streamSettings;
                    talStreamGen.AssembleStreams(@file, svDialog.FileName);
                    System.Windows.Forms.MessageBox.Show(System.IO.Path.GetFileName(svDialog.FileName) + " file created", "Finished", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                System.IO.File.Delete(@file);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        private void disassemblebinFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofDialog = new OpenFileDialog();
            try
            {
                // The editor is cleared before the dialog opens, so cancelling leaves it empty.
                streamNotepad.Text = string.Empty; 
                ofDialog.Title = "Load Stream Image Binary File";
                ofDialog.Filter = "Stream Binary Files (.bin)|*.bin";
                if (ofDialog.ShowDialog() == DialogResult.OK)
                {
                    string file = ofDialog.FileName;
                    string strFile = System.IO.Path.GetTempPath() + @"disassembled_stream.txt";
                    // Unlike the build path, this generator is not given the stored settings.
                    talStreamGen = new TaliseStreamGenerator();
                    talStreamGen.DisassembleStreams(file);
                    // The decoded streams are written as text to a temporary file, which
                    // LoadScript then reads into the editor.
                    talStreamGen.GenerateStreamTextFile(talStreamGen.TaliseStreams, strFile);
                    // If LoadScript fails, it shows the message itself.
                    LoadScript(strFile);
                }                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // base.Dispose below also disposes child controls such as the editor and the menu
            // strip.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a File menu (New, Load, Save As) and a Build menu (Generate .bin File on F5, and
        /// Disassemble .bin File). The editor is added before the menu strip; WinForms docks in
        /// reverse order, so the menu takes the top edge and the editor fills the remaining area.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new MenuStrip();
            this.fileMenuItem = new ToolStripMenuItem();
            this.newMenuItem = new ToolStripMenuItem();
            this.loadMenuItem = new ToolStripMenuItem();
            this.saveAsMenuItem = new ToolStripMenuItem();
            this.buildMenuItem = new ToolStripMenuItem();
            this.runMenuItem = new ToolStripMenuItem();
            this.disassemblebinFileToolStripMenuItem = new ToolStripMenuItem();
            this.streamNotepad = new Scintilla();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.fileMenuItem,
            this.buildMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(325, 26);
            this.menuStrip1.TabIndex = 7;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.newMenuItem,
            this.loadMenuItem,
            this.saveAsMenuItem});
            this.fileMenuItem.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Size = new Size(43, 22);
            this.fileMenuItem.Text = "File";
            // 
            // newMenuItem
            // 
            this.newMenuItem.Name = "newMenuItem";
            this.newMenuItem.ShowShortcutKeys = false;
            this.newMenuItem.Size = new Size(152, 22);
            this.newMenuItem.Text = "New";
            this.newMenuItem.Click += new EventHandler(this.newMenuItem_Click);
            // 
            // loadMenuItem
            // 
            this.loadMenuItem.Name = "loadMenuItem";
            this.loadMenuItem.ShowShortcutKeys = false;
            this.loadMenuItem.Size = new Size(152, 22);
            this.loadMenuItem.Text = "Load";
            this.loadMenuItem.Click += new EventHandler(this.loadMenuItem_Click);
            // 
            // saveAsMenuItem
            // 
            this.saveAsMenuItem.Name = "saveAsMenuItem";
            this.saveAsMenuItem.ShowShortcutKeys = false;
            this.saveAsMenuItem.Size = new Size(152, 22);
            this.saveAsMenuItem.Text = "Save As";
            this.saveAsMenuItem.Click += new EventHandler(this.saveAsMenuItem_Click);
            // 
            // buildMenuItem
            // 
            this.buildMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.runMenuItem,
            this.disassemblebinFileToolStripMenuItem});
            this.buildMenuItem.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.buildMenuItem.Name = "buildMenuItem";
            this.buildMenuItem.ShowShortcutKeys = false;
            this.buildMenuItem.Size = new Size(52, 22);
            this.buildMenuItem.Text = "Build";
            // 
            // runMenuItem
            // 
            this.runMenuItem.Name = "runMenuItem";
            this.runMenuItem.ShortcutKeys = Keys.F5;
            this.runMenuItem.ShowShortcutKeys = false;
            this.runMenuItem.Size = new Size(208, 22);
            this.runMenuItem.Text = "Generate .bin File";
            this.runMenuItem.Click += new EventHandler(this.runMenuItem_Click);
            // 
            // disassemblebinFileToolStripMenuItem
            // 
            this.disassemblebinFileToolStripMenuItem.Name = "disassemblebinFileToolStripMenuItem";
            this.disassemblebinFileToolStripMenuItem.ShowShortcutKeys = false;
            this.disassemblebinFileToolStripMenuItem.Size = new Size(208, 22);
            this.disassemblebinFileToolStripMenuItem.Text = "Disassemble .bin File";
            this.disassemblebinFileToolStripMenuItem.Click += new EventHandler(this.disassemblebinFileToolStripMenuItem_Click);
            // 
            // streamNotepad
            // 
            this.streamNotepad.Dock = DockStyle.Fill;
            this.streamNotepad.Location = new Point(0, 26);
            this.streamNotepad.Name = "streamNotepad";
            this.streamNotepad.ScrollWidth = 100;
            this.streamNotepad.Size = new Size(325, 201);
            this.streamNotepad.TabIndex = 8;
            this.streamNotepad.StyleNeeded += new EventHandler<StyleNeededEventArgs>(this.scintilla_StyleNeeded);
            // 
            // Notepad
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.streamNotepad);
            this.Controls.Add(this.menuStrip1);
            this.Name = "Notepad";
            this.Size = new Size(325, 227);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
