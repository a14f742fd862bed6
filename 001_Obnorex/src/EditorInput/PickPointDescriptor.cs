/*
 * Value describing a single pick as a kind, a point on a line and a direction. All three are set
 * once in the constructor and exposed only through read-only properties.
 */
using System;
using System.Runtime.InteropServices;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
	public struct PickPointDescriptor
	{
		private PickPointKind mKind;

		private Point3d mPoint;

		private Vector3d mDirection;

		public PickPointDescriptor(PickPointKind kind, Point3d pointOnLine, Vector3d direction)
		{
			mKind = kind;
			mPoint = pointOnLine;
			mDirection = direction;
		}

		public override string ToString()
		{
			return ToString(null);
		}

		public string ToString(IFormatProvider provider)
		{
			return string.Format(provider, "{0},{1},{2}", mKind, mPoint, mDirection);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsEqualTo(PickPointDescriptor a, Tolerance tolerance)
		{
			// The kind must match exactly, while the point and the direction are compared through
			// their own tolerance-based IsEqualTo.
			return mKind == a.mKind && mPoint.IsEqualTo(a.mPoint, tolerance) && mDirection.IsEqualTo(a.mDirection, tolerance);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsEqualTo(PickPointDescriptor a)
		{
			// Both operators use this exact overload, so the point and the direction are compared
			// with their own == operators, and no tolerance applies to them.
			return mKind == a.mKind && mPoint == a.mPoint && mDirection == a.mDirection;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(PickPointDescriptor a, PickPointDescriptor b)
		{
			// Defined as the negation of the exact comparison, so == and != always give opposite
			// answers.
			return !a.IsEqualTo(b);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(PickPointDescriptor a, PickPointDescriptor b)
		{
			return a.IsEqualTo(b);
		}

		public Point3d PointOnLine => mPoint;

		public Vector3d Direction => mDirection;

		public PickPointKind Kind => mKind;
	}
}
