using System.Data;
using System.IO;

namespace Analog.Views
{
    /// <summary>
    /// Reads a user's gain table file: comma-separated values, one table row per line, no header.
    /// </summary>
    public static class User
    {
        public static DataTable LoadUserListFromFile(string fileName)
        {
            DataTable table = new DataTable();
            foreach (string line in File.ReadAllLines(fileName))
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                string[] fields = line.Split(',');
                while (table.Columns.Count < fields.Length)
                {
                    table.Columns.Add("Column " + table.Columns.Count);
                }
                table.Rows.Add(fields);
            }
            return table;
        }
    }
}
