/*
 * Lays out and paints rectangular cells. Constructors either take an explicit rectangle or derive
 * one from an existing cell, stacking beside it or nesting inside it, and copy its padding, text
 * placement, pen, brushes, image, font and text brush. Draw fills the inset interior with a
 * background image or brush and places unwrapped text by justification and alignment. It then
 * draws the border sides chosen by bit flags. Static helpers scale colour luminosity through
 * HSLColor and build a small shaded bitmap.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace DSMReferenceApp
{
    public class RectCell
    {
        public enum StackDir { Left, Right, Top, Bottom, Child };
        public enum TextJustification { Left, Centre, Right };
        public enum TextAlignment { Top, Centre, Bottom };

        /// <summary>
        /// Edge flags for Draw, combined with bitwise OR: CELL_DRAW_ALL sets all four bits and
        /// CELL_DRAW_BOTTOM_RIGHT (0xc) is RIGHT | BOTTOM.
        /// </summary>
        public const int CELL_DRAW_LEFT = 0x1;
        public const int CELL_DRAW_TOP = 0x2;
        public const int CELL_DRAW_RIGHT = 0x4;
        public const int CELL_DRAW_BOTTOM = 0x8;
        public const int CELL_DRAW_ALL = 0xf;
        public const int CELL_DRAW_BOTTOM_RIGHT = 0xc;


        #region Data Members

        /// <summary>
        /// These are the defaults for a cell built from a rectangle; a cell built from another cell
        /// overwrites them with the source cell's values. Font and TextBrush have no default, so a
        /// cell with text needs them set before Draw.
        /// </summary>
        int _Padding = 2;
        TextJustification _TextJustify = TextJustification.Left;
        TextAlignment _TextAlignment = TextAlignment.Centre;
        Pen _Color = Pens.DarkBlue;
        Brush _BackgroundColor = Brushes.LightBlue;
        Bitmap _BackImage = null;

        #endregion

        #region Constructors & Init

        public RectCell(Rectangle rect)
        {
            _Rect = rect;
        }

        public RectCell(int left, int top, int width, int height)
        {
            _Rect = new Rectangle(left, top, width, height);
        }

        /// <summary>
        /// Shrinks rect by the four margins: rect (0, 0, 100, 50) with margins 5, 5, 2, 2 gives (5,
        /// 2, 90, 46).
        /// </summary>
        public RectCell(Rectangle rect, int leftmargin, int rightmargin, int topmargin, int bottommargin)
        {
            _Rect = new Rectangle(rect.Left + leftmargin, rect.Top + topmargin, rect.Width - leftmargin - rightmargin, rect.Height - topmargin - bottommargin);
        }

        /// <summary>
        /// Child cell that fills the source cell, with no padding.
        /// </summary>
        public RectCell(RectCell rectCell)
            : this(rectCell, StackDir.Child, 0, 0)
        {
        }

        public RectCell(RectCell rectCell, StackDir stack)
            : this(rectCell, stack, 0, 0)
        {
        }

        public RectCell(RectCell rectCell, StackDir stack, int size)
            : this(rectCell, stack, size, 0)
        {
        }

        /// <summary>
        /// Child places the new rectangle inside rectCell, inset by padding on the left, right and
        /// top; a positive size sets its height, otherwise it is inset on all four sides. Left,
        /// Right, Top and Bottom place it outside rectCell with a gap of padding, sharing the side
        /// that runs along it. A positive size sets the width or height away from rectCell,
        /// otherwise rectCell's own is reused. Example: rectCell (10, 20, 100, 30), Right, size 40,
        /// padding 5 gives (115, 20, 40, 30).
        /// </summary>
        public RectCell(RectCell rectCell, StackDir stack, int size, int padding)
        {
            switch (stack)
            {
                case StackDir.Child:
                    if (size > 0)
                        _Rect = new Rectangle(rectCell._Rect.Left + padding, rectCell._Rect.Top + padding, rectCell._Rect.Width - 2*padding, size);
                    else
                        _Rect = new Rectangle(rectCell._Rect.Left + padding, rectCell._Rect.Top + padding, rectCell._Rect.Width - 2*padding, rectCell._Rect.Height - 2*padding);
                    break;
                case StackDir.Left:
                    if (size > 0)
                        _Rect = new Rectangle(rectCell._Rect.Left - padding - size, rectCell._Rect.Top, size, rectCell._Rect.Height);
                    else
                        _Rect = new Rectangle(rectCell._Rect.Left - padding - rectCell._Rect.Width, rectCell._Rect.Top, rectCell._Rect.Width, rectCell._Rect.Height);
                    break;
                case StackDir.Right:
                    if (size > 0)
                        _Rect = new Rectangle(rectCell._Rect.Right + padding, rectCell._Rect.Top, size, rectCell._Rect.Height);
                    else
                        _Rect = new Rectangle(rectCell._Rect.Right + padding, rectCell._Rect.Top, rectCell._Rect.Width, rectCell._Rect.Height);
                    break;
                case StackDir.Bottom:
                    if (size > 0)
                        _Rect = new Rectangle(rectCell._Rect.Left, rectCell._Rect.Bottom + padding, rectCell._Rect.Width, size);
                    else
                        _Rect = new Rectangle(rectCell._Rect.Left, rectCell._Rect.Bottom + padding, rectCell._Rect.Width, rectCell._Rect.Height);
                    break;
                case StackDir.Top:
                    if (size > 0)
                        _Rect = new Rectangle(rectCell._Rect.Left, rectCell._Rect.Top - padding - size, rectCell._Rect.Width, size);
                    else
                        _Rect = new Rectangle(rectCell._Rect.Left, rectCell._Rect.Top - padding - rectCell._Rect.Height, rectCell._Rect.Width, rectCell._Rect.Height);
                    break;
            }
            // Copy Colors from rectCell
            _Padding = rectCell.Padding;
            // Text and Italics are not copied, so the new cell starts with no text and a regular
            // font style.
            _TextJustify = rectCell.TextJustify;
            _TextAlignment = rectCell.Alignment;
            _Color = rectCell.Color;
            _BackgroundColor = rectCell.Background;
            _BackImage = rectCell.BackgroundImage;
            _Font = rectCell.Font;
            _TextBrush = rectCell.TextBrush;
        }

        #endregion

        #region Properties

        Rectangle _Rect;

        /// <summary>
        /// The cells rectangle
        /// </summary>
        public Rectangle Rectangle
        {
            get { return _Rect; }
            set { _Rect = value; }
        }

        string _Text;

        /// <summary>
        /// The text of the cell
        /// </summary>
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        /// <summary>
        /// The amount of space between the cell's rectangle and the text within it
        /// </summary>
        public int Padding
        {
            get { return _Padding; }
            set { _Padding = value; }
        }

        /// <summary>
        /// Alignment of text within the cell
        /// </summary>
        public TextJustification TextJustify
        {
            get { return _TextJustify; }
            set { _TextJustify = value; }
        }

        /// <summary>
        /// Alignment of text within the cell
        /// </summary>
        public TextAlignment Alignment
        {
            get { return _TextAlignment; }
            set { _TextAlignment = value; }
        }

        /// <summary>
        /// Color of the pen uised to draw the perimeter of the cell
        /// </summary>
        public Pen Color
        {
            get { return _Color; }
            set { _Color = value; }
        }

        /// <summary>
        /// Color of the brush uised to draw the background of the cell
        /// </summary>
        public Brush Background
        {
            get { return _BackgroundColor; }
            set { _BackgroundColor = value; }
        }

        public Bitmap BackgroundImage
        {
            get { return _BackImage; }
            set { _BackImage = value; }
        }

        public int Left
        {
            get { return _Rect.Left; }
            // Setting Left or Top moves the cell and keeps its size, while setting Right or Bottom
            // keeps Left or Top in place and resizes instead.
            set { SetLeft(value); }
        }

        public int Right
        {
            get { return _Rect.Right; }
            set { SetRight(value); }
        }

        public int Top
        {
            get { return _Rect.Top; }
            set { SetTop(value); }
        }

        public int Bottom
        {
            get { return _Rect.Bottom; }
            set { SetBottom(value); }
        }

        Font _Font;
        public Font Font   
        {
            get { return _Font; }
            set { _Font = value; }
        }
        Brush _TextBrush;
        public Brush TextBrush
        {
            get { return _TextBrush; }
            set { _TextBrush = value; }
        }

        public int Height
        {
            get { return _Rect.Height; }
            set { SetHeight(value); }
        }

        public int Width
        {
            get { return _Rect.Width; }
            set { SetWidth(value); }
        }

        public bool Italics
        {
            get;
            set;
        }
        #endregion

        #region Drawing

        /// <summary>
        /// Draw the cell with the give graphics object
        /// </summary>
        /// <param name="g">Graphics device</param>


        public void Draw(Graphics g, int edges)
        {
            // The fill and text area is inset one pixel inside _Rect, where the border is drawn
            // last.
            Rectangle txtRect = new Rectangle(_Rect.Left + 1, _Rect.Top + 1, _Rect.Width - 2, _Rect.Height - 2 );

            // A background image takes precedence over the brush, and with neither the interior is
            // left unpainted. The whole image is stretched into txtRect, so a 1-by-20 bitmap from
            // Simple3DCell_BM spreads across the full width.
            if (_BackImage != null)
            {
                ImageAttributes wrapMode = new ImageAttributes();
                wrapMode.SetWrapMode(WrapMode.TileFlipX);

                g.DrawImage(_BackImage, txtRect,
                    0, 0, _BackImage.Width, _BackImage.Height,
                    GraphicsUnit.Pixel, wrapMode);
                wrapMode.Dispose();
            }
            else if (_BackgroundColor != null)
            {
                g.FillRectangle(_BackgroundColor, txtRect);
            }
            
            if(!String.IsNullOrEmpty(_Text)) 
            {
                int x, y;

                // Create Format
                StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
                
                // NoWrap keeps the text on one line, and the measurement is limited to the
                // interior width minus padding on both sides.
                SizeF size = g.MeasureString(_Text, _Font, txtRect.Width - 2 *_Padding, format);
                if (_TextJustify == TextJustification.Left)
                {
                    x = txtRect.Left + _Padding;
                }
                else if (_TextJustify == TextJustification.Centre)
                {
                    // Centring uses _Rect rather than txtRect: _Rect (0, 0, 100, 20) and text 40
                    // by 14 give x = (0 + 100 - 40) / 2 = 30, and the Centre alignment below gives
                    // y = 1 + (20 - 14) / 2 = 4.
                    x = (_Rect.Left + _Rect.Right - (int)size.Width)/2;
                }
                else
                {
                    x = txtRect.Right - Padding - (int)size.Width;
                }

                if (_TextAlignment == TextAlignment.Top)
                    y = txtRect.Top + Padding;
                else if (_TextAlignment == TextAlignment.Centre)
                    y = txtRect.Top + (_Rect.Height - (int)size.Height) / 2;
                else
                    y = txtRect.Bottom - Padding - (int)size.Height;


                FontStyle fontStyle = FontStyle.Regular;
                if (Italics)
                    fontStyle = FontStyle.Italic;

                // Each draw makes a new Font with the chosen style, which replaces any style of
                // _Font, and the using block disposes it.
                using (Font font = new Font(_Font, fontStyle))
                {
                    // The measured size is truncated to int, so one pixel is added to the width
                    // and height of the layout box.
                    g.DrawString(_Text, font, _TextBrush, new Rectangle(x,y,(int)size.Width + 1,(int)size.Height + 1), format);
                }
                format.Dispose();
            }

            // CELL_DRAW_ALL draws the outline in one call. Any other value draws each flagged side
            // as its own line, so 0 draws no border and CELL_DRAW_BOTTOM_RIGHT draws only the
            // right and bottom sides.
            if (edges == CELL_DRAW_ALL)
                g.DrawRectangle(_Color, _Rect);
            else
            {
                if ((edges & CELL_DRAW_LEFT) == CELL_DRAW_LEFT)
                    g.DrawLine(_Color, _Rect.Left, _Rect.Top, _Rect.Left, _Rect.Bottom);
                if ((edges & CELL_DRAW_RIGHT) == CELL_DRAW_RIGHT)
                    g.DrawLine(_Color, _Rect.Right, _Rect.Top, _Rect.Right, _Rect.Bottom);
                if ((edges & CELL_DRAW_TOP) == CELL_DRAW_TOP)
                    g.DrawLine(_Color, _Rect.Left, _Rect.Top, _Rect.Right, _Rect.Top);
                if ((edges & CELL_DRAW_BOTTOM) == CELL_DRAW_BOTTOM)
                    g.DrawLine(_Color, _Rect.Left, _Rect.Bottom, _Rect.Right, _Rect.Bottom);
            }
        }
        #endregion

        #region utilities

        /// <summary>
        /// Lighter and Darker scale luminosity up or down by 5 percent.
        /// </summary>
        public static Color Lighter(Color color)
        {
            return ScaleLuminosity(color, 1.05f);
        }

        public static Color Darker(Color color)
        {
            return ScaleLuminosity(color, 0.95f);
        }

        /// <summary>
        /// Returns a new SolidBrush that the caller owns and must dispose.
        /// </summary>
        public static Brush DarkerBrush (Color color)
        {
            return new SolidBrush(RectCell.Darker(color));
        }

        /// <summary>
        /// Multiplies the HSLColor's Luminosity by scale, and the result is converted back to Color
        /// on return.
        /// </summary>
        public static Color ScaleLuminosity(Color color, float scale)
        {
            HSLColor hsl = new HSLColor(color);
            hsl.Luminosity = scale * hsl.Luminosity;
            return hsl;
        }

        /// <summary>
        /// Unlike ScaleLuminosity, this ignores the colour's own luminosity and sets it to scale
        /// times 240.
        /// </summary>
        public static Color SetLuminosity(Color color, float scale)
        {
            HSLColor hsl = new HSLColor(color);
            hsl.Luminosity = scale * 240.0f;
            return hsl;
        }

        /// <summary>
        /// Builds a 1-by-20 shade strip: rows 0-9 get the colour lightened by 5 percent and rows
        /// 10-19 the colour itself. Rows 15 down to 10 are then overwritten with progressively
        /// darker shades, and each step scales the previous darkened colour. Rows 13-15 end at
        /// 0.99, rows 11-12 at about 0.98 and row 10 at about 0.96 of the original luminosity,
        /// while rows 16-19 keep the base colour. The caller owns the returned bitmap.
        /// </summary>
        public static Bitmap Simple3DCell_BM (Color color)
        {
            Bitmap bm = new Bitmap(1, 20);
            Color bright;

            bright = ScaleLuminosity(color, 1.05f);

            for (int i = 0; i < 10; i++)
            {
                bm.SetPixel(0, i, bright);
                 bm.SetPixel(0, i + 10, color);
            }

            color = ScaleLuminosity(color, 0.99f);

            bm.SetPixel(0, 15, color);
            bm.SetPixel(0, 14, color);
            bm.SetPixel(0, 13, color);

            color = ScaleLuminosity(color, 0.99f);
            bm.SetPixel(0, 12, color);
            bm.SetPixel(0, 11, color);

            color = ScaleLuminosity(color, 0.98f);
            bm.SetPixel(0, 10, color);


            return bm;
        }

        #endregion //utilities

        #region Helpers

        private void SetLeft(int value)
        {
            _Rect = new Rectangle(value, _Rect.Top, _Rect.Width, _Rect.Height);
        }

        private void SetTop(int value)
        {
            _Rect = new Rectangle(_Rect.Left, value, _Rect.Width, _Rect.Height);
        }

        private void SetRight(int value)
        {
            // Width changes by as much as the right edge moves: Left 10, Width 50 and value 80
            // give Width 70.
            _Rect = new Rectangle(_Rect.Left, _Rect.Top, _Rect.Width+value-_Rect.Right, _Rect.Height);
        }

        private void SetBottom(int value)
        {
            _Rect = new Rectangle(_Rect.Left, _Rect.Top, _Rect.Width, _Rect.Height + value - _Rect.Bottom );
        }

        private void SetWidth(int value)
        {
            _Rect = new Rectangle(_Rect.Left, _Rect.Top, value, _Rect.Height);
        }

        private void SetHeight(int value)
        {
            _Rect = new Rectangle(_Rect.Left, _Rect.Top, _Rect.Width, value);
        }
        #endregion
    }

}
