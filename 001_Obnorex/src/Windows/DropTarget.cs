/*
 * Abstract base for drag-and-drop callbacks whose four virtual methods do nothing, so a subclass
 * overrides only the ones it needs.
 */
using System.Windows.Forms;
namespace NordaRia.Windows
{
    public abstract class DropTarget
    {
        protected DropTarget()
        {
        }
        public virtual void OnDrop(DragEventArgs e)
        {
        }
        public virtual void OnDragOver(DragEventArgs e)
        {
        }
        public virtual void OnDragLeave()
        {
        }
        public virtual void OnDragEnter(DragEventArgs e)
        {
        }
    }
}
