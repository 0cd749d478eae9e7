/*
 * Draws a project's attributes as a square dependency matrix beside a legend of ID, name and
 * position, and lets the user reorder rows and edit dependencies. UpdateSequence builds two
 * inverse maps between display position and attribute index from each attribute's Sequence, and
 * both paint handlers read them, offset by the scroll positions _TopRow and _LeftCol. Each paint
 * records row bottoms and column right edges, and the hit tests later read these to turn mouse
 * coordinates into display positions for highlighting, selection, hints and the two context menus.
 * Every edit from a menu calls ClearBlocks and sets Updated on the project. SetScale must run, as
 * it does on Load, before SetupDisplay does anything, because SetupDisplay returns early while the
 * header height or cell width is zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using Calnoza.WinForms.WinControls;

namespace DSMReferenceApp
{
    public partial class uDSMAttrGrid : UserControl
    {
        // Constants and private member variables
        private const double INFO_DECAY_TIME = 5000;
        /// <summary>
        /// Timer delays in milliseconds: a requested hint appears INFO_START_TIME after it is asked
        /// for, and once shown it hides after INFO_DECAY_TIME (5000).
        /// </summary>
        private const double INFO_START_TIME = 1500;
        /// <summary>
        /// Font point size at a scale of 100; SetScale multiplies it by _Scale / 100.
        /// </summary>
        private const float FONT_HEIGHT = 11.25f;

        // Styling
        private int _HeaderHeight;
        /// <summary>
        /// Vertical padding around header text, set to 40% of the measured text height and at least
        /// 1 pixel.
        /// </summary>
        private int _HeaderCellMargin;
        /// <summary>
        /// Set in panelLegend_Paint as the legend width minus two cell widths; HitTestLegend
        /// compares x against it, so legend hit tests depend on a paint having run.
        /// </summary>
        private int _LegendNameColWidth;
        private Font _HeaderFont;
        private Font _DrawingFont;
        /// <summary>
        /// Width of every matrix column and of the legend's ID and Seq columns, measured in
        /// SetScale.
        /// </summary>
        private int _CellWidth;
        private Color _GridColor;
        private Pen _GridPen;
        /// <summary>
        /// Display scale as a percentage, where 100 gives FONT_HEIGHT.
        /// </summary>
        private float _Scale = 100;
        private float _FontHeight = FONT_HEIGHT;

        // State variables

        private DSMProject _Project;
        /// <summary>
        /// Maps a display position to an attribute index. With attributes A, B, C holding Sequence
        /// 2, 3, 1, it becomes [2, 0, 1].
        /// </summary>
        private int[] _Sequence;
        /// <summary>
        /// Inverse of _Sequence, mapping an attribute index to its display position; the same
        /// example gives [1, 2, 0].
        /// </summary>
        private int[] _LookupSequence;
        /// <summary>
        /// Indexed by display position: an odd value paints the legend row white and an even value
        /// paints it blue. UpdateSequence sets every entry to 1.
        /// </summary>
        int[] _RowGroups;
        /// <summary>
        /// First visible display row and column, taken from the scroll bars and clamped in
        /// SetupDisplay.
        /// </summary>
        private int _TopRow = 0;
        private int _LeftCol = 0;
        /// <summary>
        /// Bevelled bitmap used behind header cells; SetScale rebuilds it.
        /// </summary>
        Bitmap _LegendBackground;

        // Calibration
        List<int> _LegendRowsY = new List<int>();
        /// <summary>
        /// Right x edge of each drawn matrix column header, rebuilt on every matrix paint.
        /// </summary>
        List<int> _MatrixColsX = new List<int>();

        // Highlighting
        private int _HighliteRow = 5;
        private int _HighliteCol = 3;
        /// <summary>
        /// Display positions captured by the last right-click, which the move handlers swap; -1
        /// makes the Opening handlers do nothing.
        /// </summary>
        private int _MenuRow = -1, _MenuCol = -1;

        // Selection 
        private int _SelectedRow = -1, _SelectedCol = -1;

        // Timer
        private System.Timers.Timer _InfoTimerHide = new System.Timers.Timer(INFO_DECAY_TIME);
        private System.Timers.Timer _InfoTimerShow = new System.Timers.Timer(INFO_START_TIME);

        // Menu
        private IDependency _MenuDep = null;
        /// <summary>
        /// Attributes of the right-clicked row and column; a legend right-click sets both to the
        /// same row attribute.
        /// </summary>
        private IElement _RowElement = null;
        private IElement _ColElement = null;

        // Info box
        private frmHintBox _InfoBox;
        private string _HintMessage;
        private Point _InfoPosition;

        // Shows gradient based on criticality
        private bool _ShowCritical;


        /// <summary>
        /// The grid colour is derived from CornflowerBlue, and the grid pen from that colour at a
        /// second luminosity. Fonts and sizes wait for SetScale.
        /// </summary>
        public uDSMAttrGrid()
        {
            InitializeComponent();

            _GridColor = RectCell.SetLuminosity(Color.CornflowerBlue, 0.90f);
            _GridPen = new Pen(RectCell.SetLuminosity(_GridColor, 0.70f));

            // Initialise the popup window

            _InfoBox = new frmHintBox();

            // Create timer handlers

            _InfoTimerShow.AutoReset = false;
            _InfoTimerHide.AutoReset = false;
            _InfoTimerShow.SynchronizingObject = this;
            _InfoTimerHide.SynchronizingObject = this;
            _InfoTimerShow.Elapsed += OnInfoTimerShow_Elapsed;
            _InfoTimerHide.Elapsed += OnInfoTimerHide_Elapsed;
        }

        // Public properties

        public DSMProject Project
        {
            get
            {
                return _Project;
            }
            set
            {
                SetProject(value);
            }
        }
        /// <summary>
        /// Unlike UpdateShowCritical, this setter does not repaint.
        /// </summary>
        public bool ShowCritical
        {
            get { return _ShowCritical; }
            set { _ShowCritical = value; }
        }
        bool _Reversed = false;
        public bool Reversed
        {
            get
            {
                return _Reversed;
            }
            // Changes the header label and repaints. Reversed swaps which end of a dependency
            // picks the row and which picks the column.
            set
            {
                SetReversed(value);
            }
        }

        public float Scale
        {
            get
            {
                return _Scale;
            }
            // Rebuilds fonts and measurements first, because SetupDisplay divides by the new
            // header height and cell width.
            set
            {
                _Scale = value;
                SetScale();
                SetupDisplay();
            }
        }


        /// <summary>
        /// A null project is stored but nothing is rebuilt; the paint handlers return early while
        /// it is null.
        /// </summary>
        private void SetProject(DSMProject project)
        {
            _Project = project;
            if (_Project == null) return;
            UpdateSequence();
            SetupDisplay();
        }

        /// <summary>
        /// The label shows the designer text until this runs for the first time.
        /// </summary>
        private void SetReversed(bool value)
        {
            _Reversed = value;
            if (_Reversed) labelInputs.Text = "Inputs provided by rows";
            else labelInputs.Text = "Inputs provided by columns";
            panelMatrix.Invalidate();
        }

        /// <summary>
        /// Sizes all three arrays to the attribute count and fills them from each attribute's
        /// 1-based Sequence.
        /// </summary>
        public void UpdateSequence()
        {
            if (_Project == null) return;
            _Sequence = new Int32[_Project.Attributes.Count];
            _LookupSequence = new Int32[_Project.Attributes.Count];
            _RowGroups = new Int32[_Project.Attributes.Count];

            for (Int32 i = 0; i < _Project.Attributes.Count; i++)
            {
                // An attribute whose Sequence is outside 1..Count is skipped, so its slots keep
                // the default 0. If two attributes share a value, the later one overwrites the
                // earlier one in _Sequence.
                if (_Project.Attributes[i].Sequence > 0 && _Project.Attributes[i].Sequence <= _Sequence.Length)
                {
                    _Sequence[_Project.Attributes[i].Sequence - 1] = i;
                    _LookupSequence[i] = _Project.Attributes[i].Sequence - 1;
                }
            }

            // All rows start in group 1, so every legend row draws white.
            for (Int32 i = 0; i < _Project.Attributes.Count; i++)
                _RowGroups[i] = 1;

            panelLegend.Invalidate();
            panelMatrix.Invalidate();
        }

        public void UpdateShowCritical(bool show)
        {
            _ShowCritical = show;
            panelMatrix.Invalidate();
        }

        /// <summary>
        /// Inverse of UpdateSequence: writes each attribute's current display position back as a
        /// 1-based Sequence.
        /// </summary>
        public void UpdateElements()
        {

            if (_Project == null) return;
            for (Int32 i = 0; i < _Project.Attributes.Count; i++)
                _Project.Attributes[i].Sequence = _LookupSequence[i] + 1;

        }

        // UI updates

        private void SetScale()
        {
            // Use the UI scaling default size to calculate the overall UI scale then 
            // set the wid and the height, then do the recalculations to get the fonts, etc

            // Scale font and line thickness

            if (_HeaderFont != null) _HeaderFont.Dispose();
            // The old fonts are disposed before being replaced, so repeated scale changes do not
            // keep them alive.
            if (_DrawingFont != null) _DrawingFont.Dispose();

            // The size is rounded to a whole number of points; for example, scale 150 gives 11.25
            // × 1.5 = 16.875, which becomes 17.
            _FontHeight = Convert.ToInt32(FONT_HEIGHT * _Scale / 100);
            // Computed sizes 0, 1 or 2 all become 2, so the Font constructor always gets a
            // positive size.
            if (_FontHeight < 3) _FontHeight = 2;
            _DrawingFont = new Font(Font.FontFamily, _FontHeight, FontStyle.Regular);
            _HeaderFont = new Font(Font.FontFamily, _FontHeight, FontStyle.Bold);

            // Create graphics

            using (var graphics = CreateGraphics())
            {
                // "fg" is measured so the height covers both ascender and descender. For example,
                // a text height of 18 gives a margin of 7 and a header height of 2 × 7 + 18 = 32.
                SizeF size = graphics.MeasureString("fg", _HeaderFont);
                _HeaderCellMargin = Convert.ToInt32(size.Height * 0.4f);
                if (_HeaderCellMargin < 1) _HeaderCellMargin = 1;
                _HeaderHeight = 2 * _HeaderCellMargin + (int)size.Height;
                // Each cell is as wide as a three-character string plus the margin and one pixel
                // for the grid line.
                size = graphics.MeasureString("123", _HeaderFont);
                _CellWidth = _HeaderCellMargin + (int)size.Width + 1;
            }

            // Create a beveled background

            _LegendBackground?.Dispose();
            _LegendBackground = RectCell.Simple3DCell_BM(_GridColor);

        }


        /// <summary>
        /// Sizes and shows or hides each scroll bar for the current project and panel size, clamps
        /// the scroll offsets, and repaints.
        /// </summary>
        private void SetupDisplay()
        {
            // set up the scroll bars so that they match all the information that needs to be displayed or reset to view the entire document and remove the spar bars

            // vertical scroll bar

            if (_HeaderHeight == 0 || _CellWidth == 0) return;    // called before initialization
            if (_Project == null) return;
            // Counts whole rows that fit in the matrix panel, header included.
            Int32 visibleRows = panelMatrix.ClientRectangle.Height / _HeaderHeight;

            // The bar is hidden when all rows plus the header fit. For example, 10 attributes with
            // a 30-pixel row in a 400-pixel panel give 13 > 11.
            if (visibleRows > (_Project.Attributes.Count + 1) || _Project.Attributes.Count == 0)
            {
                // panel1 holds the vertical bar and its bottom corner spacer, so hiding it removes
                // both.
                panel1.Visible = false; // now the client area is equal to the entire window so just make the bar invisble
                _TopRow = 0;
                panelLegend.Invalidate();
                panelMatrix.Invalidate();
            }
            else
            {
                panel1.Visible = true;

                // WinForms docks controls from the back of the z-order forward. Sending panel1
                // back and bringing the matrix to the front lets the right bar and the bottom bar
                // take their edges first, and the fill panel gets what remains.
                panel1.SendToBack();
                horzScroll.BringToFront();
                panelMatrix.BringToFront();

                // With the default LargeChange of 10, the highest reachable value is Maximum − 10
                // + 1 = Count − visibleRows + 2, which matches the clamp below. For example, 50
                // rows with 13 visible give Maximum 48 and a top row of at most 39.
                vertScroll.Maximum = _Project.Attributes.Count - visibleRows + 1 + 10;
                // Clamping keeps _TopRow within the bar's range, because assigning an out-of-range
                // Value throws.
                if (_TopRow < 0) _TopRow = 0;
                else if (_TopRow > _Project.Attributes.Count - visibleRows + 2) _TopRow = _Project.Attributes.Count - visibleRows + 2;
                vertScroll.Value = _TopRow;
                panelLegend.Invalidate();
                panelMatrix.Invalidate();
            }

            // Horizontal scroll bar

            Int32 visibleCols = (panelMatrix.ClientRectangle.Width) / _CellWidth;

            if (visibleCols >= _Project.Attributes.Count || _Project.Attributes.Count == 0)
            {
                horzScroll.Visible = false; // now the client area is equal to the entire window so just make the bar invisble
                _LeftCol = 0;
                panelMatrix.Invalidate();
            }
            else
            {
                horzScroll.Visible = true;

                panel1.SendToBack();
                horzScroll.BringToFront();
                panelMatrix.BringToFront();

                // With LargeChange 10, the bar reaches Count − visibleCols. For example, 40
                // columns with 12 visible give Maximum 37 and a reachable value of 28.
                horzScroll.Maximum = _Project.Attributes.Count - visibleCols + 10-1;
                if (_LeftCol < 0) _LeftCol = 0;
                else if (_LeftCol > _Project.Attributes.Count - visibleCols+1) _LeftCol = _Project.Attributes.Count - visibleCols + 1;
                horzScroll.Value = _LeftCol;
                panelMatrix.Invalidate();
            }
        }

        // Rendering

        private void panelLegend_Paint(object sender, PaintEventArgs e)
        {
            // Computed before the null check so HitTestLegend has a width even without a project.
            _LegendNameColWidth = panelLegend.Width - 2 * (_CellWidth);
            if (_Project == null) return;

            // Determine where to place the matrix

            Int32 visibleRows = Math.Min(_Project.Attributes.Count + 1 - _TopRow, panelLegend.ClientRectangle.Height / _HeaderHeight + 1) - 1;
            // The height is capped at the panel height minus one so the bottom border line stays
            // inside the panel.
            Int32 legendHeight = Math.Min((_HeaderHeight * (visibleRows + 1)), panelLegend.ClientRectangle.Height - 1);

            RectCell background = new RectCell(panelLegend.ClientRectangle.Left, panelLegend.ClientRectangle.Top, panelLegend.ClientRectangle.Width - 1, legendHeight);
            background.Alignment = RectCell.TextAlignment.Centre;
            background.Background = SystemBrushes.Control;
            background.Padding = 2;
            background.TextBrush = Brushes.Black;
            background.Font = _DrawingFont;
            background.TextJustify = RectCell.TextJustification.Left;
            background.Color = _GridPen;

            RectCell headerID = new RectCell(background);
            headerID.Height = _HeaderHeight;
            headerID.Width = _CellWidth;
            headerID.BackgroundImage = _LegendBackground;
            headerID.Text = "ID";

            RectCell headerName = new RectCell(headerID, RectCell.StackDir.Right);
            headerName.Height = _HeaderHeight;
            headerName.Width = _LegendNameColWidth;
            headerName.BackgroundImage = _LegendBackground;
            headerName.Text = "Name";

            RectCell headerSeq = new RectCell(headerName, RectCell.StackDir.Right);
            headerSeq.Width = _CellWidth;
            headerSeq.Text = "Seq";
            headerSeq.TextJustify = RectCell.TextJustification.Centre;

            // Draw header on legend and DSM

            background.Draw(e.Graphics, RectCell.CELL_DRAW_ALL);
            headerID.Draw(e.Graphics, RectCell.CELL_DRAW_ALL);
            headerName.Draw(e.Graphics, RectCell.CELL_DRAW_ALL);
            headerSeq.Draw(e.Graphics, RectCell.CELL_DRAW_ALL);

            // Draws the Seq column's left border from the header down the full legend height.
            e.Graphics.DrawLine(_GridPen, headerSeq.Left, headerSeq.Bottom, headerSeq.Left, background.Bottom);

            // Generate new rectangles from the header

            RectCell legendName = new RectCell(headerName, RectCell.StackDir.Bottom);
            legendName.Alignment = RectCell.TextAlignment.Centre;

            // Brushes.White is a shared system brush and is not disposed; the three brushes
            // created here are freed in the finally block.
            Brush white = Brushes.White;
            Brush blue = new SolidBrush(RectCell.ScaleLuminosity(Color.AliceBlue, 1.02f));
            Brush whiteSel = new SolidBrush(RectCell.ScaleLuminosity(Color.White, 0.80f));
            Brush blueSel = new SolidBrush(RectCell.ScaleLuminosity(Color.AliceBlue, 0.80f));
            try
            {
                legendName.BackgroundImage = null;

                RectCell legendSeq = new RectCell(headerSeq, RectCell.StackDir.Bottom);
                legendSeq.Background = Brushes.White;

                RectCell legendID = new RectCell(headerID, RectCell.StackDir.Bottom);
                legendID.BackgroundImage = null;
                legendID.Background = Brushes.White;

                // The first calibration entry marks the header bottom; each drawn row then adds
                // its bottom edge.
                _LegendRowsY.Clear();
                _LegendRowsY.Add(_HeaderHeight);

                // Draw each row and end off with the left column


                for (int i = 0; i < Math.Min(visibleRows, _Project.Attributes.Count - _TopRow); i++)
                {

                    Brush b;
                    // The row colour comes from its group parity, and the selected row gets the
                    // darker variant of that colour.
                    if ((_RowGroups[i + _TopRow] % 2) == 1)
                    {
                        b = white;
                        if (i + _TopRow == _SelectedRow) b = whiteSel;
                    }
                    else
                    {
                        b = blue;
                        if (i + _TopRow == _SelectedRow) b = blueSel;
                    }
                    legendName.Background = b;

                    // _Sequence turns the display row into an attribute index.
                    legendName.Text = _Project.Attributes[_Sequence[i + _TopRow]].Name;
                    legendName.Top = headerName.Bottom + i * _HeaderHeight;
                    // Integration attributes show their names in italics.
                    legendName.Italics = _Project.Attributes[_Sequence[i + _TopRow]].Integration;
                    legendName.Draw(e.Graphics, RectCell.CELL_DRAW_BOTTOM);

                    // Seq shows the 1-based display position, including the scroll offset.
                    legendSeq.Text = (i + 1 + _TopRow).ToString();
                    legendSeq.Top = headerName.Bottom + i * _HeaderHeight;
                    legendID.Text = _Project.Attributes[_Sequence[i + _TopRow]].ID;
                    legendID.Top = headerName.Bottom + i * _HeaderHeight;
                    legendID.Background = b;
                    legendSeq.Draw(e.Graphics, RectCell.CELL_DRAW_LEFT | RectCell.CELL_DRAW_BOTTOM);
                    legendID.Draw(e.Graphics, RectCell.CELL_DRAW_LEFT | RectCell.CELL_DRAW_BOTTOM);

                    // The row bottom recorded here is what both hit tests compare y against.
                    _LegendRowsY.Add(legendName.Bottom);
                }
            }
            finally
            {
                whiteSel.Dispose();
                blue.Dispose();
                blueSel.Dispose();
            }
        }

        /// <summary>
        /// Paints the white matrix area, block highlights, column headers, grid, cell shading and
        /// one dot per dependency, and records column edges for HitTestMatrix.
        /// </summary>
        private void panelMatrix_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            if (_Project == null) return;

            // Determine where to place the matrix

            Int32 visibleRows = Math.Min(_Project.Attributes.Count + 1 - _TopRow, panelMatrix.ClientRectangle.Height / _HeaderHeight + 1) - 1;
            Int32 matrixHeight = Math.Min((_HeaderHeight * (visibleRows + 1)), panelMatrix.ClientRectangle.Height - 1);
            // Includes one partly visible column, capped by the columns left after _LeftCol.
            Int32 visibleCols = Math.Min(_Project.Attributes.Count - _LeftCol, panelMatrix.ClientRectangle.Width / _CellWidth + 1);
            Int32 matrixWidth = Math.Min(_CellWidth * visibleCols, panelMatrix.ClientRectangle.Width - 1);

            // Fill background panel

            if (visibleCols > 0 && visibleRows > 0)
                e.Graphics.FillRectangle(Brushes.White, new Rectangle(0, 0, matrixWidth, matrixHeight));

            // Background regions

            if (matrixWidth < panelMatrix.ClientRectangle.Width)
                e.Graphics.FillRectangle(SystemBrushes.Control, new Rectangle(matrixWidth, 0, panelMatrix.ClientRectangle.Width - matrixWidth, panelMatrix.ClientRectangle.Height));

            // Fills the strip below the last row with the control colour.
            if (matrixHeight < panelMatrix.ClientRectangle.Height)
                e.Graphics.FillRectangle(SystemBrushes.Control, new Rectangle(0, matrixHeight, matrixWidth, panelMatrix.ClientRectangle.Height - matrixHeight));

            // Configure labels

            RectCell header = new RectCell(new Rectangle(panelMatrix.ClientRectangle.Left, panel2.ClientRectangle.Top, _CellWidth, _HeaderHeight));
            header.Alignment = RectCell.TextAlignment.Centre;
            header.BackgroundImage = _LegendBackground;
            header.Padding = 2;
            header.TextBrush = Brushes.Black;
            header.Font = _DrawingFont;
            header.TextJustify = RectCell.TextJustification.Centre;
            header.Color = _GridPen;

            // Highlighting blocks with elements

            for (Int32 i = 0; i < _Project.Attributes.Count; i++)
            {
                // Extends j across consecutive display positions that share a Block value. A run
                // of two or more with a nonzero Block is filled pink as a square on the diagonal.
                // For example, blocks [0, 3, 3, 3, 0] give one 3 × 3 square starting at position
                // 1.
                Int32 j = i;
                while (j < _Project.Attributes.Count - 1 && _Project.Attributes[_Sequence[j]].Block == _Project.Attributes[_Sequence[j + 1]].Block) j++;
                if (j > i && _Project.Attributes[_Sequence[i]].Block != 0)
                {
                    Int32 left = i - _LeftCol;
                    Int32 top = i - _TopRow;
                    // Offsets by the scroll position and skips the header row with top + 1. White
                    // cells are not filled later, so the pink stays visible under them.
                    Rectangle r = new Rectangle(panelMatrix.Left + left * _CellWidth, panelMatrix.Top + (top + 1) * _HeaderHeight, _CellWidth * (j - i + 1), _HeaderHeight * (j - i + 1));
                    e.Graphics.FillRectangle(Brushes.LightPink, r);
                    // Jumps to the end of the run; the loop increment then moves past it.
                    i = j;
                }
            }

            // Paint horizontal header and columns

            _MatrixColsX.Clear();

            for (Int32 i = 0; i < visibleCols; i++)
            {
                // Column headers show 1-based display positions.
                header.Text = (i + 1 + _LeftCol).ToString();
                header.Left = panel2.ClientRectangle.Left + i * _CellWidth;
                header.Draw(e.Graphics, RectCell.CELL_DRAW_ALL);
                // Draws the column's right grid line down to the matrix bottom.
                e.Graphics.DrawLine(_GridPen, header.Right, header.Bottom, header.Right, matrixHeight);
                // HitTestMatrix finds a column by the first recorded right edge beyond x.
                _MatrixColsX.Add(header.Right);
            }

            // Paint matrix

            Brush black = new SolidBrush(RectCell.ScaleLuminosity(Color.Black, 0.90f));
            Brush aliceBlue = new SolidBrush(RectCell.ScaleLuminosity(Color.AliceBlue, 0.95f));
            Brush white = Brushes.White;
            Brush whiteSel = new SolidBrush(RectCell.ScaleLuminosity(Color.White, 0.80f));

            try
            {
                for (Int32 i = 0; i < visibleRows; i++)
                {
                    // Bottom edge of row i, one header row plus i + 1 rows down.
                    Int32 yPos = _HeaderHeight * (i + 2);
                    e.Graphics.DrawLine(_GridPen, panelMatrix.Left, yPos, matrixWidth, yPos);
                    for (Int32 j = 0; j < visibleCols; j++)
                    {
                        // The cell is inset by one pixel on each side so fills leave the grid
                        // lines visible.
                        Rectangle r = new Rectangle(panelMatrix.Left + j * _CellWidth + 1, panelMatrix.Top + (i + 1) * _HeaderHeight + 1, _CellWidth - 1, _HeaderHeight - 1);

                        IAttribute colAttr = _Project.Attributes[_Sequence[j + _LeftCol]];
                        IAttribute rowAttr = _Project.Attributes[_Sequence[i + _TopRow]];

                        Brush b;
                        // Precedence: the diagonal is black, then any cell in an integration row
                        // or column, then the selected row or column, then white.
                        if (i + _TopRow == j + _LeftCol) b = black;
                        else if (rowAttr.Integration || colAttr.Integration) b = aliceBlue;
                        else if (i + _TopRow == _SelectedRow || j + _LeftCol == _SelectedCol) b = whiteSel;
                        else b = white;
                        // White cells are skipped because the background was already filled white.
                        if (b != Brushes.White) e.Graphics.FillRectangle(b, r);

                        // Diagonal cells show the attribute ID in white on the dark fill.
                        if (i + _TopRow == j + _LeftCol)
                        {
                            StringFormat format = new StringFormat();
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Center;
                            e.Graphics.DrawString(colAttr.ID, _DrawingFont, Brushes.White, r, format);
                            format.Dispose();
                        }
                    }
                }

                // Paint elements

                foreach (IElement el in _Project.Attributes)
                {
                    // Dependency ends are mapped through _LookupSequence by their Index. By
                    // default the dependency's Element picks the column and its Source picks the
                    // row; Reversed swaps them.
                    foreach (IDependency d in el.Dependencies)
                    {
                        Int32 i = _LookupSequence[d.Element.Index] - _LeftCol;
                        Int32 j = _LookupSequence[d.Source.Index] - _TopRow;

                        if (Reversed)
                        {
                            i = _LookupSequence[d.Source.Index] - _LeftCol;
                            j = _LookupSequence[d.Element.Index] - _TopRow;
                        }

                        // Only dependencies inside the drawn rows and columns are painted.
                        if (i > -1 && i < visibleCols && j > -1 && j < visibleRows)
                        {

                            // Dot of half the row height, centred in the cell. For example, a
                            // 32-pixel row in a 40-pixel cell gives a 16-pixel dot inset 12 and 8
                            // pixels.
                            Rectangle r2 = new Rectangle(panelMatrix.Left + i * _CellWidth + _CellWidth / 2 - _HeaderHeight / 4, panelMatrix.Top + (j + 1) * _HeaderHeight + _HeaderHeight / 2 - _HeaderHeight / 4, _HeaderHeight / 2, _HeaderHeight / 2);

                            var cell = new Rectangle(panelMatrix.Left + i * _CellWidth + 1, panelMatrix.Top + (j + 1) * _HeaderHeight + 1, _CellWidth - 1, _HeaderHeight - 1);
                            // An active dependency is a filled black dot and a torn one is a red
                            // outline.
                            if (!d.Torn)
                            {
                                // Shading luminosity grows with the score; a score of 0.5 gives
                                // 0.4 + 0.3 = 0.7.
                                if (_ShowCritical && !d.Torn && d.Score > 0.1)
                                {
                                    using (Brush b = new SolidBrush(RectCell.ScaleLuminosity(Color.Red, (Single)(0.4 + d.Score * 0.6))))
                                    {
                                        e.Graphics.FillRectangle(b, cell);
                                    }
                                }
                                e.Graphics.DrawEllipse(Pens.Black, r2);
                                e.Graphics.FillEllipse(Brushes.Black, r2);
                            }
                            else
                            {
                                e.Graphics.DrawEllipse(Pens.Red, r2);
                            }
                        }
                    }
                }
            }

            finally
            {
                whiteSel.Dispose();
                aliceBlue.Dispose();
                black.Dispose();
            }

        }

        // Hit tests

        enum HitTestResult { HeaderLegend, LegendCell, HeaderMatrix, MatrixCell, Miss }


        /// <summary>
        /// Maps a point in the legend to a display row (including _TopRow) and a column: 0 left of
        /// _LegendNameColWidth, otherwise 1. It relies on the calibration from the last legend
        /// paint and returns Miss when no rows were drawn or the point is below the last row. For
        /// example, with bottoms [30, 60, 90] and _TopRow 5, y = 70 gives row 6.
        /// </summary>
        private HitTestResult HitTestLegend(Int32 x, Int32 y, out Int32 icol, out Int32 irow)
        {
            irow = -1;
            icol = -1;
            if (_LegendRowsY.Count < 2 || y > _LegendRowsY[_LegendRowsY.Count - 1]) return HitTestResult.Miss;
            else if (y < _LegendRowsY[0] && x < _LegendNameColWidth)
            {
                icol = 0;
                return HitTestResult.HeaderLegend;
            }
            else if (y < _LegendRowsY[0] && x >= _LegendNameColWidth)
            {
                icol = 1;
                return HitTestResult.HeaderLegend;
            }
            else
            {
                for (Int32 i = 1; i < _LegendRowsY.Count; i++)
                {
                    if (y < _LegendRowsY[i])
                    {
                        irow = i - 1 + _TopRow;
                        if (x < _LegendNameColWidth) icol = 0;
                        else icol = 1;
                        return HitTestResult.LegendCell;
                    }
                }
                return HitTestResult.Miss;
            }
        }

        /// <summary>
        /// Same row lookup as HitTestLegend using the legend's row bottoms. A point above the first
        /// bottom returns HeaderMatrix with only the column set. Because x must lie left of the
        /// last right edge, the column search always finds a column.
        /// </summary>
        private HitTestResult HitTestMatrix(Int32 x, Int32 y, out Int32 icol, out Int32 irow)
        {
            irow = -1;
            icol = -1;
            if (_LegendRowsY.Count < 2 || _MatrixColsX.Count < 1 ||
                    y > _LegendRowsY[_LegendRowsY.Count - 1] ||
                    x >= _MatrixColsX[_MatrixColsX.Count - 1]) return HitTestResult.Miss;
            else
            {
                for (Int32 i = 0; i < _MatrixColsX.Count; i++)
                {
                    if (x < _MatrixColsX[i])
                    {
                        icol = i + _LeftCol;
                        break;
                    }
                }

                if (y < _LegendRowsY[0]) return HitTestResult.HeaderMatrix;
                else
                {
                    for (Int32 i = 1; i < _LegendRowsY.Count; i++)
                    {
                        if (y < _LegendRowsY[i])
                        {
                            irow = i - 1 + _TopRow;
                            return HitTestResult.MatrixCell;
                        }
                    }
                    return HitTestResult.Miss;
                }
            }
        }

        // Splitters

        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Keeps the header strip's left spacer as wide as the legend pane so the centred label
            // stays above the matrix.
            panelLegend.Invalidate();
            panelMatrix.Invalidate();
            panel7.Width = splitContainer1.Panel1.Width;
        }

        // Event handlers

        private void panel4_Resize(object sender, EventArgs e)
        {
            // Centres the label horizontally in its panel.
            labelInputs.Left = (panel4.Width - labelInputs.Width) / 2;
            panel4.Invalidate();
        }

        /// <summary>
        /// Fonts and sizes must exist before SetupDisplay can size the scroll bars.
        /// </summary>
        private void uDSMAttrGrid_Load(object sender, EventArgs e)
        {
            SetScale();
            SetupDisplay();
        }
        private void uDSMAttrGrid_Resize(object sender, EventArgs e)
        {
            SetupDisplay();
            Invalidate();
        }
        private void vertScroll_ValueChanged(object sender, EventArgs e)
        {
            // Both panels show rows, so both are repainted.
            _TopRow = vertScroll.Value;
            if (_TopRow < 0) _TopRow = 0;
            panelLegend.Invalidate();
            panelMatrix.Invalidate();
        }
        private void splitContainer1_Resize(object sender, EventArgs e)
        {
            panelLegend.Invalidate();
            panelMatrix.Invalidate();
        }

        private void horzScroll_ValueChanged(object sender, EventArgs e)
        {
            // Only the matrix has columns, so only it is repainted.
            _LeftCol = horzScroll.Value;
            if (_LeftCol < 0) _LeftCol = 0;
            panelMatrix.Invalidate();
        }

        // Mouse events

        private void panelMatrix_MouseClick(object sender, MouseEventArgs e)
        {
            HideInfo();

            Int32 irow, icol;
            HitTestResult result = HitTestMatrix(e.X, e.Y, out icol, out irow);

            // A right-click on a cell captures the row and column attributes and their dependency;
            // the context menu handlers act on these captured values.
            if (e.Button == MouseButtons.Right && result == HitTestResult.MatrixCell)
            {
                _MenuRow = irow;
                _MenuCol = icol;
                // Swapped back so _RowElement is always the dependent side, as the cell is drawn.
                if (_Reversed)
                {
                    _MenuRow = icol;
                    _MenuCol = irow;
                }
                _RowElement = _Project.Attributes[_Sequence[_MenuRow]];
                _ColElement = _Project.Attributes[_Sequence[_MenuCol]];
                _MenuDep = _RowElement.GetDependency(_ColElement);
                contextMenuStrip1.Show(panelMatrix, e.Location);
            }
            else
            {
                // Any other click closes an open cell menu, and a left-click on a cell also
                // selects it.
                if (contextMenuStrip1.Visible) contextMenuStrip1.Close();
                if (e.Button == MouseButtons.Left && result == HitTestResult.MatrixCell)
                {
                    _SelectedRow = irow;
                    _SelectedCol = icol;
                    panelMatrix.Invalidate();
                    panelLegend.Invalidate();
                    HideInfo();
                }
            }
        }

        /// <summary>
        /// A legend right-click puts the same row attribute in both slots. _MenuCol gets the
        /// legend's 0 or 1, not a matrix column.
        /// </summary>
        private void panelLegend_MouseClick(object sender, MouseEventArgs e)
        {
            HideInfo();

            Int32 irow, icol;
            HitTestResult result = HitTestLegend(e.X, e.Y, out icol, out irow);

            if (e.Button == MouseButtons.Right && result == HitTestResult.LegendCell)
            {
                _MenuRow = irow;
                _MenuCol = icol;
                _RowElement = _Project.Attributes[_Sequence[_MenuRow]];
                _ColElement = _Project.Attributes[_Sequence[_MenuRow]];
                contextMenuStrip2.Show(panelLegend, e.Location);
            }
        }

        private void panelMatrix_MouseMove(object sender, MouseEventArgs e)
        {
            Int32 irow, icol;
            HitTestResult result = HitTestMatrix(e.X, e.Y, out icol, out irow);

            if (icol > -1 && irow > -1 && result == HitTestResult.MatrixCell)
            {
                // Repaints only when the pointer enters a new cell, not on every move.
                if (_HighliteCol != icol || _HighliteRow != irow)
                {
                    _HighliteCol = icol;
                    _HighliteRow = irow;
                    panelMatrix.Invalidate();
                    panelLegend.Invalidate();
                    if (contextMenuStrip1.Visible) contextMenuStrip1.Close();
                }

                // The row and column are swapped for Reversed so the lookup matches the
                // orientation used by the right-click handler.
                if (Reversed)
                {
                    Int32 tmp = icol;
                    icol = irow; 
                    irow = tmp;
                }

                IElement rowElement = _Project.Attributes[_Sequence[irow]];
                IElement colElement = _Project.Attributes[_Sequence[icol]];
                IDependency depend = rowElement.GetDependency(colElement);

                // Diagonal cells get no hint. The score is shown as a whole percentage, so 0.456
                // shows as 46%.
                if (irow != icol && irow < _Sequence.Length && icol < _Sequence.Length)
                {
                    if (depend != null && depend.Score > 0)
                        SetHint(e.Location, $"{_Project.Attributes[_Sequence[irow]].Name} depends on {_Project.Attributes[_Sequence[icol]].Name}. Simplification score {depend.Score * 100:F0}% ");
                    else SetHint(e.Location, $"{_Project.Attributes[_Sequence[irow]].Name} depends on {_Project.Attributes[_Sequence[icol]].Name}");
                }

                else HideInfo();
            }
            else if (icol > -1 && result == HitTestResult.HeaderMatrix)
            {
                // Over a column header, the hint is that column's attribute name.
                SetHint(e.Location, _Project.Attributes[_Sequence[icol]].Name);
                if (_HighliteCol != icol)
                {
                    _HighliteCol = icol;
                    panelMatrix.Invalidate();
                    if (contextMenuStrip1.Visible) contextMenuStrip1.Close();
                }
            }
            else if (_HighliteCol != -1 || _HighliteRow != -1)
            {
                // Leaving every cell cancels a pending hint and clears the highlight.
                _InfoTimerShow.Stop();
                _HighliteRow = -1;
                _HighliteCol = -1;
                panelMatrix.Invalidate();
                panelLegend.Invalidate();
                HideInfo();
            }

            // While a hint is pending, its position follows the pointer so it appears next to the
            // latest location.
            if (_InfoTimerShow.Enabled) _InfoPosition = new Point(e.Location.X + 10, e.Location.Y - 20);
        }

        /// <summary>
        /// Highlights only the row under the pointer and always hides the hint; the legend shows no
        /// hints.
        /// </summary>
        private void panelLegend_MouseMove(object sender, MouseEventArgs e)
        {
            Int32 irow, icol;
            HitTestResult result = HitTestLegend(e.X, e.Y, out icol, out irow);

            if (result == HitTestResult.LegendCell)
            {
                if (_HighliteRow != irow)
                {
                    _HighliteCol = -1;
                    _HighliteRow = irow;
                    panelMatrix.Invalidate();
                    panelLegend.Invalidate();
                }
            }
            else if (_HighliteCol != -1 || _HighliteRow != -1)
            {
                _HighliteRow = -1;
                _HighliteCol = -1;
                panelMatrix.Invalidate();
                panelLegend.Invalidate();
            }
            HideInfo();
        }

        /// <summary>
        /// A hover with something highlighted restarts the show delay and cancels any pending hide.
        /// </summary>
        private void panelMatrix_MouseHover(object sender, EventArgs e)
        {
            if (_HighliteCol != -1 || _HighliteRow != -1)
            {
                _InfoTimerShow.Start();
                _InfoTimerHide.Stop();
            }
            else _InfoBox.Visible = false;
        }

        /// <summary>
        /// Repeating the same text returns early, so moving within one cell does not restart the
        /// delay. New text moves the position, restarts the show timer and hides the current box.
        /// </summary>
        private void SetHint(Point position, string text)
        {
            if (_HintMessage == text) return;
            _InfoPosition = new Point(position.X + 5, position.Y - 15);
            _HintMessage = text;

            _InfoTimerShow.Start();
            _InfoTimerHide.Stop();
            _InfoBox.Visible = false;
        }

        /// <summary>
        /// Shows the box once the delay has passed, then starts the countdown that hides it.
        /// </summary>
        private void ShowInfo()
        {
            _InfoTimerShow.Stop();
            _InfoBox.ShowHint(panelMatrix, _InfoPosition, _HintMessage);
            StartHide();
        }

        private void StartHide()
        {
            _InfoTimerHide.Start();
        }

        /// <summary>
        /// Stops both timers so no pending show or hide fires later.
        /// </summary>
        public void HideInfo()
        {
            _InfoTimerHide.Stop();
            _InfoTimerShow.Stop();
            if (_InfoBox.Visible) _InfoBox.Hide();
        }

        /// <summary>
        /// Runs on the UI thread because of SynchronizingObject.
        /// </summary>
        private void OnInfoTimerShow_Elapsed(Object source, ElapsedEventArgs e)
        {
            ShowInfo();
        }

        private void OnInfoTimerHide_Elapsed(Object source, ElapsedEventArgs e)
        {
            HideInfo();
        }

        private void uDSMAttrGrid_MouseLeave(object sender, EventArgs e)
        {
            HideInfo();
        }

        /// <summary>
        /// Both menus' move-up items call this. It swaps display positions _MenuRow − 1 and
        /// _MenuRow in both maps and writes the new 1-based Sequence into each attribute. For
        /// example, _Sequence [2, 0, 1] with _MenuRow 1 becomes [0, 2, 1], and attributes 0 and 2
        /// get Sequence 1 and 2.
        /// </summary>
        private void mnuMoveUp_Click(object sender, EventArgs e)
        {
            // Move the sequence item

            if (_MenuRow < 1) return;
            Int32 tmp = _LookupSequence[_Sequence[_MenuRow - 1]];
            _LookupSequence[_Sequence[_MenuRow - 1]] = _LookupSequence[_Sequence[_MenuRow]];
            _Project.Attributes[_Sequence[_MenuRow - 1]].Sequence = _LookupSequence[_Sequence[_MenuRow]] + 1;
            _LookupSequence[_Sequence[_MenuRow]] = tmp;
            _Project.Attributes[_Sequence[_MenuRow]].Sequence = tmp + 1;

            tmp = _Sequence[_MenuRow - 1];
            _Sequence[_MenuRow - 1] = _Sequence[_MenuRow];
            _Sequence[_MenuRow] = tmp;

            // Block runs depend on order, so blocks are cleared, and the project is flagged as
            // changed.
            _Project.ClearBlocks();
            _Project.Updated = true;
            panelLegend.Invalidate();
            panelMatrix.Invalidate();
        }

        /// <summary>
        /// Mirror of mnuMoveUp_Click, swapping _MenuRow with the row below; the last row returns
        /// early.
        /// </summary>
        private void mnuMoveDown_Click(object sender, EventArgs e)
        {
            // Move the sequence item

            if (_MenuRow > _Project.Attributes.Count - 2) return;
            Int32 tmp = _LookupSequence[_Sequence[_MenuRow]];
            _LookupSequence[_Sequence[_MenuRow]] = _LookupSequence[_Sequence[_MenuRow + 1]];
            _Project.Attributes[_Sequence[_MenuRow]].Sequence = _LookupSequence[_Sequence[_MenuRow + 1]] + 1;
            _LookupSequence[_Sequence[_MenuRow + 1]] = tmp;
            _Project.Attributes[_Sequence[_MenuRow + 1]].Sequence = tmp + 1;

            tmp = _Sequence[_MenuRow];
            _Sequence[_MenuRow] = _Sequence[_MenuRow + 1];
            _Sequence[_MenuRow + 1] = tmp;

            _Project.ClearBlocks();
            _Project.Updated = true;
            panelLegend.Invalidate();
            panelMatrix.Invalidate();
        }

        /// <summary>
        /// With no captured cell, the items keep their earlier states. Otherwise each item is
        /// enabled from the captured row, column and dependency.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            if (_MenuRow < 0) return;
            _InfoTimerHide.Stop();
            _InfoTimerShow.Stop();

            mnuMoveUp.Enabled = _MenuRow > 0;
            mnuMoveDown.Enabled = _MenuRow < _Project.Attributes.Count - 1;
            mnuAddDepend.Enabled = _MenuDep == null;
            mnuClearDepend.Enabled = _MenuDep != null;
            mnuEnableDepend.Enabled = _MenuDep != null;
            mnuEnableDepend.Checked = _MenuDep != null && !_MenuDep.Torn;
            mnuIntegration.Enabled = _RowElement != null;
            mnuIntegration.Checked = _RowElement != null && _RowElement.Integration;
            // Diagonal cells cannot add a dependency of an attribute on itself.
            mnuAddDepend.Enabled &= !(_RowElement == _ColElement);
        }

        /// <summary>
        /// Copies the menu's check states back into the captured element and dependency whenever
        /// the menu closes.
        /// </summary>
        private void contextMenuStrip1_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (_RowElement != null) _RowElement.Integration = mnuIntegration.Checked;
            if (_MenuDep != null) _MenuDep.Torn = !mnuEnableDepend.Checked;
            panelMatrix.Invalidate();
        }

        /// <summary>
        /// Sets the legend menu's items from the captured row; moves use _MenuRow as a display
        /// position.
        /// </summary>
        private void contextMenuStrip2_Opening(object sender, CancelEventArgs e)
        {
            if (_MenuRow < 0) return;
            _InfoTimerHide.Stop();
            _InfoTimerShow.Stop();

            mnuMoveRowUp.Enabled = _MenuRow > 0;
            mnuMoveRowDown.Enabled = _MenuRow < _Project.Attributes.Count - 1;
            mnuIntegrationRow.Enabled = _RowElement != null;
            mnuIntegrationRow.Checked = _RowElement != null && _RowElement.Integration;
        }

        /// <summary>
        /// Integration changes from this menu are applied in its click handler, so closing only
        /// repaints.
        /// </summary>
        private void contextMenuStrip2_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            panelMatrix.Invalidate();
            panelLegend.Invalidate();
        }

        /// <summary>
        /// Adds a dependency of the captured row attribute on the column attribute, passing 1 as
        /// the second argument.
        /// </summary>
        private void mnuAddDepend_Click(object sender, EventArgs e)
        {
            if (_RowElement == _ColElement) return;
            _RowElement.AddDependency(_ColElement, 1);
            _Project.ClearBlocks();
            _Project.Updated = true;
            panelMatrix.Invalidate();
        }

        /// <summary>
        /// Removes the captured dependency, if any, and invalidates blocks.
        /// </summary>
        private void mnuClearDepend_Click(object sender, EventArgs e)
        {
            if (_MenuDep != null)
            {
                _MenuDep.Remove();
                _Project.ClearBlocks();
                _Project.Updated = true;
            }
            panelMatrix.Invalidate();
        }

        /// <summary>
        /// CheckOnClick has already toggled Checked when Click runs, so the new state is written to
        /// the row attribute.
        /// </summary>
        private void mnuIntegration_Click(object sender, EventArgs e)
        {
            if (_RowElement != null)
            {
                _RowElement.Integration = mnuIntegration.Checked;
                _Project.ClearBlocks();
                _Project.Updated = true;
            }
        }

        /// <summary>
        /// Same as mnuIntegration_Click, but for the legend menu's item.
        /// </summary>
        private void mnuIntegrationRow_Click(object sender, EventArgs e)
        {
            if (_RowElement != null)
            {
                _RowElement.Integration = mnuIntegrationRow.Checked;
                _Project.ClearBlocks();
                _Project.Updated = true;
            }
        }

        /// <summary>
        /// This item has no CheckOnClick, so Checked still holds the state set at Opening. An
        /// active dependency (checked) becomes torn, and a torn one becomes active.
        /// </summary>
        private void mnuEnableDepend_Click(object sender, EventArgs e)
        {
            if (_MenuDep != null)
            {
                _MenuDep.Torn = mnuEnableDepend.Checked;
                _Project.ClearBlocks();
                _Project.Updated = true;
            }
        }
    }
}
