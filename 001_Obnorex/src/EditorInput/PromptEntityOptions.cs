/*
 * Options for prompting the user to pick one entity. They hold a reject message, a list of allowed
 * classes and a flag for objects on locked layers. The internal pointer constructor takes the flag
 * from native input, and the public constructors set it to false. Every constructor creates an
 * empty allowed class list, so AddAllowedClass never meets a null list.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
	public sealed partial class PromptEntityOptions : PromptEditorOptions
	{
		private bool mbAllowObjectOnLockedLayer;

		private string mRejectMessage;

		private ArrayList mAllowedClasses;

		internal unsafe PromptEntityOptions(char* promptString, int initGetFlags, char* pKeywords, [MarshalAs(UnmanagedType.U1)] bool allowObjectOnLockedLayer)
			: base(promptString, initGetFlags, pKeywords)
		{
			mAllowedClasses = new ArrayList();
			mbAllowObjectOnLockedLayer = allowObjectOnLockedLayer;
		}

		public PromptEntityOptions(string messageAndKeywords, string globalKeywords)
			: base(messageAndKeywords, globalKeywords)
		{
			mAllowedClasses = new ArrayList();
			mbAllowObjectOnLockedLayer = false;
		}

		public PromptEntityOptions(string message)
			: base(message)
		{
			mAllowedClasses = new ArrayList();
			mbAllowObjectOnLockedLayer = false;
		}

		public void SetRejectMessage(string message)
		{
			mRejectMessage = message;
		}

		public void AddAllowedClass(Type type, [MarshalAs(UnmanagedType.U1)] bool exactMatch)
		{
			// Entries are not checked for duplicates, so adding the same type twice stores two
			// entries, each with its own exactMatch value.
			RXClass toMatch = RXObject.GetClass(type);
			mAllowedClasses.Add(new AllowedClass(toMatch, exactMatch));
		}

		public void RemoveAllowedClass(Type type)
		{
			RXClass toMatch = RXObject.GetClass(type);
			// The loop runs backward so that RemoveAt does not shift entries it has not reached
			// yet. Every entry whose class has the same DXF name is removed, whatever its
			// exactMatch flag. A type that is not in the list leaves the list unchanged.
			for (int i = mAllowedClasses.Count - 1; i >= 0; i--)
			{
				if (((AllowedClass)mAllowedClasses[i]).ClassToMatch.DxfName == toMatch.DxfName)
				{
					mAllowedClasses.RemoveAt(i);
				}
			}
		}

		public bool AllowObjectOnLockedLayer
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return mbAllowObjectOnLockedLayer;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				mbAllowObjectOnLockedLayer = value;
			}
		}

		protected sealed override bool AllowNone
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return base.AllowNone;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				base.AllowNone = value;
			}
		}
	}
}
