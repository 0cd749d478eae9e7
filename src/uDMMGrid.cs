/*
 * Draws a two-panel grid: the legend panel lists the project's attributes as ID and Name rows, and
 * the matrix panel shows one numbered column per element with a black dot wherever an element's
 * attribute dependency links that column to a row. SetScale derives fonts and pixel sizes from the
 * scale percentage, and SetupDisplay uses them to size the scroll bars, which set _TopRow and
 * _LeftCol. Each paint records row bottoms and column right edges, and the hit tests map mouse
 * positions back to attribute and element indices from them. Mouse moves set the highlight and
 * hint text, two one-shot timers delay and then expire the hint, and a right click opens a menu to
 * add or clear a dependency.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Timers;
using System.Windows.Forms;

using Calnoza.WinForms.WinControls;

namespace DSMReferenceApp
  {
    public partial class uDMMGrid : UserControl
      {
        #region ENUMERATIONS
        /// <summary>
        /// Result of mapping a mouse point: a header or data cell of either panel, or Miss when the
        /// point is outside the drawn rows or columns.
        /// </summary>
        private enum HitTestResult
          {
            HeaderLegend, LegendCell,
            HeaderMatrix, MatrixCell,
            Miss
          }
        #endregion


        #region CONSTANTS
        /// <summary>
        /// Timer intervals in milliseconds: the hint appears 1.5 s after it is requested and is
        /// hidden 5 s after it appears.
        /// </summary>
        private const double INFO_DECAY_TIME = 5000;
        private const double INFO_START_TIME = 1500;

        /// <summary>
        /// Font height in points at a scale of 100.
        /// </summary>
        private const float FONT_HEIGHT = 11.25f;
        #endregion


        #region FIELDS
        /// <summary>
        /// The timers are made one-shot and bound to this control in the constructor, so each
        /// Elapsed runs once on the UI thread.
        /// </summary>
        private System.Timers.Timer _InfoTimerHide = new System.Timers.Timer(INFO_DECAY_TIME);
        private System.Timers.Timer _InfoTimerShow = new System.Timers.Timer(INFO_START_TIME); 

        /// <summary>
        /// Scale as a percentage, where 100 gives FONT_HEIGHT.
        /// </summary>
        private float _Scale = 100.0f;
        private float _FontHeight = FONT_HEIGHT;

        /// <summary>
        /// Pixel height of every row, header or data, in both panels, so the legend and the matrix
        /// share one row pitch. Stays 0 until SetScale runs.
        /// </summary>
        private int _HeaderHeight;
        private int _HeaderCellMargin;
        /// <summary>
        /// Width of the legend name column, recomputed at the start of each legend paint and read
        /// by HitTestLegend.
        /// </summary>
        private int _LegendNameColWidth;

        private Font _HeaderFont;
        private Font _DrawingFont;

        /// <summary>
        /// Index of the first attribute row and first element column shown, driven by the scroll
        /// bars.
        /// </summary>
        private int _TopRow = 0;
        private int _LeftCol = 0;

        /// <summary>
        /// Width of each matrix column and of the legend's ID column.
        /// </summary>
        private int _CellWidth;
        private Color _GridColor;
        private Pen _GridPen;

        private DSMProject _Project;

        /// <summary>
        /// Header cell background image, rebuilt on every SetScale.
        /// </summary>
        private Bitmap _LegendBackground;

        /// <summary>
        /// Filled by the legend paint: entry 0 is the header's bottom edge and each later entry is
        /// the bottom of one drawn data row. Both hit tests read it, so matrix hit testing also
        /// depends on the legend having painted.
        /// </summary>
        private List<int> _LegendRowsY = new List<int>();
        /// <summary>
        /// Right edge of each drawn matrix column, rebuilt on each matrix paint.
        /// </summary>
        private List<int> _MatrixColsX = new List<int>();

        /// <summary>
        /// Cell last hovered. Mouse moves compare against it to skip redundant repaints, and
        /// MouseHover starts the hint timer only while either value is not -1.
        /// </summary>
        private int _HighliteRow = 5;
        private int _HighliteCol = 3;

        /// <summary>
        /// Cell under the last right click on a matrix cell or legend row. While _MenuRow is -1,
        /// the menu Opening handler does nothing.
        /// </summary>
        private int _MenuRow = -1;
        private int _MenuCol = -1;

        /// <summary>
        /// Set by a left click on a matrix cell. Painting shades that whole row and column, and the
        /// legend shades the row.
        /// </summary>
        private int _SelectedRow = -1;
        private int _SelectedCol = -1;

        /// <summary>
        /// The hint window is created once and reused. _HintMessage holds the text it will show, so
        /// repeated requests for the same text can be ignored.
        /// </summary>
        private frmHintBox _InfoBox;
        private string _HintMessage;

        /// <summary>
        /// Point relative to panelMatrix where the hint window is placed.
        /// </summary>
        private Point _InfoPosition;

        /// <summary>
        /// Captured on a right click so the menu items act on that cell. _MenuDep is null when the
        /// attribute is not assigned to the element.
        /// </summary>
        private IAttributeDependency _MenuDep = null;
        private IAttribute _RowElement = null;
        private IElement _ColElement = null;
        #endregion


        #region PROPERTIES
        public DSMProject Project
          {
            get { return _Project; }
            // A null project is stored, but the layout is not updated for it.
            set { SetProject(value); }
          }


        public float Scale
          {
            get { return _Scale; }
            set
              {
                // Sizes must be recomputed before SetupDisplay uses them to size the scroll bars.
                _Scale = value;
                SetScale();
                SetupDisplay();
              }
          }


        #endregion


        #region CONSTRUCTION
        /// <summary>
        /// The grid colour is cornflower blue with its luminosity set to 0.9. The grid pen uses the
        /// same colour with its luminosity set to 0.7.
        /// </summary>
        public uDMMGrid()
          {
            InitializeComponent();

            _GridColor = RectCell.SetLuminosity(Color.CornflowerBlue, 0.9f);
            _GridPen = new Pen(RectCell.SetLuminosity(_GridColor, 0.7f));

            _InfoBox = new frmHintBox();

            // One-shot timers: each Start produces at most one Elapsed.
            _InfoTimerShow.AutoReset = false;
            _InfoTimerHide.AutoReset = false;

            // Raises Elapsed on this control's thread, so the handlers can touch controls
            // directly.
            _InfoTimerShow.SynchronizingObject = this;
            _InfoTimerHide.SynchronizingObject = this;

            _InfoTimerShow.Elapsed += OnInfoTimerShow_Elapsed;
            _InfoTimerHide.Elapsed += OnInfoTimerHide_Elapsed;
          }
        #endregion


        #region METHODS - PUBLIC - NON-STATIC
        private void SetProject(DSMProject project)
          {
            // The project is stored first, so the property reads back the new value even when it
            // is null.
            _Project = project;

            if (_Project == null)
                return;

            SetupDisplay();
          }


        /// <summary>
        /// Font sizes and cell sizes are calculated from current scale
        /// </summary>
        private void SetScale()
          {
            // Dispose of fonts if they already exist
            if (_HeaderFont != null)
                _HeaderFont.Dispose();

            // Old fonts are disposed before they are replaced, because this runs on every scale
            // change.
            if (_DrawingFont != null)
                _DrawingFont.Dispose();

            // Set new font height
            _FontHeight = System.Convert.ToInt32((FONT_HEIGHT * _Scale) / 100.0f);

            // Convert.ToInt32 rounds to a whole height, and anything below 3 becomes 2. For
            // example, a scale of 50 gives 11.25 × 50 / 100 = 5.625, which becomes 6. A scale of
            // 20 gives 2.25, which becomes 2.
            if (_FontHeight < 3.0f)
                _FontHeight = 2.0f;

            // Create the fonts
            _DrawingFont = new Font(Font.FontFamily, _FontHeight, FontStyle.Regular);
            _HeaderFont = new Font(Font.FontFamily, _FontHeight, FontStyle.Bold);

            // CreateGraphics needs the window handle, so this runs from Load or from the Scale
            // setter.
            using (var g = CreateGraphics())
              {
                // Cell size is based on the header font
                SizeF size = g.MeasureString("fg", _HeaderFont);

                // The margin is 40% of the measured text height, with a minimum of 1. For example,
                // a height of 18 px gives a margin of 7 and a header height of 2 × 7 + 18 = 32.
                _HeaderCellMargin = System.Convert.ToInt32(size.Height*0.4f);

                if (_HeaderCellMargin < 1)
                    _HeaderCellMargin = 1;

                _HeaderHeight = 2 * _HeaderCellMargin + (int)size.Height;

                size = g.MeasureString("123", _HeaderFont);

                // Columns are sized to a three-character sample so that numbers up to three digits
                // fit. A width of 25 with margin 7 gives 7 + 25 + 1 = 33.
                _CellWidth = _HeaderCellMargin + (int)size.Width + 1;
              }

            // The previous bitmap is released before it is replaced.
            _LegendBackground?.Dispose();
            _LegendBackground = RectCell.Simple3DCell_BM(_GridColor);
          }


        private void SetupDisplay()
          {
            // Returns until both SetScale and a project have supplied non-zero sizes and data, so
            // calls made before Load are harmless.
            if (_HeaderHeight == 0 || _CellWidth == 0 || _Project == null)
                return;

            // Calculate rows that will fit
            int rowsfit = panelMatrix.ClientRectangle.Height / _HeaderHeight;

            // Check all elements will fit
            if (rowsfit > _Project.Attributes.Count + 1 || _Project.Attributes.Count == 0)
              {
                // If not then hide the scroll bar
                panel1.Visible = false;

                // And start at the top
                _TopRow = 0;

                // The header takes one row, so n attributes need n + 1 rows. For example, 15
                // attributes need 16 rows, which a 20-row panel shows without scrolling. A panel
                // of exactly n + 1 rows still gets the scroll bar.
                panelLegend.Invalidate();
                panelMatrix.Invalidate();
              }
            else
              {
                // panel1's visibility follows whether vertical scrolling is needed.
                panel1.Visible = true;

                // Fixes the z-order of these three controls every time a scroll bar is shown. The
                // same sequence runs for the horizontal bar.
                panel1.SendToBack();
                horzScroll.BringToFront();
                panelMatrix.BringToFront();

                // So, now, we need to show the scroll
                vertScroll.Maximum = (_Project.Attributes.Count + 1) - rowsfit + 10;

                // Reset the scroll values to preserve position
                if (_TopRow < 0)
                    _TopRow = 0;
                else if (_TopRow > _Project.Attributes.Count - rowsfit + 2)
                    _TopRow = _Project.Attributes.Count - rowsfit + 2;

                // With 50 attributes and 20 rows fitting, Maximum is 51 − 20 + 10 = 41 and _TopRow
                // is clamped to 32. Assigning Value raises ValueChanged, which copies it back into
                // _TopRow and repaints.
                vertScroll.Value = _TopRow;

                panelLegend.Invalidate();
                panelMatrix.Invalidate();
              }

            // Calculate columns that will fit
            int colsfit = panelMatrix.ClientRectangle.Width / _CellWidth;

            // Check all columns will fit
            if (colsfit >= _Project.Count || _Project.Count == 0)
              {
                // If not then hide the scroll bar
                horzScroll.Visible = false;

                // And start on the left
                _LeftCol = 0;

                // _Project.Count is the column count here, and every column fits. Only the matrix
                // repaints, because the legend has no columns.
                panelMatrix.Invalidate();
              }
            else
              {
                horzScroll.Visible = true;

                panel1.SendToBack();
                horzScroll.BringToFront();
                panelMatrix.BringToFront();

                // So, now, we need to show the scroll
                horzScroll.Maximum = _Project.Count - colsfit + 10 - 1;

                // Reset the scroll values to preserve position
                if (_LeftCol < 0)
                    _LeftCol = 0;
                else if (_LeftCol > _Project.Count - colsfit + 1)
                    _LeftCol = _Project.Count - colsfit + 1;

                // With 30 columns and 12 fitting, Maximum is 30 − 12 + 9 = 27 and _LeftCol is
                // clamped to 19.
                horzScroll.Value = _LeftCol;

                panelMatrix.Invalidate();
              }
          }


        private void panelLegend_Paint(object sender, PaintEventArgs e)
          {
            // Computed before the null check so that HitTestLegend always has the current panel
            // width.
            _LegendNameColWidth = panelLegend.Width - _CellWidth;

            if (_Project == null)
                return;

            // How many whole rows will fit?
            int whole_rows = System.Math.Min(_Project.Attributes.Count + 1 - _TopRow,
                                      (panelLegend.ClientRectangle.Height / _HeaderHeight) + 1) - 1;

            // whole_rows counts data rows only, including one partly visible row. For example, 50
            // attributes, _TopRow 10, a height of 330 and rows of 32 give min(41, 11) − 1 = 10
            // rows, and rows_height = min(352, 329) = 329.
            int rows_height = System.Math.Min(_HeaderHeight * (whole_rows + 1), panelLegend.ClientRectangle.Height - 1);

            // The outer frame spans every drawn row and is painted first. The header cells copy
            // its style.
            RectCell firstCell = new RectCell(panelLegend.ClientRectangle.Left,
                                              panelLegend.ClientRectangle.Top,
                                              panelLegend.ClientRectangle.Width - 1,
                                              rows_height);

            firstCell.Alignment = RectCell.TextAlignment.Centre;
            firstCell.Background = SystemBrushes.Control;
            firstCell.Padding = 2;
            firstCell.TextBrush = Brushes.Black;
            firstCell.Font = _DrawingFont;
            firstCell.TextJustify = RectCell.TextJustification.Left;
            firstCell.Color = _GridPen;

            // The ID header is one cell wide. The name header takes the rest of the panel width,
            // and data cells are placed below their headers.
            RectCell idHeaderCell = new RectCell(firstCell);
            idHeaderCell.Height = _HeaderHeight;
            idHeaderCell.Width = _CellWidth;
            idHeaderCell.BackgroundImage = _LegendBackground;
            idHeaderCell.Text = "ID";

            RectCell nameHeaderCell = new RectCell(idHeaderCell, RectCell.StackDir.Right);
            nameHeaderCell.Height = _HeaderHeight;
            nameHeaderCell.Width = _LegendNameColWidth;
            nameHeaderCell.BackgroundImage = _LegendBackground;
            nameHeaderCell.Text = "Name";

            firstCell.Draw(e.Graphics, RectCell.CELL_DRAW_ALL);
            idHeaderCell.Draw(e.Graphics, RectCell.CELL_DRAW_ALL);
            nameHeaderCell.Draw(e.Graphics, RectCell.CELL_DRAW_ALL);

            RectCell nameCell = new RectCell(nameHeaderCell, RectCell.StackDir.Bottom);
            nameCell.Alignment = RectCell.TextAlignment.Centre;

            // A few commonly used shared brushes
            Brush white = Brushes.White;
            // White is a shared stock brush, so the finally block disposes only the three brushes
            // created here. Selected rows use an 80% luminosity version of their stripe colour.
            Brush blue = new SolidBrush(RectCell.ScaleLuminosity(Color.AliceBlue, 1.02f));
            Brush whiteSel = new SolidBrush(RectCell.ScaleLuminosity(Color.White, 0.8f));
            Brush blueSel = new SolidBrush(RectCell.ScaleLuminosity(Color.AliceBlue, 0.8f));

            try
              {

                // Turning off background makes more readable as it draws faster if not set
                nameCell.BackgroundImage = null;

                RectCell idCell = new RectCell(idHeaderCell, RectCell.StackDir.Bottom);
                idCell.BackgroundImage = null;
                idCell.Background = Brushes.White;

                // Rebuilt on every paint so hit tests match what is on screen. With 32-pixel rows
                // it reads [32, 64, 96, ...].
                _LegendRowsY.Clear();
                _LegendRowsY.Add(_HeaderHeight);

                // Also bounded by the attributes left after _TopRow, so the loop never indexes
                // past the list.
                for (int i = 0; i < Math.Min(whole_rows, _Project.Attributes.Count - _TopRow); i++)
                  {
                    Brush brush;

                    // Parity uses the absolute attribute index, so a row keeps its stripe colour
                    // while scrolling.
                    if ((i + _TopRow) % 2 == 1)
                      {
                        brush = white;

                        if (i + _TopRow == _SelectedRow)
                            brush = whiteSel;
                      }
                    else
                      {
                        brush = blue;

                        if (i + _TopRow == _SelectedRow)
                            brush = blueSel;
                      }

                    nameCell.Background = brush;

                    nameCell.Text = _Project.Attributes[i + _TopRow].Name;
                    // Data row i starts i row heights below the header's bottom edge.
                    nameCell.Top = nameHeaderCell.Bottom + i * _HeaderHeight;
                    nameCell.Draw(e.Graphics, RectCell.CELL_DRAW_BOTTOM);

                    idCell.Text = _Project.Attributes[i + _TopRow].ID;
                    idCell.Top = nameHeaderCell.Bottom + i * _HeaderHeight;
                    idCell.Background = brush;
                    // The ID cell draws its left and bottom borders, and the name cell draws only
                    // its bottom.
                    idCell.Draw(e.Graphics, RectCell.CELL_DRAW_LEFT | RectCell.CELL_DRAW_BOTTOM);

                    // Records this row's bottom edge for hit testing.
                    _LegendRowsY.Add(nameCell.Bottom);
                  }
              }
            finally
              {
                whiteSel.Dispose();
                blue.Dispose();
                blueSel.Dispose();
              }
          }


        private void panelMatrix_Paint(object sender, PaintEventArgs e)
          {
            // Antialiasing smooths the dependency dots.
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            if (_Project == null)
                return;

            // How many whole rows will fit?
            int whole_rows = System.Math.Min(_Project.Attributes.Count + 1 - _TopRow,
                                      (panelMatrix.ClientRectangle.Height / _HeaderHeight) + 1) - 1;

            int rows_height = System.Math.Min(_HeaderHeight * (whole_rows + 1), panelMatrix.ClientRectangle.Height - 1);

            // Columns have no header column to subtract, so the +1 adds one partly visible column.
            // A width of 400 with 33-pixel columns fits 13, capped at the 10 left when 30 columns
            // start at _LeftCol 20. That gives cols_width = min(330, 399) = 330.
            int whole_cols = System.Math.Min(_Project.Count - _LeftCol, (panelMatrix.ClientRectangle.Width / _CellWidth) + 1);
            int cols_width = System.Math.Min(_CellWidth * whole_cols, panelMatrix.ClientRectangle.Width - 1);

            // The used area is filled white, and the strips to the right and below it get the
            // control colour.
            if (whole_cols > 0 && whole_rows > 0)
                e.Graphics.FillRectangle(Brushes.White, new System.Drawing.Rectangle(0, 0, cols_width, rows_height));

            if (cols_width < panelMatrix.ClientRectangle.Width)
                e.Graphics.FillRectangle(SystemBrushes.Control, new System.Drawing.Rectangle(cols_width, 0, panelMatrix.ClientRectangle.Width - cols_width, panelMatrix.ClientRectangle.Height));

            if (rows_height < panelMatrix.ClientRectangle.Height)
                e.Graphics.FillRectangle(SystemBrushes.Control, new System.Drawing.Rectangle(0, rows_height, cols_width, panelMatrix.ClientRectangle.Height - rows_height));


            // A client rectangle's Left and Top are always 0, so the headings start at the panel's
            // top-left corner.
            RectCell cell = new RectCell(new System.Drawing.Rectangle(panelMatrix.ClientRectangle.Left, panel2.ClientRectangle.Top,
                                                                      _CellWidth, _HeaderHeight));
            cell.Alignment = RectCell.TextAlignment.Centre;
            cell.BackgroundImage = _LegendBackground;
            cell.Padding = 2;
            cell.TextBrush = Brushes.Black;
            cell.Font = _DrawingFont;
            cell.TextJustify = RectCell.TextJustification.Centre;
            cell.Color = _GridPen;

            _MatrixColsX.Clear();

            // Set up the headings
            for (int i = 0; i < whole_cols; i++)
              {
                // Headings are 1-based absolute column numbers, so _LeftCol 20 labels the first
                // visible column "21".
                cell.Text = (i + 1 + _LeftCol).ToString();
                cell.Left = panel2.ClientRectangle.Left + i * _CellWidth;

                cell.Draw(e.Graphics, RectCell.CELL_DRAW_ALL);

                // The vertical grid line runs from below the heading down to the last drawn row.
                e.Graphics.DrawLine(_GridPen, cell.Right, cell.Bottom, cell.Right, rows_height);

                _MatrixColsX.Add(cell.Right);
              }

            // Some brushes
            Brush white = Brushes.White;
            Brush whiteSel = new SolidBrush(RectCell.ScaleLuminosity(Color.White, 0.8f));

            try
              {
                // Draw the rows and backgrounds
                for (int i = 0; i < whole_rows; i++)
                  {
                    // The header occupies row 0, so the bottom of data row i lies at (i + 2) row
                    // heights.
                    int offset = _HeaderHeight * (i + 2);
                    e.Graphics.DrawLine(_GridPen, panelMatrix.Left, offset, cols_width, offset);

                    for (int j = 0; j < whole_cols; j++)
                      {
                        Rectangle rect = new Rectangle(panelMatrix.Left + j * _CellWidth + 1,
                                                       panelMatrix.Top + (i + 1) * _HeaderHeight + 1,
                                                       _CellWidth - 1, _HeaderHeight - 1);

                        // Only if not default colour do it, otherwise slow
                        Brush bitBrush;

                        // Cells in the selected row or column are shaded, forming a cross. Other
                        // cells already have the white fill, so they are skipped.
                        if (i + _TopRow == _SelectedRow || j + _LeftCol == _SelectedCol)
                            bitBrush = whiteSel;
                        else
                            bitBrush = white;

                        if (bitBrush != white)
                            e.Graphics.FillRectangle(bitBrush, rect);
                      }
                  }
                
                // Draw some filled in elipses where we have a connection
                foreach (var item1 in _Project.Elements)
                  {
                    foreach (var item2 in item1.Attributes)
                      {
                        int sourceIndex = item2.Source.Index - _LeftCol;
                        int targetIndex = item2.Attribute.Index - _TopRow;

                        // Check its on the screen for easier drawing
                        if (sourceIndex > -1 && sourceIndex < whole_cols && targetIndex > -1 && targetIndex < whole_rows)
                          {
                            // The dot's diameter is half a row height, centred in its cell. With
                            // rows of 32 and columns of 33, the dot is 16 pixels wide and spans x
                            // 8 to 24 within the cell.
                            Rectangle rect2 = new Rectangle(panelMatrix.Left + sourceIndex * _CellWidth + _CellWidth / 2 - _HeaderHeight / 4,
                                                            panelMatrix.Top + (targetIndex + 1) * _HeaderHeight + _HeaderHeight / 2 - _HeaderHeight / 4,
                                                            _HeaderHeight / 2, _HeaderHeight / 2);

                            e.Graphics.DrawEllipse(Pens.Black, rect2);
                            e.Graphics.FillEllipse(Brushes.Black, rect2);
                          }
                      }
                  }
              }
            finally
              {
                whiteSel.Dispose();
              }
          }


        /// <summary>
        /// Reports Miss until a legend paint has recorded at least one data row, or when the point
        /// is below the last row. irow is an absolute attribute index, and icol is 0 or 1 depending
        /// on which side of _LegendNameColWidth x falls.
        /// </summary>
        private HitTestResult HitTestLegend(int x, int y, out int icol, out int irow)
          {
            irow = -1; icol = -1;

            if (_LegendRowsY.Count < 2 || y > _LegendRowsY[_LegendRowsY.Count - 1])
                return HitTestResult.Miss;

            // Is it in the header?
            if (y < _LegendRowsY[0] && x < _LegendNameColWidth)
              {
                icol = 0;
                return HitTestResult.HeaderLegend;
              }

            if (y < _LegendRowsY[0] && x >= _LegendNameColWidth)
              {
                icol = 1;
                return HitTestResult.HeaderLegend;
              }

            // The first row bottom below y wins. For example, with [32, 64, 96], y = 70 and
            // _TopRow 10, i is 2 and irow is 11.
            for (int i = 1; i < _LegendRowsY.Count; i++)
              {
                if (y < _LegendRowsY[i])
                  {
                    irow = i - 1 + _TopRow;
                    if (x < _LegendNameColWidth)
                        icol = 0;
                    else
                        icol = 1;

                    return HitTestResult.LegendCell;
                  }
              }

            return HitTestResult.Miss;
          }


        /// <summary>
        /// Uses the legend's row edges for rows and the matrix's column edges for columns. The
        /// guard keeps x left of the last edge, so a column is always found. A header hit returns
        /// with icol set and irow still -1.
        /// </summary>
        private HitTestResult HitTestMatrix(int x, int y, out int icol, out int irow)
          {
            irow = -1; icol = -1;

            if (_LegendRowsY.Count < 2 || _MatrixColsX.Count < 1 || y > _LegendRowsY[_LegendRowsY.Count - 1] || x >= _MatrixColsX[_MatrixColsX.Count -1])
                return HitTestResult.Miss;

            for (int i = 0; i < _MatrixColsX.Count; i++)
              {
                if (x < _MatrixColsX[i])
                  {
                    icol = i + _LeftCol;
                    break;
                  }
              }

            // Is it in the header?
            if (y < _LegendRowsY[0])
              {
                return HitTestResult.HeaderMatrix;
              }

            for (int i = 1; i < _LegendRowsY.Count; i++)
              {
                if (y < _LegendRowsY[i])
                  {
                    irow = i - 1 + _TopRow;
                    return HitTestResult.MatrixCell;
                  }
              }

            return HitTestResult.Miss;
          }
        #endregion


        #region EVENT HANDLERS - CONTROL
        /// <summary>
        /// Keeps panel7 as wide as the splitter's first panel.
        /// </summary>
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
          {
            panelLegend.Invalidate();
            panelMatrix.Invalidate();

            // Keep the end caps the same
            panel7.Width = splitContainer1.Panel1.Width;
          }


        private void panel4_Resize(object sender, EventArgs e)
          {
            // Keeps labelInputs horizontally centred.
            labelInputs.Left = (panel4.Width - labelInputs.Width) / 2;
            panel4.Invalidate();
          }


        private void uDMMGrid_Load(object sender, EventArgs e)
          {
            // The first point at which sizes exist, so this also lays out a project that was
            // assigned before Load.
            SetScale();
            SetupDisplay();
          }


        private void uDMMGrid_Resize(object sender, EventArgs e)
          {
            // Panel sizes changed, so the rows and columns that fit, and the scroll ranges, must
            // be recomputed.
            SetupDisplay();
            Invalidate();
          }


        private void vertScroll_ValueChanged(object sender, EventArgs e)
          {
            // Copies the bar's value and clamps negatives to 0, then repaints both panels.
            _TopRow = vertScroll.Value;

            if (_TopRow < 0)
                _TopRow = 0;

            panelLegend.Invalidate();
            panelMatrix.Invalidate();
          }


        private void splitContainer1_Resize(object sender, EventArgs e)
          {
            panelLegend.Invalidate();
            panelMatrix.Invalidate();
          }
        #endregion


        #region EVENT HANDLERS - UI

        private void horzScroll_ValueChanged(object sender, EventArgs e)
          {
            // Only the matrix repaints, because the legend has no columns.
            _LeftCol = horzScroll.Value;

            if (_LeftCol < 0)
                _LeftCol = 0;

            panelMatrix.Invalidate();
          }


        private void panelMatrix_MouseClick(object sender, MouseEventArgs e)
          {
            // A click dismisses any hint immediately.
            HideInfo();

            // We could also have right clicked
            int irow, icol;
            HitTestResult result = HitTestMatrix(e.X, e.Y, out icol, out irow);

            // Right-clicking
            if (e.Button == MouseButtons.Right && result == HitTestResult.MatrixCell)
              {
                // Captures the cell and its dependency before the menu opens, because Opening
                // enables the items from _MenuDep.
                _MenuRow = irow;
                _MenuCol = icol;

                _RowElement = _Project.Attributes[_MenuRow];
                _ColElement = _Project.Elements[_MenuCol];
                _MenuDep = _RowElement.GetAttribute(_ColElement);

                contextMenuStrip1.Show(panelMatrix, e.Location);
              }
            else
              {
                // Any other click closes an open menu. A left click on a cell then selects its row
                // and column.
                if (contextMenuStrip1.Visible)
                    contextMenuStrip1.Close();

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


        private void panelLegend_MouseClick(object sender, MouseEventArgs e)
          {
            HideInfo();

            // We could also have right clicked
            int irow, icol;
            // Records the clicked row and clears the column element. No menu is shown from here.
            HitTestResult result = HitTestLegend(e.X, e.Y, out icol, out irow);

            // Right-clicking
            if (e.Button == MouseButtons.Right && result == HitTestResult.LegendCell)
              {
                _MenuRow = irow;
                _MenuCol = icol;

                _RowElement = _Project.Attributes[_MenuRow];
                _ColElement = null;
              }
          }


        private void panelMatrix_MouseMove(object sender, MouseEventArgs e)
          {
            int icol, irow;

            HitTestResult result = HitTestMatrix(e.X, e.Y, out icol, out irow);

            // Over a cell, the hint text depends on whether the attribute has a dependency on the
            // element. The index checks guard the list lookups.
            if (icol > -1 && irow > -1 && result == HitTestResult.MatrixCell)
              {
                // Don't bother redrawing unless different
                if (_HighliteCol != icol || _HighliteRow != irow)
                  {
                    _HighliteCol = icol;
                    _HighliteRow = irow;

                    panelMatrix.Invalidate();
                    panelLegend.Invalidate();

                    if (contextMenuStrip1.Visible)
                        contextMenuStrip1.Close();
                  }

                if (irow < _Project.Attributes.Count && icol < _Project.Elements.Count)
                  {
                    IAttribute attribute = _Project.Attributes[irow];
                    IElement element = _Project.Elements[icol];
                    IAttributeDependency dep = attribute.GetAttribute(element);

                    if (dep == null)
                        SetHint(e.Location, string.Format("{0} attribute is not assigned to {1}", _Project.Attributes[irow].Name,
                                                                                                  _Project.Elements[icol].Name));
                    else
                        SetHint(e.Location, string.Format("{0} attribute is assigned to {1}", _Project.Attributes[irow].Name,
                                                                                              _Project.Elements[icol].Name));
                  }
                else
                    HideInfo();
    
              }
            else if (icol > -1 && result == HitTestResult.HeaderMatrix)
              {
                // Over a column heading, the hint is the element's name.
                SetHint(e.Location, _Project.Elements[icol].Name);

                if (_HighliteCol != icol)
                  {
                    _HighliteCol = icol;
                    panelMatrix.Invalidate();

                    if (contextMenuStrip1.Visible)
                        contextMenuStrip1.Close();
                  }
              }
            else
              {
                // Don't bother redrawing unless different
                if (_HighliteCol != -1 || _HighliteRow != -1)
                  {
                    // Off the cells, the pending hint is cancelled and the highlight is cleared
                    // once.
                    _InfoTimerShow.Stop();

                    _HighliteRow = -1;
                    _HighliteCol = -1;

                    panelMatrix.Invalidate();
                    panelLegend.Invalidate();

                    HideInfo();
                  }
              }

            // While the hint is still pending, its anchor follows the pointer at (+10, −20).
            // SetHint first places it at (+5, −15).
            if (_InfoTimerShow.Enabled)
                _InfoPosition = new Point(e.Location.X + 10, e.Location.Y - 20);
          }


        private void panelLegend_MouseMove(object sender, MouseEventArgs e)
          {
            int irow, icol;

            HitTestResult result = HitTestLegend(e.X, e.Y, out icol, out irow);

            // Hovering a legend row highlights only the row. The hint is hidden on every move, so
            // hints appear only over the matrix.
            if (result == HitTestResult.LegendCell)
              {
                // Don't bother redrawing unless different
                if (_HighliteRow != irow)
                  {
                    _HighliteCol = -1;
                    _HighliteRow = irow;

                    panelMatrix.Invalidate();
                    panelLegend.Invalidate();
                  }
              }
            else
              {
                // Don't bother redrawing unless different
                if (_HighliteCol != -1 || _HighliteRow != -1)
                  {
                    _HighliteRow = -1;
                    _HighliteCol = -1;

                    panelMatrix.Invalidate();
                    panelLegend.Invalidate();
                  }
              }

            // Turn off
            HideInfo();
          }



        private void panelMatrix_MouseHover(object sender, EventArgs e)
          {
            // Don't bother redrawing unless different
            if (_HighliteCol != -1 || _HighliteRow != -1)
              {
                // Starts the hint delay only when a cell or heading is highlighted.
                _InfoTimerShow.Start();
                _InfoTimerHide.Stop();
              }
            else
                _InfoBox.Visible = false;
          }


        private void SetHint(Point position, string text)
          {
            // The same text returns early so that moving within one cell does not keep restarting
            // the delay.
            if (_HintMessage == text)
                return;

            _InfoPosition = new Point(position.X + 5, position.Y - 15);

            _HintMessage = text;
            _InfoTimerShow.Start();
            _InfoTimerHide.Stop();
            // New text hides the current hint and restarts the 1.5 s delay.
            _InfoBox.Visible = false;
          }
        #endregion


        #region EVENT HANDLERS - TIMER

        private void ShowInfo()
          {
            _InfoTimerShow.Stop();

            _InfoBox.ShowHint(panelMatrix, _InfoPosition, _HintMessage);

            // Starting the hide timer makes each shown hint disappear after 5 s.
            StartHide();
          }


        private void StartHide()
          {
            _InfoTimerHide.Start();
          }


        public void HideInfo()
          {
            // Stops both timers so that neither can show or hide the hint later.
            _InfoTimerHide.Stop();
            _InfoTimerShow.Stop();

            if (_InfoBox.Visible)
                _InfoBox.Hide();
          }


        void OnInfoTimerShow_Elapsed(object source, ElapsedEventArgs e)
          {
            ShowInfo();
          }


        void OnInfoTimerHide_Elapsed(object source, ElapsedEventArgs e)
          {
            // Both timer handlers run on the UI thread because of SynchronizingObject.
            HideInfo();
          }
        #endregion

        private void uDMMGrid_MouseLeave(object sender, EventArgs e)
          {
            // Leaving the control removes any hint.
            HideInfo();
          }


        #region CONTEXT MENU

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
          {
            // Only when it was opened via code
            if (_MenuRow < 0)
                return;

            // Timers are stopped so a hint cannot appear over the open menu. Add is enabled only
            // when no dependency exists, and Clear only when one does.
            _InfoTimerHide.Stop();
            _InfoTimerShow.Stop();

            mnuAddDepend.Enabled = _MenuDep == null;
            mnuClearDepend.Enabled = _MenuDep != null;
          }


        private void contextMenuStrip1_Closing(object sender, ToolStripDropDownClosingEventArgs e)
          {
            // Repaints the matrix whenever the menu closes.
            panelMatrix.Invalidate();
          }


        private void mnuAddDepend_Click(object sender, EventArgs e)
          {
            // Returns when both references are the same object, including when both are null.
            if (_RowElement == _ColElement)
                return;

            // Adds the dependency with value 1, marks the project changed and updates its domain
            // before repainting.
            _RowElement.AddAttribute(_ColElement, 1);
            _Project.Updated = true;
            _Project.UpdateDomain();
            panelMatrix.Invalidate();
          }


        private void mnuClearDepend_Click(object sender, EventArgs e)
          {
            if (_MenuDep != null)
              {
                // Removes the captured dependency and updates the project.
                _MenuDep.Remove();
                _Project.UpdateDomain();
                _Project.Updated = true;
              }
            panelMatrix.Invalidate();
          }
        #endregion
      }
  }
