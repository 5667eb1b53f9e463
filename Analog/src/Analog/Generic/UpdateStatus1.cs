/*
 * Builds a fixed-size, screen-centred dialog with an icon box, a message label and four numbered
 * buttons in one row. The controls are public fields, so callers set text, image and visibility on
 * them directly.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Analog.Generic
{
    /// <summary>
    /// A small status window: an icon, a message and up to four buttons that the caller shows or
    /// hides.
    /// </summary>
    public class UpdateStatus1 : Form
    {
        public Label label1 = new Label();
        public Button button1 = new Button();
        public Button button2 = new Button();
        public Button button3 = new Button();
        public Button button4 = new Button();
        public PictureBox pictureBox1 = new PictureBox();

        public UpdateStatus1()
        {
            ClientSize = new Size(420, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            pictureBox1.SetBounds(12, 12, 32, 32);
            label1.SetBounds(56, 12, 350, 60);
            Controls.Add(pictureBox1);
            Controls.Add(label1);
            Button[] buttons = { button1, button2, button3, button4 };
            for (int i = 0; i < buttons.Length; i++)
            {
                // Buttons are 90 wide and start 100 apart: button 4 spans x 312 to 402, inside the
                // 420-wide client area, at y 90 below the 60-tall label.
                buttons[i].SetBounds(12 + i * 100, 90, 90, 28);
                buttons[i].Text = "Button " + (i + 1);
                Controls.Add(buttons[i]);
            }
        }
    }
}
