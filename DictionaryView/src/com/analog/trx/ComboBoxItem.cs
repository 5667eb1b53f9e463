namespace com.analog.trx
{
    /// <summary>
    /// One entry of a DictionaryViewer combo box: the text it shows and its position in the list.
    /// </summary>
    public class ComboBoxItem
    {
        public string Text { get; private set; }
        public int Value { get; private set; }

        public ComboBoxItem(string text, int value)
        {
            Text = text;
            Value = value;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
