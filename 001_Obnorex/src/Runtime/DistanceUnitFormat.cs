using System;

namespace NordaRia.Runtime
{
	/// <summary>
	/// No member is 0, so default(DistanceUnitFormat) matches no name; Current is -1.
	/// </summary>
	public enum DistanceUnitFormat
	{
		Fractional = 5,
		Architectural = 4,
		Engineering = 3,
		Decimal = 2,
		Scientific = 1,
		Current = -1
	}
}
