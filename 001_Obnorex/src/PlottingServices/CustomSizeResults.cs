using System;

namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Possible (0) means no problem, and every other member is one bit, so several reasons can be
	/// reported together; for example, SizeTooBig | RotationRequired is 0x82.
	/// </summary>
	public enum CustomSizeResults
	{
		DeviceLoadFailed = 0x2000,
		WidthAndHeightMustBePositive = 0x1000,
		PmpFileReadOnly = 0x800,
		UnknownErrPmpFile = 0x400,
		UnknownErrPC3File = 0x200,
		SizeTooBig = 0x80,
		PC3FileReadOnly = 0x40,
		UnknownErrPmpDir = 0x20,
		PmpDirMissing = 0x10,
		PmpDirReadOnly = 8,
		PC3DirReadOnly = 4,
		RotationRequired = 2,
		MustCreatePC3 = 1,
		Possible = 0,
		Exception = 0x100
	}
}
