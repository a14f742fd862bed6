/*
 * Base of every jig option set shown here. It holds a cursor type and input-control flags, and
 * CalculateResult turns a native drag status into a PromptStatus on a result. The parameterless
 * constructor passes an empty message to PromptOptions.
 */
namespace NordaRia.EditorInput
{
	public abstract class JigPromptOptions : PromptOptions
	{
		private CursorType mCursorType;
		
		private UserInputControls mUic;
		
		protected internal JigPromptOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords, globalKeywords)
		{
		}
		
		protected internal JigPromptOptions(string message) : base(message)
		{
		}
		
		protected internal JigPromptOptions() : base("")
		{
		}
		
		protected internal void CommonInit()
		{
		}
		
		/// <summary>
		/// Writes the mapped status into result. kNoChange and kNull both become None.
		/// </summary>
		protected internal void CalculateResult(GcEdJig.DragStatus status, PromptResult result)
		{
			switch (status)
			{
				case GcEdJig.DragStatus.kModeless:
				{
					result.Status = PromptStatus.Modeless;
					break;
				}
				case GcEdJig.DragStatus.kNoChange:
				{
					result.Status = PromptStatus.None;
					break;
				}
				case GcEdJig.DragStatus.kCancel:
				{
					result.Status = PromptStatus.Cancel;
					break;
				}
				case GcEdJig.DragStatus.kOther:
				{
					result.Status = PromptStatus.Other;
					break;
				}
				case GcEdJig.DragStatus.kNull:
				{
					result.Status = PromptStatus.None;
					break;
				}
				case GcEdJig.DragStatus.kNormal:
				{
					result.Status = PromptStatus.OK;
					break;
				}
				default:
				{
					// Any unlisted status at or above kKW1, for example kKW1 + 2, counts as a
					// keyword; anything else leaves result.Status as it was.
					if (status >= GcEdJig.DragStatus.kKW1)
					{
						result.Status = PromptStatus.Keyword;
					}
					break;
				}
			}
		}
		
		public CursorType Cursor
		{
			get
			{
				return this.mCursorType;
			}
			set
			{
				this.mCursorType = value;
			}
		}
		
		public UserInputControls UserInputControls
		{
			get
			{
				return this.mUic;
			}
			set
			{
				this.mUic = value;
			}
		}
	}
}
