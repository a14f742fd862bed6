namespace NordaRia.EditorInput
{
	public abstract partial class Jig
	{
		// Editor.Drag: the sampler asks for the jig's value on the command line (JigPrompts); the typed
		// answer ends the drag as a click would. An entity jig then updates its entity with that value.
		// A sampler that acquires nothing cancels the drag.
		internal PromptResult DoIt()
		{
			SamplerStatus sampled = Sampler(mPrompt);
			PromptResult result = mPrompt.Result;
			if (result == null)
			{
				return new PromptResult(PromptStatus.Cancel, null);
			}
			if (sampled == SamplerStatus.Cancel)
			{
				result.Status = PromptStatus.Cancel;
			}
			else if (result.Status == PromptStatus.OK)
			{
				EntityJig entityJig = this as EntityJig;
				if (entityJig != null)
				{
					entityJig.Update();
				}
			}
			return result;
		}
	}
}
