/*
 * A jig bound to one Entity, which subclasses reach through the Entity property. Update is the
 * hook a subclass overrides and returns false by default. The constructor must finish before the
 * native object refers to the right entity.
 */
using NordaRia.GraphicsInterface;
using NordaRia.DatabaseServices;
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	public abstract class EntityJig : Jig
	{
		private Entity mEntity;
		
		protected internal unsafe EntityJig(Entity entity)
		{
			mEntity = entity;
			// the base constructor made the native jig before mEntity was set: its entity gcroot is set now
			EntityRoot* root = (EntityRoot*)((byte*)GetImpObj() + 12);
			// The old reference is released before the new one is assigned, so the slot holds only
			// the entity given here.
			Module1.EntityRootFree(root);
			Module1.EntityRootAssign(root, entity);
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		protected internal virtual bool Update()
		{
			return false;
		}
		
		protected internal Entity Entity
		{
			get
			{
				return mEntity;
			}
		}
		
		protected override unsafe GcMgJig* CreateImpJig()
		{
			GcMgEntityJig* ptr = (GcMgEntityJig*)Module1.odrxAlloc(16u);
			bool constructed = false;
			GcMgEntityJig* result;
			try
			{
				if (ptr != null)
				{
					// This runs from the base constructor, so mEntity is still null at this point
					// and the native object first receives null.
					result = Module1.ConstructMgEntityJig(ptr, this, mEntity);
					constructed = true;
				}
				else
				{
					result = null;
					constructed = true;
				}
			}
			finally
			{
				if (!constructed)
				{
					// Frees the raw memory only when ConstructMgEntityJig threw, so a half-built
					// native object does not leak.
					Module1.___CxxCallUnwindDelDtor((delegate*<void*, void>)(&Module1.OperatorDeleteOnUnwind), ptr);
				}
			}
			return (GcMgJig*)result;
		}
	}
}
