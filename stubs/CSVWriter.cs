// Stand-in for the Calnoza library's CSVWriter, which no package registry serves: writes
// comma separated lines, quoting the items that need it.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Calnoza.Utils.IO
{
    /// <summary>
    /// Writes a comma separated text file item by item.
    /// </summary>
    public class CSVWriter : IDisposable
    {
        private StreamWriter _Writer;
        private bool _LineStarted;

        /// <summary>
        /// Opens the file; overwrite replaces an existing file, otherwise the lines are appended.
        /// </summary>
        public CSVWriter(string filename, bool overwrite, Encoding encoding)
        {
            _Writer = new StreamWriter(filename, !overwrite, encoding);
        }

        /// <summary>
        /// Writes one item; an item holding a comma, a quote or a line break is quoted.
        /// </summary>
        public void WriteItem(string item)
        {
            if (_LineStarted)
                _Writer.Write(',');
            _LineStarted = true;
            item = item ?? "";
            if (item.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
                item = "\"" + item.Replace("\"", "\"\"") + "\"";
            _Writer.Write(item);
        }

        public void WriteItem(int item)
        {
            WriteItem(item.ToString(CultureInfo.InvariantCulture));
        }

        public void WriteItem(float item)
        {
            WriteItem(item.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Ends the current line.
        /// </summary>
        public void NewLine()
        {
            _Writer.Write("\r\n");
            _LineStarted = false;
        }

        public void Dispose()
        {
            _Writer.Dispose();
        }
    }
}
