/*
 * A rounded box labelled with text, which sizes itself to its wrapped text when constructed and is
 * drawn on a Canvas. The constructor builds a rectangle centred on the origin. SetPosition copies
 * it, offset by (x, y), into Extent, which Draw, IsTouching and extent unions then use, so Extent
 * stays empty until SetPosition is called.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace DSMReferenceApp
{
    public class ElementPlaque : BaseGraphicObject
    {
        Rectangle _Rect;
        public override int Height
        {
            get { return _Rect.Height; }
        }

        public override int Width
        {
            get { return _Rect.Width; }
        }

        public string Text { get; set; }
        public bool Bold { get; set; }

        public ElementPlaque(int width, int minHeight, string text, bool bold, Canvas canvas, int index)
        {
            Text = text;
            Bold = bold;

            int height;
            Index = index;
            // The text wraps within the width minus padding on both sides, measured in the font
            // Draw uses; the height adds three paddings, and minHeight sets its lower limit.
            Font font = bold ? new Font(canvas.Font, FontStyle.Bold) : canvas.Font;
            SizeF size = canvas.DC.MeasureString(text, font, width - (canvas.Padding * 2));
            // Only the bold font was created here; canvas.Font belongs to the canvas and is left
            // alone.
            if (bold)
                font.Dispose();
            height = (int)size.Height + (canvas.Padding * 3);
            if (height < minHeight)
                height = minHeight;


            // Centring on the origin makes SetPosition place the plaque's centre: width 100 and
            // height 40 give (-50, -20, 100, 40), and SetPosition(200, 100) then yields Extent
            // (150, 80, 100, 40).
            _Rect = new Rectangle(-width / 2, -height/ 2, width, height);
        }

        #region Move

        public override void SetPosition(int x, int y)
        {
            Rectangle r = new Rectangle(_Rect.Left, _Rect.Top, _Rect.Width, _Rect.Height);
            r.Offset(x, y);
            Extent = r;
        }
        #endregion // Move

        #region Draw
        public override void Draw(Canvas canvas)
        {
            Pen pen;
            // Stock pens cannot be changed, so a clone is taken to set its width, and it is
            // disposed at the end.
            if (Bold)
                pen = (Pen)Pens.Black.Clone();
            else
                pen = (Pen)Pens.DarkGray.Clone();
            pen.Width = 2.0f;

            if (Selected)
                canvas.DrawRoundedRectangle(Extent, (int)canvas.Unit, pen, Color.Azure);
            else
                canvas.DrawRoundedRectangle(Extent, (int)canvas.Unit, pen, Color.AliceBlue);

            // The text area is inset by Padding on the left, right and top, and reaches down to
            // the plaque's bottom edge.
            Rectangle r = new Rectangle(Extent.X + canvas.Padding, Extent.Y + canvas.Padding, Extent.Width - 2* canvas.Padding, Extent.Height - canvas.Padding); 

            if (Bold)
            {
                Font fontBold = new Font(canvas.Font, FontStyle.Bold);
                canvas.DC.DrawString(Text, fontBold, Brushes.Black, r);
                fontBold.Dispose();
            }
            else
                canvas.DC.DrawString(Text, canvas.Font, Brushes.Black, r);
            pen.Dispose();

        }
        #endregion // Draw

    }
}
