/*
 * Plain holder for a matrix cell's normal, highlight and select brushes, plus which symbol it
 * shows.
 */
using System.Drawing;

namespace DSMReferenceApp
{
    #region Matrix Cell

    public class MatrixCell
    {
        public enum SymbolType { diag, dot, circle };

        public Brush Color { get; set; }
        public Brush HighlightColor { get; set; }
        public Brush SelectColor { get; set; }
        public SymbolType Symbol { get; set; }
    }

    #endregion //Matrix Cell
}
