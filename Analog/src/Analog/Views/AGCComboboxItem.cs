namespace Analog.Views
{
    /// <summary>
    /// An item of an AGC combo box: the text shown and the value it stands for.
    /// </summary>
    public class AGCComboboxItem
    {
        public AGCComboboxItem(string text, double value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; private set; }
        public double Value { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
