/*
 * Event data for point-filter handlers. The constructor wraps the native input pointer in an
 * InputPointContext and pairs the result pointer with the filter pointer in a PointFilterResult.
 * Because both objects come from new, CallNext starts true. Handlers read Context, change the
 * native result through Result, and may change CallNext.
 */
using System;
using NordaRia.Runtime;
using NordaRia.GraphicsInterface;

namespace NordaRia.EditorInput
{
    public sealed class PointFilterEventArgs : EventArgs
    {
        bool mbCallNext;
        InputPointContext mpContext;
        PointFilterResult mpResult;
        
        unsafe GcMgPointFilter* mpFilter;

        unsafe GcEdInputPoint* mpInputParams;
        unsafe GcEdInputPointFilterResult* mpResultParams;
#region Constructors
        unsafe internal PointFilterEventArgs(GcEdInputPoint* pInputParams, GcEdInputPointFilterResult* pResultParams, GcMgPointFilter* pFilter)
        {
            mpFilter        = pFilter;
            mpInputParams   = pInputParams;
            mpResultParams  = pResultParams;
            mpContext       = new InputPointContext { mpImp = mpInputParams };
            PointFilterResult r = new PointFilterResult(mpResultParams, mpFilter);
            mpResult = r;
            if( mpContext != null && r != null  )
                mbCallNext = true;
            else
                mbCallNext = false; // for continuing down the callback chains   
        }
#endregion // Constructors

		/// <summary>
		/// Nothing in this class changes the flag after construction except this setter, so its
		/// value after the handlers run is whatever they last assigned.
		/// </summary>
		public bool CallNext 
		{
			get { return mbCallNext; }
			set { mbCallNext = value; }
		}

        public PointFilterResult Result
        {
            get { return mpResult; }
        }

        public InputPointContext Context
        {
            get { return mpContext; }
        }
    }
}
