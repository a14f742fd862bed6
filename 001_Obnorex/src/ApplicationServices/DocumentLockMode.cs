/*
 * Document lock modes stored as distinct bit values; ProtectedAutoWrite (0x14) is Write (4) plus
 * bit 0x10, which no other member names.
 */
namespace NordaRia.ApplicationServices
{
	public enum DocumentLockMode
	{
		None = 0,
		AutoWrite = 1,
		NotLocked = 2,
		Write = 4,
		Read = 0x20,
		ProtectedAutoWrite = 0x14,
		ExclusiveWrite = 0x40
	}
}
