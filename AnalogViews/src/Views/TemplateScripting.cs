using System.IO;

namespace Views
{
    /// <summary>
    /// A script template whose $SYMBOL$ placeholders are filled in one after another.
    /// </summary>
    public class TemplateScripting
    {
        private string text;

        public TemplateScripting(string templateFile)
        {
            text = File.ReadAllText(templateFile);
        }

        /// <summary>Replaces the symbol and returns the text with every substitution made so far.</summary>
        public string SubstituteSymbol(string symbol, string value)
        {
            text = text.Replace(symbol, value);
            return text;
        }
    }
}
