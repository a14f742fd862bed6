/*
 * Options for dragging a selection set. They hold the selection, a DragCallback and a drag cursor,
 * all replaceable after construction. AllowNone and AllowArbitraryInput only forward to the base
 * and are sealed. Two private helpers copy between a native double buffer and a managed array, and
 * a Cdecl delegate type describes a native sampler that takes a point buffer and a matrix.
 */
using NordaRia.GraphicsInterface;
using NordaRia.Geometry;
using NordaRia.Runtime;
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	public sealed class PromptDragOptions : PromptEditorOptions
	{
		public static DragCallback dragFun;
		private SelectionSet mSelection;
		private DragCallback mCallback;
		private DragCursor mCursor;

		static PromptDragOptions()
		{
		}

		public PromptDragOptions(SelectionSet selection, string messageAndKeywords, string globalKeywords, DragCallback callback) : base(messageAndKeywords, globalKeywords)
		{
			this.mSelection = selection;
			this.mCallback = callback;
		}

		public PromptDragOptions(SelectionSet selection, string message, DragCallback callback) : base(message)
		{
			this.mSelection = selection;
			this.mCallback = callback;
		}
		
		public DragCursor Cursor
		{
			get { return this.mCursor; }
			set { this.mCursor = value; }
		}

		public DragCallback Callback
		{
			get { return this.mCallback; }
			set { this.mCallback = value; }
		}

		public SelectionSet Selection
		{
			get { return this.mSelection; }
			set { this.mSelection = value; }
		}

		protected override sealed bool AllowNone
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return base.AllowNone;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				base.AllowNone = value;
			}
		}
		
		protected override sealed bool AllowArbitraryInput
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return base.AllowArbitraryInput;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				base.AllowArbitraryInput = value;
			}
		}

		private void CommonInit(SelectionSet selection, DragCallback callback)
		{
			this.mSelection = selection;
			this.mCallback = callback;
		}
		
		/// <summary>
		/// Copies nlen doubles from piter into a new array, so nlen 3 gives piter[0], piter[1] and
		/// piter[2]. A non-null buffer with nlen of zero or less returns null.
		/// </summary>
		private unsafe double[] DoubleToArray(double* piter, int nlen)
		{
			if (piter != null && nlen <= 0)
			{
				return null;
			}
			double[] array = new double[nlen];
			for (int i = 0; i < nlen; )
			{
				array[i] = piter[i];
				i++;
			}
			return array;
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe bool ArrayToDoubles(double* piter, int nlen, double[] dary)
		{
			if (piter != null && nlen <= 0)
			{
				return false;
			}
			for (int i = 0; i < nlen; )
			{
				piter[i] = dary[i];
				i++;
			}
			return true;
		}
		
		/// <summary>
		/// Marked Cdecl so a native caller using that convention can invoke it through a function
		/// pointer.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int DragSamplerType(double* pt, NativeArrays.GdsMatrix* mt);
	}
}
