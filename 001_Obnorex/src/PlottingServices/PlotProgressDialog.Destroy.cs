namespace NordaRia.PlottingServices
{
    public sealed partial class PlotProgressDialog
    {
        /// <summary>
        /// Destroys the native progress dialog (it deletes itself, as GcPlPlotProgressDialog::destroy does).
        /// </summary>
        internal unsafe void Destroy()
        {
            GcPlPlotProgressDialog* dialog = this.GetImpObj();
            // A null pointer makes this a no-op. After the call the native dialog is gone and must
            // not be used.
            if (dialog != null)
            {
                Module1.PlotProgressDialogDestroy(dialog);
            }
        }
    }
}
