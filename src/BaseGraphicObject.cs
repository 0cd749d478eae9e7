using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;


namespace DSMReferenceApp
{
    /// <summary>
    /// Base for objects positioned on a Canvas; Extent is the placed rectangle used for hit testing
    /// and for the overall extent.
    /// </summary>
    public abstract class BaseGraphicObject
    {
        #region draw

        public abstract int Height
        {
            get;
        }

        public abstract int Width
        {
            get;
        }

        public abstract void SetPosition(int x, int y);
        public abstract void Draw(Canvas canvas);


        #endregion

        #region Properties

        Rectangle _Extent;
        public  Rectangle Extent 
        {
            get { return _Extent; }
            set { _Extent = value; }
        }
        public bool Selected { get; set; }

        public int Index { get; set; }

        #endregion

        #region Constructors
        public BaseGraphicObject()
        {
        }

        #endregion

        #region Utils

        /// <summary>
        /// Add the argument rectangle to this graphic object's extent.
        /// </summary>
        /// <param name="rect"></param>
        /// <returns>Union of Extent and argument</returns>
        public virtual Rectangle Extend(Rectangle rect)
        {
            return Rectangle.Union(rect, Extent);
        }

        /// <summary>
        /// Tests whether (x, y) is within this object's extent
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns>True if x,y is within this object's extent<returns>
        public virtual bool IsTouching(int x, int y)
        {
            return _Extent.Contains(new Point(x, y));
        }

        #endregion

    }

}
