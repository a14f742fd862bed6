using System;
using System.Collections.Generic;
using NordaRia.DatabaseServices;

namespace NordaRia.EditorInput
{
	public sealed partial class PromptNestedEntityResult
	{
		private const short RTENAME = 5006;

		// The block references that hold the picked entity, read from the reference stack
		// (a resbuf list of RTENAME, innermost first; 32-bit resbuf: +0 next, +4 restype, +8 ads_name).
		private unsafe void InitContainers(resbuf* referenceStack)
		{
			List<ObjectId> containers = new List<ObjectId>();
			// Follows the next pointer at offset 0 of each entry. A null list yields an empty
			// array.
			for (resbuf* rb = referenceStack; rb != null; rb = (resbuf*)*(int*)rb)
			{
				// Entries of any other type are skipped.
				if (*(short*)((byte*)rb + 4) == RTENAME)
				{
					// The first int of the ads_name is taken as the id pointer.
					containers.Add(new ObjectId(new IntPtr(*(int*)((byte*)rb + 8))));
				}
			}
			mContainers = containers.ToArray();
		}
	}
}
