using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using NordaRia.Geometry;
using NordaRia.GraphicsInterface;
using NordaRia.Runtime;

// The glue of this assembly that turns native holders (GCHandles in 32-bit slots) into managed objects and native
// results into managed values.
internal unsafe partial class Module1
{
	// gcroot<Document> of a document reactor
	[System.Security.SecuritySafeCritical]
	internal static DisposableWrapper DocumentRootGetWrapper(DocumentRoot* root)
	{
		// The slot holds a GCHandle squeezed into 32 bits. It is widened back to an IntPtr before
		// use, so this layout only works where handles fit in an int.
		return (DisposableWrapper)GCHandle.FromIntPtr(new IntPtr(*(int*)root)).Target;
	}

	// gcroot<Jig> of a native jig
	[System.Security.SecuritySafeCritical]
	internal static Jig JigRootGetJig(JigRoot* root)
	{
		return (Jig)GCHandle.FromIntPtr(new IntPtr(*(int*)root)).Target;
	}

	// gcroot<DrawJig> of the entity a draw jig draws with
	[System.Security.SecuritySafeCritical]
	internal static DrawJig JigEntityRootGetTarget(JigEntityRoot* root)
	{
		return (DrawJig)GCHandle.FromIntPtr(new IntPtr(*(int*)root)).Target;
	}

	// gcroot<MenuItem> copy constructor
	internal static MenuItemRoot* InitMenuItemHandle(MenuItemRoot* root, MenuItemRoot* source)
	{
		// A copy gets its own new handle to the same target. Freeing one root therefore leaves the
		// other still valid.
		object target = GCHandle.FromIntPtr(new IntPtr(*(int*)source)).Target;
		*(int*)root = (int)GCHandle.ToIntPtr(GCHandle.Alloc(target));
		return root;
	}

	// GcMgDrawJig(DrawJig): the jig's gcroot @8 and the entity it drags @12, a CJigMEntity whose gcroot @8 is the jig
	internal static GcMgDrawJig* ConstructMgDrawJig(GcMgDrawJig* jig, DrawJig managedJig)
	{
		// The class descriptor is allocated once, on first construction. Every entity built here
		// shares it.
		if (bcw == null)
			bcw = (OdRxClass*)odrxAlloc(16u);
		byte* self = (byte*)jig;
		*(int*)self = 0;
		*(int*)(self + 4) = 0;
		// The jig's own handle goes @8, after the two leading words are zeroed.
		JigRootAssign((JigRoot*)(self + 8), managedJig);
		// The 12-byte entity holds the class pointer @0, a count of 1 @4, and a second handle to
		// the same jig @8. The jig is then held through two separate handles.
		byte* entity = (byte*)odrxAlloc(12u);
		*(int*)entity = (int)bcw;
		*(int*)(entity + 4) = 1;
		*(int*)(entity + 8) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(managedJig));
		*(int*)(self + 12) = (int)entity;
		return jig;
	}

	// GcMgEntityJig(EntityJig, Entity): the jig's gcroot @8 and the entity's gcroot @12
	internal static GcMgEntityJig* ConstructMgEntityJig(GcMgEntityJig* jig, EntityJig managedJig, Entity entity)
	{
		byte* self = (byte*)jig;
		*(int*)self = 0;
		*(int*)(self + 4) = 0;
		JigRootAssign((JigRoot*)(self + 8), managedJig);
		// The entity gets its own handle @12, separate from the jig's handle @8.
		EntityRootAssign((EntityRoot*)(self + 12), entity);
		return jig;
	}
}

// The drawing contexts handed to a draw jig (wrapping the native context).
internal sealed class JigImpWorldDraw : WorldDraw
{
	internal JigImpWorldDraw(IntPtr unmanagedObject, bool autoDelete) : base(unmanagedObject, autoDelete)
	{
	}
}

internal sealed class JigImpViewportDraw : ViewportDraw
{
	internal JigImpViewportDraw(IntPtr unmanagedObject, bool autoDelete) : base(unmanagedObject, autoDelete)
	{
	}
}

// Native editor results to managed values.
internal static unsafe class EditorUtilities
{
	// an ads_matrix (4x4 doubles, row by row)
	internal static Matrix3d GdsMatrixToMgd(NativeArrays.GdsMatrix* matrix)
	{
		// Both layouts are read as 16 contiguous doubles and passed to Matrix3d in the same order.
		return ToMatrix((double*)matrix);
	}

	internal static Matrix3d GeMatrixToMgd(OdGeMatrix3d* matrix)
	{
		return ToMatrix((double*)matrix);
	}

	private static Matrix3d ToMatrix(double* values)
	{
		double[] data = new double[16];
		for (int i = 0; i < 16; i++)
			data[i] = values[i];
		return new Matrix3d(data);
	}

	// an ads return code as a prompt status (RTREJ and unknown codes are errors)
	internal static PromptStatus translateReturnCode(int returnCode)
	{
		// Any code not listed below becomes Error.
		switch (returnCode)
		{
			case 5100: return PromptStatus.OK;
			case 5000: return PromptStatus.None;
			case -5002: return PromptStatus.Cancel;
			case -5005: return PromptStatus.Keyword;
			case 5027: return PromptStatus.Modeless;
			case 5028: return PromptStatus.Other;
			default: return PromptStatus.Error;
		}
	}
}

// Native data structures to managed values.
internal static unsafe class Marshaler
{
	private const int RTNONE = 5000, RTREAL = 5001, RTPOINT = 5002, RTSHORT = 5003, RTANG = 5004, RTSTR = 5005, RTENAME = 5006,
		RTPICKS = 5007, RTORINT = 5008, RT3DPOINT = 5009, RTLONG = 5010, RTLB = 5016, RTLE = 5017, RTDOTE = 5018, RTNIL = 5019,
		RTT = 5021, RTLONG_PTR = 5030, RTINT64 = 5031;

	private static Point3d Point(byte* value)
	{
		double* d = (double*)value;
		return new Point3d(d[0], d[1], d[2]);
	}

	private static string Text(byte* value)
	{
		// The value slot holds a 32-bit pointer to a zero-terminated UTF-16 string. A null pointer
		// gives null, not an empty string.
		char* text = (char*)*(int*)value;
		return text == null ? null : new string(text);
	}

	private static byte[] Bytes(byte* value)
	{
		// A binary chunk is a 16-bit length @0 and a data pointer @4. A negative length gives an
		// empty array, and the data is not read.
		short length = *(short*)value;
		byte* data = (byte*)*(int*)(value + 4);
		byte[] bytes = new byte[Math.Max((int)length, 0)];
		for (int i = 0; i < bytes.Length; i++)
			bytes[i] = data[i];
		return bytes;
	}

	// the value of one resbuf (32-bit layout: next @0, restype @4, value @8) by its type code
	private static object Value(int type, byte* value)
	{
		switch (type)
		{
			// These marker codes carry no value.
			case RTNONE: case RTLB: case RTLE: case RTDOTE: case RTNIL: case RTT: return null;
			case RTREAL: case RTANG: case RTORINT: return *(double*)value;
			case RTPOINT: return new Point2d(((double*)value)[0], ((double*)value)[1]);
			case RT3DPOINT: return Point(value);
			case RTSHORT: return *(short*)value;
			case RTLONG: return *(int*)value;
			// This value is read as 32 bits and widened to long.
			case RTLONG_PTR: return (long)*(int*)value;
			case RTINT64: return *(long*)value;
			case RTSTR: return Text(value);
			// Entity names and selection sets both become an ObjectId built from the 32-bit value.
			case RTENAME: case RTPICKS: return new ObjectId(new IntPtr(*(int*)value));
		}
		// DXF group codes
		if ((type >= 0 && type <= 9) || (type >= 100 && type <= 102) || type == 105 || (type >= 300 && type <= 309)
			|| (type >= 410 && type <= 419) || (type >= 430 && type <= 439) || (type >= 470 && type <= 479) || type == 999
			|| (type >= 1000 && type <= 1003) || type == 1005 || type == -4)
			return Text(value);
		// Binary chunk codes use the same length and pointer layout as Bytes.
		if ((type >= 310 && type <= 319) || type == 1004)
			return Bytes(value);
		if ((type >= 10 && type <= 18) || (type >= 110 && type <= 112) || (type >= 210 && type <= 219) || (type >= 1010 && type <= 1013))
			return Point(value);
		if ((type >= 38 && type <= 59) || (type >= 140 && type <= 149) || (type >= 460 && type <= 469) || (type >= 1040 && type <= 1042))
			return *(double*)value;
		if ((type >= 60 && type <= 79) || (type >= 170 && type <= 179) || (type >= 270 && type <= 289) || (type >= 370 && type <= 389)
			|| (type >= 400 && type <= 409) || type == 1070)
			return *(short*)value;
		if ((type >= 90 && type <= 99) || (type >= 420 && type <= 429) || (type >= 440 && type <= 459) || type == 1071)
			return *(int*)value;
		if (type >= 160 && type <= 169)
			return *(long*)value;
		// Any nonzero first byte reads as true.
		if (type >= 290 && type <= 299)
			return *value != 0;
		if ((type >= 320 && type <= 369) || (type >= 390 && type <= 399) || (type >= -5 && type <= -1))
			return new ObjectId(new IntPtr(*(int*)value));
		// Any code not matched above is read as a 32-bit int.
		return *(int*)value;
	}

	internal static TypedValue[] GdsResbufToTypedValues(IntPtr resbuf)
	{
		List<TypedValue> values = new List<TypedValue>();
		// The list is walked through the next pointer @0 until it is null. A null resbuf gives an
		// empty array.
		for (byte* rb = (byte*)resbuf; rb != null; rb = (byte*)*(int*)rb)
		{
			// restype is a 16-bit short and is sign-extended, so negative codes such as -4 reach
			// their ranges.
			int type = *(short*)(rb + 4);
			values.Add(new TypedValue(type, Value(type, rb + 8)));
		}
		return values.ToArray();
	}

	// OdDbFullSubentPath: object ids @0 (OdDbObjectIdArray), subentity id @4 (type @4, index @8)
	internal static FullSubentityPath CopyToManagedFullSubentityPath(IntPtr path)
	{
		byte* p = (byte*)path;
		int* ids = (int*)*(int*)p;
		// The id count is stored in the int just before the id data. A null data pointer gives no
		// ids.
		int count = ids == null ? 0 : *(ids - 1);
		ObjectId[] objectIds = new ObjectId[count];
		for (int i = 0; i < count; i++)
			objectIds[i] = new ObjectId(new IntPtr(ids[i]));
		// The subentity type is @4 and the index is @8, after the id array pointer @0.
		SubentityId subentId = new SubentityId((SubentityType)(*(int*)(p + 4)), new IntPtr(*(int*)(p + 8)));
		return new FullSubentityPath(objectIds, subentId);
	}
}
