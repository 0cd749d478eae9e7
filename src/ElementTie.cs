using System.Drawing;

namespace DSMReferenceApp
{
  /// <summary>
  /// Describes a link between two elements.
  /// </summary>
  public class ElementTie : BaseGraphicObject
  {
    /// <summary>
    /// The element where this tie starts.
    /// </summary>
    public BaseGraphicObject FromPlaque { get; set; }
    /// <summary>
    /// The element where this tie ends.
    /// </summary>
    public BaseGraphicObject ToPlaque { get; set; }

    /// <summary>
    /// Every ElementTie has a height of 0.
    /// </summary>
    public override int Height
    {
      get { return 0; }
    }

    /// <summary>
    /// Every ElementTie has a width of 0.
    /// </summary>
    public override int Width
    {
      get { return 0; }
    }

    /// <summary>
    /// Creates a new ElementTie instance.
    /// </summary>
    /// <param name="fromPlaque">The source plaque for the new tie.</param>
    /// <param name="toPlaque">The target plaque for the new tie.</param>
    public ElementTie(BaseGraphicObject fromPlaque, BaseGraphicObject toPlaque)
    {
      FromPlaque = fromPlaque;
      ToPlaque = toPlaque;
    }

    /// <summary>
    /// Does nothing, since every ElementTie has height and width 0.
    /// </summary>
    public override void SetPosition(int x, int y)
    {
    }

    /// <summary>
    /// Does nothing, since every ElementTie has height and width 0.
    /// </summary>
    public override Rectangle Extend(Rectangle rect)
    {
      // Height and width are 0...do nothing
      return rect;
    }

    /// <summary>
    /// A tie never reports a hit, so clicks pass through to plaques.
    /// </summary>
    public virtual bool IsTouching(int x, int y)
    {
      return false;
    }

    /// <summary>
    /// Draws an arrow between the attached elements.
    /// </summary>
    /// <param name="canvas">The canvas to draw on.</param>
    public override void Draw(Canvas canvas)
    {
      int startAtX, endAtX, startAtY, endAtY;
      int arrowStartX, arrowEndX; //the horizontal ends of the arrow

      // Plaques with equal X fall to the else branch, which swaps the roles so the line always
      // runs left to right.
      if (FromPlaque.Extent.X < ToPlaque.Extent.X)
      {
        // The source is left of the target
        startAtX = FromPlaque.Extent.Right - canvas.Padding;
        startAtY = FromPlaque.Extent.Y + FromPlaque.Extent.Height / 2;
        endAtX = ToPlaque.Extent.X + canvas.Padding;
        endAtY = ToPlaque.Extent.Y + ToPlaque.Extent.Height / 2;
        // Arrow ends sit outside the plaques by Padding while the centre line ends inside by
        // Padding, keeping the arrow clear of both plaques.
        arrowStartX = FromPlaque.Extent.Right + canvas.Padding;
        arrowEndX = ToPlaque.Extent.Left - canvas.Padding;
      }
      else
      {
        // The source is right of the target
        endAtX = FromPlaque.Extent.Left + canvas.Padding;
        endAtY = FromPlaque.Extent.Y + FromPlaque.Extent.Height / 2;
        startAtX = ToPlaque.Extent.Right - canvas.Padding;
        startAtY = ToPlaque.Extent.Y + ToPlaque.Extent.Height / 2;
        arrowStartX = ToPlaque.Extent.Right + canvas.Padding;
        arrowEndX = FromPlaque.Extent.Left - canvas.Padding;
      }

      // Interpolate the vertical ends of the arrow along the connecting line
      int arrowStartY, arrowEndY;
      // Vertical ends are found by linear interpolation from the centre line: with startAtX 100,
      // startAtY 40, endAtX 200, endAtY 80, an arrow end at x 150 gets y 40 + 40 * 50 / 100 = 60.
      float deltaX = endAtX - startAtX;
      float deltaY = endAtY - startAtY;
      // Zero or negative horizontal run would divide by zero or flip the slope, so overlapping or
      // touching plaques draw no arrow.
      if (deltaX <= 0f)
        return;
      arrowStartY = (int)(deltaY * (arrowStartX - startAtX) / deltaX) + startAtY;
      arrowEndY = (int)(deltaY * (arrowEndX - startAtX) / deltaX) + startAtY;

      // The pen copies the cap, so both are disposed after drawing.
      using (Pen p = new Pen(Color.Black))
      using (System.Drawing.Drawing2D.AdjustableArrowCap cap = new System.Drawing.Drawing2D.AdjustableArrowCap(5.0f, 8.0f))
      {
        p.Width = 2.0f;
        p.CustomEndCap = cap;
        canvas.DC.DrawLine(p, arrowStartX, arrowStartY, arrowEndX, arrowEndY);
      }
    }
  }
}
