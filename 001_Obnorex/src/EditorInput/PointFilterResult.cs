/*
 * Gives point-filter handlers read and write access to a native filter result held in mpImp.
 * NewPoint's getter copies three doubles out, and its setter writes X, Y and Z back into that same
 * memory in place. The flag properties pair a getter call with a matching setter call on mpImp.
 */
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
    public sealed class PointFilterResult
    {
        unsafe internal PointFilterResult(GcEdInputPointFilterResult* @params, GcMgPointFilter* pFilter)
        {
            mpImp = @params;
            mpFilter = pFilter;
        }

        public unsafe string ToolTipText
        {
            get
            {
                return new string(Module1.PointFilterResultTooltipString(this.mpImp));
            }
        }

        public unsafe Point3d NewPoint
        {
            get
            {
                double* pRet = (double*)Module1.PointFilterResultNewPoint(this.mpImp);
                return new Point3d(pRet[0], pRet[1], pRet[2]);
            }
            set
            {
                // The setter fetches the same address as the getter and overwrites its three
                // doubles, so the new point lands in the native result itself rather than in a
                // managed copy.
                double* pRet = (double*)Module1.PointFilterResultNewPoint(this.mpImp);
                pRet[0] = value.X;
                pRet[1] = value.Y;
                pRet[2] = value.Z;
            }
        }

        public unsafe bool DisplayObjectSnapGlyph
        {
            get
            {
                return Module1.PointFilterResultDisplayOsnapGlyph(this.mpImp);
            }
            set
            {
                Module1.PointFilterResultSetDisplayOsnapGlyph(this.mpImp, value);                
            }
        }

        public unsafe bool Retry
        {
            get
            {
                return Module1.PointFilterResultRetry(this.mpImp); 
            }
            set
            {
                Module1.PointFilterResultSetRetry(this.mpImp, value);                
            }
        }

        unsafe GcEdInputPointFilterResult* mpImp;
        unsafe GcMgPointFilter* mpFilter;
    }
}
