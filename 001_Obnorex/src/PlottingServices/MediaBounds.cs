/*
 * Mutable value describing a page: its size plus the lower-left and upper-right corners of the
 * printable area, all as Point2d. Equality compares the three points within a tolerance. Every
 * equality entry point except the explicit-tolerance overload uses Tolerance.Global.
 */
using System.Runtime.InteropServices;
using NordaRia.Geometry;
namespace NordaRia.PlottingServices
{
    public partial struct MediaBounds
    {
        private Point2d m_pageSize;
        private Point2d m_lowerLeftPrintableArea;
        private Point2d m_upperRightPrintableArea;
        public MediaBounds(Point2d pageSize, Point2d lowerLeftPrintableArea, Point2d upperRightPrintableArea)
        {
            m_pageSize = pageSize;
            m_lowerLeftPrintableArea = lowerLeftPrintableArea;
            m_upperRightPrintableArea = upperRightPrintableArea;
        }
        /// <summary>
        /// Forwards to the format overload with a null format.
        /// </summary>
        public override string ToString()
        {
            return ToString(null);
        }

        /// <summary>
        /// Returns false for null or for any boxed value that is not a MediaBounds, since the is
        /// test fails before unboxing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            if (!(obj is MediaBounds))
            {
                return false;
            }
            return IsEqualTo((MediaBounds)obj, Tolerance.Global);
        }

        /// <summary>
        /// All three points must match within tolerance; a page size off by more than the tolerance
        /// makes the result false even when both printable corners agree.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsEqualTo(MediaBounds a, Tolerance tolerance)
        {
            bool pageSizeEqual = m_pageSize.IsEqualTo(a.m_pageSize, tolerance);
            bool lowerLeftEqual = m_lowerLeftPrintableArea.IsEqualTo(a.m_lowerLeftPrintableArea, tolerance);
            bool upperRightEqual = m_upperRightPrintableArea.IsEqualTo(a.m_upperRightPrintableArea, tolerance);
            return pageSizeEqual && lowerLeftEqual && upperRightEqual;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsEqualTo(MediaBounds a)
        {
            return IsEqualTo(a, Tolerance.Global);
        }

        /// <summary>
        /// Both operators read Tolerance.Global at call time, so changing the global tolerance
        /// changes what == and != report for the same two values.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(MediaBounds a, MediaBounds b)
        {
            return !a.IsEqualTo(b, Tolerance.Global);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(MediaBounds a, MediaBounds b)
        {
            return a.IsEqualTo(b, Tolerance.Global);
        }
        public Point2d UpperRightPrintableArea
        {
            get
            {
                return m_upperRightPrintableArea;
            }
            set
            {
                m_upperRightPrintableArea = value;
            }
        }
        public Point2d LowerLeftPrintableArea
        {
            get
            {
                return m_lowerLeftPrintableArea;
            }
            set
            {
                m_lowerLeftPrintableArea = value;
            }
        }
        public Point2d PageSize
        {
            get
            {
                return m_pageSize;
            }
            set
            {
                m_pageSize = value;
            }
        }
    }
}
