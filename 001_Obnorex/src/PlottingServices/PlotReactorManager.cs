namespace NordaRia.PlottingServices
{
    using System;
    using NordaRia.Runtime;

    /// <summary>
	/// Helper class for creating PlotReactor. See the .NET Interoperability Advanced topic
	/// on derived objects for more details.
	/// </summary>
    public sealed partial class PlotReactorManager
    {
        /// <summary>
        /// The delegate fields and the handler count are static and shared by every manager. The
        /// native reactor pointer belongs to each instance.
        /// </summary>
        private static BeginPlotEventHandler m_BeginPlot;
        private static BeginDocumentEventHandler m_BeginDocument;
        private static BeginPageEventHandler m_BeginPage;
        private static EndPageEventHandler m_EndPage;
        private static EndDocumentEventHandler m_EndDocument;
        private static EndPlotEventHandler m_EndPlot;
        private static PlotCancelledEventHandler m_PlotCancelled;
        private static PageCancelledEventHandler m_PageCancelled;
        private static int m_nHandlers;
        private unsafe CPlotReactor* m_pPlotReactor;

        public unsafe PlotReactorManager()
        {
            // Because m_nHandlers is static, a new manager sets the shared count back to zero,
            // whatever handlers other managers still hold.
            m_nHandlers = 0;
            m_pPlotReactor = null;
        }

        /// <summary>
        /// EventHandler for the PageCancelled event.
        /// </summary>
        public event PageCancelledEventHandler PageCancelled
        {
            add
            {
                // Every add raises the count, even one with a null value. Every remove lowers it,
                // so each remove must match an earlier add, or the reactor is freed while handlers
                // are still attached.
                m_PageCancelled = (PageCancelledEventHandler)Delegate.Combine(m_PageCancelled, value);
                this.IncrementHandlerCount();
            }
            remove
            {
                m_PageCancelled = (PageCancelledEventHandler)Delegate.Remove(m_PageCancelled, value);
                // Removing the last counted handler takes the reactor out of the host and frees
                // it.
                this.DecrementHandlerCount();
            }
        }

        /// <summary>
        /// Executed when the PageCancelled event is fired.
        /// </summary>
        public void raise_PageCancelled(object sender, EventArgs arguments)
        {
            // With no handler attached, nothing happens. A handler that throws stops the handlers
            // after it, and the exception reaches the caller.
            if (m_PageCancelled != null)
            {
                m_PageCancelled(sender, arguments);
            }
        }

        /// <summary>
        /// EventHandler for the PlotCancelled event.
        /// </summary>
        public event PlotCancelledEventHandler PlotCancelled
        {
            add
            {
                // The count rises here as with PageCancelled, so adds and removes must stay paired
                // across all eight events.
                m_PlotCancelled = (PlotCancelledEventHandler)Delegate.Combine(m_PlotCancelled, value);
                this.IncrementHandlerCount();
            }
            remove
            {
                m_PlotCancelled = (PlotCancelledEventHandler)Delegate.Remove(m_PlotCancelled, value);
                this.DecrementHandlerCount();
            }
        }

        /// <summary>
        /// Executed when the PlotCancelled event is fired.
        /// </summary>
        public void raise_PlotCancelled(object sender, EventArgs arguments)
        {
            if (m_PlotCancelled != null)
            {
                // Handlers run in the order they were added, on the caller's thread.
                m_PlotCancelled(sender, arguments);
            }
        }

        /// <summary>
        /// EventHandler for the EndPage event.
        /// </summary>
        public event EndPageEventHandler EndPage
        {
            add
            {
                m_EndPage = (EndPageEventHandler)Delegate.Combine(m_EndPage, value);
                this.IncrementHandlerCount();
            }
            remove
            {
                m_EndPage = (EndPageEventHandler)Delegate.Remove(m_EndPage, value);
                this.DecrementHandlerCount();
            }
        }

        /// <summary>
        /// Executed when the EndPage event is fired.
        /// </summary>
        public void raise_EndPage(object sender, EndPageEventArgs arguments)
        {
            if (m_EndPage != null)
            {
                // The same EndPageEventArgs instance reaches every handler, so changes one handler
                // makes are seen by the next.
                m_EndPage(sender, arguments);
            }
        }

        /// <summary>
        /// EventHandler for the EndDocument event.
        /// </summary>
        public event EndDocumentEventHandler EndDocument
        {
            add
            {
                m_EndDocument = (EndDocumentEventHandler)Delegate.Combine(m_EndDocument, value);
                this.IncrementHandlerCount();
            }
            remove
            {
                m_EndDocument = (EndDocumentEventHandler)Delegate.Remove(m_EndDocument, value);
                this.DecrementHandlerCount();
            }
        }

        /// <summary>
        /// Executed when the EndDocument event is fired.
        /// </summary>
        public void raise_EndDocument(object sender, EndDocumentEventArgs arguments)
        {
            if (m_EndDocument != null)
            {
                m_EndDocument(sender, arguments);
            }
        }

        /// <summary>
        /// EventHandler for the EndPlot event.
        /// </summary>
        public event EndPlotEventHandler EndPlot
        {
            add
            {
                // This shares the one count with the other seven events. The reactor stays alive
                // while any event of any kind has a handler.
                m_EndPlot = (EndPlotEventHandler)Delegate.Combine(m_EndPlot, value);
                this.IncrementHandlerCount();
            }
            remove
            {
                m_EndPlot = (EndPlotEventHandler)Delegate.Remove(m_EndPlot, value);
                this.DecrementHandlerCount();
            }
        }

        /// <summary>
        /// Executed when the EndPlot event is fired.
        /// </summary>
        public void raise_EndPlot(object sender, EndPlotEventArgs arguments)
        {
            if (m_EndPlot != null)
            {
                m_EndPlot(sender, arguments);
            }
        }

        /// <summary>
        /// EventHandler for the BeginPage event.
        /// </summary>
        public event BeginPageEventHandler BeginPage
        {
            add
            {
                m_BeginPage = (BeginPageEventHandler)Delegate.Combine(m_BeginPage, value);
                this.IncrementHandlerCount();
            }
            remove
            {
                m_BeginPage = (BeginPageEventHandler)Delegate.Remove(m_BeginPage, value);
                this.DecrementHandlerCount();
            }
        }

        /// <summary>
        /// Executed when the BeginPage event is fired.
        /// </summary>
        public void raise_BeginPage(object sender, BeginPageEventArgs arguments)
        {
            if (m_BeginPage != null)
            {
                m_BeginPage(sender, arguments);
            }
        }

        /// <summary>
        /// EventHandler for the BeginDocument event.
        /// </summary>
        public event BeginDocumentEventHandler BeginDocument
        {
            add
            {
                m_BeginDocument = (BeginDocumentEventHandler)Delegate.Combine(m_BeginDocument, value);
                this.IncrementHandlerCount();
            }
            remove
            {
                m_BeginDocument = (BeginDocumentEventHandler)Delegate.Remove(m_BeginDocument, value);
                this.DecrementHandlerCount();
            }
        }

        /// <summary>
        /// Executed when the BeginDocument event is fired.
        /// </summary>
        public void raise_BeginDocument(object sender, BeginDocumentEventArgs arguments)
        {
            if (m_BeginDocument != null)
            {
                // Nothing happens when no handler is attached. A throwing handler stops the rest
                // and the exception reaches the caller.
                m_BeginDocument(sender, arguments);
            }
        }

        /// <summary>
        /// EventHandler for the BeginPlot event.
        /// </summary>
        public event BeginPlotEventHandler BeginPlot
        {
            add
            {
                // Adding the first handler of any kind is what creates the native reactor and
                // hands it to the host.
                m_BeginPlot = (BeginPlotEventHandler)Delegate.Combine(m_BeginPlot, value);
                this.IncrementHandlerCount();
            }
            remove
            {
                m_BeginPlot = (BeginPlotEventHandler)Delegate.Remove(m_BeginPlot, value);
                this.DecrementHandlerCount();
            }
        }

        /// <summary>
        /// Executed when the BeginPlot event is fired.
        /// </summary>
        public void raise_BeginPlot(object sender, BeginPlotEventArgs arguments)
        {
            if (m_BeginPlot != null)
            {
                m_BeginPlot(sender, arguments);
            }
        }
    }
}
