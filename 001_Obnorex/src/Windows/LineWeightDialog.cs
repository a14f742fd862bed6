/*
 * Holds line-weight picker settings: the chosen weight, which starts at ByLineWeightDefault, and
 * whether by-block and by-layer choices are included, which starts true.
 */
using System.Runtime.InteropServices;
using NordaRia.DatabaseServices;
namespace NordaRia.Windows
{
	public sealed class LineWeightDialog
	{
		private bool m_bIncludeByBlockByLayer = true;

		private LineWeight m_lineWeight = LineWeight.ByLineWeightDefault;
		public LineWeightDialog()
		{
		}
		public LineWeight LineWeight
		{
			get
			{
				return m_lineWeight;
			}
			set
			{
				m_lineWeight = value;
			}
		}
		public bool IncludeByBlockByLayer
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_bIncludeByBlockByLayer;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_bIncludeByBlockByLayer = value;
			}
		}
	}
}
