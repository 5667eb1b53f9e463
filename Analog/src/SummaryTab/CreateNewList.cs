/*
 * Pairs a list name with double data points, both starting empty and freely replaceable.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace SummaryTab
{
    public class CreateNewList
    {
        private string _listName;
        private List<double> _dataPoints = new List<double>();

        public CreateNewList()
        {
            ListName = string.Empty;
            DataPoints.Clear();
        }
        
        public List<double> DataPoints
        {
            get { return _dataPoints; }
            // Swaps the reference, so earlier holders of the old list stop seeing this object's
            // data.
            set { _dataPoints = value; }
        }

        public string ListName
        {
            get { return _listName; }
            set { _listName = value; }
        }
    }
}
