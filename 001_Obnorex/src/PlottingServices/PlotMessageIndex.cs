namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Message slots indexed 0 to 9, where MessageCount (10) is one past the last and so is the
	/// size an array holding every slot needs.
	/// </summary>
	public enum PlotMessageIndex
	{
		DialogTitle = 0,
		MessageCount = 10,
		CancelJobButtonMessage = 9,
		CancelSheetButtonMessage = 8,
		MessageCancelingCurrent = 7,
		MessageCanceling = 6,
		SheetSetProgressCaption = 5,
		SheetProgressCaption = 4,
		Status = 3,
		SheetNameToolTip = 2,
		SheetName = 1
	}
}
