namespace NordaRia.PlottingServices
{
    public sealed partial class PlotReactorManager
    {
        // The handlers are static; the count says how many are attached. The first handler creates the native
        // CPlotReactor (8 bytes: vtable, reference count) and adds it to the host's plot reactors; the last one
        // takes it out and frees it. The host calls it, and its glue (OnBeginPlot ... OnPageCancelled) raises the events.
        private unsafe void IncrementHandlerCount()
        {
            // The reactor is created only on the step from zero handlers to one, and all later
            // handlers share it.
            if (m_nHandlers == 0)
            {
                m_pPlotReactor = (CPlotReactor*)Module1.AllocPlotReactorMemory(8u);
                Module1.gcplAddPlotReactor(m_pPlotReactor);
            }
            m_nHandlers++;
        }

        private unsafe void DecrementHandlerCount()
        {
            if (m_nHandlers > 0 && --m_nHandlers == 0 && m_pPlotReactor != null)
            {
                // The reactor is taken out of the host before it is freed, so the host never calls
                // freed memory. Clearing the pointer lets the next first handler allocate afresh.
                Module1.gcplRemovePlotReactor(m_pPlotReactor);
                Module1.FreePlotReactorMemory(m_pPlotReactor);
                m_pPlotReactor = null;
            }
        }
    }
}
