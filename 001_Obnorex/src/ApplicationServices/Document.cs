using NordaRia.Runtime;
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using NordaRia.GraphicsSystem;
using System;
using System.Collections;
using System.Runtime.InteropServices;
using NordaRia.Windows;
using Marshal = System.Runtime.InteropServices.Marshal;

namespace NordaRia.ApplicationServices
{
	/// <summary>
	/// This class represents a document in NordaRia.  The document itself has no user interface.  Rather,
	/// the document object allows access to the objects that are visible in the user interface of
	/// NordaRia.  For example, the document contains the model space (at the time of this writing,
	/// one model space is supported per document, associated with the modeless tab in the NordaRia user
	/// interface).  Also, the document contains the blocks table, block table records, layers, text
	/// styles, dimension styles, and so on.
	/// </summary>

    [NordaRia.Runtime.Wrapper("GcApDocument")]
	public unsafe sealed partial class Document : DisposableWrapper
	{
		Editor m_editor = null;
		GraphicsSystem.Manager m_gsManager = null;
		Hashtable m_userData = null;

		unsafe internal CDocumentReactor* m_documentReactor;

		/// <summary>
		/// Reinterprets the wrapped handle as the native document that every Module1 call here
		/// receives.
		/// </summary>
		internal unsafe GcApDocument* GetImpObj()
		{
			return (GcApDocument *) UnmanagedObject.ToPointer();
		}

		/// <summary>
		/// Event that is fired when a command fails
		/// </summary>
		internal CommandEventHandler m_pCommandFailedEvent;

		/// <summary>
		/// Event that is fired when a command is cancelled
		/// </summary>
		internal CommandEventHandler m_pCommandCancelledEvent;


		/// <summary>
		/// Event that indicates the end of command
		/// </summary>
		internal CommandEventHandler m_pCommandEndedEvent;

		/// <summary>
		/// Event that indicates that the closing of the document has been aborted
		/// </summary>
		internal System.EventHandler m_pCloseAbortedEvent;

		/// <summary>
		/// Event that indicates a lip function was cancelled
		/// </summary>
		internal System.EventHandler m_pLispCancelledEvent;

		/// <summary>
		/// Event that is fired when the starts to close and is about to close
		/// </summary>
		internal DocumentBeginCloseEventHandler m_pBeginDocumentCloseEvent;

		/// <summary>
		/// Event that is fired when NordaRia is about to close the document
		/// </summary>
		internal System.EventHandler m_pCloseWillStartEvent;

		/// <summary>
		/// Event that indicates a lisp function has just ended
		/// </summary>
		internal System.EventHandler m_pLispEndedEvent;


		/// <summary>
		/// Event that indicates that the current command line entry has not been recognized
		/// as a valid command
		/// </summary>
		internal UnknownCommandEventHandler m_pUnknownCommandEvent;


		/// <summary>
		/// Event that fires when the zoom / pan / view has changed
		/// </summary>
		internal System.EventHandler m_pViewChangedEvent;


		/// <summary>
		/// Event that indicates a lisp function is about to start
		/// </summary>
		internal LispWillStartEventHandler m_pLispWillStartEvent;

		/// <summary>
		/// Event that is fired when a command has just started
		/// </summary>
		internal CommandEventHandler m_pCommandWillStartEvent;

		/// <summary>
		/// Event fired when the implied selection has changed
		/// </summary>
		internal System.EventHandler m_pImpliedSelectionChangedEvent;


		/// <summary>
		/// Event that fires when the drawing is about to open.
		/// </summary>
		internal DrawingOpenEventHandler m_pBeginDwgOpenEvent;

		/// <summary>
		/// Event fired when the drawing has just opened.
		/// </summary>
		internal DrawingOpenEventHandler m_pEndDwgOpenEvent;

		// These fire event handlers.
		//
		internal void FireCommandFailed(CommandEventArgs e)
		{
			// The handlers run synchronously. When no handler is attached, nothing is invoked.
			if (m_pCommandFailedEvent != null)
				m_pCommandFailedEvent(this, e);
		}
		internal void FireCommandCancelled(CommandEventArgs e)
		{
			if (m_pCommandCancelledEvent != null)
				m_pCommandCancelledEvent(this, e);
		}
		internal void FireCommandEnded(CommandEventArgs e)
		{
			if (m_pCommandEndedEvent != null)
				m_pCommandEndedEvent(this, e);
		}
		internal void FireCommandWillStart(CommandEventArgs e)
		{
			if (m_pCommandWillStartEvent != null)
				m_pCommandWillStartEvent(this, e);
		}
		internal void FireUnknownCommand(UnknownCommandEventArgs e)
		{
			if (m_pUnknownCommandEvent != null)
				m_pUnknownCommandEvent(this, e);
		}
		internal void FireViewChanged(EventArgs e)
		{
			if (m_pViewChangedEvent != null)
				m_pViewChangedEvent(this, e);
		}




		internal void FireLispCancelled(EventArgs e)
		{
			if (m_pLispCancelledEvent != null)
				m_pLispCancelledEvent(this, e);
		}
		internal void FireLispWillStart(LispWillStartEventArgs e)
		{
			if (m_pLispWillStartEvent != null)
				m_pLispWillStartEvent(this, e);
		}
		internal void FireLispEnded(EventArgs e)
		{
			if (m_pLispEndedEvent != null)
				m_pLispEndedEvent(this, e);
		}
		internal void FireBeginDocumentClose(DocumentBeginCloseEventArgs e)
		{
			if (m_pBeginDocumentCloseEvent != null)
				m_pBeginDocumentCloseEvent(this, e);
		}
		internal void FireCloseAborted(EventArgs e)
		{
			if (m_pCloseAbortedEvent != null)
				m_pCloseAbortedEvent(this, e);
		}
		internal void FireCloseWillStart(EventArgs e)
		{
			if (m_pCloseWillStartEvent != null)
				m_pCloseWillStartEvent(this, e);
		}
		internal void FireImpliedSelectionChanged(EventArgs e)
		{
			if (m_pImpliedSelectionChangedEvent != null)
				m_pImpliedSelectionChangedEvent(this, e);
		}

		internal void FireBeginDwgOpen(DrawingOpenEventArgs e)
		{
			if (m_pBeginDwgOpenEvent != null)
				m_pBeginDwgOpenEvent(this, e);
		}

		internal void FireEndDwgOpen(DrawingOpenEventArgs e)
		{
			if (m_pEndDwgOpenEvent != null)
				m_pEndDwgOpenEvent(this, e);
		}

		/// <summary>
		/// Event fired when Grx switches Layout.
		/// </summary>
		internal LayoutSwitchedEventHandler m_pLayoutSwitchedEvent;

		/// <summary>
		/// Event fired when Grx is about to switch Layout.
		/// </summary>
		internal LayoutSwitchingEventHandler m_pLayoutSwitchingEvent;
		internal void FireLayoutSwitched(LayoutSwitchedEventArgs e)
		{
			if (m_pLayoutSwitchedEvent != null)
				m_pLayoutSwitchedEvent(this, e);
		}
		internal void FireLayoutSwitching(LayoutSwitchingEventArgs e)
		{
			if (m_pLayoutSwitchingEvent != null)
				m_pLayoutSwitchingEvent(this, e);
		}

		public static Document Create(IntPtr unmanagedPointer)
		{
			// IntPtr.Zero yields null rather than an exception.
			return Create((GcApDocument *)unmanagedPointer.ToPointer());
		}

		/// <summary>
		/// Returns the wrapper already registered for this native document, so repeated lookups
		/// yield the same Document. Only an unregistered pointer gets a new wrapper, and it is
		/// registered before it is returned. A null pointer gives null.
		/// </summary>
		internal unsafe static Document Create(GcApDocument* doc)
		{
			if(null != doc)
			{
				Document appDoc = Application.DocumentManager.LookupDocument(doc);
				if(appDoc==null)
				{
					appDoc = new Document(doc);
					Application.DocumentManager.AddDocument(doc, appDoc);
				}
				return appDoc;
			}
			return null;
		}
	

		public unsafe static Document FromAcadDocument(object acadDocument)
		{
			// Takes the COM object's IUnknown and resolves the matching Document through the same
			// registry that Create uses.
			return FromAcadDocumentWorker((IUnknown *) Marshal.GetIUnknownForObject(acadDocument).ToPointer());
		}	

		/// <summary>
		/// Obtain a locking object to hold a lock, to control multi-threaded access to the NordaRia services.
		/// </summary>
		/// <returns>A DocumentLock object that is to be held on the stack until the lock is to be released.</returns>
		public DocumentLock LockDocument()
		{
			// Requests a write lock with no command names.
			return LockDocument(DocumentLockMode.Write, null, null, true);
		}

		/// <summary>
		/// Closes the document and saves changes.
		/// </summary>
		public void CloseAndSave(string fileName)
		{
			// Passes false for discardChanges, together with the target file name.
			CloseInternal(false, fileName);
		}


		/// <summary>
		/// Closes the document and discards changes.
		/// </summary>
		public void CloseAndDiscard()
		{
			// Passes true for discardChanges, with no file name.
			CloseInternal(true, null);
		}

		/// <summary>
		/// Pops the last dbmod value.
		/// </summary>
		public void PopDbmod()
		{
			Interop.Check(Module1.DocumentPopDbmod(GetImpObj()));
		}

		/// <summary>
		/// Returns a value which indicates the current status of the document lock:
		/// DocumentLockMode.None: There is currently no lock
		/// DocumentLockMode.Read: A This application controls a read lock
		/// DocumentLockMode.Write: A This application controls a write lock
		/// DocumentLockMode.ManualWrite: A This application controls a manual write lock
		/// DocumentLockMode.ProtectedAutoWrite: Another application controls a non-modal automatic write lock
		/// </summary>
		public DocumentLockMode LockMode()
		{
			// Passes false for bIncludeMyLocks.
			return LockMode(false);
		}

		/// <summary>
		/// Event fired when the implied selection has changed
		/// </summary>
		public event System.EventHandler ImpliedSelectionChanged
		{
			// Each event accessor pairs its delegate field with its own bit: CommandFailed 2,
			// CommandCancelled 4, CommandEnded 8, CommandWillStart 16, UnknownCommand 32,
			// LispCancelled 64, LispWillStart 128, BeginDocumentClose 256, LispEnded 512,
			// CloseAborted 1024, CloseWillStart 2048, ImpliedSelectionChanged 4096, BeginDwgOpen
			// 8192, EndDwgOpen 16384, ViewChanged 32768, LayoutSwitched 65536, LayoutSwitching
			// 131072. A new event needs an unused bit, because two events sharing one bit would
			// let one event's release drop the other's registration.
			add
			{
				m_pImpliedSelectionChangedEvent += value;
				// Called on every add. The bit is only OR-ed in, so repeated adds do not stack.
				reactorAddRef(4096L);
			}
			remove
			{
				m_pImpliedSelectionChangedEvent -= value;
				// The bit is released only after the last handler is removed, so removing one of
				// two handlers keeps the reactor. Removing when no handler is attached clears a
				// bit that is already clear and has no further effect.
				if(null==m_pImpliedSelectionChangedEvent) 
				{
					reactorRelease(4096L);
				}
			}
		}
		/// <summary>
		/// Event that is fired when NordaRia is about to close the document
		/// </summary>
		public event System.EventHandler CloseWillStart
		{
			add
			{
				m_pCloseWillStartEvent += value;
				reactorAddRef(2048L);
			}
			remove
			{
				m_pCloseWillStartEvent -= value;
				if(null==m_pCloseWillStartEvent) 
				{
					reactorRelease(2048L);
				}
			}
		}
		/// <summary>
		/// Event that indicates that the closing of the document has been aborted
		/// </summary>
		public event System.EventHandler CloseAborted
		{
			add
			{
				m_pCloseAbortedEvent += value;
				reactorAddRef(1024L);
			}
			remove
			{
				m_pCloseAbortedEvent -= value;
				if(null==m_pCloseAbortedEvent) 
				{
					reactorRelease(1024L);
				}
			}
		}

		/// <summary>
		/// Event that is fired when the starts to close and is about to close
		/// </summary>
		public event DocumentBeginCloseEventHandler BeginDocumentClose
		{
			add
			{
				m_pBeginDocumentCloseEvent += value;
				reactorAddRef(256L);
			}
			remove
			{
				m_pBeginDocumentCloseEvent -= value;
				if(null==m_pBeginDocumentCloseEvent) 
				{
					reactorRelease(256L);
				}
			}
		}

		/// <summary>
		/// Event that fires when the drawing is about to open.
		/// </summary>
		public event DrawingOpenEventHandler BeginDwgOpen
		{
			add
			{
				m_pBeginDwgOpenEvent += value;
				reactorAddRef(8192L);
			}
			remove
			{
				m_pBeginDwgOpenEvent -= value;
				if(null==m_pBeginDwgOpenEvent) 
				{
					reactorRelease(8192L);
				}
			}
		}

		/// <summary>
		/// Event fired when the drawing has just opened.
		/// </summary>
		public event DrawingOpenEventHandler EndDwgOpen
		{
			add
			{
				m_pEndDwgOpenEvent += value;
				reactorAddRef(16384L);
			}
			remove
			{
				m_pEndDwgOpenEvent -= value;
				if(null==m_pEndDwgOpenEvent) 
				{
					reactorRelease(16384L);
				}
			}
		}

		/// <summary>
		/// Event that indicates a lip function was cancelled
		/// </summary>
		public event System.EventHandler LispCancelled
		{
			add
			{
				m_pLispCancelledEvent += value;
				reactorAddRef(64L);
			}
			remove
			{
				m_pLispCancelledEvent -= value;
				if(null==m_pLispCancelledEvent) 
				{
					reactorRelease(64L);
				}
			}
		}
		/// <summary>
		/// Event that indicates a lisp function has just ended
		/// </summary>
		public event System.EventHandler LispEnded
		{
			add
			{
				m_pLispEndedEvent += value;
				reactorAddRef(512L);
			}
			remove
			{
				m_pLispEndedEvent -= value;
				if(null==m_pLispEndedEvent) 
				{
					reactorRelease(512L);
				}
			}
		}
		/// <summary>
		/// Event that indicates a lisp function is about to start
		/// </summary>
		public event LispWillStartEventHandler LispWillStart
		{
			add
			{
				m_pLispWillStartEvent += value;
				reactorAddRef(128L);
			}
			remove
			{
				m_pLispWillStartEvent -= value;
				if(null==m_pLispWillStartEvent) 
				{
					reactorRelease(128L);
				}
			}
		}
		/// <summary>
		/// Event that is fired when a command fails
		/// </summary>
		public event CommandEventHandler CommandFailed
		{
			add
			{
				m_pCommandFailedEvent += value;
				reactorAddRef(2L);
			}
			remove
			{
				m_pCommandFailedEvent -= value;
				if(null==m_pCommandFailedEvent) 
				{
					reactorRelease(2L);
				}
			}
		}
		/// <summary>
		/// Event that is fired when a command is cancelled
		/// </summary>
		public event CommandEventHandler CommandCancelled
		{
			add
			{
				m_pCommandCancelledEvent += value;
				reactorAddRef(4L);
			}
			remove
			{
				m_pCommandCancelledEvent -= value;
				if(null==m_pCommandCancelledEvent) 
				{
					reactorRelease(4L);
				}
			}
		}
		/// <summary>
		/// Event that indicates the end of command
		/// </summary>
		public event CommandEventHandler CommandEnded
		{
			add
			{
				m_pCommandEndedEvent += value;
				reactorAddRef(8L);
			}
			remove
			{
				m_pCommandEndedEvent -= value;
				if(null==m_pCommandEndedEvent) 
				{
					reactorRelease(8L);
				}
			}
		}

		/// <summary>
		/// Event that is fired when a command has just started
		/// </summary>
		public event CommandEventHandler CommandWillStart
		{
			add
			{
				m_pCommandWillStartEvent += value;
				reactorAddRef(16L);
			}
			remove
			{
				m_pCommandWillStartEvent -= value;
				if(null==m_pCommandWillStartEvent) 
				{
					reactorRelease(16L);
				}
			}
		}

		/// <summary>
		/// Event that indicates that the current command line entry has not been recognized
		/// as a valid command
		/// </summary>
		public event UnknownCommandEventHandler UnknownCommand
		{
			add
			{
				m_pUnknownCommandEvent += value;
				reactorAddRef(32L);
			}
			remove
			{
				m_pUnknownCommandEvent -= value;
				if(null == m_pUnknownCommandEvent)
				{
					reactorRelease(32L);
				}
			}
		}

		/// <summary>
		/// Event that fires when the zoom / pan / view has changed
		/// </summary>
		public event System.EventHandler ViewChanged
		{
			add
			{
				m_pViewChangedEvent += value;
				reactorAddRef(32768L);
			}
			remove
			{
				m_pViewChangedEvent -= value;
				if(null == m_pViewChangedEvent)
				{
					reactorRelease(32768L);
				}
			}
		}

		/// <summary>
		/// Event fired when Grx switches Layout.
		/// </summary>
		public event LayoutSwitchedEventHandler LayoutSwitched
		{
			add
			{
				m_pLayoutSwitchedEvent += value;
				reactorAddRef(65536L);
			}
			remove
			{
				m_pLayoutSwitchedEvent -= value;
				if(null == m_pLayoutSwitchedEvent)
				{
					reactorRelease(65536L);
				}
			}
		}

		/// <summary>
		/// Event fired when Grx is about to switch Layout.
		/// </summary>
		public event LayoutSwitchingEventHandler LayoutSwitching
		{
			add
			{
				m_pLayoutSwitchingEvent += value;
				reactorAddRef(131072L);
			}
			remove
			{
				m_pLayoutSwitchingEvent -= value;
				if(null == m_pLayoutSwitchingEvent)
				{
					reactorRelease(131072L);
				}
			}
		}

		public GraphicsSystem.Manager GraphicsManager
		{
			get
			{
				if(m_gsManager == null)
				{
					// Created on first access and then reused for the life of this wrapper.
					m_gsManager = new GraphicsSystem.Manager(Module1.gcgsGetGsManager(0));
				}

				return m_gsManager;
			}
		}

		public Hashtable UserData
		{
			get
			{
				// The table is created lazily for each wrapper. Because Create hands back the
				// registered wrapper, entries persist across lookups of the same document.
				if(m_userData == null)
				{
					m_userData = new Hashtable();
				}
				return m_userData;
			}
		}

		/// <summary>
		/// Allows access to the internal NordaRia Database for this document.
		/// </summary>
		public Database Database
		{
			get
			{
				// Not cached: every read asks the native document again.
				return TryGetDatabase();
			}
		}
	}
}
