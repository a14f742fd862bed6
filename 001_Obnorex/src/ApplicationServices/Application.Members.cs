namespace NordaRia.ApplicationServices;

using System;
using System.Linq;
using NordaRia.Runtime;

public sealed unsafe partial class Application
{
    private static int m_reactorMask;

    /// <summary>Gets the value of a system variable.</summary>
    public static object GetSystemVariable(string name)
    {
        return Module1.gcedGetVar(name);
    }

    // アプリケーションのイベントが一つでも登録されている間、ネイティブのリアクタ（+16 にアプリケーションのハンドル）を置く
    internal static void reactorAddRef(int mask)
    {
        if (m_appReactor == null)
        {
            m_appReactor = (CApplicationReactorImpl*)Module1.AllocApplicationReactorMemory(32u);
            Module1.InitApplicationHandle((ApplicationRoot*)((byte*)m_appReactor + 16), new Application());
            Module1.gcedAddApplicationReactor(m_appReactor);
        }
        m_reactorMask |= mask;
        *(int*)m_appReactor = m_reactorMask;
    }

    internal static void reactorRelease(int mask)
    {
        // Bits are cleared even when no reactor exists, so the mask never keeps a bit for an event
        // that has no handlers.
        m_reactorMask &= ~mask;
        if (m_appReactor == null)
            return;
        *(int*)m_appReactor = m_reactorMask;
        // The reactor is unregistered before its handle and memory are freed, so the native side
        // cannot reach it once it is gone.
        if (m_reactorMask == 0)
        {
            Module1.gcedRemoveApplicationReactor(m_appReactor);
            Module1.FreeApplicationHandle((ApplicationRoot*)((byte*)m_appReactor + 16));
            Module1.FreeApplicationReactorMemory(m_appReactor);
            m_appReactor = null;
        }
    }

    internal static void Initialize()
    {
        m_winformsLoaded = AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "System.Windows.Forms");
        m_wpfLoaded = AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "PresentationFramework");
    }

    internal static void CleanUp()
    {
        // Passing the whole mask tears the reactor down no matter which events still have
        // handlers.
        reactorRelease(m_reactorMask);
    }
}
