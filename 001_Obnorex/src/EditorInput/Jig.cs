/*
 * Base of DrawJig and EntityJig. The constructor first gets the native object from the virtual
 * CreateImpJig and then creates the JigPrompts bound to this jig. The remaining virtuals are
 * defaults that do nothing.
 */
using NordaRia.DatabaseServices;
using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
	[Wrapper("GcEdJig")]
	public abstract partial class Jig
	{
		private unsafe GcEdJig* mpImpl;
		private JigPrompts mPrompt;
		
		protected unsafe Jig()
		{
			// This is a virtual call from a constructor, so subclass fields are still unset while
			// CreateImpJig runs.
			mpImpl = (GcEdJig*)CreateImpJig();
			mPrompt = new JigPrompts(this);
		}
		
		protected virtual unsafe GcMgJig* CreateImpJig()
		{
			// Returning null means a subclass that does not override this has no native object.
			return null;
		}
		
		protected internal virtual DynamicDimensionDataCollection GetDynamicDimensionData(double dimScale)
		{
			return null;
		}
		
		protected internal virtual void OnDimensionValueChanged(DynamicDimensionChangedEventArgs e)
		{
		}
		
		protected internal virtual SamplerStatus Sampler(JigPrompts prompts)
		{
			return SamplerStatus.NoChange;
		}
		
		internal unsafe GcEdJig* GetImpObj()
		{
			return mpImpl;
		}
		
		internal JigPrompts Prompts
		{
			get
			{
				return mPrompt;
			}
		}
	}
}
