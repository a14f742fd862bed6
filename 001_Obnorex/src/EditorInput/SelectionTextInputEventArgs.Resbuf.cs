using System;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
	public sealed partial class SelectionTextInputEventArgs
	{
		private const short RTSTR = 5005;
		private const short RTENAME = 5006;
		private const uint ResbufSize = 32u;

		// The answer of the keyword/unknown-input callback of a selection, as a resbuf list the
		// selection reads: the error message as an RTSTR, then each added object as an RTENAME.
		// 32-bit resbuf: +0 next, +4 restype, +8 value (a string pointer, or an ads_name: id pointer, 0).
		internal unsafe resbuf* GetResbuf()
		{
			resbuf* head = null;
			resbuf* tail = null;
			if (mMsg != null)
			{
				// The message is copied as UTF-16 with a trailing zero, so 5 characters need (5 +
				// 1) * 2 = 12 bytes.
				char* text = (char*)Module1.odrxAlloc((uint)(mMsg.Length + 1) * 2u);
				for (int i = 0; i < mMsg.Length; i++)
				{
					text[i] = mMsg[i];
				}
				text[mMsg.Length] = '\0';
				resbuf* rb = NewResbuf(RTSTR, ref head, ref tail);
				*(int*)((byte*)rb + 8) = (int)text;
			}
			if (mIds != null)
			{
				foreach (ObjectId id in mIds)
				{
					resbuf* rb = NewResbuf(RTENAME, ref head, ref tail);
					*(int*)((byte*)rb + 8) = (int)id.OldIdPtr;
					*(int*)((byte*)rb + 12) = 0;
				}
			}
			return head;
		}

		private static unsafe resbuf* NewResbuf(short restype, ref resbuf* head, ref resbuf* tail)
		{
			// Each node is 32 bytes with next zeroed, so the node added last always ends the list.
			resbuf* rb = (resbuf*)Module1.odrxAlloc(ResbufSize);
			*(int*)rb = 0;
			*(short*)((byte*)rb + 4) = restype;
			// The first node becomes head, and later nodes are linked from the previous tail. The
			// list keeps insertion order.
			if (tail != null)
			{
				*(int*)tail = (int)rb;
			}
			else
			{
				head = rb;
			}
			tail = rb;
			return rb;
		}
	}
}
