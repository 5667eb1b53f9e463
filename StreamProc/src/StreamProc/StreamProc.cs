/*
 * A Windows Forms panel where the user picks an input text file and an output file, each through a
 * Browse button that copies the dialog's chosen path into a text box, then presses Generate to
 * hand both text box values to StreamGen.GenerateStream. The two text boxes are the only state the
 * buttons share, and browsing is optional because typed paths are used as they stand.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace StreamProc
{
    /// <summary>
    /// Panel that converts a chosen text file into a binary file through StreamGen.
    /// </summary>
    public class StreamProc : UserControl
    {
        private IContainer components;
        private TextBox tbInputFile;
        private Button btBrowseInputFile;
        private Button btBrowseOutputFile;
        private TextBox tbOutputFile;
        private OpenFileDialog openInputFile;
        private SaveFileDialog openOutputFile;
        private Button btGenerate;

        public StreamProc()
        {
            InitializeComponent();
        }

        private void btBrowseInputFile_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the text box as it was, so an earlier or typed path is
            // kept.
            if (openInputFile.ShowDialog() == DialogResult.OK)
            {
                tbInputFile.Text = openInputFile.FileName;
            }
        }

        private void btBrowseOutputFile_Click(object sender, EventArgs e)
        {
            if (openOutputFile.ShowDialog() == DialogResult.OK)
            {
                tbOutputFile.Text = openOutputFile.FileName;
            }
        }

        private void btGenerate_Click(object sender, EventArgs e)
        {
            // A new generator is made on each click, so nothing carries over between runs.
            StreamGen g = new StreamGen();
            try
            {
                // Both paths come straight from the text boxes, which start out holding "...", so
                // whatever is typed there is passed through unchanged.
                g.GenerateStream(tbInputFile.Text, tbOutputFile.Text);
            }
            catch (Exception ex)
            {
                // The exception is shown and not rethrown, so the panel stays usable after a
                // failed run.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls; layout stays suspended until all five are added, so it
        /// is computed once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbInputFile = new TextBox();
            this.btBrowseInputFile = new Button();
            this.btBrowseOutputFile = new Button();
            this.tbOutputFile = new TextBox();
            this.openInputFile = new OpenFileDialog();
            this.openOutputFile = new SaveFileDialog();
            this.btGenerate = new Button();
            this.SuspendLayout();
            // 
            // tbInputFile
            // 
            this.tbInputFile.Location = new Point(13, 43);
            this.tbInputFile.Name = "tbInputFile";
            this.tbInputFile.Size = new Size(166, 20);
            this.tbInputFile.TabIndex = 0;
            this.tbInputFile.Text = "...";
            // 
            // btBrowseInputFile
            // 
            this.btBrowseInputFile.Location = new Point(185, 38);
            this.btBrowseInputFile.Name = "btBrowseInputFile";
            this.btBrowseInputFile.Size = new Size(51, 29);
            this.btBrowseInputFile.TabIndex = 1;
            this.btBrowseInputFile.Text = "Browse";
            this.btBrowseInputFile.UseVisualStyleBackColor = true;
            this.btBrowseInputFile.Click += new EventHandler(this.btBrowseInputFile_Click);
            // 
            // btBrowseOutputFile
            // 
            this.btBrowseOutputFile.Location = new Point(185, 97);
            this.btBrowseOutputFile.Name = "btBrowseOutputFile";
            this.btBrowseOutputFile.Size = new Size(51, 29);
            this.btBrowseOutputFile.TabIndex = 3;
            this.btBrowseOutputFile.Text = "Browse";
            this.btBrowseOutputFile.UseVisualStyleBackColor = true;
            this.btBrowseOutputFile.Click += new EventHandler(this.btBrowseOutputFile_Click);
            // 
            // tbOutputFile
            // 
            this.tbOutputFile.Location = new Point(13, 102);
            this.tbOutputFile.Name = "tbOutputFile";
            this.tbOutputFile.Size = new Size(166, 20);
            this.tbOutputFile.TabIndex = 2;
            this.tbOutputFile.Text = "...";
            // 
            // openInputFile
            // 
            this.openInputFile.Filter = "Text files (*.txt)|*.txt";
            // 
            // openOutputFile
            // 
            this.openOutputFile.Filter = "Bin files (*.bin)|*.bin";
            // 
            // btGenerate
            // 
            this.btGenerate.Location = new Point(78, 149);
            this.btGenerate.Name = "btGenerate";
            this.btGenerate.Size = new Size(107, 37);
            this.btGenerate.TabIndex = 4;
            this.btGenerate.Text = "Generate";
            this.btGenerate.UseVisualStyleBackColor = true;
            this.btGenerate.Click += new EventHandler(this.btGenerate_Click);
            // 
            // StreamProc
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btGenerate);
            this.Controls.Add(this.btBrowseOutputFile);
            this.Controls.Add(this.tbOutputFile);
            this.Controls.Add(this.btBrowseInputFile);
            this.Controls.Add(this.tbInputFile);
            this.Name = "Talise Stream Generator";
            this.Size = new Size(239, 227);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
