/*
 * Unsafe callback given a raw tagMSG pointer; its bool result marshals as one byte.
 */
using System.Runtime.InteropServices;

namespace NordaRia.ApplicationServices
{
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe delegate bool PreProcessMessageWinFormsHandler(tagMSG* msg);
}
