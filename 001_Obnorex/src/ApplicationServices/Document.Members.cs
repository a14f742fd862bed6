using System;
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using NordaRia.Runtime;

namespace NordaRia.ApplicationServices
{
	public unsafe sealed partial class Document
	{
		/// <summary>
		/// Holds one bit per event kind that has handlers. The reactor is created with the first
		/// bit and removed when the last bit clears.
		/// </summary>
		private long m_reactorMask;

		internal unsafe Document(GcApDocument* doc)
			: base((IntPtr)doc, false)
		{
			m_editor = new Editor(this);
		}

		/// <summary>
		/// The editor (command line) of the document.
		/// </summary>
		public Editor Editor
		{
			get { return m_editor; }
		}

		internal Database TryGetDatabase()
		{
			return Module1.gcapDocDatabase(GetImpObj());
		}

		/// <summary>
		/// Locks the document for a command; fails when a lock-mode handler vetoes it.
		/// </summary>
		public DocumentLock LockDocument(DocumentLockMode lockMode, string globalCommandName, string localCommandName, bool promptIfFails)
		{
			// Any native result other than RTNORM becomes a LockViolation exception, and no lock
			// object is returned.
			if (Module1.gcapLockDocument(GetImpObj(), (GcAp.DocLockMode)lockMode, globalCommandName) != Module1.RTNORM)
				throw new Runtime.Exception(ErrorStatus.LockViolation);
			return new DocumentLock(this);
		}

		public DocumentLockMode LockMode(bool bIncludeMyLocks)
		{
			return (DocumentLockMode)Module1.gcapDocLockMode(GetImpObj());
		}

		/// <summary>
		/// Queues a string to the document's command line; it runs when the current command has ended.
		/// </summary>
		public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
		{
			Module1.gcapSendStringToExecute(GetImpObj(), command);
		}

		private void CloseInternal(bool discardChanges, string fileName)
		{
			Module1.gcapCloseDocument(GetImpObj(), discardChanges, fileName);
		}

		// COM の文書オブジェクトの文書を文書マネージャで探す
		internal static Document FromAcadDocumentWorker(IUnknown* pUnk)
		{
			return Create(Module1.gcapDocumentFromIUnknown(pUnk));
		}

		internal void cleanUp()
		{
			if (m_documentReactor != null)
			{
				// The reactor is detached from the document before its handle and memory are
				// freed.
				Module1.gcapRemoveDocReactor(GetImpObj(), m_documentReactor);
				// Frees the weak handle that reactorAddRef stored at offset 8; it is read out
				// before odrxFree releases the memory that holds it.
				System.Runtime.InteropServices.GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)m_documentReactor + 8))).Free();
				Module1.odrxFree(m_documentReactor);
				// Cleared so the next subscription allocates a fresh reactor.
				m_documentReactor = null;
			}
			// The mask is zeroed even when no reactor existed.
			m_reactorMask = 0;
		}

		// 文書のイベントが一つでも登録されている間、ネイティブの文書リアクタ（+8 にこの文書のハンドル）を置く
		internal void reactorAddRef(long mask)
		{
			if (m_documentReactor == null)
			{
				// One 16-byte reactor per document. Offset 8 receives a weak GCHandle to this
				// wrapper, so the reactor does not keep the Document alive.
				m_documentReactor = (CDocumentReactor*)Module1.odrxAlloc(16u);
				*(int*)((byte*)m_documentReactor + 8) = (int)System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(this, System.Runtime.InteropServices.GCHandleType.Weak));
				Module1.gcapAddDocReactor(GetImpObj(), m_documentReactor);
			}
			// OR-ing a bit that is already set leaves the mask unchanged, so a second handler for
			// one event adds nothing.
			m_reactorMask |= mask;
		}

		internal void reactorRelease(long mask)
		{
			// For example, a mask of 8 | 32768 = 32776 with bit 8 released leaves 32768, so the
			// reactor stays. Only a mask of zero removes it.
			m_reactorMask &= ~mask;
			if (m_reactorMask == 0)
				cleanUp();
		}
	}
}
