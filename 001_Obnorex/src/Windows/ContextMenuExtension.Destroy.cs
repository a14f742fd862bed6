using System;
using System.Runtime.InteropServices;
namespace NordaRia.Windows
{
    public partial class ContextMenuExtension
    {
        // Frees the native extension block: the GCHandle kept at +4 and the block itself.
        internal unsafe void Destroy()
        {
            if (m_imp == null)
            {
                return;
            }
            int handle = *(int*)((byte*)m_imp + 4);
            // Zero means no handle is stored, and GCHandle.FromIntPtr would throw on it. The slot
            // is cleared after Free.
            if (handle != 0)
            {
                GCHandle.FromIntPtr(new IntPtr(handle)).Free();
                *(int*)((byte*)m_imp + 4) = 0;
            }
            Module1.odrxFree(m_imp);
            // Setting m_imp to null makes a repeated Destroy call a no-op.
            m_imp = null;
        }
    }
}
