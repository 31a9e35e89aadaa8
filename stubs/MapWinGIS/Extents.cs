// MapWinGIS の MapWinGIS.Extents（表示範囲）の代役。
namespace MapWinGIS
{
    /// <summary>
    /// Stores a rectangle as four doubles, all 0 until SetBounds is called.
    /// </summary>
    public class Extents
    {
        private double xmin, ymin, xmax, ymax;

        public double xMin
        {
            get
            {
                return xmin;
            }
        }

        public double yMin
        {
            get
            {
                return ymin;
            }
        }

        public double xMax
        {
            get
            {
                return xmax;
            }
        }

        public double yMax
        {
            get
            {
                return ymax;
            }
        }

        /// <summary>
        /// 範囲を設定する。Z値は保持しない。
        /// </summary>
        public void SetBounds(double xMin, double yMin, double zMin, double xMax, double yMax, double zMax)
        {
            xmin = xMin;
            ymin = yMin;
            xmax = xMax;
            ymax = yMax;
        }
    }
}
