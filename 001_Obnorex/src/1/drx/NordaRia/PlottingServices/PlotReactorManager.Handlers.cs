namespace NordaRia.PlottingServices
{
    public sealed partial class PlotReactorManager
    {
        // The handlers are static; the count says how many are attached. The host has no
        // plot engine to register a native plot reactor with, so the count is the only state.
        private void IncrementHandlerCount()
        {
            m_nHandlers++;
        }

        private void DecrementHandlerCount()
        {
            if (m_nHandlers > 0)
            {
                m_nHandlers--;
            }
        }
    }
}
