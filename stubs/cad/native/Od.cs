// Stand-in for the CAD core's natives: the drawing kernel's (Od*) classes, enums and base functions: strings, reference counts,
// object pointers, modules, full subentity paths, and the geometry of matrices, planes, bound blocks and spatial-index volumes.
using System;
using System.Threading;

namespace Oda
{
	internal enum OdResult { eOk = 0 }
}
internal struct OdBaseObjectPtr { }
internal struct OdCmEntityColor { }
internal struct OdCmTransparency { }
namespace OdDb
{
	internal enum OsnapMask { }
}
internal struct OdDbBaseFullSubentPath { }
internal struct OdDbDatabase { }
internal struct OdDbDatabasePtr { }
internal struct OdDbDimData { }
internal struct OdDbDimension { }
internal struct OdDbDimensionPtr { }
internal struct OdDbEntity { }
internal struct OdDbExtents { }
internal struct OdDbFullSubentPath { }
internal struct OdDbFullSubentPathArray
{
	internal struct Buffer { }
}
internal struct OdDbGripData { }
internal struct OdDbHandle { }
internal struct OdDbIdPair { }
internal struct OdDbLayerTableRecord { }
internal struct OdDbLayerTableRecordPtr { }
internal struct OdDbObjectIdArray
{
	internal struct Buffer { }
	internal struct reallocator { }
}
internal struct OdDbObjectIdArrayArray
{
	internal struct Buffer { }
}
internal struct OdDbStub { }
internal struct OdDbStubArray
{
	internal struct Buffer { }
}
internal struct OdDbStubPtrArray { }
internal struct OdDbSubentId { }
internal struct OdDoubleArray
{
	internal struct Buffer { }
}
internal struct OdEdCommandStack { }
internal struct OdEditorImpl { }
internal struct OdEditorReactor { }
internal struct OdEditorReactor2 { }
internal struct OdEditorReactorEx { }
internal struct OdEdUIContext { }
internal struct OdGcDsdEntryArray
{
	internal struct Buffer { }
	internal struct reallocator { }
}
internal struct OdGeBoundBlock2d { }
internal struct OdGeCurve3d { }
internal struct OdGeCurve3dArray
{
	internal struct Buffer { }
}
internal struct OdGeCurve3dPtrArray { }
internal struct OdGeEntity2d { }
internal struct OdGeEntity3d { }
internal struct OdGeExtents3d { }
internal struct OdGeMatrix3d { }
internal struct OdGePoint2d { }
internal struct OdGePoint2dArray
{
	internal struct Buffer { }
}
internal struct OdGePoint3d
{
	internal double x, y, z;
}
internal struct OdGePoint3dArray
{
	internal struct Buffer { }
}
internal struct OdGeScale3d { }
internal struct OdGeSphere { }
internal struct OdGeSurface { }
internal struct OdGeTol { }
internal struct OdGeVector2d { }
internal struct OdGeVector3d { }
internal struct OdGiClipBoundary { }
internal struct OdGiDgLinetypeDash { }
internal struct OdGiDgLinetypeDashArray
{
	internal struct Buffer { }
}
internal struct OdGiDrawable
{
	internal enum DrawableType { kGeometry = 0 }
}
internal struct OdGiDrawablePtr { }
internal struct OdGiMapper { }
internal struct OdGiMaterialTexture { }
internal struct OdGiMaterialTexturePtr { }
internal struct OdGiShadowParameters { }
internal struct OdGiShadowParameters2 { }
internal struct OdGiVariant { }
internal struct OdGiVariantPtr { }
internal struct OdGiViewportDraw { }
internal struct OdGiWorldDraw { }
internal struct OdGsCullingBBox { }
internal struct OdGsCullingBSphere { }
internal struct OdGsCullingOBBox { }
internal struct OdGsCullingPrimitive
{
	internal enum PrimitiveType { kBoundBox = 0, kBoundSphere = 1, kOrientedBox = 2 }
}
internal struct OdGsMarkerArray { }
internal struct OdGsMaterialCache { }
internal struct OdGsMaterialCachePtr { }
internal struct OdInt32Array { }
internal struct OdIntArray { }
internal struct OdOsnapPointRefArr { }
internal struct OdPlPlotConfigInfoArray { }
internal struct OdRefCounter { }
internal struct OdResBuf { }
internal struct OdResBufPtr { }
namespace OdRx
{
	internal enum AppMsgCode { }
	internal enum AppRetCode { eRetOK = 0 }
}
internal struct OdRxClass { }
internal struct OdRxDictionaryIterator { }
internal struct OdRxDictionaryIteratorPtr { }
internal struct OdRxEventReactor { }
internal struct OdRxExtendModule { }
internal struct OdRxModule { }
internal struct OdRxObject { }
internal struct OdRxObjectPtr { }
namespace OdSi
{
	internal struct BBox { }
	internal struct Volume
	{
		internal struct PlaneImpl { }
	}
}
internal struct OdSiShape { }
internal struct OdString { }
internal struct OdStringArray
{
	internal struct Buffer { }
	internal struct reallocator { }
}
internal struct OdStringData { }
internal struct OdValueArray
{
	internal struct Buffer { }
}
// An object id is the pointer to its stub (passed by value).
internal unsafe struct OdDbObjectId
{
	private OdDbStub* m_Id;
}
internal enum OdRxObjMod { }
internal struct OdGeBoundBlock3d { }
// Result of classifying an extents box against a bounding block.
internal enum GePlanes { kOut, kIn, kIntersect }

internal unsafe partial class Module1
{
	// the module object of this DLL (odrxCreateModuleObject)
	internal static OdRxModule* bhv;
	// class descriptor of the jig entity (CJigMEntity)
	internal static OdRxClass* bcw;

	// OdString: the slot holds its string data: references @0, length @4, allocated @8, characters from 16.
	private static byte* s_emptyStringData;

	private static byte* EmptyStringData()
	{
		if (s_emptyStringData == null)
		{
			byte* data = (byte*)NativeHeap.Alloc(18u);
			*(int*)data = int.MaxValue / 2;
			s_emptyStringData = data;
		}
		return s_emptyStringData;
	}

	private static byte* NewStringData(char* text, int length)
	{
		if (length == 0)
			return EmptyStringData();
		byte* data = (byte*)NativeHeap.Alloc((uint)(16 + (length + 1) * 2));
		*(int*)data = 1;
		*(int*)(data + 4) = length;
		*(int*)(data + 8) = length;
		Buffer.MemoryCopy(text, data + 16, length * 2L, length * 2L);
		*(char*)(data + 16 + length * 2) = '\0';
		return data;
	}

	private static void ReleaseStringData(byte* data)
	{
		if (data == null || data == EmptyStringData())
			return;
		if (--*(int*)data == 0)
			NativeHeap.Free(data);
	}

	// OdString()
	internal static OdString* InitOdString(OdString* str)
	{
		*(int*)str = (int)EmptyStringData();
		return str;
	}

	// ~OdString()
	internal static void DestructOdString(OdString* str)
	{
		ReleaseStringData((byte*)*(int*)str);
		*(int*)str = 0;
	}

	// OdString(const OdString&): shares the data
	internal static OdString* CopyConstructOdString(OdString* str, OdString* source)
	{
		byte* data = (byte*)*(int*)source;
		if (data == null)
			data = EmptyStringData();
		else if (data != EmptyStringData())
			*(int*)data += 1;
		*(int*)str = (int)data;
		return str;
	}

	// operator=(const OdString&)
	internal static OdString* SetOdString(OdString* str, OdString* source)
	{
		if (str == source)
			return str;
		byte* old = (byte*)*(int*)str;
		CopyConstructOdString(str, source);
		ReleaseStringData(old);
		return str;
	}

	// operator=(const OdChar*)
	internal static OdString* SetOdString(OdString* str, char* text)
	{
		byte* old = (byte*)*(int*)str;
		*(int*)str = (int)(text == null ? EmptyStringData() : NewStringData(text, wcslen(text)));
		ReleaseStringData(old);
		return str;
	}

	// OdRefCounter: an int counted atomically
	internal static void IncrementRefCounter(OdRefCounter* counter)
	{
		Interlocked.Increment(ref *(int*)counter);
	}

	internal static int RefCounterValue(OdRefCounter* counter)
	{
		return Volatile.Read(ref *(int*)counter);
	}

	// OdRxObject: the stand-in's objects keep their reference count in the slot after the vtable
	private static void RxAddRef(int obj)
	{
		if (obj != 0)
			Interlocked.Increment(ref *(int*)(obj + 4));
	}

	private static void RxRelease(int obj)
	{
		// When the count reaches zero, the block is freed directly, without running any destructor
		// of the object. In the library, addRef and release are virtual, and the object's own
		// implementation deletes it.
		if (obj != 0 && Interlocked.Decrement(ref *(int*)(obj + 4)) == 0)
			NativeHeap.Free((void*)obj);
	}

	// ~OdRxObject(): the base class owns nothing
	internal static void DestructRxObject(OdRxObject* obj)
	{
	}

	// OdSmartPtr<OdDbDimension>::operator=(OdDbDimension*)
	internal static void AssignDimensionObject(OdDbDimensionPtr* pointer, int obj)
	{
		int old = *(int*)pointer;
		if (old == obj)
			return;
		RxAddRef(obj);
		*(int*)pointer = obj;
		RxRelease(old);
	}

	// OdSmartPtr<OdDbDimension>(const OdRxObject*)
	internal static void InitDimensionFromObject(OdDbDimensionPtr* pointer, int obj)
	{
		RxAddRef(obj);
		*(int*)pointer = obj;
	}

	// odrxCreateModuleObject's module for the DLL instance: reference count @8, instance @12
	internal static OdRxModule* CreateRxModule(HINSTANCE__* hModule)
	{
		byte* module = (byte*)odrxAlloc(16u);
		*(int*)module = 0;
		*(int*)(module + 4) = 0;
		*(int*)(module + 8) = 0;
		*(int*)(module + 12) = (int)hModule;
		return (OdRxModule*)module;
	}

	// ~OdRxModule(): detaches the instance
	internal static void DestructRxModule(OdRxExtendModule* module)
	{
		*(int*)((byte*)module + 12) = 0;
	}

	// deletes a class descriptor made by newOdRxClass
	internal static void deleteOdRxClassDefault(OdRxClass* pClass)
	{
		odrxFree(pClass);
	}

	// OdRxObject::queryX: the class has no protocol extensions
	internal static OdRxObject* RxObjectQueryX(CJigMEntity* obj, OdRxClass* protocolClass)
	{
		// Returns null for every protocol class, even the object's own. The library's queryX
		// returns the object itself when it is of that class, and otherwise looks the class up
		// among the registered protocol extensions.
		return null;
	}

	// the stub of an object id
	internal static IntPtr ObjectIdStubPointer(OdDbObjectId* id)
	{
		return new IntPtr(*(int*)id);
	}

	// OdDbFullSubentPath: object ids @0 (OdDbObjectIdArray), subentity id @4 (type, index, 0)
	internal static OdDbBaseFullSubentPath* ConstructBaseFullSubentPath(OdDbBaseFullSubentPath* path)
	{
		*(int*)path = (int)EmptyArrayData();
		InitSubentId((OdDbSubentId*)((byte*)path + 4), 0u, 0);
		return path;
	}

	internal static void DestructFullSubentPath(OdDbFullSubentPath* path)
	{
		ObjectIdArrayBufferRelease(*(int*)path - 16);
		*(int*)path = 0;
	}

	// OdGeMatrix3d: 4x4 doubles, row by row
	internal static OdGeMatrix3d* CopyConstructMatrix3d(OdGeMatrix3d* matrix, OdGeMatrix3d* source)
	{
		Buffer.MemoryCopy(source, matrix, 128, 128);
		return matrix;
	}

	private static void TransformPoint(double* m, double* p)
	{
		double x = p[0], y = p[1], z = p[2];
		for (int r = 0; r < 3; r++)
			p[r] = m[r * 4] * x + m[r * 4 + 1] * y + m[r * 4 + 2] * z + m[r * 4 + 3];
	}

	private static void TransformVector(double* m, double* v)
	{
		double x = v[0], y = v[1], z = v[2];
		for (int r = 0; r < 3; r++)
			v[r] = m[r * 4] * x + m[r * 4 + 1] * y + m[r * 4 + 2] * z;
	}

	// OdSi::Volume plane: point @0, normal @24, d @48 (n.p + d = 0). Normals transform with the cofactors of the 3x3 part.
	internal static void TransformVolumePlane(OdSi.Volume.PlaneImpl* plane, OdGeMatrix3d* matrix)
	{
		double* m = (double*)matrix;
		double* point = (double*)plane;
		double* normal = point + 3;
		TransformPoint(m, point);
		double a = m[0], b = m[1], c = m[2], d = m[4], e = m[5], f = m[6], g = m[8], h = m[9], i = m[10];
		double nx = normal[0], ny = normal[1], nz = normal[2];
		normal[0] = (e * i - f * h) * nx + (f * g - d * i) * ny + (d * h - e * g) * nz;
		normal[1] = (c * h - b * i) * nx + (a * i - c * g) * ny + (b * g - a * h) * nz;
		normal[2] = (b * f - c * e) * nx + (c * d - a * f) * ny + (a * e - b * d) * nz;
		double length = Math.Sqrt(normal[0] * normal[0] + normal[1] * normal[1] + normal[2] * normal[2]);
		if (length > 0.0)
		{
			normal[0] /= length;
			normal[1] /= length;
			normal[2] /= length;
		}
		point[6] = -(normal[0] * point[0] + normal[1] * point[1] + normal[2] * point[2]);
	}

	// OdSi::Volume copy constructor (352 bytes: planes and their flags)
	internal static OdSi.Volume* CopyConstructVolume(OdSi.Volume* volume, OdSi.Volume* source)
	{
		Buffer.MemoryCopy(source, volume, 352, 352);
		return volume;
	}

	// OdGeEntity2d/3d keep their implementation block in the first slot
	internal static void DestructGeEntity3d(OdGeEntity3d* entity)
	{
		void* impl = (void*)*(int*)entity;
		if (impl != null)
			NativeHeap.Free(impl);
		*(int*)entity = 0;
	}

	internal static void DestructGeEntity2d(OdGeEntity2d* entity)
	{
		DestructGeEntity3d((OdGeEntity3d*)entity);
	}

	// a bound block's implementation: base point, then three edge vectors (the block is base + s*d1 + t*d2 + u*d3, 0 <= s,t,u <= 1)
	internal static void TransformGeEntity3d(OdGeEntity3d* entity, OdGeMatrix3d* matrix)
	{
		double* impl = (double*)*(int*)entity;
		if (impl == null)
			return;
		TransformPoint((double*)matrix, impl);
		for (int k = 1; k <= 3; k++)
			TransformVector((double*)matrix, impl + k * 3);
	}

	// classifies an extents box against a bound block: inside, outside or crossing it
	internal static GePlanes ClassifyBoundBlockExtents(OdGeBoundBlock3d* block, OdGeExtents3d* extents, OdGeTol* tol)
	{
		double* impl = (double*)*(int*)block;
		double* ext = (double*)extents;
		if (impl == null)
			return GePlanes.kOut;
		double eps = tol != null ? *(double*)tol : 1e-10;
		double* u = impl + 3, v = impl + 6, w = impl + 9;
		// rows of the inverse of [u v w] (cross products over the determinant)
		double det = u[0] * (v[1] * w[2] - v[2] * w[1]) - v[0] * (u[1] * w[2] - u[2] * w[1]) + w[0] * (u[1] * v[2] - u[2] * v[1]);
		if (Math.Abs(det) < 1e-300)
			return GePlanes.kOut;
		double* inv = stackalloc double[9];
		inv[0] = (v[1] * w[2] - v[2] * w[1]) / det; inv[1] = (v[2] * w[0] - v[0] * w[2]) / det; inv[2] = (v[0] * w[1] - v[1] * w[0]) / det;
		inv[3] = (w[1] * u[2] - w[2] * u[1]) / det; inv[4] = (w[2] * u[0] - w[0] * u[2]) / det; inv[5] = (w[0] * u[1] - w[1] * u[0]) / det;
		inv[6] = (u[1] * v[2] - u[2] * v[1]) / det; inv[7] = (u[2] * v[0] - u[0] * v[2]) / det; inv[8] = (u[0] * v[1] - u[1] * v[0]) / det;
		int inside = 0;
		double* lo = stackalloc double[3];
		double* hi = stackalloc double[3];
		for (int k = 0; k < 3; k++)
		{
			lo[k] = double.MaxValue;
			hi[k] = double.MinValue;
		}
		for (int corner = 0; corner < 8; corner++)
		{
			double x = ((corner & 1) != 0 ? ext[3] : ext[0]) - impl[0];
			double y = ((corner & 2) != 0 ? ext[4] : ext[1]) - impl[1];
			double z = ((corner & 4) != 0 ? ext[5] : ext[2]) - impl[2];
			bool cornerInside = true;
			for (int k = 0; k < 3; k++)
			{
				double c = inv[k * 3] * x + inv[k * 3 + 1] * y + inv[k * 3 + 2] * z;
				lo[k] = Math.Min(lo[k], c);
				hi[k] = Math.Max(hi[k], c);
				if (c < -eps || c > 1.0 + eps)
					cornerInside = false;
			}
			if (cornerInside)
				inside++;
		}
		if (inside == 8)
			return GePlanes.kIn;
		for (int k = 0; k < 3; k++)
			if (hi[k] < -eps || lo[k] > 1.0 + eps)
				return GePlanes.kOut;
		return GePlanes.kIntersect;
	}
}
