/*
 * Builds selection results from a status and either a managed set or a native id array; the array
 * is read at once into a fully marshalled set.
 */
namespace NordaRia.EditorInput
{
    public sealed partial class PromptSelectionResult
	{
		internal PromptSelectionResult(PromptStatus status, SelectionSet value)
			: base(status, null)
		{
			mStatus = status;
			mValue = value;
		}

		internal unsafe PromptSelectionResult(Oda.PromptStatus status, OdDbObjectIdArray* ids)
			: this((PromptStatus)status, ids == null ? null : new SelectionSetFullyMarshalled(SelectionSetDelayMarshalled.ReadIds(ids)))
		{
		}
	}
}
