using System.Collections;
using System;
using System.Windows.Forms;

namespace com.analog.trx
{
    partial class DictionaryViewer : IEnumerable
    {
        private System.ComponentModel.IContainer components = null;
        private Panel oPanel;
        private Panel iPanel;

        #region Constructors

        public DictionaryViewer()
        {
            InitializeComponent();
            SeperatorDim = 3;
            SeperatorPosition = 50;
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.iPanel = new System.Windows.Forms.Panel();
            this.oPanel = new System.Windows.Forms.Panel();
            this.oPanel.SuspendLayout();
            this.SuspendLayout();
            this.iPanel.AutoScroll = true;
            this.iPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.iPanel.Location = new System.Drawing.Point(0, 0);
            this.iPanel.Margin = new System.Windows.Forms.Padding(4);
            this.iPanel.Name = "iPanel";
            this.iPanel.Size = new System.Drawing.Size(67, 46);
            this.iPanel.TabIndex = 0;
            this.oPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right));
            this.oPanel.Controls.Add(this.iPanel);
            this.oPanel.Location = new System.Drawing.Point(5, 5);
            this.oPanel.Margin = new System.Windows.Forms.Padding(4);
            this.oPanel.Name = "oPanel";
            this.oPanel.Size = new System.Drawing.Size(67, 46);
            this.oPanel.TabIndex = 0;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.oPanel);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "DictionaryViewer";
            this.Size = new System.Drawing.Size(76, 55);
            this.Resize += new System.EventHandler(this.DictView_Resize);
            this.oPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
