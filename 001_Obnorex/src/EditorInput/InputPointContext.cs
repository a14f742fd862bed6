/*
 * Gives managed code access to a native input point held in mpImp. Each property calls a Module1
 * function with mpImp on every access instead of caching the answer. Point properties read three
 * consecutive doubles from the returned address into a Point3d. Mask properties cast the returned
 * int to a flags enum. Document is looked up through the application's document manager. mpImp is
 * assigned from outside the class through an object initializer.
 */
using System;
using NordaRia.ApplicationServices;
using NordaRia.DatabaseServices;
using NordaRia.GraphicsInterface;
using NordaRia.Geometry;
using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
	public sealed class InputPointContext
    {
        /// <summary>
        /// Must be set before any property is read, because every getter passes it straight to
        /// Module1.
        /// </summary>
        unsafe internal GcEdInputPoint* mpImp;

		Curve3d[] mAlignmentPaths;
		CustomObjectSnapMode[] mCustomOsnapModes;
		CustomObjectSnapMode[] mCustomOsnapModeOverrides;
		FullSubentityPath[] mPickedEntities;
		FullSubentityPath[] mKeyEntities;

		public CustomObjectSnapMode[] GetCustomObjectSnapModes()
		{
			return mCustomOsnapModes;
		}

		public CustomObjectSnapMode[] GetCustomObjectSnapOverrides()
		{
			return mCustomOsnapModeOverrides;
		}

		public unsafe string ToolTipText 
		{
			get 
			{
				return new string(Module1.InputPointTooltipString(this.mpImp));
			}
		}
		
		public unsafe Point3d ComputedPoint
		{
			get	
			{
				double* pRet = (double*)Module1.InputPointComputedPoint(this.mpImp);
				// The three doubles are copied into a new Point3d as X, Y and Z, so the returned
				// value does not follow later changes to the native point; the other point getters
				// work the same way.
				return new Point3d(pRet[0], pRet[1], pRet[2]);
			}
		}

		public unsafe Point3d ObjectSnappedPoint
		{
			get	
			{
				double* pRet = (double*)Module1.InputPointOsnappedPoint(this.mpImp); 
				return new Point3d(pRet[0], pRet[1], pRet[2]);
			}
		}

		public unsafe Point3d CartesianSnappedPoint
		{
			get	
			{
				double* pRet = (double*)Module1.InputPointCartesianSnappedPoint(this.mpImp); 
                return new Point3d(pRet[0], pRet[1], pRet[2]);
			}
		}

		public unsafe Point3d RawPoint
		{
			get	
			{
				double* pRet = (double*)Module1.InputPointRawPoint(this.mpImp); 
				return new Point3d(pRet[0], pRet[1], pRet[2]);
			}
		}

		public unsafe Point3d LastPoint
		{
			get	
			{
				double* pRet = (double*)Module1.InputPointLastPoint(this.mpImp); 
				return new Point3d(pRet[0], pRet[1], pRet[2]);
			}
		}

		public unsafe Point3d GrippedPoint
		{
			get	
			{
				double* pRet = (double*)Module1.InputPointGrippedPoint(this.mpImp);
				return new Point3d(pRet[0], pRet[1], pRet[2]);
			}
		}

        public unsafe ObjectSnapMasks ObjectSnapMask
        {
            get
            {
                int mask = Module1.InputPointOsnapMask(this.mpImp);
                // The cast keeps every bit of the int, including bits that no ObjectSnapMasks
                // member names.
                return (ObjectSnapMasks)mask;
            }
        }

        public unsafe ObjectSnapMasks ObjectSnapOverrides
        {
            get
            {
                int mask = Module1.InputPointOsnapOverrides(this.mpImp); 
                return (ObjectSnapMasks)mask;
            }
        }

		public unsafe PointHistoryBits History
		{
			get
			{
                int mask = Module1.InputPointHistory(this.mpImp);
                return (PointHistoryBits)mask;
			}
		}

		public unsafe bool PointComputed
		{
			get
			{
                return Module1.InputPointIsComputed(this.mpImp); 
			}
		}

        public unsafe ViewportDraw DrawContext
        {
            get
            {
                ViewportDraw rET = (ViewportDraw)RXObject.Create((IntPtr)Module1.InputPointDrawContext(this.mpImp), false);
				return rET;
            }
        }

		public unsafe Document Document
        {
            // Resolves the handle returned for mpImp to a managed Document through
            // DocumentManager.LookupDocument.
            get { return Application.DocumentManager.LookupDocument(Module1.InputPointDocument(mpImp)); }
        }
    }
}
