namespace NordaRia.EditorInput
{
	public abstract partial class Jig
	{
		// Editor.Drag: the sampler asks for the jig's value on the command line (JigPrompts); the typed
		// answer ends the drag as a click would. An entity jig then updates its entity with that value.
		// A sampler that acquires nothing cancels the drag. This runs as the CAD's drag sequence, which
		// then draws a draw jig's entity (the CJigMEntity @12 of its GcMgDrawJig).
		internal unsafe PromptResult DoIt()
		{
			// result is set only inside the callback. If the drag sequence never calls it, DoIt
			// returns null.
			PromptResult result = null;
			Module1.gcedDragSequence("", () =>
			{
				SamplerStatus sampled = Sampler(mPrompt);
				result = mPrompt.Result ?? new PromptResult(PromptStatus.Cancel, null);
				// A Cancel from Sampler overrides even an OK answer, and the entity is then not
				// updated.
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
				// The drag sequence receives the PromptStatus value as an int.
				return (int)result.Status;
			}, this is DrawJig ? (CJigMEntity*)*(int*)((byte*)mpImpl + 12) : null);
			return result;
		}
	}
}
