// Stand-in for the Calnoza library's CSVReader, which no package registry serves: reads
// comma (or Delimiter) separated lines with double-quoted items.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Calnoza.Utils.IO
{
    /// <summary>
    /// Reads a delimited text file one line at a time.
    /// </summary>
    public class CSVReader : IDisposable
    {
        private StreamReader _Reader;

        /// <summary>
        /// The character that separates the items of a line.
        /// </summary>
        public char Delimiter { get; set; }

        /// <summary>
        /// True once no further line can be read.
        /// </summary>
        public bool EOF
        {
            get { return _Reader.Peek() < 0; }
        }

        public CSVReader(string filename, Encoding encoding)
        {
            _Reader = new StreamReader(filename, encoding);
            Delimiter = ',';
        }

        /// <summary>
        /// Reads one line and splits it into items. Quoted items may hold the delimiter, line
        /// breaks and doubled quotes; an empty line gives an empty array.
        /// </summary>
        public string[] GetCSVLine()
        {
            List<string> items = new List<string>();
            StringBuilder item = new StringBuilder();
            bool quoted = false;
            bool any = false;
            int c;
            while ((c = _Reader.Read()) >= 0)
            {
                char ch = (char)c;
                if (quoted)
                {
                    if (ch != '"')
                        item.Append(ch);
                    else if (_Reader.Peek() == '"')
                        item.Append((char)_Reader.Read());
                    else
                        quoted = false;
                }
                else if (ch == '"')
                    quoted = true;
                else if (ch == Delimiter)
                {
                    items.Add(item.ToString());
                    item.Clear();
                }
                else if (ch == '\r' || ch == '\n')
                {
                    if (ch == '\r' && _Reader.Peek() == '\n')
                        _Reader.Read();
                    break;
                }
                else
                    item.Append(ch);
                any = true;
            }
            if (any)
                items.Add(item.ToString());
            return items.ToArray();
        }

        public void Dispose()
        {
            _Reader.Dispose();
        }
    }
}
