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
		private readonly Document m_document;
		private readonly string m_globalCommandName;
		private bool m_vetoed;

		internal DocumentLockModeChangedEventArgs(DocumentLockMode myCurrentMode, DocumentLockMode myPreviousMode, DocumentLockMode currentMode, Document document, string globalCommandName)
		{
			m_document = document;
			m_globalCommandName = globalCommandName;
		}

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
		private readonly Document m_document;
		private readonly string m_globalCommandName;

		internal DocumentLockModeWillChangeEventArgs(DocumentLockMode myCurrentMode, DocumentLockMode myNewMode, DocumentLockMode currentMode, Document document, string globalCommandName)
		{
			m_document = document;
			m_globalCommandName = globalCommandName;
		}

		public Document Document => m_document;
		public string GlobalCommandName => m_globalCommandName;
	}

	public sealed class DocumentLockModeChangeVetoedEventArgs : EventArgs
	{
		private readonly string m_globalCommandName;

		internal DocumentLockModeChangeVetoedEventArgs(string globalCommandName, Document document)
		{
			m_globalCommandName = globalCommandName;
		}

		public string GlobalCommandName => m_globalCommandName;
	}
}
