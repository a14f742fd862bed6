/*
 * A jig that draws for itself. Its native object is built by CreateImpJig, which the Jig
 * constructor calls. ViewportDraw does nothing unless overridden, and WorldDraw returns false
 * unless overridden.
 */
using NordaRia.Runtime;
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	public abstract class DrawJig : Jig
	{
		protected internal DrawJig()
		{
		}
		
		protected internal virtual void ViewportDraw(NordaRia.GraphicsInterface.ViewportDraw draw)
		{
			
		}
		
		/// <summary>
		/// The result is marshalled to native callers as a one-byte bool.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected internal virtual bool WorldDraw(NordaRia.GraphicsInterface.WorldDraw draw)
		{
			return false;
		}
		
		protected override unsafe GcMgJig* CreateImpJig()
		{
			// Allocates raw native memory and then constructs the object in place with this
			// managed jig. If construction throws, the finally block frees the raw memory so it
			// does not leak.
			GcMgDrawJig* ptr = (GcMgDrawJig*)Module1.odrxAlloc(16u);
			bool constructed = false;
			GcMgDrawJig* result;
			try
			{
				// A failed allocation gives a null result and is marked constructed, so nothing is
				// freed.
				if (ptr != null)
				{
					result = Module1.ConstructMgDrawJig(ptr, this);
					constructed = true;
				}
				else
				{
					result = null;
					constructed = true;
				}
			}
			finally
			{
				if (!constructed)
				{
					Module1.___CxxCallUnwindDelDtor((delegate*<void*, void>)(&Module1.OperatorDeleteOnUnwind), ptr);
				}
			}
			return (GcMgJig*)result;
		}
	}
}
