using System;

namespace NordaRia.ApplicationServices
{
	/// <summary>
	/// Holds a lock of a document until it is disposed.
	/// </summary>
	public sealed unsafe class DocumentLock : IDisposable
	{
		private Document m_document;

		internal DocumentLock(Document document)
		{
			m_document = document;
		}

		public void Dispose()
		{
			if (m_document != null)
			{
				Module1.gcapUnlockDocument(m_document.GetImpObj());
				m_document = null;
			}
		}
	}

	public sealed class DocumentLockModeChangedEventArgs : EventArgs
	{
		private readonly DocumentLockMode m_myCurrentMode;
		private readonly DocumentLockMode m_myPreviousMode;
		private readonly DocumentLockMode m_currentMode;
		private readonly Document m_document;
		private readonly string m_globalCommandName;
		private bool m_vetoed;

		internal DocumentLockModeChangedEventArgs(DocumentLockMode myCurrentMode, DocumentLockMode myPreviousMode, DocumentLockMode currentMode, Document document, string globalCommandName)
		{
			m_myCurrentMode = myCurrentMode;
			m_myPreviousMode = myPreviousMode;
			m_currentMode = currentMode;
			m_document = document;
			m_globalCommandName = globalCommandName;
		}

		public DocumentLockMode MyCurrentMode => m_myCurrentMode;
		public DocumentLockMode MyPreviousMode => m_myPreviousMode;
		public DocumentLockMode CurrentMode => m_currentMode;
		public Document Document => m_document;
		public string GlobalCommandName => m_globalCommandName;
		public bool IsVetoed => m_vetoed;

		/// <summary>Refuses the lock; the command that asked for it does not run.</summary>
		public void Veto()
		{
			m_vetoed = true;
		}
	}

	public sealed class DocumentLockModeWillChangeEventArgs : EventArgs
	{
		private readonly DocumentLockMode m_myCurrentMode;
		private readonly DocumentLockMode m_myNewMode;
		private readonly DocumentLockMode m_currentMode;
		private readonly Document m_document;
		private readonly string m_globalCommandName;

		internal DocumentLockModeWillChangeEventArgs(DocumentLockMode myCurrentMode, DocumentLockMode myNewMode, DocumentLockMode currentMode, Document document, string globalCommandName)
		{
			m_myCurrentMode = myCurrentMode;
			m_myNewMode = myNewMode;
			m_currentMode = currentMode;
			m_document = document;
			m_globalCommandName = globalCommandName;
		}

		public DocumentLockMode MyCurrentMode => m_myCurrentMode;
		public DocumentLockMode MyNewMode => m_myNewMode;
		public DocumentLockMode CurrentMode => m_currentMode;
		public Document Document => m_document;
		public string GlobalCommandName => m_globalCommandName;
	}

	public sealed class DocumentLockModeChangeVetoedEventArgs : EventArgs
	{
		private readonly string m_globalCommandName;
		private readonly Document m_document;

		internal DocumentLockModeChangeVetoedEventArgs(string globalCommandName, Document document)
		{
			m_globalCommandName = globalCommandName;
			m_document = document;
		}

		public string GlobalCommandName => m_globalCommandName;
		public Document Document => m_document;
	}
}
