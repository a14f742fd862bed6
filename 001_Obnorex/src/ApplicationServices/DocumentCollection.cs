using System;
using System.Collections;

namespace NordaRia.ApplicationServices
{
	/// <summary>
	/// The collection of the open documents. The native document manager notifies it through its reactor,
	/// whose handle to this collection the glue reads at offset 16.
	/// </summary>
	public sealed unsafe class DocumentCollection
	{
		private readonly Hashtable m_documents = new Hashtable();

		private DocumentCollectionReactor* m_reactor;

		internal DocumentCollection()
		{
			m_reactor = (DocumentCollectionReactor*)Module1.AllocDocumentCollectionReactorMemory(32u);
			Module1.InitDocumentCollectionHandle((DocumentCollectionRoot*)((byte*)m_reactor + 16), this);
			Module1.gcapAddDocManagerReactor(m_reactor);
		}

		public event DocumentCollectionEventHandler DocumentCreateStarted;
		public event DocumentCollectionEventHandler DocumentCreated;
		public event DocumentCollectionEventHandler DocumentCreationCanceled;
		public event DocumentCollectionEventHandler DocumentToBeActivated;
		public event DocumentCollectionEventHandler DocumentToBeDeactivated;
		public event DocumentCollectionEventHandler DocumentActivated;
		public event DocumentCollectionEventHandler DocumentBecameCurrent;
		public event DocumentCollectionEventHandler DocumentToBeDestroyed;
		public event DocumentActivationChangedEventHandler DocumentActivationChanged;
		public event DocumentDestroyedEventHandler DocumentDestroyed;
		public event DocumentLockModeChangeVetoedEventHandler DocumentLockModeChangeVetoed;
		public event DocumentLockModeWillChangeEventHandler DocumentLockModeWillChange;
		public event DocumentLockModeChangedEventHandler DocumentLockModeChanged;

		internal void FireDocumentCreateStarted(DocumentCollectionEventArgs e) => DocumentCreateStarted?.Invoke(this, e);
		internal void FireDocumentCreated(DocumentCollectionEventArgs e) => DocumentCreated?.Invoke(this, e);
		internal void FireDocumentCreationCanceled(DocumentCollectionEventArgs e) => DocumentCreationCanceled?.Invoke(this, e);
		internal void FireDocumentToBeActivated(DocumentCollectionEventArgs e) => DocumentToBeActivated?.Invoke(this, e);
		internal void FireDocumentToBeDeactivated(DocumentCollectionEventArgs e) => DocumentToBeDeactivated?.Invoke(this, e);
		internal void FireDocumentActivated(DocumentCollectionEventArgs e) => DocumentActivated?.Invoke(this, e);
		internal void FireDocumentBecameCurrent(DocumentCollectionEventArgs e) => DocumentBecameCurrent?.Invoke(this, e);
		internal void FireDocumentToBeDestroyed(DocumentCollectionEventArgs e) => DocumentToBeDestroyed?.Invoke(this, e);
		internal void FireDocumentActivationChanged(DocumentActivationChangedEventArgs e) => DocumentActivationChanged?.Invoke(this, e);
		internal void FireDocumentDestroyed(DocumentDestroyedEventArgs e) => DocumentDestroyed?.Invoke(this, e);
		internal void FireDocumentLockModeChangeVetoed(DocumentLockModeChangeVetoedEventArgs e) => DocumentLockModeChangeVetoed?.Invoke(this, e);
		internal void FireDocumentLockModeWillChange(DocumentLockModeWillChangeEventArgs e) => DocumentLockModeWillChange?.Invoke(this, e);
		internal void FireDocumentLockModeChanged(DocumentLockModeChangedEventArgs e) => DocumentLockModeChanged?.Invoke(this, e);

		/// <summary>Gets the active document.</summary>
		public Document MdiActiveDocument
		{
			get { return Document.Create(Module1.gcapCurDocument()); }
		}

		/// <summary>Creates a new document and makes it the active one.</summary>
		public Document Add(string templateFileName)
		{
			return Document.Create(Module1.gcapNewDocument(templateFileName));
		}

		internal Document LookupDocument(GcApDocument* doc)
		{
			return (Document)m_documents[(IntPtr)doc];
		}

		internal void AddDocument(GcApDocument* doc, Document document)
		{
			m_documents[(IntPtr)doc] = document;
		}

		internal void RemoveDocument(GcApDocument* doc)
		{
			m_documents.Remove((IntPtr)doc);
		}
	}

	public sealed class DocumentCollectionEventArgs : EventArgs
	{
		private readonly Document m_document;

		internal DocumentCollectionEventArgs(Document document)
		{
			m_document = document;
		}

		public Document Document => m_document;
	}
}
