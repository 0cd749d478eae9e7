/*
 * Wraps a Graphics surface together with drawing settings derived from one font. The constructor
 * turns on antialiasing and shifts the origin, then sizes an arrow cap and a padding from the
 * font's line height. Graphic objects draw through it with DrawRoundedRectangle and read its Unit
 * and Padding, and GetExtent unions their extents into one bounding rectangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace DSMReferenceApp
{
    public class Canvas
    {
        public Graphics DC { get; set; }
        public CustomLineCap ArrowCap { get; set; }
        public float Unit { get; set; }
        public Font Font { get; set; }
        public int Padding { get; set; }

        public int Xtrans { get; set; }
        public int Ytrans { get; set; }


        public Canvas(Graphics g, Font font, int xtranslate, int ytranslate)
        {
            DC = g;
            DC.SmoothingMode = SmoothingMode.AntiAlias;
            DC.TranslateTransform(xtranslate, ytranslate);
            Font = font;
            // Unit is the measured height of a short sample string in Font, so every size below
            // scales with the font; e.g. Unit 15 gives an arrow cap 6 wide and 9 high, and Padding
            // 12.
            SizeF size = g.MeasureString("Aj", Font);
            Unit = size.Height;
            ArrowCap = new AdjustableArrowCap(Convert.ToInt32(0.4 * Unit), Convert.ToInt32(0.6 * Unit), true);
            Padding = Convert.ToInt32(0.8 * Unit);
        }

        #region Helper Methods
        /// <summary>
        /// CornerRadius is passed as each arc's width and height, so a corner arc spans
        /// CornerRadius pixels. The start and end caps are set on the caller's own pen, so a stock
        /// pen, which cannot be changed, must not be passed; ElementPlaque passes a clone.
        /// </summary>
        public void DrawRoundedRectangle(Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            GraphicsPath GraphPath = new GraphicsPath();
            DrawPen.EndCap = DrawPen.StartCap = LineCap.Round;

            GraphPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90); //start from top left
            GraphPath.AddLine(Bounds.X + CornerRadius, Bounds.Y, Bounds.X + Bounds.Width - CornerRadius - 1, Bounds.Y); //add top line
            GraphPath.AddArc(Bounds.X + Bounds.Width - CornerRadius - 1, Bounds.Y, CornerRadius, CornerRadius, 270, 90); //add top right corner
            GraphPath.AddLine(Bounds.X + Bounds.Width - 1, Bounds.Y + CornerRadius, Bounds.X + Bounds.Width - 1, Bounds.Y + Bounds.Height - CornerRadius - 1); //add right line
            GraphPath.AddArc(Bounds.X + Bounds.Width - CornerRadius - 2, Bounds.Y + Bounds.Height - CornerRadius - 2, CornerRadius, CornerRadius, 0, 90); //add bottom right corner
            GraphPath.AddLine(Bounds.X + Bounds.Width - CornerRadius - 1, Bounds.Y + Bounds.Height - 1, Bounds.X + CornerRadius, Bounds.Y + Bounds.Height - 1); //add bottom line
            GraphPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius - 1, CornerRadius, CornerRadius, 90, 90); //add bottom left corner
            GraphPath.CloseAllFigures();
            // The path is filled before it is outlined so the outline is drawn on top of the fill.
            using (SolidBrush fill = new SolidBrush(FillColor))
                DC.FillPath(fill, GraphPath);
            DC.DrawPath(DrawPen, GraphPath);
            GraphPath.Dispose();
        }

        #endregion

        #region Utils

        public Rectangle GetExtent(List<BaseGraphicObject> objs)
        {
            // An empty list gives Rectangle.Empty; otherwise the first extent seeds a running
            // union through each later object's Extend, so a one-item list returns that object's
            // Extent.
            if (objs.Count == 0)
                return Rectangle.Empty;

            Rectangle rect = objs[0].Extent;
            for (int i = 1; i < objs.Count; i++)
                rect = objs[i].Extend(rect);

            return rect;
        }
        #endregion
    }
}
