/*
 * Connects native reactor objects to managed objects and raises their events. It also supplies
 * small helpers for native smart pointers, lists, archives, string arrays and variants. Each
 * native reactor keeps a 32-bit GCHandle value at byte offset 16, and its callbacks recover the
 * managed Application, UserConfigurationManager or DocumentCollection from that value before
 * raising the matching event. The Init, Assign and Free helpers manage those handle slots. Every
 * Init allocates a fresh handle, Assign only retargets an existing one, and Free releases it and
 * zeroes the slot. Attach/Detach and Init/Get pairs manage raw interface and reactor pointers
 * stored in a single int slot.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using NordaRia.ApplicationServices;
using NordaRia.Geometry;
using NordaRia.Windows;

internal partial class Module1
{
	/// <summary>
	/// Transfers ownership out of the smart-pointer slot: it returns the stored pointer and zeroes
	/// the slot, so the caller becomes responsible for releasing the reactor.
	/// </summary>
	internal static unsafe CApplicationReactorImpl* DetachApplicationReactor(CApplicationReactorImplPtr* self)
	{
		CApplicationReactorImpl* result = (CApplicationReactorImpl*)(*(int*)self);
		*(int*)self = 0;
		return result;
	}

	/// <summary>
	/// The reference counter sits 24 bytes into the reactor object; the same offset is used by the
	/// document and document-collection reactor helpers.
	/// </summary>
	internal static unsafe int ApplicationReactorRefCount(CApplicationReactorRxImpl* self)
	{
		return RefCounterValue((OdRefCounter*)((byte*)self + 24));
	}

	internal static unsafe void AddRefApplicationReactor(CApplicationReactorRxImpl* self)
	{
		IncrementRefCounter((OdRefCounter*)((byte*)self + 24));
	}

	/// <summary>
	/// Retargets the handle already stored in self at the Application held by other, without
	/// allocating or freeing a handle. The self slot must already hold a live handle, for example
	/// one made by the parameterless InitApplicationHandle.
	/// </summary>
	internal static unsafe ApplicationRoot* AssignApplicationHandle(ApplicationRoot* self, ApplicationRoot* other)
	{
		Application value = GetApplication(other);
		// The slot stores the handle as a 32-bit int, so it is widened back to IntPtr before
		// GCHandle.FromIntPtr can use it.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
		handle.Target = value;
		return self;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot. Calling it twice would pass a zero handle to
	/// FromIntPtr, so each slot must be freed exactly once.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeApplicationHandle(ApplicationRoot* self)
	{
		GCHandle.FromIntPtr(new IntPtr(*(int*)self)).Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Copy-initialises from another root by allocating a second, independent handle to the same
	/// target, so each root owns its own handle and both must be freed separately.
	/// </summary>
	[SpecialName]
	internal static unsafe ApplicationRoot* InitApplicationHandle(ApplicationRoot* self, ApplicationRoot* other)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(GCHandle.FromIntPtr(new IntPtr(*(int*)other)).Target);
		*(int*)self = (int)((void*)intPtr);
		return self;
	}

	/// <summary>
	/// Allocates a normal (strong) GCHandle, which keeps the Application reachable until
	/// FreeApplicationHandle runs on this slot.
	/// </summary>
	internal static unsafe ApplicationRoot* InitApplicationHandle(ApplicationRoot* self, Application target)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(target);
		*(int*)self = (int)((void*)intPtr);
		return self;
	}

	/// <summary>
	/// Same free-and-zero pattern as FreeApplicationHandle, applied to a drop-target root.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeDropTargetHandle(DropTargetGcRoot* self)
	{
		GCHandle.FromIntPtr(new IntPtr(*(int*)self)).Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Copies a drop-target root the same way: a new handle is allocated for the shared target
	/// rather than the handle value being copied.
	/// </summary>
	[SpecialName]
	internal static unsafe DropTargetGcRoot* InitDropTargetHandle(DropTargetGcRoot* self, DropTargetGcRoot* other)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(GCHandle.FromIntPtr(new IntPtr(*(int*)other)).Target);
		*(int*)self = (int)((void*)intPtr);
		return self;
	}

	internal static unsafe DropTargetGcRoot* InitDropTargetHandle(DropTargetGcRoot* self, DropTarget target)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(target);
		*(int*)self = (int)((void*)intPtr);
		return self;
	}

	/// <summary>
	/// Copies a context-menu-extension root by allocating its own handle to the other root's
	/// target.
	/// </summary>
	[SpecialName]
	internal static unsafe ContextMenuExtensionRoot* CopyGcHandle(ContextMenuExtensionRoot* self, ContextMenuExtensionRoot* other)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(GCHandle.FromIntPtr(new IntPtr(*(int*)other)).Target);
		*(int*)self = (int)((void*)intPtr);
		return self;
	}

	/// <summary>
	/// Releases ownership of the menu-bar interface pointer to the caller and leaves the slot null.
	/// </summary>
	internal static unsafe IGcadMenuBar* DetachMenuBar(IGcadMenuBarPtr* self)
	{
		IGcadMenuBar* result = (IGcadMenuBar*)(*(int*)self);
		*(int*)self = 0;
		return result;
	}

	/// <summary>
	/// Always starts from a null slot. Any non-zero argument is rejected through _com_issue_error,
	/// so only a null value is accepted here.
	/// </summary>
	internal static unsafe IGcadMenuBarPtr* InitMenuBarPtr(IGcadMenuBarPtr* self, int nullValue)
	{
		*(int*)self = 0;
		if (nullValue != 0)
		{
			_com_issue_error(-2147467261);
		}
		return self;
	}

	internal static unsafe IGcadMenuGroups* DetachMenuGroups(IGcadMenuGroupsPtr* self)
	{
		IGcadMenuGroups* result = (IGcadMenuGroups*)(*(int*)self);
		*(int*)self = 0;
		return result;
	}

	internal static unsafe IGcadMenuGroupsPtr* InitMenuGroupsPtr(IGcadMenuGroupsPtr* self, int nullValue)
	{
		*(int*)self = 0;
		if (nullValue != 0)
		{
			_com_issue_error(-2147467261);
		}
		return self;
	}

	internal static unsafe IGcadPreferences* DetachPreferences(IGcadPreferencesPtr* self)
	{
		IGcadPreferences* result = (IGcadPreferences*)(*(int*)self);
		*(int*)self = 0;
		return result;
	}

	internal static unsafe IGcadPreferencesPtr* InitPreferencesPtr(IGcadPreferencesPtr* self, int nullValue)
	{
		*(int*)self = 0;
		if (nullValue != 0)
		{
			_com_issue_error(-2147467261);
		}
		return self;
	}

	/// <summary>
	/// Reads the stored interface pointer and raises _com_issue_error when it is null, so callers
	/// never receive a null interface from this accessor.
	/// </summary>
	internal static unsafe IGcadApplication* GetApplicationInterface(IGcadApplicationPtr* self)
	{
		uint num = (uint)(*(int*)self);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (IGcadApplication*)num;
	}

	internal static unsafe IGcadApplicationPtr* InitApplicationPtr(IGcadApplicationPtr* self, int nullValue)
	{
		*(int*)self = 0;
		if (nullValue != 0)
		{
			_com_issue_error(-2147467261);
		}
		return self;
	}

	/// <summary>
	/// Stores the raw pointer into the slot without adding a reference and without releasing any
	/// pointer the slot held before.
	/// </summary>
	internal static unsafe CApplicationReactorImplPtr* AttachApplicationReactor(CApplicationReactorImplPtr* self, CApplicationReactorImpl* pObject, OdRxObjMod mod)
	{
		*(int*)self = (int)pObject;
		return self;
	}

	internal static unsafe void FreeApplicationReactorMemory(void* p)
	{
		odrxFree(p);
	}

	internal static unsafe void* AllocApplicationReactorMemory(uint s)
	{
		return odrxAlloc(s);
	}

	/// <summary>
	/// Resolves the slot's int back to a GCHandle and casts its target; a handle allocated with a
	/// null target makes this return null.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe Application GetApplication(ApplicationRoot* self)
	{
		return (Application)GCHandle.FromIntPtr(new IntPtr(*(int*)self)).Target;
	}

	/// <summary>
	/// Editor reactor variants share the base OdRxObject teardown and differ only in the pointer
	/// type they accept.
	/// </summary>
	internal static unsafe void DestructEditorReactorEx(OdEditorReactorEx* self)
	{
		DestructRxObject((OdRxObject*)self);
	}

	internal static unsafe void DestructEditorReactor2(OdEditorReactor2* self)
	{
		DestructRxObject((OdRxObject*)self);
	}

	internal static unsafe void FreeEditorReactorMemory(void* p)
	{
		odrxFree(p);
	}

	/// <summary>
	/// Allocates a handle whose target is null, so the slot is valid for AssignApplicationHandle to
	/// retarget later.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe ApplicationRoot* InitApplicationHandle(ApplicationRoot* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)((void*)intPtr);
		return self;
	}

	/// <summary>
	/// Appends a copy of every value in pNewList to the end of self, walking pNewList from its
	/// head. A null pNewList raises an invalid-argument exception, and an empty list leaves self
	/// unchanged.
	/// </summary>
	internal static unsafe void AddTailList(CUIntList* self, CUIntList* pNewList)
	{
		if (pNewList == null)
		{
			AfxThrowInvalidArgException();
		}
		// The list head pointer is at offset 4; each node keeps its next pointer at offset 0 and
		// its uint value at offset 8.
		__POSITION* position = (__POSITION*)(*(int*)((byte*)pNewList + 4));
		if (position != null)
		{
			do
			{
				CUIntList.CNode* node = (CUIntList.CNode*)position;
				// The next pointer is read before the value is appended, so the walk does not
				// depend on what CUIntListAddTail does to the source nodes.
				position = (__POSITION*)(*(int*)position);
				CUIntListAddTail(self, (uint*)((byte*)node + 8));
			}
			while (position != null);
		}
	}

	/// <summary>
	/// Empties the list by zeroing the fields at offsets 4, 8, 12 and 16 and then releasing the
	/// node block chain stored at offset 20. Nodes are reclaimed with that chain, not one by one.
	/// </summary>
	internal static unsafe void RemoveAllFromList(CUIntList* self)
	{
		for (CUIntList.CNode* ptr = (CUIntList.CNode*)(*(int*)((byte*)self + 4)); ptr != null; ptr = (CUIntList.CNode*)(*(int*)ptr))
		{
		}
		*(int*)((byte*)self + 12) = 0;
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 4) = 0;
		// The chain pointer is passed to CPlexFreeDataChain first and cleared afterwards, so the
		// list never keeps a pointer to freed blocks.
		CPlexFreeDataChain(*(int*)((byte*)self + 20));
		*(int*)((byte*)self + 20) = 0;
	}

	internal static unsafe void DestructRestoredTabInfo(CMFCRestoredTabInfo* self)
	{
		DestructCString((ATL.CStringW*)self);
	}

	internal static unsafe __POSITION* GetListHeadPosition(CUIntList* self)
	{
		return (__POSITION*)(*(int*)((byte*)self + 4));
	}

	/// <summary>
	/// Returns the address of the value in the node at *rPosition and moves *rPosition to that
	/// node's next pointer. It becomes null after the last node, which is how callers stop
	/// iterating.
	/// </summary>
	internal static unsafe uint* GetListNext(CUIntList* self, __POSITION** rPosition)
	{
		CUIntList.CNode* obj = (CUIntList.CNode*)(*(int*)rPosition);
		*(int*)rPosition = *(int*)obj;
		return (uint*)((byte*)obj + 8);
	}

	[SpecialName]
	internal static unsafe MenuItemRoot* CopyGcHandle(MenuItemRoot* self, MenuItemRoot* other)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(GCHandle.FromIntPtr(new IntPtr(*(int*)other)).Target);
		*(int*)self = (int)((void*)intPtr);
		return self;
	}

	/// <summary>
	/// The base object, editor reactor and database hooks below have empty bodies, so calling them
	/// has no effect.
	/// </summary>
	internal static unsafe void DumpObject(CObject* self, CDumpContext* dc)
	{
	}

	internal static unsafe void AssertObjectValid(CObject* self)
	{
	}

	internal static unsafe void EmptyEditorReactorExHandler1(OdEditorReactorEx* self)
	{
	}

	internal static unsafe void EmptyEditorReactorExHandler2(OdEditorReactorEx* self)
	{
	}

	internal static unsafe void EmptyDwgViewHandler(OdEditorReactor2* self, int hwndDwgView)
	{
	}

	internal static unsafe void EmptyLayoutSwitchedHandler(OdEditorReactor2* self, char* oldLayoutName, char* newLayoutName)
	{
	}

	internal static unsafe void EmptyDatabaseHandler1(OdEditorReactor2* self, OdDbDatabase* pDwg)
	{
	}

	internal static unsafe void EmptyDatabaseHandler2(OdEditorReactor2* self, OdDbDatabase* pDwg)
	{
	}

	internal static unsafe void EmptyDatabaseHandler3(OdEditorReactor2* self, OdDbDatabase* pDwg)
	{
	}

	/// <summary>
	/// The usable data of a plex block starts 8 bytes past its header.
	/// </summary>
	internal static unsafe void* GetPlexData(CPlex* self)
	{
		return (void*)((byte*)self + 8);
	}

	/// <summary>
	/// Placement form of new: no memory is allocated, and the caller's buffer is returned
	/// unchanged.
	/// </summary>
	internal static unsafe void* @new(uint _Size, void* _Where)
	{
		return _Where;
	}

	/// <summary>
	/// Treats a short read as an error: unless CArchiveRead returns exactly nCount bytes, an
	/// archive exception with cause 3 is raised.
	/// </summary>
	internal static unsafe void ReadArchiveExact(CArchive* self, void* lpBuf, uint nCount)
	{
		if (CArchiveRead(self, lpBuf, nCount) != nCount)
		{
			AfxThrowArchiveException(3, 0);
		}
	}

	/// <summary>
	/// Writes or reads nCount uints in one direction, chosen by bit 0 of the archive flags at
	/// offset 24. A clear bit means store and a set bit means load, matching IsArchiveStoring. A
	/// non-zero count with a null buffer raises an invalid-argument exception, and a count of zero
	/// touches nothing.
	/// </summary>
	internal static unsafe void SerializeElements(CArchive* ar, uint* pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((*(int*)((byte*)ar + 24) & 1) == 0)
		{
			uint remaining = (uint)nCount;
			uint* cursor = pElements;
			if ((uint)nCount > 0)
			{
				do
				{
					int chunkSize;
					// Caps each chunk at 536870911 elements so that chunk * 4 is at most
					// 2147483644 bytes and still fits in a positive int. For example, 600000000
					// elements are moved as 536870911 and then 63129089.
					if (remaining >= 536870911)
					{
						chunkSize = 536870911;
					}
					else
					{
						chunkSize = (int)remaining;
					}
					uint chunk = (uint)chunkSize;
					CArchiveWrite(ar, (void*)cursor, chunk * 4);
					remaining -= chunk;
					// Advances the cursor by the chunk's byte count, so the next chunk starts
					// right after the data just written.
					cursor = (uint*)((nint)(int)(chunk * 4) + (nint)cursor);
				}
				while (remaining > 0);
			}
		}
		else
		{
			uint remaining = (uint)nCount;
			uint* cursor = pElements;
			if ((uint)nCount > 0)
			{
				do
				{
					int chunkSize;
					if (remaining >= 536870911)
					{
						chunkSize = 536870911;
					}
					else
					{
						chunkSize = (int)remaining;
					}
					uint chunk = (uint)chunkSize;
					uint byteCount = chunk * 4u;
					// Each chunk must be read in full; a short read raises the archive exception
					// instead of continuing with a partial buffer.
					if (CArchiveRead(ar, (void*)cursor, byteCount) != byteCount)
					{
						AfxThrowArchiveException(3, 0);
						break;
					}
					remaining -= chunk;
					cursor = (uint*)((nint)(int)(chunk * 4u) + (nint)cursor);
				}
				while (remaining > 0);
			}
		}
	}

	/// <summary>
	/// Inverts bit 0 of the flags at offset 24: flags 0 give 1 (storing), and flags 1 give 0
	/// (loading).
	/// </summary>
	internal static unsafe int IsArchiveStoring(CArchive* self)
	{
		return ~*(int*)((byte*)self + 24) & 1;
	}

	internal static unsafe void SerializeObject(CObject* self, CArchive* ar)
	{
	}

	internal static unsafe void DestructEventReactor(OdRxEventReactor* self)
	{
		DestructRxObject((OdRxObject*)self);
	}

	internal static unsafe void DestructEditorReactor(OdEditorReactor* self)
	{
		DestructRxObject((OdRxObject*)self);
	}

	internal static unsafe void EmptyObjectHandler(OdRxObject* self)
	{
	}

	/// <summary>
	/// Reports every object as enabled, whatever its state.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsObjectEnabled(OdRxObject* self)
	{
		return true;
	}

	internal static unsafe void SetObjectLock(OdRxObject* self, [MarshalAs(UnmanagedType.U1)] bool blLock)
	{
	}

	/// <summary>
	/// Initialises the smart pointer empty, with no object attached.
	/// </summary>
	internal static unsafe OdBaseObjectPtr* InitBaseObjectPtr(OdBaseObjectPtr* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal static unsafe OdString* CreateOdString(OdString* self, char* pwsz)
	{
		return SetOdString(self, pwsz);
	}

	/// <summary>
	/// Reads the CStringW's character buffer through CSimpleStringGetString and hands it to
	/// SetOdString, so both overloads share one assignment path.
	/// </summary>
	internal static unsafe OdString* AssignOdString(OdString* self, ATL.CStringW* csw)
	{
		return SetOdString(self, CSimpleStringGetString((ATL.CSimpleStringT*)csw));
	}

	/// <summary>
	/// Returns the address of element nIndex. The index must lie in [0, count), with the count read
	/// from offset 8; otherwise an invalid-argument exception is raised and null is returned.
	/// </summary>
	internal static unsafe ATL.CStringW* GetStringAt(CStringArray* self, int nIndex)
	{
		if (nIndex >= 0 && nIndex < *(int*)((byte*)self + 8))
		{
			// The element array pointer is at offset 4, and each element takes 4 bytes, so index 3
			// resolves to array + 12.
			return (ATL.CStringW*)(nIndex * 4 + *(int*)((byte*)self + 4));
		}
		AfxThrowInvalidArgException();
		return null;
	}

	internal static unsafe int GetStringCount(CStringArray* self)
	{
		return *(int*)((byte*)self + 8);
	}

	/// <summary>
	/// Appends at index count, so SetAtGrow extends the array by one, and returns that new index.
	/// For example, a 2-element array stores the string at index 2 and returns 2.
	/// </summary>
	internal static unsafe int AddString(CStringArray* self, ATL.CStringW* newElement)
	{
		int num = *(int*)((byte*)self + 8);
		CStringArraySetAtGrow(self, num, newElement);
		return num;
	}

	internal static unsafe OdStringData* GetStringData(OdString* self)
	{
		return (OdStringData*)(*(int*)self);
	}

	/// <summary>
	/// The window handle is read from offset 32 of the CWnd object; PostWindowMessage uses the same
	/// field.
	/// </summary>
	internal static unsafe int IsWindowShown(CWnd* self)
	{
		return IsWindowVisible(*(int*)((byte*)self + 32));
	}

	internal static unsafe void DestructObject(CObject* self)
	{
	}

	internal static unsafe CObject* ConstructObject(CObject* self)
	{
		return self;
	}

	internal static unsafe void DeleteMemory(void* p)
	{
		delete(p);
	}

	/// <summary>
	/// Zeroes all four 32-bit coordinates, giving an empty rectangle at the origin.
	/// </summary>
	internal static unsafe CRect* InitRect(CRect* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		return self;
	}

	internal static unsafe void EmptyRxObjectHandler(OdRxObject* self)
	{
	}

	/// <summary>
	/// Returns the shared system object from HcSystemInstance.
	/// </summary>
	internal static unsafe CHcSystem* gSys()
	{
		return HcSystemInstance();
	}

	internal static unsafe OdRxObject* ConstructRxObject(OdRxObject* self)
	{
		return self;
	}

	internal static unsafe void FreeReactorMemory(void* p)
	{
		odrxFree(p);
	}

	internal static unsafe void FreeObjectMemory(void* p)
	{
		odrxFree(p);
	}

	/// <summary>
	/// Each application reactor callback finds the Application through the handle slot 16 bytes
	/// into the reactor and raises the matching managed event with fresh event args.
	/// </summary>
	internal static unsafe void OnBeginQuit(CApplicationReactorImpl* self)
	{
		Application.raise_BeginQuit(GetApplication((ApplicationRoot*)((int)self + 16)), new BeginQuitEventArgs());
	}

	internal static unsafe void OnQuitAborted(CApplicationReactorImpl* self)
	{
		Application.raise_QuitAborted(GetApplication((ApplicationRoot*)((int)self + 16)), new EventArgs());
	}

	internal static unsafe void OnQuitWillStart(CApplicationReactorImpl* self)
	{
		Application.raise_QuitWillStart(GetApplication((ApplicationRoot*)((int)self + 16)), new EventArgs());
	}

	internal static unsafe void OnSystemVariableChanged(CApplicationReactorImpl* self, char* varName, int success)
	{
		// Any positive native flag counts as success; 0 or a negative value reports failure.
		bool flag = success > 0;
		Application.raise_SystemVariableChanged(GetApplication((ApplicationRoot*)((int)self + 16)), new SystemVariableChangedEventArgs(flag, new string(varName)));
	}

	internal static unsafe void OnSystemVariableChanging(CApplicationReactorImpl* self, char* varName)
	{
		Application.raise_SystemVariableChanging(GetApplication((ApplicationRoot*)((int)self + 16)), new SystemVariableChangingEventArgs(new string(varName)));
	}

	internal static unsafe void OnBeginDoubleClick(CApplicationReactorImpl* self, OdGePoint3d* clickPoint)
	{
		// Copies the three coordinates at byte offsets 0, 8 and 16 into a managed Point3d before
		// the native point can go out of scope.
		Point3d point = new Point3d(*(double*)clickPoint, *(double*)((nint)clickPoint + 8), *(double*)((nint)clickPoint + 16));
		Application.raise_BeginDoubleClick(GetApplication((ApplicationRoot*)((int)self + 16)), new BeginDoubleClickEventArgs(point));
	}

	/// <summary>
	/// Customization-mode changes go to a static Application method, so the reactor's handle slot
	/// is not read here.
	/// </summary>
	internal static unsafe void OnCustomizationModeEnded(CApplicationReactorImpl* self)
	{
		Application.OnCustomizationModeChange(false);
	}

	internal static unsafe void OnCustomizationModeStarted(CApplicationReactorImpl* self)
	{
		Application.OnCustomizationModeChange(true);
	}

	/// <summary>
	/// Profile callbacks resolve the UserConfigurationManager through the handle slot at offset 16
	/// and pass the native profile name as a new managed string.
	/// </summary>
	internal static unsafe void OnCurrentProfileChanging(CProfileMgrReactorImpl* self, char* newProfile)
	{
		GetUserConfigurationManager((UserConfigurationManagerRoot*)((int)self + 16)).FireCurrentProfileChanging(new ProfileEventArgs(new string(newProfile)));
	}

	internal static unsafe void OnCurrentProfileChanged(CProfileMgrReactorImpl* self, char* newProfile)
	{
		GetUserConfigurationManager((UserConfigurationManagerRoot*)((int)self + 16)).FireCurrentProfileChanged(new ProfileEventArgs(new string(newProfile)));
	}

	internal static unsafe void OnCurrentProfileResetting(CProfileMgrReactorImpl* self, char* currentProfile)
	{
		GetUserConfigurationManager((UserConfigurationManagerRoot*)((int)self + 16)).FireCurrentProfileResetting(new ProfileEventArgs(new string(currentProfile)));
	}

	internal static unsafe void OnCurrentProfileReset(CProfileMgrReactorImpl* self, char* currentProfile)
	{
		GetUserConfigurationManager((UserConfigurationManagerRoot*)((int)self + 16)).FireCurrentProfileReset(new ProfileEventArgs(new string(currentProfile)));
	}

	internal static unsafe void OnCurrentProfileSaving(CProfileMgrReactorImpl* self, char* currentProfile)
	{
		GetUserConfigurationManager((UserConfigurationManagerRoot*)((int)self + 16)).FireCurrentProfileSaving(new ProfileEventArgs(new string(currentProfile)));
	}

	internal static unsafe void OnCurrentProfileSaved(CProfileMgrReactorImpl* self, char* currentProfile)
	{
		GetUserConfigurationManager((UserConfigurationManagerRoot*)((int)self + 16)).FireCurrentProfileSaved(new ProfileEventArgs(new string(currentProfile)));
	}

	internal static unsafe void OnProfileResetting(CProfileMgrReactorImpl* self, char* profileName)
	{
		GetUserConfigurationManager((UserConfigurationManagerRoot*)((int)self + 16)).FireProfileResetting(new ProfileEventArgs(new string(profileName)));
	}

	internal static unsafe void OnProfileReset(CProfileMgrReactorImpl* self, char* profileName)
	{
		GetUserConfigurationManager((UserConfigurationManagerRoot*)((int)self + 16)).FireProfileReset(new ProfileEventArgs(new string(profileName)));
	}

	internal static unsafe void OnProfileSaving(CProfileMgrReactorImpl* self, char* profileName)
	{
		GetUserConfigurationManager((UserConfigurationManagerRoot*)((int)self + 16)).FireProfileSaving(new ProfileEventArgs(new string(profileName)));
	}

	internal static unsafe void OnProfileSaved(CProfileMgrReactorImpl* self, char* profileName)
	{
		GetUserConfigurationManager((UserConfigurationManagerRoot*)((int)self + 16)).FireProfileSaved(new ProfileEventArgs(new string(profileName)));
	}

	/// <summary>
	/// Same handle-to-target lookup as GetApplication, cast to UserConfigurationManager.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe UserConfigurationManager GetUserConfigurationManager(UserConfigurationManagerRoot* self)
	{
		return (UserConfigurationManager)GCHandle.FromIntPtr(new IntPtr(*(int*)self)).Target;
	}

	/// <summary>
	/// Document reactor helpers mirror the application reactor ones: the reference counter is at
	/// offset 24 and detach zeroes the slot after taking the pointer.
	/// </summary>
	internal static unsafe CDocumentReactor* DetachDocumentReactor(CDocumentReactorPtr* self)
	{
		CDocumentReactor* result = (CDocumentReactor*)(*(int*)self);
		*(int*)self = 0;
		return result;
	}

	internal static unsafe int DocumentReactorRefCount(CDocumentReactorRxImpl* self)
	{
		return RefCounterValue((OdRefCounter*)((byte*)self + 24));
	}

	internal static unsafe void AddRefDocumentReactor(CDocumentReactorRxImpl* self)
	{
		IncrementRefCounter((OdRefCounter*)((byte*)self + 24));
	}

	/// <summary>
	/// Retargets the existing document handle instead of allocating a new one; self must already
	/// hold a live handle.
	/// </summary>
	internal static unsafe DocumentRoot* AssignDocumentHandle(DocumentRoot* self, DocumentRoot* other)
	{
		Document value = GetDocument(other);
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
		handle.Target = value;
		return self;
	}

	/// <summary>
	/// Frees the document handle and zeroes its slot; it must run exactly once per allocated
	/// handle.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeDocumentHandle(DocumentRoot* self)
	{
		GCHandle.FromIntPtr(new IntPtr(*(int*)self)).Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Allocates an independent handle to the other root's Document, so both roots must be freed
	/// separately.
	/// </summary>
	[SpecialName]
	internal static unsafe DocumentRoot* InitDocumentHandle(DocumentRoot* self, DocumentRoot* other)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(GCHandle.FromIntPtr(new IntPtr(*(int*)other)).Target);
		*(int*)self = (int)((void*)intPtr);
		return self;
	}

	internal static unsafe DocumentRoot* InitDocumentHandle(DocumentRoot* self, Document target)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(target);
		*(int*)self = (int)((void*)intPtr);
		return self;
	}

	/// <summary>
	/// Returns the stored document interface and raises _com_issue_error instead of returning null.
	/// </summary>
	internal static unsafe IGcadDocument* GetDocumentInterface(IGcadDocumentPtr* self)
	{
		uint num = (uint)(*(int*)self);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (IGcadDocument*)num;
	}

	internal static unsafe IGcadDocument* DetachDocumentInterface(IGcadDocumentPtr* self)
	{
		IGcadDocument* result = (IGcadDocument*)(*(int*)self);
		*(int*)self = 0;
		return result;
	}

	/// <summary>
	/// This overload only clears the slot; unlike the int overload, it never raises an error.
	/// </summary>
	internal static unsafe IGcadDocumentPtr* InitDocumentPtr(IGcadDocumentPtr* self, void* nullValue)
	{
		*(int*)self = 0;
		return self;
	}

	internal static unsafe IGcadDocumentPtr* InitDocumentPtr(IGcadDocumentPtr* self, int nullValue)
	{
		*(int*)self = 0;
		if (nullValue != 0)
		{
			_com_issue_error(-2147467261);
		}
		return self;
	}

	/// <summary>
	/// Stores the document reactor pointer as given, without adding a reference or releasing an
	/// earlier one.
	/// </summary>
	internal static unsafe CDocumentReactorPtr* AttachDocumentReactor(CDocumentReactorPtr* self, CDocumentReactor* pObject, OdRxObjMod mod)
	{
		*(int*)self = (int)pObject;
		return self;
	}

	internal static unsafe void FreeDocumentReactorMemory(void* p)
	{
		odrxFree(p);
	}

	internal static unsafe void* AllocDocumentReactorMemory(uint s)
	{
		return odrxAlloc(s);
	}

	[SecuritySafeCritical]
	internal static unsafe Document GetDocument(DocumentRoot* self)
	{
		return (Document)GCHandle.FromIntPtr(new IntPtr(*(int*)self)).Target;
	}

	internal static unsafe void FreeDocumentMemory(void* p)
	{
		odrxFree(p);
	}

	/// <summary>
	/// Clears the variant and turns a negative result from VariantClear into an exception through
	/// ThrowComError.
	/// </summary>
	internal static unsafe void ClearVariantChecked(ATL.CComVariant* self)
	{
		int num = VariantClear((tagVARIANT*)self);
		if (num < 0)
		{
			ThrowComError(num);
		}
	}

	/// <summary>
	/// Makes the variant hold a newly allocated copy of lpszSrc under type tag 8. If it already has
	/// tag 8 and points at lpszSrc itself, nothing is changed.
	/// </summary>
	internal static unsafe ATL.CComVariant* AssignVariantString(ATL.CComVariant* self, char* lpszSrc)
	{
		if (*(short*)self != 8 || *(int*)((byte*)self + 8) != (nint)lpszSrc)
		{
			int num = VariantClear((tagVARIANT*)self);
			if (num < 0)
			{
				ThrowComError(num);
			}
			*(short*)self = 8;
			// The copy comes from SysAllocString, and the old contents were released by
			// VariantClear just before, so the variant owns only the new string.
			char* ptr = SysAllocString(lpszSrc);
			*(int*)((byte*)self + 8) = (int)ptr;
			// A null result with a non-null source is taken as an allocation failure: the variant
			// is switched to tag 10 carrying that error code before the exception is raised. A
			// null source is accepted and leaves tag 8 with a null pointer.
			if (ptr == null && lpszSrc != null)
			{
				*(short*)self = 10;
				*(int*)((byte*)self + 8) = -2147024882;
				ThrowComError(-2147024882);
			}
		}
		return self;
	}

	/// <summary>
	/// The tag is zeroed first so that the VariantClear inside AssignVariantString works on an
	/// empty variant rather than on uninitialised memory.
	/// </summary>
	internal static unsafe ATL.CComVariant* InitVariant(ATL.CComVariant* self, char* lpszSrc)
	{
		*(short*)self = 0;
		AssignVariantString(self, lpszSrc);
		return self;
	}

	/// <summary>
	/// Unlike ClearVariantChecked, this returns VariantClear's result instead of throwing, and
	/// DestructVariant below ignores it.
	/// </summary>
	internal static unsafe int ClearVariant(ATL.CComVariant* self)
	{
		return VariantClear((tagVARIANT*)self);
	}

	internal static unsafe void DestructVariant(ATL.CComVariant* self)
	{
		VariantClear((tagVARIANT*)self);
	}

	/// <summary>
	/// Stores tag 11 with -1 for true and ~(-1) = 0 for false in the 16-bit value at offset 8.
	/// </summary>
	internal static unsafe ATL.CComVariant* InitVariant(ATL.CComVariant* self, [MarshalAs(UnmanagedType.U1)] bool bSrc)
	{
		*(short*)self = 11;
		int num = -1;
		if (!bSrc)
		{
			num = ~num;
		}
		short value = (short)num;
		*(short*)((byte*)self + 8) = value;
		return self;
	}

	/// <summary>
	/// Posts to the window handle at offset 32 and returns PostMessageW's result unchanged.
	/// </summary>
	internal static unsafe int PostWindowMessage(CWnd* self, uint message, uint wParam, int lParam)
	{
		return PostMessageW(*(int*)((byte*)self + 32), message, wParam, lParam);
	}

	/// <summary>
	/// Copies the three doubles at offsets 0, 8 and 16 from source.
	/// </summary>
	[SpecialName]
	internal static unsafe OdGePoint3d* InitPoint(OdGePoint3d* self, OdGePoint3d* source)
	{
		*(double*)self = *(double*)source;
		*(double*)((nint)((byte*)self + 8) + 0) = *(double*)((nint)((byte*)source + 8) + 0);
		*(double*)((nint)((byte*)self + 16) + 0) = *(double*)((nint)((byte*)source + 16) + 0);
		return self;
	}

	internal static unsafe OdGePoint3d* InitPoint(OdGePoint3d* self)
	{
		*(double*)self = 0;
		*(double*)((nint)((byte*)self + 8) + 0) = 0;
		*(double*)((nint)((byte*)self + 16) + 0) = 0;
		return self;
	}

	/// <summary>
	/// Sends the code that AssignVariantString uses for a failed string allocation to
	/// AfxThrowMemoryException; every other code goes to AfxThrowOleException.
	/// </summary>
	internal static void ThrowComError(int hr)
	{
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}

	/// <summary>
	/// Document-collection reactor helpers follow the same pattern: the counter is at offset 24 and
	/// detach hands the pointer to the caller and clears the slot.
	/// </summary>
	internal static unsafe DocumentCollectionReactor* DetachDocumentCollectionReactor(DocumentCollectionReactorPtr* self)
	{
		DocumentCollectionReactor* result = (DocumentCollectionReactor*)(*(int*)self);
		*(int*)self = 0;
		return result;
	}

	internal static unsafe int DocumentCollectionReactorRefCount(DocumentCollectionReactorRxImpl* self)
	{
		return RefCounterValue((OdRefCounter*)((byte*)self + 24));
	}

	internal static unsafe void AddRefDocumentCollectionReactor(DocumentCollectionReactorRxImpl* self)
	{
		IncrementRefCounter((OdRefCounter*)((byte*)self + 24));
	}

	/// <summary>
	/// Retargets the existing collection handle at the other root's DocumentCollection without
	/// allocating a new handle.
	/// </summary>
	internal static unsafe DocumentCollectionRoot* AssignDocumentCollectionHandle(DocumentCollectionRoot* self, DocumentCollectionRoot* other)
	{
		DocumentCollection value = GetDocumentCollection(other);
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
		handle.Target = value;
		return self;
	}

	/// <summary>
	/// Frees the collection handle and zeroes the slot.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeDocumentCollectionHandle(DocumentCollectionRoot* self)
	{
		GCHandle.FromIntPtr(new IntPtr(*(int*)self)).Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Copy-initialises by allocating a second handle to the same DocumentCollection.
	/// </summary>
	[SpecialName]
	internal static unsafe DocumentCollectionRoot* InitDocumentCollectionHandle(DocumentCollectionRoot* self, DocumentCollectionRoot* other)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(GCHandle.FromIntPtr(new IntPtr(*(int*)other)).Target);
		*(int*)self = (int)((void*)intPtr);
		return self;
	}

	internal static unsafe DocumentCollectionRoot* InitDocumentCollectionHandle(DocumentCollectionRoot* self, DocumentCollection target)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(target);
		*(int*)self = (int)((void*)intPtr);
		return self;
	}

	internal static unsafe DocumentCollectionReactorPtr* AttachDocumentCollectionReactor(DocumentCollectionReactorPtr* self, DocumentCollectionReactor* pObject, OdRxObjMod mod)
	{
		*(int*)self = (int)pObject;
		return self;
	}

	internal static unsafe void FreeDocumentCollectionReactorMemory(void* p)
	{
		odrxFree(p);
	}

	internal static unsafe void* AllocDocumentCollectionReactorMemory(uint s)
	{
		return odrxAlloc(s);
	}

	[SecuritySafeCritical]
	internal static unsafe DocumentCollection GetDocumentCollection(DocumentCollectionRoot* self)
	{
		return (DocumentCollection)GCHandle.FromIntPtr(new IntPtr(*(int*)self)).Target;
	}

	internal static unsafe void FreeDocumentCollectionMemory(void* p)
	{
		odrxFree(p);
	}

	/// <summary>
	/// Allocates a handle with a null target so the slot can be filled later by
	/// AssignDocumentCollectionHandle.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe DocumentCollectionRoot* InitDocumentCollectionHandle(DocumentCollectionRoot* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)((void*)intPtr);
		return self;
	}

	internal static unsafe void DestructDocManagerReactor(GcApDocManagerReactor* self)
	{
		DestructRxObject((OdRxObject*)self);
	}

	/// <summary>
	/// Document callbacks wrap the native document with Document.Create and raise the matching
	/// event on the collection found through the handle slot at offset 16.
	/// </summary>
	internal static unsafe void OnDocumentCreateStarted(DocumentCollectionReactor* self, GcApDocument* pDocCreating)
	{
		DocumentCollectionHandleTarget((DocumentCollectionRoot*)((int)self + 16)).FireDocumentCreateStarted(new DocumentCollectionEventArgs(Document.Create(pDocCreating)));
	}

	internal static unsafe void OnDocumentCreated(DocumentCollectionReactor* self, GcApDocument* pDocCreating)
	{
		DocumentCollectionHandleTarget((DocumentCollectionRoot*)((int)self + 16)).FireDocumentCreated(new DocumentCollectionEventArgs(Document.Create(pDocCreating)));
	}

	internal static unsafe void OnDocumentCreationCanceled(DocumentCollectionReactor* self, GcApDocument* pDocCreateCancelled)
	{
		DocumentCollectionHandleTarget((DocumentCollectionRoot*)((int)self + 16)).FireDocumentCreationCanceled(new DocumentCollectionEventArgs(Document.Create(pDocCreateCancelled)));
	}

	internal static unsafe void OnDocumentToBeActivated(DocumentCollectionReactor* self, GcApDocument* pActivatingDoc)
	{
		DocumentCollectionHandleTarget((DocumentCollectionRoot*)((int)self + 16)).FireDocumentToBeActivated(new DocumentCollectionEventArgs(Document.Create(pActivatingDoc)));
	}

	internal static unsafe void OnDocumentToBeDeactivated(DocumentCollectionReactor* self, GcApDocument* pDeActivatedDoc)
	{
		DocumentCollectionHandleTarget((DocumentCollectionRoot*)((int)self + 16)).FireDocumentToBeDeactivated(new DocumentCollectionEventArgs(Document.Create(pDeActivatedDoc)));
	}

	internal static unsafe void OnDocumentActivated(DocumentCollectionReactor* self, GcApDocument* pActivatedDoc)
	{
		DocumentCollectionHandleTarget((DocumentCollectionRoot*)((int)self + 16)).FireDocumentActivated(new DocumentCollectionEventArgs(Document.Create(pActivatedDoc)));
	}

	internal static unsafe void OnDocumentBecameCurrent(DocumentCollectionReactor* self, GcApDocument* document)
	{
		DocumentCollectionHandleTarget((DocumentCollectionRoot*)((int)self + 16)).FireDocumentBecameCurrent(new DocumentCollectionEventArgs(Document.Create(document)));
	}

	/// <summary>
	/// The order matters: handlers get the event while the Document wrapper is still intact. Only
	/// after that is the wrapper cleaned up and the native document removed from the
	/// DocumentManager.
	/// </summary>
	internal static unsafe void OnDocumentToBeDestroyed(DocumentCollectionReactor* self, GcApDocument* pDocToDestroy)
	{
		Document document = Document.Create(pDocToDestroy);
		DocumentCollectionHandleTarget((DocumentCollectionRoot*)((int)self + 16)).FireDocumentToBeDestroyed(new DocumentCollectionEventArgs(document));
		document.cleanUp();
		Application.DocumentManager.RemoveDocument(pDocToDestroy);
	}

	internal static unsafe void OnDocumentActivationChanged(DocumentCollectionReactor* self, [MarshalAs(UnmanagedType.U1)] bool bActivation)
	{
		DocumentCollectionHandleTarget((DocumentCollectionRoot*)((int)self + 16)).FireDocumentActivationChanged(new DocumentActivationChangedEventArgs(bActivation));
	}

	/// <summary>
	/// Only the file name is available here, so the event args carry a string rather than a
	/// Document wrapper.
	/// </summary>
	internal static unsafe void OnDocumentDestroyed(DocumentCollectionReactor* self, char* fileName)
	{
		DocumentCollectionHandleTarget((DocumentCollectionRoot*)((int)self + 16)).FireDocumentDestroyed(new DocumentDestroyedEventArgs(new string(fileName)));
	}
}
