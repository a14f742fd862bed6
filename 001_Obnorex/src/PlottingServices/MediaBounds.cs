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
        public override string ToString()
        {
            return ToString(null);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            if (!(obj is MediaBounds))
            {
                return false;
            }
            var tolerance = Tolerance.Global;
            return IsEqualTo((MediaBounds)obj, tolerance);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsEqualTo(MediaBounds a, Tolerance tolerance)
        {
            bool a2 = m_pageSize.IsEqualTo(a.m_pageSize, tolerance);
            bool b = m_lowerLeftPrintableArea.IsEqualTo(a.m_lowerLeftPrintableArea, tolerance);
            bool b2 = m_upperRightPrintableArea.IsEqualTo(a.m_upperRightPrintableArea, tolerance);
            return a2 && b && b2;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsEqualTo(MediaBounds a)
        {
            var tolerance = Tolerance.Global;
            return IsEqualTo(a, tolerance);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(MediaBounds a, MediaBounds b)
        {
            var tolerance = Tolerance.Global;
            return !a.IsEqualTo(b, tolerance);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(MediaBounds a, MediaBounds b)
        {
            var tolerance = Tolerance.Global;
            return a.IsEqualTo(b, tolerance);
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
