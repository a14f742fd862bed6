namespace NordaRia.PlottingServices
{
    public sealed partial class PlotEngine
    {
        /// <summary>
        /// Destroys the native plot engine (it deletes itself, as GcPlPlotEngine::destroy does).
        /// </summary>
        internal unsafe void Destroy()
        {
            GcPlPlotEngine* engine = this.GetImpObj();
            // A null pointer makes this a no-op. After the call the native engine is gone and must
            // not be used.
            if (engine != null)
            {
                Module1.PlotEngineDestroy(engine);
            }
        }
    }
}
