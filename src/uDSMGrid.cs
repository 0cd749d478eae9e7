/*
 * Draws a dependency structure matrix for a DSMProject as two linked owner-drawn panels: a legend
 * that lists elements in display order (ID, name, sequence) and a square matrix whose cells mark
 * dependencies between them. Display order lives in two inverse tables: _Sequence maps display
 * position to element index and _LookupSequence maps element index to position. UpdateSequence
 * builds them from the elements, and the move-up and move-down handlers swap them in step.
 * SetScale must run before SetupDisplay, which sizes the scroll bars from the measured cell sizes
 * and clamps _TopRow and _LeftCol. Each paint records row and column edges that the hit tests read
 * later, and right clicks fill menu state that the context menu handlers act on.
 */
using Calnoza.WinForms.WinControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DSMReferenceApp
{
	public partial class uDSMGrid : UserControl
	{
		/// <summary>
		/// Runs once per Start to hide the hint after INFO_DECAY_TIME milliseconds (5000) on
		/// screen.
		/// </summary>
		private System.Timers.Timer _InfoTimerHide = new System.Timers.Timer(INFO_DECAY_TIME);
		/// <summary>
		/// Runs once per Start to show the pending hint after the pointer has rested
		/// INFO_START_TIME milliseconds (1500).
		/// </summary>
		private System.Timers.Timer _InfoTimerShow = new System.Timers.Timer(INFO_START_TIME);

		////////////////////////////////////////////////////////////
		/// Constants
		private const double INFO_DECAY_TIME = 5000;
		private const double INFO_START_TIME = 1500;
		/// <summary>
		/// Font size in points at a scale of 100; SetScale scales it by _Scale.
		/// </summary>
		private const float FONT_HEIGHT = 11.25f;

		/// <summary>
		/// Scale as a percentage
		/// </summary>
		private float _Scale = 100;
		/// <summary>
		/// Rounded font size in points for the current scale, set by SetScale.
		/// </summary>
		private float _FontHeight = FONT_HEIGHT;
		/// <summary>
		/// Height in pixels of every header and body row in both panels, derived in SetScale from
		/// the header font plus a margin above and below.
		/// </summary>
		private int _HeaderHeight;
		private int _HeaderCellMargin;
		/// <summary>
		/// Width of the legend Name column: the legend width less the ID and Seq columns, each
		/// _CellWidth wide. It is set on each legend paint.
		/// </summary>
		private int _LegendNameColWidth;
		private Font _HeaderFont;
		private Font _DrawingFont;
		/// <summary>
		/// Width in pixels of one matrix column and of the legend ID and Seq columns, sized to fit
		/// three header-font digits.
		/// </summary>
		private int _CellWidth;
		/// <summary>
		/// Top row in the display
		/// </summary>
		private int _TopRow = 0;
		/// <summary>
		/// Leftmost column in the display
		/// </summary>
		private int _LeftCol = 0;
		private Color _GridColor;
		private Pen _GridPen;
		/// <summary>
		/// Y of the header bottom, followed by the bottom of each painted legend row. Rebuilt on
		/// every legend paint and read by both hit tests.
		/// </summary>
		private List<int> _LegendRowsY = new List<int>();
		/// <summary>
		/// Right edge x of each painted matrix column, rebuilt on every matrix paint.
		/// </summary>
		private List<int> _MatrixColsX = new List<int>();
		private int _HighliteRow = 5;
		private int _HighliteCol = 3;
		/// <summary>
		/// Absolute display position of the row and column last right-clicked, -1 until then; read
		/// by the menu handlers.
		/// </summary>
		private int _MenuRow = -1;
		private int _MenuCol = -1;
		/// <summary>
		/// Absolute display position of the row and column chosen by a left click, -1 for none;
		/// both paints shade them.
		/// </summary>
		private int _SelectedRow = -1;
		private int _SelectedCol = -1;
		/// <summary>
		/// Dependency between _RowElement and _ColElement at the last matrix right click, or null
		/// when there is none.
		/// </summary>
		private IDependency _MenuDep = null;
		/// <summary>
		/// Elements under the last right click: for the matrix menu the row and column elements in
		/// normal orientation, for the legend menu the row's element in both.
		/// </summary>
		private IElement _RowElement = null;
		private IElement _ColElement = null;
		private DSMProject _Project;
		/// <summary>
		/// Sequence as index ref
		/// </summary>
		private int[] _Sequence;
		/// <summary>
		/// index as sequence-1, i.e. lookup table
		/// </summary>
		private int[] _LookupSequence;
		/// <summary>
		/// Row group per sequence position, used to shade the legend rows.
		/// </summary>
		private int[] _RowGroups;
		/// <summary>
		/// Header cell bitmap built from _GridColor and recreated on each SetScale.
		/// </summary>
		private Bitmap _LegendBackground;
		private frmHintBox _InfoBox;
		/// <summary>
		/// Text of the pending or visible hint. SetHint skips repeats of the same text, so moving
		/// within a cell does not disturb the show delay.
		/// </summary>
		private string _HintMessage;
		private Point _InfoPosition;
		private bool _ShowCritical;
		/// <summary>
		/// When set, dependencies are drawn with row and column swapped, and mouse results are
		/// swapped back before elements are looked up.
		/// </summary>
		private bool _Reversed;

		/// <summary>
		/// Part of a panel that a point falls in, as returned by HitTestLegend and HitTestMatrix.
		/// </summary>
		private enum HitTestResult
		{
			HeaderLegend = 0,
			LegendCell,
			HeaderMatrix,
			MatrixCell,
			Miss,
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public uDSMGrid()
		{
			this.InitializeComponent();

			// The grid colour is CornflowerBlue passed through RectCell.SetLuminosity with 0.9,
			// and the pen uses that colour passed through again with 0.7.
			_GridColor = RectCell.SetLuminosity(Color.CornflowerBlue, 0.9f);
			_GridPen = new Pen(RectCell.SetLuminosity(_GridColor, 0.7f));
			_InfoBox = new frmHintBox();

			// Without AutoReset each timer fires once per Start, so the show and hide steps never
			// repeat on their own.
			_InfoTimerShow.AutoReset = false;
			_InfoTimerHide.AutoReset = false;

			// Marshals Elapsed onto the control's UI thread, which ShowInfo and HideInfo need
			// because they show and hide a form.
			_InfoTimerShow.SynchronizingObject = this;
			_InfoTimerHide.SynchronizingObject = this;
			_InfoTimerShow.Elapsed += OnInfoTimerShow_Elapsed;
			_InfoTimerHide.Elapsed += OnInfoTimerHide_Elapsed;
		}

		#region Public Properties

		/// <summary>
		/// Access to DSM Project
		/// </summary>
		public DSMProject Project
		{
			get { return _Project; }
			set { SetProject(value); }
		}

		/// <summary>
		/// Access to flag to show critical couplings
		/// </summary>
		public bool ShowCritical
		{
			get { return _ShowCritical; }
			// Only stores the flag; UpdateShowCritical also repaints the matrix.
			set { _ShowCritical = value; }
		}

		/// <summary>
		/// Reversed dependencies to show where data comes from
		/// </summary>
		public bool Reversed
		{
			get {	return _Reversed; }
			set	{ SetReversed( value ); }
		}

		/// <summary>
		/// Setting it rebuilds fonts and cell sizes, then the scroll bars.
		/// </summary>
		public float Scale { get { return _Scale; } set { _Scale = value; SetScale(); SetupDisplay(); } }

		#endregion

		#region Private Methods

		/// <summary>
		/// Stores the project and, when it is not null, rebuilds the order tables and scroll bars.
		/// A null project leaves the old tables in place, but both paint handlers return early on
		/// null.
		/// </summary>
		private void SetProject( DSMProject project )
		{
			_Project = project;
			if (_Project == null) return;

			// Now update sequences & lookups
			UpdateSequence();
			SetupDisplay();
		}

		private void SetReversed( bool value )
		{
			_Reversed = value;
			// Reversed means rows supply the inputs.
			if( _Reversed )
				labelInputs.Text = "Inputs provided by rows";
			else
				labelInputs.Text = "Inputs provided by columns";
			panelMatrix.Invalidate();
		}

		/// <summary>
		/// Update sequencing when the project list of elements changes
		/// or the user changes the sequence
		/// </summary>
		public void UpdateSequence()
		{
			if (_Project == null)
				return;

			// Now update sequences & lookups
			_Sequence = new int[_Project.Count];
			_LookupSequence = new int[_Project.Count];
			_RowGroups = new int[_Project.Count];
			// Each element's Sequence is 1-based. For three elements with Sequence 2, 3, 1,
			// _Sequence becomes [2, 0, 1] and _LookupSequence becomes [1, 2, 0].
			for ( int i = 0; i < _Project.Count; i++ )
			{
				// Elements whose Sequence lies outside 1..Count are skipped and leave their table
				// slots at 0. With duplicate Sequence values, the later element takes the
				// _Sequence slot.
				if (_Project.Elements[i].Sequence > 0 && _Project.Elements[i].Sequence <= _Sequence.Length)
				{
					_Sequence[_Project.Elements[i].Sequence - 1] = i;
					_LookupSequence[i] = _Project.Elements[i].Sequence - 1;
				}
			}

			// Every row goes into group 1, so the legend paints all rows with the odd-group
			// (white) brush.
			for( int irow = 0; irow < _Project.Count; irow++ )
			{
				_RowGroups[irow] = 1;
			}

			panelLegend.Invalidate();
			panelMatrix.Invalidate();
		}

		public void UpdateShowCritical( bool show )
		{
			_ShowCritical = show;
			panelMatrix.Invalidate();
		}

		/// <summary>
		/// Recalculates the sequence of elements after a move
		/// </summary>
		public void UpdateElements()
		{
			if (_Project == null) return;
			// Writes the current display order back into each element as a 1-based Sequence, the
			// inverse of what UpdateSequence reads.
			for (int i = 0; i < _Project.Count; i++)
			{
				_Project.Elements[i].Sequence = _LookupSequence[i] + 1;
			}
		}

		/// <summary>
		/// Initilaises all size (scale) related items
		/// </summary>
		private void SetScale()
		{
			// Each call creates fresh fonts, so the old ones are disposed first.
			if (_HeaderFont != null)
				_HeaderFont.Dispose();
			if (_DrawingFont != null)
				_DrawingFont.Dispose();

			// Set the font and width. Ensure no smaller than a practical level
			_FontHeight = Convert.ToInt32( FONT_HEIGHT * _Scale / 100.0f );
			// Rounded points: scale 100 gives 11, scale 50 gives 6, and scale 20 gives 2.25,
			// rounded to 2. Any result below 3 is set to 2, so zero or negative scales still give
			// a drawable font.
			if (_FontHeight < 3.0f) _FontHeight = 2;
			_DrawingFont = new Font(this.Font.FontFamily, _FontHeight, FontStyle.Regular);
			_HeaderFont = new Font(this.Font.FontFamily, _FontHeight, FontStyle.Bold);

			using (Graphics g = this.CreateGraphics())
			{
				SizeF sz = g.MeasureString("fg", _HeaderFont);
				// The margin is 40% of the measured line height, at least 1. If "fg" measures 18
				// pixels high, the margin is 7 and _HeaderHeight is 7 * 2 + 18 = 32.
				_HeaderCellMargin = Convert.ToInt32(sz.Height * 0.4f );
				if (_HeaderCellMargin < 1) _HeaderCellMargin = 1;
				_HeaderHeight = (_HeaderCellMargin * 2) + (int)sz.Height;
				sz = g.MeasureString("123", _HeaderFont);
				// A column fits a three-digit number plus the margin and one pixel for the grid
				// line.
				_CellWidth = _HeaderCellMargin + (int)sz.Width + 1;
			}

			_LegendBackground?.Dispose();
			_LegendBackground = RectCell.Simple3DCell_BM(_GridColor);
		}

		private void SetupDisplay()
		{
			// Both sizes are zero until SetScale has run, so calls before Load change nothing.
			if (_HeaderHeight == 0 || _CellWidth == 0 || _Project == null)
				return;

			// Whole rows that fit in the matrix panel, header row included.
			int linesToShow = panelMatrix.ClientRectangle.Height / _HeaderHeight;

			// Determine scroll attributes
			if (linesToShow > (_Project.Count + 1) || _Project.Count == 0)
			{
				// When every row fits, panel1 (holding the vertical scroll bar) is hidden and the
				// view snaps to the top.
				panel1.Visible = false;
				_TopRow = 0;
				panelLegend.Invalidate();
				panelMatrix.Invalidate();
			}
			else
			{
				panel1.Visible = true;
				// Docking is applied from the back of the z-order forward. panel1 therefore takes
				// the full-height right strip first, horzScroll takes the bottom of what remains,
				// and panelMatrix, at the front, fills the rest.
				panel1.SendToBack();
				horzScroll.BringToFront();
				panelMatrix.BringToFront();
				// User input can only reach Maximum - LargeChange + 1. With the default
				// LargeChange of 10, the thumb reaches Count - linesToShow + 2, the same bound the
				// clamp below applies to _TopRow.
				vertScroll.Maximum = _Project.Count - linesToShow + 1 + 10;
				if (_TopRow < 0)
					_TopRow = 0;
				else if (_TopRow > (_Project.Count - linesToShow + 2))
					_TopRow = (_Project.Count - linesToShow + 2);
				// Setting Value raises vertScroll_ValueChanged, which copies it back into _TopRow
				// and repaints.
				vertScroll.Value = _TopRow;
				panelLegend.Invalidate();
				panelMatrix.Invalidate();
			}

			// Whole columns that fit; the horizontal bar hides only when every column fits.
			int colsToShow = panelMatrix.ClientRectangle.Width / _CellWidth;
			// Determine scroll attributes
			if (colsToShow >= _Project.Count || _Project.Count == 0)
			{
				horzScroll.Visible = false;
				_LeftCol = 0;
				panelMatrix.Invalidate();
			}
			else
			{
				horzScroll.Visible = true;
				panel1.SendToBack();
				horzScroll.BringToFront();
				panelMatrix.BringToFront();
				// With the default LargeChange of 10, user input reaches Count - colsToShow. For
				// 30 elements and 12 visible columns, Maximum is 27 and the thumb reaches 18,
				// while the clamp below allows 19 when the value is set from code.
				horzScroll.Maximum = _Project.Count - colsToShow + 10 - 1;
				if (_LeftCol < 0)
					_LeftCol = 0;
				else if (_LeftCol > (_Project.Count - colsToShow + 1))
					_LeftCol = (_Project.Count - colsToShow + 1);
				horzScroll.Value = _LeftCol;
				panelMatrix.Invalidate();
			}
		}

		/// <summary>
		/// Paints the header (ID, Name, Seq) and one row per visible element from _TopRow down,
		/// recording each row's bottom edge for hit testing.
		/// </summary>
		private void panelLegend_Paint(object sender, PaintEventArgs e)
		{
			_LegendNameColWidth = panelLegend.Width - (2 * _CellWidth);

			// Nothing to draw
			if (_Project == null)
				return;

			// Body rows that fit, limited by the elements left below _TopRow. With 20 elements,
			// _TopRow 5, a 300 pixel panel and 30 pixel rows, this is min(16, 11) - 1 = 10.
			int rowsToDraw = Math.Min( _Project.Count + 1 - _TopRow, panelLegend.ClientRectangle.Height / _HeaderHeight + 1 ) - 1;
			// Make sure the right hand border fits to the clientrect with 1 line to spare for the legend border
			int cliprectHeight = Math.Min(_HeaderHeight * ( rowsToDraw + 1 ), panelLegend.ClientRectangle.Height - 1 );

			// Corner cell
			RectCell corner = new RectCell( panelLegend.ClientRectangle.Left, panelLegend.ClientRectangle.Top, 
											panelLegend.ClientRectangle.Width - 1, cliprectHeight );
			corner.Alignment = RectCell.TextAlignment.Centre;
			corner.Background = SystemBrushes.Control;
			corner.Padding = 2;
			corner.TextBrush = Brushes.Black;
			corner.Font = _DrawingFont;
			corner.TextJustify = RectCell.TextJustification.Left;
			corner.Color = _GridPen;

			// Create headers
			RectCell id = new RectCell( corner );
			id.Height = _HeaderHeight;
			id.Width = _CellWidth;
			id.BackgroundImage = _LegendBackground;
			id.Text = "ID";
			// Header cells are chained left to right (ID, then Name, then Seq), each stacked
			// against the previous one.
			RectCell name = new RectCell( id, RectCell.StackDir.Right );
			name.Height = _HeaderHeight;
			name.Width = _LegendNameColWidth;
			name.BackgroundImage = _LegendBackground;
			name.Text = "Name";
			RectCell seq = new RectCell( name, RectCell.StackDir.Right );
			seq.Width = _CellWidth;
			seq.Text = "Seq";
			seq.TextJustify = RectCell.TextJustification.Centre;
			corner.Draw( e.Graphics, RectCell.CELL_DRAW_ALL );
			id.Draw( e.Graphics, RectCell.CELL_DRAW_ALL );
			name.Draw( e.Graphics, RectCell.CELL_DRAW_ALL );
			seq.Draw( e.Graphics, RectCell.CELL_DRAW_ALL );

			// A vertical line from the bottom of the Seq header to the bottom of the outer frame
			// separates the Seq column for all body rows.
			e.Graphics.DrawLine( _GridPen, seq.Left, seq.Bottom, seq.Left, corner.Bottom );

			// Create body cells
			RectCell bodyName = new RectCell( name, RectCell.StackDir.Bottom );
			bodyName.Alignment = RectCell.TextAlignment.Centre;
			// Brushes.White is a shared system brush and is not disposed; the three brushes made
			// here are disposed in the finally block.
			Brush white = Brushes.White;
			Brush blue = new SolidBrush( RectCell.ScaleLuminosity(Color.AliceBlue, 1.02f ) );
			Brush whiteSel = new SolidBrush( RectCell.ScaleLuminosity(Color.White, 0.8f));
			Brush blueSel = new SolidBrush(RectCell.ScaleLuminosity(Color.AliceBlue, 0.8f));
			try
			{
				bodyName.BackgroundImage = null;
				RectCell bodySeq = new RectCell( seq, RectCell.StackDir.Bottom );
				bodySeq.Background = Brushes.White;
				RectCell bodyId = new RectCell( id, RectCell.StackDir.Bottom );
				bodyId.BackgroundImage = null;
				bodyId.Background = Brushes.White;
				_LegendRowsY.Clear();
				// The first entry is the header bottom, so entry i above 0 is the bottom of
				// visible row i - 1.
				_LegendRowsY.Add( _HeaderHeight );

				for (int irow = 0; irow < Math.Min(rowsToDraw, _Project.Count - _TopRow); irow++)
				{
					Brush brush;
					// Odd groups use white and even groups light blue; the selected row takes a
					// darker variant of its group's colour.
					if (_RowGroups[irow + _TopRow] % 2 == 1)
					{
						brush = white;
						if (irow + _TopRow == _SelectedRow)
							brush = whiteSel;
					}
					else
					{
						brush = blue;
						if (irow + _TopRow == _SelectedRow)
							brush = blueSel;
					}
					bodyName.Background = brush;
					bodyName.Text = _Project.Elements[_Sequence[irow + _TopRow]].Name;
					bodyName.Top = name.Bottom + irow * _HeaderHeight;
					bodyName.Italics = _Project.Elements[_Sequence[irow + _TopRow]].Integration;
					bodyName.Draw(e.Graphics, RectCell.CELL_DRAW_BOTTOM);
					// Seq shows the 1-based display position and ID shows the element's own
					// 1-based Index, so the two differ once rows have been reordered.
					bodySeq.Text = (irow + 1 + _TopRow).ToString();
					bodySeq.Top = name.Bottom + irow * _HeaderHeight;
					bodyId.Text = ( _Project.Elements[_Sequence[irow + _TopRow]].Index + 1).ToString();
					bodyId.Top = name.Bottom + irow * _HeaderHeight;
					bodyId.Background = brush;
					bodySeq.Draw( e.Graphics, RectCell.CELL_DRAW_LEFT | RectCell.CELL_DRAW_BOTTOM );
					bodyId.Draw( e.Graphics, RectCell.CELL_DRAW_LEFT | RectCell.CELL_DRAW_BOTTOM );
					_LegendRowsY.Add( bodyName.Bottom );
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
		/// Paints the matrix in layers: block shading, the numbered header row, body cells shaded
		/// by diagonal, integration, selection and parallel shading, then a mark for each visible
		/// dependency. Each column's right edge is stored in _MatrixColsX.
		/// </summary>
		private void panelMatrix_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			// Nothing to draw
			if (_Project == null)
				return;

			// Columns include one partly visible column at the right edge, limited by the elements
			// right of _LeftCol.
			int colsToDraw = Math.Min( _Project.Count - _LeftCol, panelMatrix.ClientRectangle.Width / _CellWidth + 1 );
			int rowsToDraw = Math.Min( _Project.Count + 1 - _TopRow, panelMatrix.ClientRectangle.Height / _HeaderHeight + 1 ) - 1;
			// Make sure the right hand border fits to the clientrect with 1 line to spare for the legend border
			int cliprectHeight = Math.Min(_HeaderHeight * (rowsToDraw + 1 ), panelMatrix.ClientRectangle.Height - 1 );
			// Painted cells cover this rectangle. The rest of the panel is filled with the control
			// colour, so drawing left over from earlier scroll positions is cleared.
			int cliprectWidth = Math.Min(_CellWidth * colsToDraw, panelMatrix.ClientRectangle.Width - 1);

			// Fill the area of the cells with white
			if (colsToDraw > 0 && rowsToDraw > 0)
				e.Graphics.FillRectangle(Brushes.White, new Rectangle(0, 0, cliprectWidth, cliprectHeight));
			// Clear the cliprect area around the cells 
			if (cliprectWidth < panelMatrix.ClientRectangle.Width)
				e.Graphics.FillRectangle(SystemBrushes.Control, new Rectangle(cliprectWidth, 0,
																			panelMatrix.ClientRectangle.Width - cliprectWidth,
																			panelMatrix.ClientRectangle.Height));
			if (cliprectHeight < panelMatrix.ClientRectangle.Height)
				e.Graphics.FillRectangle(SystemBrushes.Control, new Rectangle(0, cliprectHeight,
																			cliprectWidth,
																			panelMatrix.ClientRectangle.Height - cliprectHeight));

			// Top row corner
			RectCell template = new RectCell( new Rectangle(panelMatrix.ClientRectangle.Left, panel2.ClientRectangle.Top, 
															_CellWidth, _HeaderHeight ));
			template.Alignment = RectCell.TextAlignment.Centre;
			template.BackgroundImage = _LegendBackground;
			template.Padding = 2;
			template.TextBrush = Brushes.Black;
			template.Font = _DrawingFont;
			template.TextJustify = RectCell.TextJustification.Centre;
			template.Color = _GridPen;

			// Highlite any block matrices
			for( int irow = 0; irow < _Project.Count; irow++ )
			{
				int irowend = irow;
				// Extends the run while the next display position has the same Block value. A run
				// of two or more with a non-zero Block is shaded as one square on the diagonal.
				// For example, positions 3 to 5 with _LeftCol 0 and _TopRow 1 give a square at
				// column 3, body row 2, three cells wide and high.
				while( irowend < _Project.Count - 1 && _Project.Elements[_Sequence[irowend]].Block == _Project.Elements[_Sequence[irowend+1]].Block )
					irowend++;
				if( irowend > irow && _Project.Elements[_Sequence[irow]].Block != 0 )
				{
					int col = irow - _LeftCol;
					int row = irow - _TopRow;
					Rectangle block = new Rectangle(
						panelMatrix.Left + col * _CellWidth,
						panelMatrix.Top + (row + 1) * _HeaderHeight,
						_CellWidth * (irowend-irow+1),
						_HeaderHeight * (irowend-irow+1));

					e.Graphics.FillRectangle( Brushes.LightPink, block );
					// Skips the rest of the run; the loop's increment then moves to the position
					// after it.
					irow = irowend; // Continue after the end of this block
				}
			}

			// Header row of matrix
			_MatrixColsX.Clear();
			for (int icol = 0; icol < colsToDraw; icol++)
			{
				// Header numbers are 1-based display positions, not element IDs.
				template.Text = (icol+1 + _LeftCol).ToString();
				template.Left = panel2.ClientRectangle.Left + (icol * _CellWidth);
				template.Draw(e.Graphics, RectCell.CELL_DRAW_ALL);
				// Each column's right border runs from the header down to the bottom of the
				// painted area.
				e.Graphics.DrawLine( _GridPen, template.Right, template.Bottom, template.Right, cliprectHeight);
				_MatrixColsX.Add( template.Right );
			}

			// Outside the header row, draw the cells
			Brush black = new SolidBrush(RectCell.ScaleLuminosity(Color.Black, 0.9f));
			Brush aliceBlue = new SolidBrush(RectCell.ScaleLuminosity(Color.AliceBlue, 0.95f));
			Brush white = Brushes.White;
			Brush cornflowerBlue = new SolidBrush(Color.CornflowerBlue);
			Brush skyBlue = new SolidBrush(Color.LightSkyBlue);
			Brush whiteSel = new SolidBrush(RectCell.ScaleLuminosity(Color.White, 0.8f));
			try
			{
				for (int irow = 0; irow < rowsToDraw; irow++)
				{
					// Bottom edge of body row irow; body row 0 starts one header height down.
					int y = _HeaderHeight * (irow + 2);
					e.Graphics.DrawLine(_GridPen, panelMatrix.Left, y, cliprectWidth, y);
					for (int icol = 0; icol < colsToDraw; icol++)
					{
						Rectangle cell = new Rectangle(
							panelMatrix.Left + icol * _CellWidth + 1,
							panelMatrix.Top + (irow + 1) * _HeaderHeight + 1,
							_CellWidth - 1,
							_HeaderHeight - 1);
						// Visible cell (irow, icol) maps to display positions irow + _TopRow and
						// icol + _LeftCol, then through _Sequence to elements.
						IElement colEle = _Project.Elements[_Sequence[icol + _LeftCol]];
						IElement rowEle = _Project.Elements[_Sequence[irow + _TopRow]];
						// Adding highlites for upper diag
						Brush brush;

						// Shading priority: the diagonal first, then any integration element, then
						// the selected row or column, then the row element's ParallelShading of 1
						// or 2, otherwise white.
						if (irow + _TopRow == icol + _LeftCol)
						{
							brush = black;
						}
						else if (rowEle.Integration || colEle.Integration)
						{
							brush = aliceBlue;
						}
						else if (irow + _TopRow == _SelectedRow || icol + _LeftCol == _SelectedCol)
						{
							brush = whiteSel;
						}
						else if (_Project.Elements[_Sequence[irow + _TopRow]].ParallelShading == 1)
						{
							brush = cornflowerBlue;
						}
						else if (_Project.Elements[_Sequence[irow + _TopRow]].ParallelShading == 2)
						{
							brush = skyBlue;
						}
						else
						{
							brush = white;
						}
	
						// White cells are left unfilled, so the white background and any pink
						// block shading beneath them stay visible.
						if (brush != Brushes.White)
							e.Graphics.FillRectangle(brush, cell);

						// Draw the element number on the diagonal
						if (irow + _TopRow == icol + _LeftCol)
						{
							// Diagonal cells show the element's 1-based Index in white on the dark
							// fill.
							StringFormat stringFormat = new StringFormat();
							stringFormat.Alignment = StringAlignment.Center;
							stringFormat.LineAlignment = StringAlignment.Center;
							e.Graphics.DrawString((colEle.Index + 1).ToString(),
													_DrawingFont,
													Brushes.White,
													cell, stringFormat);
							stringFormat.Dispose();
						}
					}
				}

				// Draw couplings
				foreach (IElement element in _Project.Elements)
				{
					// Every dependency of every element is visited. Each is placed by the display
					// positions of its Element (column) and Source (row), offset by the scroll
					// position.
					foreach (IDependency dependency in element.Dependencies)
					{
						// Convert element index to a sequence
						int icol = _LookupSequence[dependency.Element.Index] - _LeftCol;
						int irow = _LookupSequence[dependency.Source.Index] - _TopRow;

						// Shift the dependencies if required
						if( Reversed )
						{
							// Reversed mode swaps the two positions, which mirrors each mark
							// across the diagonal.
							icol = _LookupSequence[dependency.Source.Index] - _LeftCol;
							irow = _LookupSequence[dependency.Element.Index] - _TopRow;
						}

						// Marks outside the visible window are skipped; positions above or left of
						// the scroll origin come out negative.
						if (icol > -1 && icol < colsToDraw && irow > -1 && irow < rowsToDraw)
						{
							// Draw the dependency as a circle centred in the cell
							Rectangle cell = new Rectangle(
								panelMatrix.Left + icol * _CellWidth + _CellWidth / 2 - _HeaderHeight / 4,
								panelMatrix.Top + (irow + 1) * _HeaderHeight + _HeaderHeight / 2 - _HeaderHeight / 4,
								_HeaderHeight / 2,
								_HeaderHeight / 2);

							// The whole-cell rectangle for the critical tint is inset one pixel
							// inside the grid lines. The circle above is half a row high and
							// centred in the cell.
							Rectangle overlay = new Rectangle(
								panelMatrix.Left + icol * _CellWidth + 1,
								panelMatrix.Top + (irow + 1) * _HeaderHeight + 1,
								_CellWidth - 1,
								_HeaderHeight - 1);

							// Torn dependencies get only a red outline; all others get a filled
							// black circle.
							if (dependency.Torn)
							{
								e.Graphics.DrawEllipse(Pens.Red, cell);
							}
							else
							{
								// With critical shown, scores above 0.1 tint the cell red using
								// 0.4 + Score * 0.6 through RectCell.ScaleLuminosity; a score of
								// 0.5 gives 0.7.
								if (_ShowCritical && !dependency.Torn && dependency.Score > 0.1)
								{
									using (Brush fillBrush = new SolidBrush(RectCell.ScaleLuminosity(Color.Red,
												(float)(0.4 + dependency.Score * 0.6))))
									{
										e.Graphics.FillRectangle(fillBrush, overlay);
									}
								}
								e.Graphics.DrawEllipse(Pens.Black, cell);
								e.Graphics.FillEllipse(Brushes.Black, cell);
							}
						}
					}
				}
			}
			finally
			{
				whiteSel.Dispose();
				cornflowerBlue.Dispose();
				skyBlue.Dispose();
				aliceBlue.Dispose();
				black.Dispose();
			}
		}

		/// <summary>
		/// Maps a legend point to a part and, for body rows, an absolute display row. icol is 0
		/// left of _LegendNameColWidth and 1 from there on. The method reads the edges stored by
		/// the last legend paint.
		/// </summary>
		private HitTestResult HitTestLegend(int x, int y, out int icol, out int irow)
		{
			irow = -1;
			icol = -1;

			// Fewer than two edges means no body row was painted. Points below the last painted
			// row miss.
			if (_LegendRowsY.Count < 2 || y > _LegendRowsY[_LegendRowsY.Count-1])
				return HitTestResult.Miss;
			else if (y < _LegendRowsY[0] && x < _LegendNameColWidth )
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
				for (int irowit = 1; irowit < _LegendRowsY.Count; irowit++)
				{
					// The first stored edge below the point picks the row. With edges [30, 60,
					// 90], _TopRow 4 and y = 70, irowit is 2, giving row 5.
					if (y < _LegendRowsY[irowit])
					{
						irow = irowit - 1 + _TopRow;
						if (x < _LegendNameColWidth)
							icol = 0;
						else
							icol = 1;
						return HitTestResult.LegendCell;
					}
				}
				return HitTestResult.Miss;
			}
		}

		/// <summary>
		/// Maps a matrix point to an absolute display column and row. Columns come from the edges
		/// of the matrix paint and rows from the edges of the legend paint; both panels share the
		/// header height and row origin.
		/// </summary>
		private HitTestResult HitTestMatrix(int x, int y, out int icol, out int irow)
		{
			irow = -1;
			icol = -1;

			// Points at or right of the last painted column's edge, or below the last painted row,
			// miss.
			if (_LegendRowsY.Count < 2 || _MatrixColsX.Count < 1 || y > _LegendRowsY[_LegendRowsY.Count - 1] || x >= _MatrixColsX[_MatrixColsX.Count-1])
				return HitTestResult.Miss;
			else
			{
				// Calc the column first
				for (int icolIt = 0; icolIt < _MatrixColsX.Count; icolIt++)
				{
					// icol becomes the absolute column (with _LeftCol added).
					if (x < _MatrixColsX[icolIt] )
					{
						// The column is resolved before the row, so a header hit still carries its
						// column while irow stays -1.
						icol = icolIt + _LeftCol;
						break;
					}
				}

				// Calc the row
				if (y < _LegendRowsY[0])
					return HitTestResult.HeaderMatrix;
				else
				{
					for (int irowIt = 1; irowIt < _LegendRowsY.Count; irowIt++)
					{
						if (y < _LegendRowsY[irowIt])
						{
							irow = irowIt - 1 + _TopRow;
							return HitTestResult.MatrixCell;
						}
					}
					return HitTestResult.Miss;
				}
			}
		}

		private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
		{
			panelLegend.Invalidate();
			panelMatrix.Invalidate();
			// Keeps panel7 as wide as the legend side, so the label panel beside it lines up over
			// the matrix.
			panel7.Width = splitContainer1.Panel1.Width;
		}

		private void panel4_Resize(object sender, EventArgs e)
		{
			labelInputs.Left = (panel4.Width - labelInputs.Width) / 2;
			panel4.Invalidate();
		}

		private void uDSMGrid_Load(object sender, EventArgs e)
		{
			// SetScale measures text with the control's Graphics, and SetupDisplay needs the sizes
			// it produces, so the two must run in this order.
			SetScale();
			SetupDisplay();
		}

		private void uDSMGrid_Resize(object sender, EventArgs e)
		{
			SetupDisplay();
			this.Invalidate();
		}

		private void vertScroll_ValueChanged(object sender, EventArgs e)
		{
			// Scroll values map directly to the first visible display row, as the horizontal bar's
			// do to _LeftCol.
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

		private void horzScroll_ValueChanged(object sender, EventArgs e)
		{
			_LeftCol = horzScroll.Value;
			if (_LeftCol < 0)
				_LeftCol = 0;
			panelMatrix.Invalidate();
		}

		/// <summary>
		/// A right click on a body cell records the clicked positions and elements and opens the
		/// matrix menu. A left click on a cell selects its row and column. Any other click closes
		/// the menu if it is open.
		/// </summary>
		private void panelMatrix_MouseClick(object sender, MouseEventArgs e)
		{
			HideInfo();

			int irow, icol;
			HitTestResult result = HitTestMatrix(e.X, e.Y, out icol, out irow);

			// For the menu, set the menu rows & StripMenu dependency if right click
			if (e.Button == System.Windows.Forms.MouseButtons.Right && result == HitTestResult.MatrixCell)
			{
				_MenuRow = irow;
				_MenuCol = icol;
				// In reversed mode the drawn row and column are swapped. They are swapped back
				// here, so the element pair is addressed in the orientation the paint uses for
				// Source and Element.
				if (_Reversed)
				{
					_MenuRow = icol;
					_MenuCol = irow;
				}
				_RowElement = _Project.Elements[_Sequence[_MenuRow]];
				_ColElement = _Project.Elements[_Sequence[_MenuCol]];
				// Null when the pair has no dependency, which decides which dependency items the
				// menu enables.
				_MenuDep = _RowElement.GetDependency(_ColElement);
				contextMenuStrip1.Show(panelMatrix, e.Location);
			}
			else
			{
				if (contextMenuStrip1.Visible)
					contextMenuStrip1.Close();

				if (e.Button == System.Windows.Forms.MouseButtons.Left && result == HitTestResult.MatrixCell)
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
		/// A right click on a legend row opens the row menu for that element. _RowElement and
		/// _ColElement both point at it, so the row menu acts on one element.
		/// </summary>
		private void panelLegend_MouseClick(object sender, MouseEventArgs e)
		{
			HideInfo();

			int irow, icol;
			HitTestResult result = HitTestLegend(e.X, e.Y, out icol, out irow);

			// For the menu, set the menu rows
			if (e.Button == System.Windows.Forms.MouseButtons.Right && result == HitTestResult.LegendCell)
			{
				_MenuRow = irow;
				// _MenuCol receives the legend column (0 or 1), not a matrix position.
				_MenuCol = icol;
				_RowElement = _Project.Elements[_Sequence[_MenuRow]];
				_ColElement = _Project.Elements[_Sequence[_MenuRow]];
				contextMenuStrip2.Show(panelLegend, e.Location);
			}
		}

		/// <summary>
		/// Tracks the cell or header under the pointer for highlighting and queues a hint. An
		/// off-diagonal cell names both elements, with the simplification score added when the
		/// dependency's score is positive. A header cell names its column's element. Leaving both
		/// clears the highlight and any hint.
		/// </summary>
		private void panelMatrix_MouseMove(object sender, MouseEventArgs e)
		{
			int irow, icol;
			HitTestResult result = HitTestMatrix(e.X, e.Y, out icol, out irow);

			if (icol > -1 && irow > -1 && result == HitTestResult.MatrixCell)
			{
				// Set upper diag highlite
				if (_HighliteCol != icol || _HighliteRow != irow)
				{
					// Repaints only when the hovered cell changes, and closes any open matrix menu
					// because the pointer has moved to another cell.
					_HighliteCol = icol;
					_HighliteRow = irow;
					panelMatrix.Invalidate();
					panelLegend.Invalidate();
					if (contextMenuStrip1.Visible)
						contextMenuStrip1.Close();
				}

				IElement row;
				IElement col;
				IDependency dependency;

				// Need to adopt the correct lookup based on which direction the arrow goes.
				if (Reversed)
				{
					// Swapping back makes irow and icol address the pair in normal orientation
					// before the dependency lookup, matching the right-click handler.
					int tmp = icol;
					icol = irow;
					irow = tmp;
				}

				// Look up the row and column elements
				row = _Project.Elements[_Sequence[irow]];
				col = _Project.Elements[_Sequence[icol]];
				dependency = row.GetDependency(col);
				
				// Show popup help if there is a depend
				if( irow != icol && irow < _Sequence.Length && icol < _Sequence.Length )
				{
					// The score is shown as a whole percentage, so 0.42 reads as 42%.
					if( dependency != null && dependency.Score > 0 )
						SetHint( e.Location, $@"{_Project.Elements[_Sequence[irow]].Name} depends on {_Project.Elements[_Sequence[icol]].Name}. Simplification score {dependency.Score * 100.0:F0}% ");
					else
						SetHint( e.Location, $@"{_Project.Elements[_Sequence[irow]].Name} depends on {_Project.Elements[_Sequence[icol]].Name}");
				}
				else
					HideInfo();
			}
			else if (icol > -1 && result == HitTestResult.HeaderMatrix)
			{
				// Show popup help
				SetHint( e.Location, _Project.Elements[_Sequence[icol]].Name );

				// Set header highlite
				if (_HighliteCol != icol)
				{
					_HighliteCol = icol;
					panelMatrix.Invalidate();
					if (contextMenuStrip1.Visible)
						contextMenuStrip1.Close();
				}
			}
			else if (_HighliteCol != -1 || _HighliteRow != -1)
			{

				// Clear highlie
				_InfoTimerShow.Stop();
				_HighliteRow = -1;
				_HighliteCol = -1;
				panelMatrix.Invalidate();
				panelLegend.Invalidate();
				HideInfo();
			}

			// While the show delay runs, the popup position follows the pointer, 10 pixels right
			// and 20 pixels up.
			if (_InfoTimerShow.Enabled)
				_InfoPosition = new Point(e.Location.X+10, e.Location.Y-20);
		}

		/// <summary>
		/// Highlights the legend row under the pointer and always hides the hint, so hints appear
		/// only over the matrix.
		/// </summary>
		private void panelLegend_MouseMove(object sender, MouseEventArgs e)
		{
			int irow, icol;
			HitTestResult result = HitTestLegend(e.X, e.Y, out icol, out irow);

			if (result == HitTestResult.LegendCell)
			{
				// Set highlite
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
				// Clear highlite
				_HighliteRow = -1;
				_HighliteCol = -1;
				panelMatrix.Invalidate();
				panelLegend.Invalidate();
			}
			HideInfo();
		}

		/// <summary>
		/// Starts the show delay when the pointer rests over a highlighted cell or header;
		/// otherwise the popup is hidden.
		/// </summary>
		private void panelMatrix_MouseHover(object sender, EventArgs e)
		{
			// Have to start the timer only if we are hovering over highlited area
			if (_HighliteCol != -1 || _HighliteRow != -1)
			{
				_InfoTimerShow.Start();
				_InfoTimerHide.Stop();
			}
			else
				_InfoBox.Visible = false;
		}

		/// <summary>
		/// Queues a hint for later display: stores the text and position, starts the show timer and
		/// hides any visible hint. Repeated calls with unchanged text return at once.
		/// </summary>
		private void SetHint( Point position, string text )
		{
			if (_HintMessage == text)
				return;

			_InfoPosition = new Point(position.X+5, position.Y-15);
			_HintMessage = text;
			_InfoTimerShow.Start();
			_InfoTimerHide.Stop();
			_InfoBox.Visible = false;
		}

		/// <summary>
		/// Called when the show delay elapses. Shows the hint at _InfoPosition relative to
		/// panelMatrix and starts the hide delay.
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
		/// Stops both timers and hides the popup. _HintMessage is kept, so later SetHint calls with
		/// the same text do nothing until the text changes.
		/// </summary>
		public void HideInfo()
		{
			_InfoTimerHide.Stop();
			_InfoTimerShow.Stop();
			if( _InfoBox.Visible )
				_InfoBox.Hide();
		}

		private void OnInfoTimerShow_Elapsed( object source, System.Timers.ElapsedEventArgs e )
		{
			ShowInfo();
		}

		private void OnInfoTimerHide_Elapsed( object source, System.Timers.ElapsedEventArgs e )
		{
			HideInfo();
		}

		private void uDSMGrid_MouseLeave( object sender, EventArgs e )
		{
			// Leaving the control stops both timers and hides any hint.
			HideInfo();
		}

		/// <summary>
		/// Swaps the element at _MenuRow with the one above; both context menus use this handler.
		/// Both order tables and each element's Sequence change together, so the tables stay
		/// inverse. With _Sequence [2, 0, 1] and _MenuRow 1, elements 2 and 0 trade positions:
		/// their _LookupSequence entries become 1 and 0, their Sequence values become 2 and 1, and
		/// _Sequence becomes [0, 2, 1].
		/// </summary>
		private void mnuMoveUp_Click(object sender, EventArgs e)
		{
			if (_MenuRow < 1)
				return;

			// Exchange sequence ID in the lookup table
			int tmp = _LookupSequence[_Sequence[_MenuRow - 1]];
			_LookupSequence[_Sequence[_MenuRow - 1]] = _LookupSequence[_Sequence[_MenuRow]];
			_Project[_Sequence[_MenuRow - 1]].Sequence = _LookupSequence[_Sequence[_MenuRow]] + 1;
			_LookupSequence[_Sequence[_MenuRow]] = tmp;
			_Project[_Sequence[_MenuRow]].Sequence = tmp + 1;

			// And the two elements
			tmp = _Sequence[_MenuRow - 1];
			_Sequence[_MenuRow - 1] = _Sequence[_MenuRow];
			_Sequence[_MenuRow] = tmp;

			// Block runs depend on display order, so block grouping on the project is cleared
			// after a move.
			_Project.ClearBlocks();

			_Project.Updated = true;
			panelLegend.Invalidate();
			panelMatrix.Invalidate();
		}

		/// <summary>
		/// Mirror of mnuMoveUp_Click that swaps with the row below; on the last row it returns
		/// unchanged.
		/// </summary>
		private void mnuMoveDown_Click(object sender, EventArgs e)
		{
			if (_MenuRow > _Project.Count - 2)
				return;

			// Exchange sequence ID in the lookup table
			int tmp = _LookupSequence[_Sequence[_MenuRow]];
			_LookupSequence[_Sequence[_MenuRow]] = _LookupSequence[_Sequence[_MenuRow + 1]];
			_Project[_Sequence[_MenuRow]].Sequence = _LookupSequence[_Sequence[_MenuRow + 1]] + 1;
			_LookupSequence[_Sequence[_MenuRow + 1]] = tmp;
			_Project[_Sequence[_MenuRow + 1]].Sequence = tmp + 1;

			// And the two elements
			tmp = _Sequence[_MenuRow];
			_Sequence[_MenuRow] = _Sequence[_MenuRow + 1];
			_Sequence[_MenuRow + 1] = tmp;

			_Project.ClearBlocks();

			_Project.Updated = true;
			panelLegend.Invalidate();
			panelMatrix.Invalidate();
		}

		/// <summary>
		/// Sets each item's enabled and checked state from the pair recorded by the right click.
		/// Returns without changes when no right click has set _MenuRow.
		/// </summary>
		private void contextMenuStrip1_Opening( object sender, CancelEventArgs e )
		{
			if (_MenuRow < 0)
				return;

			_InfoTimerHide.Stop();
			_InfoTimerShow.Stop();

			mnuMoveUp.Enabled = _MenuRow > 0;
			mnuMoveDown.Enabled = _MenuRow < (_Project.Count - 1);
			// Add is offered only where no dependency exists; remove and activation are offered
			// only where one does. The activation check shows whether the dependency is not torn.
			mnuAddDepend.Enabled = _MenuDep == null;
			mnuClearDepend.Enabled = _MenuDep != null;
			mnuEnableDepend.Enabled = _MenuDep != null;
			mnuEnableDepend.Checked = _MenuDep != null && !_MenuDep.Torn;
			mnuIntegration.Enabled = _RowElement != null;
			mnuIntegration.Checked = _RowElement != null && _RowElement.Integration;
			// A diagonal cell pairs an element with itself, so adding is disabled there.
			mnuAddDepend.Enabled &= !(_RowElement == _ColElement);

		}

		/// <summary>
		/// Runs on every close, whether an item was clicked or the menu was dismissed. Writes the
		/// integration check to the row element and the inverse of the activation check to the
		/// dependency's Torn flag, then repaints.
		/// </summary>
		private void contextMenuStrip1_Closing( object sender, ToolStripDropDownClosingEventArgs e )
		{
			if( _RowElement != null )
				_RowElement.Integration = mnuIntegration.Checked;

			if( _MenuDep != null)
				_MenuDep.Torn = !mnuEnableDepend.Checked;

			panelMatrix.Invalidate();
		}

		/// <summary>
		/// Same as contextMenuStrip1_Opening, for the legend menu, which has only the move and
		/// integration items.
		/// </summary>
		private void contextMenuStrip2_Opening( object sender, System.ComponentModel.CancelEventArgs e )
		{
			if (_MenuRow < 0)
				return;

			_InfoTimerHide.Stop();
			_InfoTimerShow.Stop();

			mnuMoveRowUp.Enabled = _MenuRow > 0;
			mnuMoveRowDown.Enabled = _MenuRow < (_Project.Count - 1);
			mnuIntegrationRow.Enabled = _RowElement != null;
			mnuIntegrationRow.Checked = _RowElement != null && _RowElement.Integration;
		}

		private void contextMenuStrip2_Closing( object sender, ToolStripDropDownClosingEventArgs e )
		{
			// Clear the hightlite
			panelMatrix.Invalidate();
			panelLegend.Invalidate();
		}

		/// <summary>
		/// Calls AddDependency on the row element with the column element and an argument of 1,
		/// then clears blocks and marks the project changed.
		/// </summary>
		private void mnuAddDepend_Click(object sender, EventArgs e)
		{
			// Onlly act if we have good hit test elements
			if (_RowElement == _ColElement)
				return;
			_RowElement.AddDependency(_ColElement, 1);
			_Project.ClearBlocks();
			_Project.Updated = true;
			panelMatrix.Invalidate();
		}

		/// <summary>
		/// Removes the recorded dependency; the matrix is repainted even when there was none.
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
		/// CheckOnClick has already flipped the item before Click runs, so the new check state is
		/// written to the row element.
		/// </summary>
		private void mnuIntegration_Click( object sender, EventArgs e )
		{
			if( _RowElement != null )
			{
				_RowElement.Integration = mnuIntegration.Checked;
				_Project.ClearBlocks();
				_Project.Updated = true;
			}
		}

		/// <summary>
		/// Same as mnuIntegration_Click, for the legend menu's item.
		/// </summary>
		private void mnuIntegrationRow_Click( object sender, EventArgs e )
		{
			if (_RowElement != null)
			{
				_RowElement.Integration = mnuIntegrationRow.Checked;
				_Project.ClearBlocks();
				_Project.Updated = true;
			}
		}

		/// <summary>
		/// Copies the item's check state into the dependency's Torn flag. The item is not
		/// CheckOnClick, so its check is the one set when the menu opened.
		/// </summary>
		private void mnuEnableDepend_Click( object sender, EventArgs e )
		{
			if( _MenuDep != null )
			{
				_MenuDep.Torn = mnuEnableDepend.Checked;
				_Project.ClearBlocks();
				_Project.Updated = true;
			}
		}

		#endregion
	}
}
