/*
 * Holds the handler lists of one palette set and raises them. Each event has its own private
 * delegate field, changed only through Delegate.Combine and Delegate.Remove in custom accessors.
 * Each Fire* method checks its field for null, builds the event-args object from the values passed
 * in (palette pointers, an IUnknown, pixel sizes or a position) and invokes the whole chain with
 * this set as sender. While a field is null, no args object is built and nothing is raised.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using NordaRia.Runtime;
namespace NordaRia.Windows
{
    /// <summary>
    /// A palette set. The native palette-set glue (Module1) calls the Fire* members,
    /// which raise the events below.
    /// </summary>
    [Wrapper("CGdUiPaletteSet")]
    public class PaletteSet
    {
        /// <summary>
        /// One multicast field per event; null means no handler, and each Fire* method tests
        /// exactly this before doing any work.
        /// </summary>
        private PalettePersistEventHandler m_pLoadEvent;
        private PalettePersistEventHandler m_pSaveEvent;
        private PaletteActivatedEventHandler m_pPaletteActivatedEvent;
        private PaletteAddContextMenuEventHandler m_pPaletteAddContextMenuEvent;
        private PaletteSetStateEventHandler m_pStateChangedEvent;
        private PaletteSetSizeEventHandler m_pSizeChangedEvent;
        private PaletteSetMoveEventHandler m_pPaletteSetMovedEvent;
        private PaletteSetDestroyEventHandler m_pPaletteSetDestroyEvent;

        /// <summary>
        /// Delegate.Combine on a null field returns just the new handler, and Delegate.Remove of
        /// the last handler returns null, so the field goes back to the empty state the Fire*
        /// methods check for.
        /// </summary>
        public event PalettePersistEventHandler Load
        {
            add { m_pLoadEvent = (PalettePersistEventHandler)Delegate.Combine(m_pLoadEvent, value); }
            remove { m_pLoadEvent = (PalettePersistEventHandler)Delegate.Remove(m_pLoadEvent, value); }
        }
        public event PalettePersistEventHandler Save
        {
            add { m_pSaveEvent = (PalettePersistEventHandler)Delegate.Combine(m_pSaveEvent, value); }
            remove { m_pSaveEvent = (PalettePersistEventHandler)Delegate.Remove(m_pSaveEvent, value); }
        }
        public event PaletteActivatedEventHandler PaletteActivated
        {
            add { m_pPaletteActivatedEvent = (PaletteActivatedEventHandler)Delegate.Combine(m_pPaletteActivatedEvent, value); }
            remove { m_pPaletteActivatedEvent = (PaletteActivatedEventHandler)Delegate.Remove(m_pPaletteActivatedEvent, value); }
        }
        public event PaletteAddContextMenuEventHandler PaletteAddContextMenu
        {
            add { m_pPaletteAddContextMenuEvent = (PaletteAddContextMenuEventHandler)Delegate.Combine(m_pPaletteAddContextMenuEvent, value); }
            remove { m_pPaletteAddContextMenuEvent = (PaletteAddContextMenuEventHandler)Delegate.Remove(m_pPaletteAddContextMenuEvent, value); }
        }
        public event PaletteSetStateEventHandler StateChanged
        {
            add { m_pStateChangedEvent = (PaletteSetStateEventHandler)Delegate.Combine(m_pStateChangedEvent, value); }
            remove { m_pStateChangedEvent = (PaletteSetStateEventHandler)Delegate.Remove(m_pStateChangedEvent, value); }
        }
        public event PaletteSetSizeEventHandler SizeChanged
        {
            add { m_pSizeChangedEvent = (PaletteSetSizeEventHandler)Delegate.Combine(m_pSizeChangedEvent, value); }
            remove { m_pSizeChangedEvent = (PaletteSetSizeEventHandler)Delegate.Remove(m_pSizeChangedEvent, value); }
        }
        public event PaletteSetMoveEventHandler PaletteSetMoved
        {
            add { m_pPaletteSetMovedEvent = (PaletteSetMoveEventHandler)Delegate.Combine(m_pPaletteSetMovedEvent, value); }
            remove { m_pPaletteSetMovedEvent = (PaletteSetMoveEventHandler)Delegate.Remove(m_pPaletteSetMovedEvent, value); }
        }
        public event PaletteSetDestroyEventHandler PaletteSetDestroy
        {
            add { m_pPaletteSetDestroyEvent = (PaletteSetDestroyEventHandler)Delegate.Combine(m_pPaletteSetDestroyEvent, value); }
            remove { m_pPaletteSetDestroyEvent = (PaletteSetDestroyEventHandler)Delegate.Remove(m_pPaletteSetDestroyEvent, value); }
        }

        /// <summary>
        /// Load and Save use the same args type, and each raise wraps the native IUnknown in a new
        /// XmlConfigurationSection.
        /// </summary>
        internal unsafe void FireLoad(IUnknown* pUnk)
        {
            if (m_pLoadEvent != null)
            {
                m_pLoadEvent(this, new PalettePersistEventArgs(new XmlConfigurationSection(pUnk)));
            }
        }

        internal unsafe void FireSave(IUnknown* pUnk)
        {
            if (m_pSaveEvent != null)
            {
                m_pSaveEvent(this, new PalettePersistEventArgs(new XmlConfigurationSection(pUnk)));
            }
        }

        /// <summary>
        /// Either pointer may be null; a null pointer becomes a null Palette in the args instead of
        /// a wrapper. Wrappers are built only when a handler is attached.
        /// </summary>
        internal unsafe void FirePaletteActivated(CGdUiPalette* pActivated, CGdUiPalette* pDeactivated)
        {
            if (m_pPaletteActivatedEvent != null)
            {
                Palette activated = pActivated != null ? new Palette(this, pActivated) : null;
                Palette deactivated = pDeactivated != null ? new Palette(this, pDeactivated) : null;
                m_pPaletteActivatedEvent(this, new PaletteActivatedEventArgs(activated, deactivated));
            }
        }

        /// <summary>
        /// The two lists are passed on as the same instances, so entries that handlers add to
        /// menuItems or removeMenuItems are seen by the caller after this returns.
        /// </summary>
        internal void FireAddContextMenuItems(List<MenuItem> menuItems, List<int> removeMenuItems, int nHitFlag, int nRightClkTab)
        {
            if (m_pPaletteAddContextMenuEvent != null)
            {
                m_pPaletteAddContextMenuEvent(this, new PaletteAddContextMenuEventArgs(menuItems, removeMenuItems, nHitFlag, nRightClkTab));
            }
        }

        internal void FireStateChange(StateEventIndex state)
        {
            if (m_pStateChangedEvent != null)
            {
                m_pStateChangedEvent(this, new PaletteSetStateEventArgs(state));
            }
        }

        internal void FireSizeChange(int cx, int cy)
        {
            if (m_pSizeChangedEvent != null)
            {
                // device independent size = pixels / (dpi / 96)
                Vector scale = Window.GetDeviceIndependentScale(IntPtr.Zero);
                // Handlers get both the pixel size and the scaled size. With cx = 300, cy = 150
                // and a scale of 1.5 on each axis, they receive 300, 150, 200 and 100, since an
                // int divided by a double keeps the fraction.
                m_pSizeChangedEvent(this, new PaletteSetSizeEventArgs(cx, cy, cx / scale.X, cy / scale.Y));
            }
        }

        /// <summary>
        /// The position is passed on unchanged, with no scaling, unlike the size event.
        /// </summary>
        internal void FireMoved(int x, int y)
        {
            if (m_pPaletteSetMovedEvent != null)
            {
                m_pPaletteSetMovedEvent(this, new PaletteSetMoveEventArgs(x, y));
            }
        }

        internal void FireDestroy()
        {
            if (m_pPaletteSetDestroyEvent != null)
            {
                // The destroy event carries no data, so the shared EventArgs.Empty is passed.
                m_pPaletteSetDestroyEvent(this, EventArgs.Empty);
            }
        }
    }
}
