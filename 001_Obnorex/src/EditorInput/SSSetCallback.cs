/*
 * Cdecl unmanaged callback that takes a char pointer to its input and returns a resbuf pointer.
 */
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	internal unsafe delegate resbuf* SSSetCallback(char* input);
}
