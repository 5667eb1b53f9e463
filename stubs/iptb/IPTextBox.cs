// Stand-in: the IP address text box of the board connection. A text box that takes only the
// characters of a dotted IPv4 address; the text is read and written through Text.
using System.Windows.Forms;

namespace iptb
{
    public class IPTextBox : TextBox
    {
        public IPTextBox()
        {
            MaxLength = 15;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar) || e.KeyChar == '.'))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }
}
