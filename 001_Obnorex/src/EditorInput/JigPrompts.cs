/*
 * Per-jig helper that each Jig creates in its constructor. It keeps a back reference to that jig,
 * the last drag status and the last prompt result. Every Acquire overload only builds the matching
 * options object from its strings and forwards it to the options-taking overload of the same name,
 * which holds all the real behaviour.
 */
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
	public sealed partial class JigPrompts
	{
		private Jig mpJig;
		private GcEdJig.DragStatus mDragStatus;
		private PromptResult mResult;
		
		internal JigPrompts(Jig jig)
		{
			mpJig = jig;
			// Starts at kNoChange, which CalculateResult maps to PromptStatus.None.
			mDragStatus = GcEdJig.DragStatus.kNoChange;
			// Result reads null until something assigns mResult.
			this.mResult = null;
		}
		
		internal PromptResult Result
		{
			get
			{
				return this.mResult;
			}
		}
		
		internal GcEdJig.DragStatus DragStatus
		{
			get
			{
				return this.mDragStatus;
			}
		}
		
		public PromptPointResult AcquirePoint(string messageAndKeywords, string globalKeywords)
		{
			// The first string carries the message with its keywords and the second the global
			// keywords; both pass unchanged into the options.
			JigPromptPointOptions options = new JigPromptPointOptions(messageAndKeywords, globalKeywords);
			return this.AcquirePoint(options);
		}
		
		public PromptPointResult AcquirePoint(string message)
		{
			JigPromptPointOptions options = new JigPromptPointOptions(message);
			return this.AcquirePoint(options);
		}
		
		public PromptPointResult AcquirePoint()
		{
			// With no message, the chain of parameterless constructors ends in JigPromptOptions,
			// which gives an empty message.
			JigPromptPointOptions options = new JigPromptPointOptions();
			return this.AcquirePoint(options);
		}
		
		public PromptResult AcquireString(string messageAndKeywords, string globalKeywords)
		{
			JigPromptStringOptions options = new JigPromptStringOptions(messageAndKeywords, globalKeywords);
			return this.AcquireString(options);
		}
		
		public PromptResult AcquireString(string message)
		{
			JigPromptStringOptions options = new JigPromptStringOptions(message);
			return this.AcquireString(options);
		}
		
		public PromptResult AcquireString()
		{
			JigPromptStringOptions options = new JigPromptStringOptions();
			return this.AcquireString(options);
		}
		
		/// <summary>
		/// Angle and distance prompts both return PromptDoubleResult, so the value alone does not
		/// tell which kind was asked for.
		/// </summary>
		public PromptDoubleResult AcquireAngle(string messageAndKeywords, string globalKeywords)
		{
			JigPromptAngleOptions options = new JigPromptAngleOptions(messageAndKeywords, globalKeywords);
			return this.AcquireAngle(options);
		}
		
		public PromptDoubleResult AcquireAngle(string message)
		{
			JigPromptAngleOptions options = new JigPromptAngleOptions(message);
			return this.AcquireAngle(options);
		}
		
		public PromptDoubleResult AcquireAngle()
		{
			JigPromptAngleOptions options = new JigPromptAngleOptions();
			return this.AcquireAngle(options);
		}
		
		public PromptDoubleResult AcquireDistance(string messageAndKeywords, string globalKeywords)
		{
			JigPromptDistanceOptions options = new JigPromptDistanceOptions(messageAndKeywords, globalKeywords);
			return this.AcquireDistance(options);
		}
		
		public PromptDoubleResult AcquireDistance(string message)
		{
			JigPromptDistanceOptions options = new JigPromptDistanceOptions(message);
			return this.AcquireDistance(options);
		}
		
		public PromptDoubleResult AcquireDistance()
		{
			JigPromptDistanceOptions options = new JigPromptDistanceOptions();
			return this.AcquireDistance(options);
		}
	}
}
