/*
 * Disposal routes Dispose() through Dispose(true) to cleanup, which calls End(), and then
 * suppresses finalization so no finalizer runs afterward.
 */
using System;

namespace NordaRia.EditorInput
{
    public sealed partial class EditorUserInteraction : IDisposable
    {
        void cleanup()
        {
			End();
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

		unsafe HWND__* m_pWnd;
		bool m_bShow;
		Editor m_editor;
    }
}
