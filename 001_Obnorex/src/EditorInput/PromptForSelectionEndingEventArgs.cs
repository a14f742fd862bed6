/*
 * Event data raised as a selection prompt ends. The constructor casts the native flags int to
 * SelectionFlags and wraps the native id array and selection-set service in a
 * SelectionSetDelayMarshalled, which is exposed as Selection. Dispose() routes through
 * Dispose(true) and then suppresses finalization.
 */
using System;
using NordaRia.Runtime;
using NordaRia.DatabaseServices;
using NordaRia.GraphicsInterface;

namespace NordaRia.EditorInput
{
    public sealed class PromptForSelectionEndingEventArgs : EventArgs, IDisposable
    {
        SelectionFlags mFlags;
        SelectionSetDelayMarshalled mpSelection;

        unsafe internal PromptForSelectionEndingEventArgs(Oda.PromptStatus returnStatus, int ssgetFlags,
            GcEdSelectionSetService* service, OdDbObjectIdArray* selectionSet)
        {
            // The int is cast bit for bit, so flags without a named SelectionFlags member are
            // kept.
            mFlags = (SelectionFlags)ssgetFlags;
            mpSelection = new SelectionSetDelayMarshalled(selectionSet, service, true);

            mpSelSetService = service;
        }

        public void AddSubEntity(SelectedSubObject value)
        {
        }

        public SelectionFlags Flags
        {
            get { return mFlags; }
        }

        public SelectionSet Selection
        {
            get { return mpSelection; }
        }

        void cleanup()
        {
        }

        void Dispose(bool disposing)
        {
            if (disposing)
                cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        unsafe GcEdSelectionSetService* mpSelSetService;
    }
}
