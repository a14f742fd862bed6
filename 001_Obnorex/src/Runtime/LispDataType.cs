/*
 * Type codes from 5000 to 5021 rather than single bits, so a value is matched by equality and not
 * by masking.
 */
using System;

namespace NordaRia.Runtime
{
	[Flags]
	public enum LispDataType
	{
		Angle = 5004,
		DottedPair = 5018,
		Double = 5001,
		Int16 = 5003,
		Int32 = 5010,
		ListBegin = 5016,
		ListEnd = 5017,
		Nil = 5019,
		None = 5000,
		ObjectId = 5006,
		Orientation = 5008,
		Point2d = 5002,
		Point3d = 5009,
		SelectionSet = 5007,
		T_atom = 5021,
		Text = 5005,
		Void = 5014
	}
}
