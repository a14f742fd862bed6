namespace NordaRia.ApplicationServices;

using System;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using NordaRia;
using NordaRia.DatabaseServices;
using NordaRia.EditorInput;
using NordaRia.Runtime;
using NordaRia.Publishing;
using Button = System.Windows.Controls.Button;
using IWin32Window = System.Windows.Forms.IWin32Window;
using Drawing = System.Drawing;

/// <summary>
///   This is an interface class for the native SDK type "Application"
/// </summary>
/// <remarks>
///   ManagedType = MgContainer
/// </remarks>

public sealed unsafe partial class Application
{
    private static DocumentCollection m_docman;

    private static DocumentWindowCollection m_docWinMan;

    private static UserConfigurationManager m_userConfigMan;

    private static Publisher m_Publisher;

    private static SystemVariableChangedEventHandler m_pSystemVariableChangedEvent;

    private static SystemVariableChangingEventHandler m_pSystemVariableChangingEvent;

    private static EventHandler m_pQuitAbortedEvent;

    private static BeginQuitEventHandler m_pBeginQuitEvent;

    private static EventHandler m_pQuitWillStartEvent;

    private static PreTranslateMessageEventHandler m_pPreTranslateMessageEvent;

    private static BeginDoubleClickEventHandler m_pBeginDoubleClickEvent;

    private static EventHandler m_pBeginCustomizationModeEvent;

    private static EventHandler m_pEndCustomizationModeEvent;

    private static TabbedDialogEventHandler m_DisplayingCustomizeDialogEvent;

    private static TabbedDialogEventHandler m_pDisplayingOptionDialogEvent;

    private static TabbedDialogEventHandler m_pDisplayingDraftingSettingsDialogEvent;

    private static TabbedDialogEventHandler m_pDisplayingCustomizeDialogEvent;

    private static EventHandler m_pIdleEvent;

    private static EventHandler m_pEnterModalEvent;

    private static EventHandler m_pLeaveModalEvent;

    private static BeginCloseAllEventHandler m_pBeginCloseAllEvent;

    /// <summary>
    /// Null until the first reactorAddRef. It is freed and set back to null when reactorRelease
    /// leaves the mask at zero.
    /// </summary>
    private static CApplicationReactorImpl* m_appReactor;

    /// <summary>
    /// Both flags are set once by Initialize and never refreshed, so an assembly loaded later is
    /// not reflected here.
    /// </summary>
    private static bool m_winformsLoaded;

    private static bool m_wpfLoaded;

    private static bool m_bCustomizationMode;

    /// <summary>
    /// These managers are created once, when the class is first used. The properties below always
    /// return the same instances.
    /// </summary>
    static Application()
    {
        m_docman = new DocumentCollection();
        m_userConfigMan = UserConfigurationManager.Create();
        m_Publisher = new Publisher();
        m_docWinMan = new DocumentWindowCollection();
    }

    /// <summary>
    /// Private, so instances come only from this class. They hold no state and serve only as event
    /// senders.
    /// </summary>
    private Application()
    {
    }

    /// <summary>
    /// Copies the native message into a managed MSG and reports whether a handler claimed it. With
    /// no subscribers the native structure is never read and the result is 0.
    /// </summary>
    private static int FirePreTranslateMessage(tagMSG* msg)
    {
        var handled = 0;
        if (m_pPreTranslateMessageEvent != null)
        {
            // Offsets follow the 32-bit Win32 MSG layout: hwnd at 0, message at 4, wParam at 8,
            // lParam at 12, time at 16, and the point at 20 and 24. Every field, handles included,
            // is read as a 4-byte int.
            var lParam = new IntPtr(*(int*)((byte*)msg + 12));
            var wParam = new IntPtr(*(int*)((byte*)msg + 8));
            var m = new MSG();
            m.hwnd = new IntPtr(*(int*)msg);
            m.lParam = lParam;
            m.message = *(int*)((byte*)msg + 4);
            m.pt_x = *(int*)((byte*)msg + 20);
            m.pt_y = *(int*)((byte*)msg + 24);
            m.time = *(int*)((byte*)msg + 16);
            m.wParam = wParam;
            var e = new PreTranslateMessageEventArgs(m);
            // Each raise builds a fresh Application as the sender, so handlers must not compare
            // senders by reference.
            m_pPreTranslateMessageEvent(new Application(), e);
            // All handlers share one args object and Handled is read only after the last one
            // returns, so a later handler can undo an earlier handler's true.
            handled = e.Handled ? 1 : 0;
        }

        return handled;
    }

    /// <summary>
    /// True raises BeginCustomizationMode and false raises EndCustomizationMode. Either call does
    /// nothing without subscribers.
    /// </summary>
    private static void FireCustomizationModeChangeEvent([MarshalAs(UnmanagedType.U1)] bool enterCustomizationMode)
    {
        if (enterCustomizationMode)
            raise_BeginCustomizationMode(new Application(), EventArgs.Empty);
        else
            raise_EndCustomizationMode(new Application(), EventArgs.Empty);
    }

    internal static void addTabs(CGdUiTabExtensionManager* pTabMgr)
    {
    }

    /// <summary>
    /// The native tab manager pointer is handed to handlers inside the event args, so they can add
    /// pages before the dialog is displayed.
    /// </summary>
    internal static void addDrawingSettingsDlgTab(CGdUiTabExtensionManager* pTabMgr)
    {
        raise_DisplayingDraftingSettingsDialog(new Application(), new TabbedDialogEventArgs(pTabMgr));
    }

    internal static void addCustomizeDlgTab(CGdUiTabExtensionManager* pTabMgr)
    {
        raise_DisplayingCustomizeDialog(new Application(), new TabbedDialogEventArgs(pTabMgr));
    }

    internal static void addOptionsDlgTab(CGdUiTabExtensionManager* pTabMgr)
    {
        raise_DisplayingOptionDialog(new Application(), new TabbedDialogEventArgs(pTabMgr));
    }

    /// <summary>
    /// Runs each time native code reports idle, with a new sender every time.
    /// </summary>
    internal static void OnIdle()
    {
        raise_Idle(new Application(), EventArgs.Empty);
    }

    internal static void OnModal(
        [MarshalAs(UnmanagedType.U1)] bool enterModal)
    {
    }

    /// <summary>
    /// A nonzero result tells the native caller the message was handled.
    /// </summary>
    internal static int OnPreTranslateMessage(tagMSG* msg)
    {
        return FirePreTranslateMessage(msg);
    }

    internal static void OnCustomizationModeChange(
        [MarshalAs(UnmanagedType.U1)] bool enterCustomizationMode)
    {
        FireCustomizationModeChangeEvent(enterCustomizationMode);
    }

    /// <summary>Gets a value indicating if WPF has been loaded (internal).</summary>
    /// <returns>
    /// <b>true</b> if WPF has been loaded; otherwise, <b>false</b>.
    /// </returns>
    internal static bool WpfLoaded
    {
        [return: MarshalAs(UnmanagedType.U1)] get => m_wpfLoaded;
    }

    internal static bool WinformsLoaded
    {
        [return: MarshalAs(UnmanagedType.U1)] get => m_winformsLoaded;
    }

    /// <summary>
    ///   Not supported; does nothing.
    /// </summary>
    public static void InvokeContextHelp(IntPtr window, int contextId)
    {
    }

    /// <summary>
    ///   Not supported.
    /// </summary>
    public static void InvokeContextHelp(IntPtr window, int contextId, string helpPrefix)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>
    ///   Not supported.
    /// </summary>
    public static void InvokeContextHelp(IntPtr window, int contextId, string helpPrefix, HelpEventArgs hlpevent)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>
    ///   Displays a modal dialog window.
    /// </summary>
    /// <param name="owner">
    ///   Type: System.Windows.Forms.IWin32Window
    ///   The Windows form or window of the calling application.
    /// </param>
    /// <param name="formToShow">
    ///   Type: System.Windows.Forms.Form
    ///   The Windows form to display.
    /// </param>
    /// <param name="persistSizeAndPosition">
    ///   Type: System.Boolean
    ///   true to show the form with a fixed dialog border; otherwise, false.
    /// </param>
    /// <returns>
    ///   Type: System.Windows.Forms.DialogResult
    /// </returns>
    public static DialogResult ShowModalDialog(
        IWin32Window owner,
        Form formToShow,
        [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
    {
        // The border change stays on the form after the dialog closes. Passing false leaves
        // whatever border style the form already has.
        if (persistSizeAndPosition)
            formToShow.FormBorderStyle = FormBorderStyle.FixedDialog;
        return formToShow.ShowDialog(owner);
    }

    /// <summary>
    ///   Displays a modal dialog window.
    /// </summary>
    /// <param name="owner">
    ///   Type: System.Windows.Forms.IWin32Window
    ///   The Windows form or window of the calling application.
    /// </param>
    /// <param name="formToShow">
    ///   Type: System.Windows.Forms.Form
    ///   The Windows form to display.
    /// </param>
    /// <returns>
    ///   Type: System.Windows.Forms.DialogResult
    /// </returns>
    public static DialogResult ShowModalDialog(IWin32Window owner, Form formToShow)
    {
        return formToShow.ShowDialog(owner);
    }

    /// <summary>
    ///   Displays a modal dialog window.
    /// </summary>
    /// <param name="formToShow">
    ///   Type: System.Windows.Forms.Form
    ///   The Windows form to display.
    /// </param>
    /// <returns>
    ///   Type: System.Windows.Forms.DialogResult
    /// </returns>
    public static DialogResult ShowModalDialog(Form formToShow)
    {
        return formToShow.ShowDialog();
    }

    /// <summary>
    ///   Displays a modal dialog window.
    /// </summary>
    /// <param name="owner">
    ///   Type: System.IntPtr
    ///   The window handle of the calling application.
    /// </param>
    /// <param name="formToShow">
    ///   Type: System.Windows.Forms.Form
    ///   The Windows form to display.
    /// </param>
    /// <param name="persistSizeAndPosition">
    ///   Type: System.Boolean
    ///   true to show the form with a fixed dialog border; otherwise, false.
    /// </param>
    /// <returns>
    ///   Type: System.Windows.Forms.DialogResult
    /// </returns>
    public static DialogResult ShowModalDialog(
        IntPtr owner,
        Form formToShow,
        [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
    {
        // The raw handle is wrapped as an IWin32Window so WinForms can use it as the owner. A new
        // wrapper is made per call.
        var ownerWindow = new Windows.Window((HWND__*)owner.ToPointer(), false);
        if (persistSizeAndPosition)
            formToShow.FormBorderStyle = FormBorderStyle.FixedDialog;
        return formToShow.ShowDialog(ownerWindow);
    }

    /// <summary>
    ///   Displays a modal dialog window.
    /// </summary>
    /// <param name="owner">
    ///   Type: System.IntPtr
    ///   The window handle of the calling application.
    /// </param>
    /// <param name="formToShow">
    ///   Type: System.Windows.Forms.Form
    ///   The Windows form to display.
    /// </param>
    /// <returns>
    ///   Type: System.Windows.Forms.DialogResult
    /// </returns>
    public static DialogResult ShowModalDialog(IntPtr owner, Form formToShow)
    {
        return formToShow.ShowDialog(new Windows.Window((HWND__*)owner.ToPointer(), false));
    }

    /// <summary>
    ///   Not supported.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ShowModalWindow(Uri htmlPage)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>
    ///   Not supported.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ShowModalWindow(
        IntPtr owner,
        Uri htmlPage,
        [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>
    ///   Not supported.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ShowModalWindow(IntPtr owner, Uri htmlPage)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>
    ///   Displays a modal window.
    /// </summary>
    /// <param name="owner">
    ///   Type: System.IntPtr
    ///   The window handle of the calling application.
    /// </param>
    /// <param name="formToShow">
    ///   Type: System.Windows.Window
    ///   The window to display.
    /// </param>
    /// <param name="persistSizeAndPosition">
    ///   Type: System.Boolean
    ///   true to show the window with a single border; otherwise, false.
    /// </param>
    /// <returns>
    ///  Type: bool?
    ///  A nullable value that indicates whether the activity was accepted (true) or canceled (false).
    /// </returns>
    public static bool? ShowModalWindow(
        IntPtr owner,
        Window formToShow,
        [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
    {
        // The owner is a Win32 handle rather than a WPF Window, so it is attached through
        // WindowInteropHelper. This happens before ShowDialog so the dialog opens already owned.
        new WindowInteropHelper(formToShow).Owner = owner;
        // Only the window style changes. Passing false leaves the style as the caller set it.
        if (persistSizeAndPosition)
            formToShow.WindowStyle = WindowStyle.SingleBorderWindow;
        return formToShow.ShowDialog();
    }

    /// <summary>
    ///   Displays a modal window.
    /// </summary>
    /// <param name="owner">
    ///   Type: System.Windows.Window
    ///   The window of the calling application.
    /// </param>
    /// <param name="formToShow">
    ///   Type: System.Windows.Window
    ///   The window to display.
    /// </param>
    /// <param name="persistSizeAndPosition">
    ///   Type: System.Boolean
    ///   true to show the window with a single border; otherwise, false.
    /// </param>
    /// <returns>
    ///  Type: bool?
    ///  A nullable value that indicates whether the activity was accepted (true) or canceled (false).
    /// </returns>
    public static bool? ShowModalWindow(
        Window owner,
        Window formToShow,
        [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
    {
        // The owner must be set before ShowDialog so the dialog opens above it.
        formToShow.Owner = owner;
        if (persistSizeAndPosition)
            formToShow.WindowStyle = WindowStyle.SingleBorderWindow;
        return formToShow.ShowDialog();
    }

    /// <summary>
    ///   Displays a modal window.
    /// </summary>
    /// <param name="owner">
    ///   Type: System.IntPtr
    ///   The window handle of the calling application.
    /// </param>
    /// <param name="formToShow">
    ///   Type: System.Windows.Window
    ///   The window to display.
    /// </param>
    /// <returns>
    ///  Type: bool?
    ///  A nullable value that indicates whether the activity was accepted (true) or canceled (false).
    /// </returns>
    public static bool? ShowModalWindow(IntPtr owner, Window formToShow)
    {
        new WindowInteropHelper(formToShow).Owner = owner;
        return formToShow.ShowDialog();
    }

    /// <summary>
    ///   Displays a modal window.
    /// </summary>
    /// <param name="owner">
    ///   Type: System.Windows.Window
    ///   The window of the calling application.
    /// </param>
    /// <param name="formToShow">
    ///   Type: System.Windows.Window
    ///   The window to display.
    /// </param>
    /// <returns>
    ///  Type: bool?
    ///  A nullable value that indicates whether the activity was accepted (true) or canceled (false).
    /// </returns>
    public static bool? ShowModalWindow(Window owner, Window formToShow)
    {
        formToShow.Owner = owner;
        return formToShow.ShowDialog();
    }

    /// <summary>
    ///   Displays a modal window.
    /// </summary>
    /// <param name="formToShow">
    ///   Type: System.Windows.Window
    ///   The window to display.
    /// </param>
    /// <returns>
    ///  Type: bool?
    ///  A nullable value that indicates whether the activity was accepted (true) or canceled (false).
    /// </returns>
    public static bool? ShowModalWindow(Window formToShow)
    {
        // No owner is set, so the window is not tied to the main frame.
        return formToShow.ShowDialog();
    }

    /// <summary>
    ///   Displays a non-modal dialog window.
    /// </summary>
    /// <param name="owner">
    ///   Type: System.Windows.Forms.IWin32Window
    ///   The Windows form or window of the calling application.
    /// </param>
    /// <param name="formToShow">
    ///   Type: System.Windows.Forms.Form
    ///   The Windows form to display.
    /// </param>
    /// <param name="persistSizeAndPosition">
    ///   Type: System.Boolean
    ///   true to show the form with a fixed dialog border; otherwise, false.
    /// </param>
    /// <remarks>
    ///   If <i>owner</i> is null, the form is owned by the application main frame.  Otherwise, the window is displayed on top of owner.
    /// </remarks>
    public static void ShowModelessDialog(
        IWin32Window owner,
        Form formToShow,
        [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
    {
        if (persistSizeAndPosition)
            formToShow.FormBorderStyle = FormBorderStyle.FixedDialog;
        // A null owner falls back to the application main frame. A non-null owner is used
        // unchanged.
        IWin32Window ownerWindow = owner;
        if (owner == null)
            ownerWindow = new Windows.Window((CWnd*)Module1.gcedGetGcadFrame(), false);
        formToShow.Show(ownerWindow);
    }

    /// <summary>
    ///   Displays a non-modal dialog window.
    /// </summary>
    /// <param name="owner">
    ///   Type: System.Windows.Forms.IWin32Window
    ///   The Windows form or window of the calling application.
    /// </param>
    /// <param name="formToShow">
    ///   Type: System.Windows.Forms.Form
    ///   The Windows form to display.
    /// </param>
    /// <remarks>
    ///   If <i>owner</i> is null, the form is owned by the application main frame.  Otherwise, the window is displayed on top of owner.
    /// </remarks>
    public static void ShowModelessDialog(IWin32Window owner, Form formToShow)
    {
        if (owner == null)
            owner = new Windows.Window((CWnd*)Module1.gcedGetGcadFrame(), false);
        formToShow.Show(owner);
    }

    /// <summary>
    ///   Displays a non-modal dialog window owned by the application main frame.
    /// </summary>
    /// <param name="formToShow">
    ///   Type: System.Windows.Forms.Form
    ///   The Windows form to display.
    /// </param>
    public static void ShowModelessDialog(Form formToShow)
    {
        // The owner is always the main frame returned by gcedGetGcadFrame, and a new wrapper is
        // built on every call.
        formToShow.Show(new Windows.Window((CWnd*)Module1.gcedGetGcadFrame(), false));
    }

    /// <summary>
    ///   Displays a non-modal dialog window.
    /// </summary>
    /// <param name="owner">
    ///   Type: System.IntPtr
    ///   The window handle of the calling application.
    /// </param>
    /// <param name="formToShow">
    ///   Type: System.Windows.Forms.Form
    ///   The Windows form to display.
    /// </param>
    /// <param name="persistSizeAndPosition">
    ///   Type: System.Boolean
    ///   true to show the form with a fixed dialog border; otherwise, false.
    /// </param>
    public static void ShowModelessDialog(
        IntPtr owner,
        Form formToShow,
        [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
    {
        // The handle is always wrapped, so even IntPtr.Zero reaches the other overload as a
        // non-null owner, and the main-frame fallback never applies.
        ShowModelessDialog(new Windows.Window((HWND__*)owner.ToPointer(), false), formToShow, persistSizeAndPosition);
    }

    /// <summary>
    ///   Displays a non-modal dialog window.
    /// </summary>
    /// <param name="owner">
    ///   Type: System.IntPtr
    ///   The window handle of the calling application.
    /// </param>
    /// <param name="formToShow">
    ///   Type: System.Windows.Forms.Form
    ///   The Windows form to display.
    /// </param>
    public static void ShowModelessDialog(IntPtr owner, Form formToShow)
    {
        // There is no main-frame fallback here. The handle is wrapped exactly as given.
        formToShow.Show(new Windows.Window((HWND__*)owner.ToPointer(), false));
    }

    /// <summary>
    ///   Not supported.
    /// </summary>
    public static void ShowModelessWindow(IntPtr owner, Uri htmlPage)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>
    ///   Not supported.
    /// </summary>
    public static void ShowModelessWindow(
        IntPtr owner,
        Uri htmlPage,
        [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>
    ///   Not supported.
    /// </summary>
    public static void ShowModelessWindow(Uri htmlPage)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>
    ///   Displays a non-modal window.
    /// </summary>
    /// <param name="owner">
    ///   Type: System.IntPtr
    ///   The window handle of the calling application.
    /// </param>
    /// <param name="formToShow">
    ///   Type: System.Windows.Window
    ///   The window to display.
    /// </param>
    /// <param name="persistSizeAndPosition">
    ///   Type: System.Boolean
    ///   true to show the window with a single border; otherwise, false.
    /// </param>
    /// <remarks>
    ///   The window is displayed on top of the <paramref name="owner">Owner</paramref>.
    /// </remarks>
    public static void ShowModelessWindow(
        IntPtr owner,
        Window formToShow,
        [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
    {
        // The owner is attached before Show so the window opens above it.
        new WindowInteropHelper(formToShow).Owner = owner;
        if (persistSizeAndPosition)
            formToShow.WindowStyle = WindowStyle.SingleBorderWindow;
        // Show returns at once, and the window stays open after this method returns.
        formToShow.Show();
    }

    /// <summary>
    ///   Displays a non-modal window.
    /// </summary>
    /// <param name="owner">
    ///   Type: System.Windows.Window
    ///   The window of the calling application.
    /// </param>
    /// <param name="formToShow">
    ///   Type: System.Windows.Window
    ///   The window to display.
    /// </param>
    /// <param name="persistSizeAndPosition">
    ///   Type: System.Boolean
    ///   true to show the window with a single border; otherwise, false.
    /// </param>
    /// <remarks>
    ///   The window is displayed on top of the <paramref name="owner">Owner</paramref>.
    /// </remarks>
    public static void ShowModelessWindow(
        Window owner,
        Window formToShow,
        [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
    {
        formToShow.Owner = owner;
        if (persistSizeAndPosition)
            formToShow.WindowStyle = WindowStyle.SingleBorderWindow;
        formToShow.Show();
    }

    /// <summary>
    ///   Displays a non-modal window.
    /// </summary>
    /// <param name="owner">
    ///   Type: System.IntPtr
    ///   The window handle of the calling application.
    /// </param>
    /// <param name="formToShow">
    ///   Type: System.Windows.Window
    ///   The window to display.
    /// </param>
    /// <remarks>
    ///   The window is displayed on top of the <paramref name="owner">Owner</paramref>.
    /// </remarks>
    public static void ShowModelessWindow(IntPtr owner, Window formToShow)
    {
        new WindowInteropHelper(formToShow).Owner = owner;
        formToShow.Show();
    }

    /// <summary>
    ///   Displays a non-modal window.
    /// </summary>
    /// <param name="owner">
    ///   Type: System.Windows.Window
    ///   The window of the calling application.
    /// </param>
    /// <param name="formToShow">
    ///   Type: System.Windows.Window
    ///   The window to display.
    /// </param>
    /// <remarks>
    ///   The window is displayed on top of the <paramref name="owner">Owner</paramref>.
    /// </remarks>
    public static void ShowModelessWindow(Window owner, Window formToShow)
    {
        formToShow.Owner = owner;
        formToShow.Show();
    }

    /// <summary>
    ///   Displays a non-modal window.
    /// </summary>
    /// <param name="formToShow">
    ///   Type: System.Windows.Window
    ///   The window to display.
    /// </param>
    public static void ShowModelessWindow(Window formToShow)
    {
        // No owner is set, so the window is not tied to the main frame.
        formToShow.Show();
    }

    /// <summary>
    ///   Updates the display.
    /// </summary>
    public static void UpdateScreen()
    {
        Module1.gcedUpdateDisplay();
    }

    /// <summary>
    /// Divides each dimension by the matching scale component. With a scale of 1.5 on both axes, a
    /// 300 by 150 size becomes 200 by 100.
    /// </summary>
    public static Size ToSystemWindowsSize(Drawing.Size point)
    {
        var scale = Windows.Window.GetDeviceIndependentScale(IntPtr.Zero);
        var systemPoint = new Point(point.Width / scale.X, point.Height / scale.Y);
        return new Size(systemPoint.X, systemPoint.Y);
    }

    /// <summary>
    /// Inverse of ToSystemWindowsSize, scaled by the same IntPtr.Zero factor.
    /// </summary>
    public static Drawing.Size ToSystemDrawingSize(Size point)
    {
        // Fractions are dropped before scaling. With a scale of 1.5, 100.9 by 50.9 becomes 100 by
        // 50, then 150 by 75.
        var systemPoint = new Point((int)point.Width, (int)point.Height);
        var scale = Windows.Window.GetDeviceIndependentScale(IntPtr.Zero);
        var width = (int)(scale.X * systemPoint.X);
        var height = (int)(scale.Y * systemPoint.Y);
        return new Drawing.Size(width, height);
    }

    /// <summary>
    /// Converts device pixels to device-independent units by dividing by the scale reported for
    /// IntPtr.Zero. With a scale of 1.25, (125, 250) becomes (100, 200).
    /// </summary>
    public static Point ToSystemWindowsPoint(Drawing.Point point)
    {
        var scale = Windows.Window.GetDeviceIndependentScale(IntPtr.Zero);
        return new Point(point.X / scale.X, point.Y / scale.Y);
    }

    /// <summary>
    /// The input is truncated to whole units before scaling, and the product is truncated again.
    /// Round trips can drift: with a scale of 1.5, 5 pixels becomes 3.333 units, then 3, then 4.5,
    /// and finally 4 pixels.
    /// </summary>
    public static Drawing.Point ToSystemDrawingPoint(Point point)
    {
        var systemPoint = new Point((int)point.X, (int)point.Y);
        var scale = Windows.Window.GetDeviceIndependentScale(IntPtr.Zero);
        var x = (int)(scale.X * systemPoint.X);
        var y = (int)(scale.Y * systemPoint.Y);
        return new Drawing.Point(x, y);
    }

    /// <summary>
    ///   Triggered when a modal condition no longer exists within the application.
    /// </summary>
    /// <remarks>
    ///   This event is raised when the application is no longer in a modal state (there are no more modal dialogs being displayed).
    /// </remarks>
    public static event EventHandler LeaveModal
    {
        // Every add sets bit 16384 (1 << 14) and creates the native reactor on first use. Setting
        // a bit that is already set changes nothing, so all handlers of one event share a single
        // bit.
        add
        {
            m_pLeaveModalEvent = (EventHandler)Delegate.Combine(m_pLeaveModalEvent, value);
            reactorAddRef(16384);
        }
        // The bit is cleared only when the delegate list becomes empty. Removing one of two
        // handlers keeps the bit set and the reactor alive.
        remove
        {
            m_pLeaveModalEvent = (EventHandler)Delegate.Remove(m_pLeaveModalEvent, value);
            if (m_pLeaveModalEvent == null)
                reactorRelease(16384);
        }
    }

    /// <summary>
    ///   Raises the <see cref="LeaveModal">LeaveModal event</see>. 
    /// </summary>
    [SpecialName]
    public static void raise_LeaveModal(object sender, EventArgs value)
    {
        // Does nothing when no handler is subscribed. The raise methods are public, so code
        // outside the native callbacks can also fire the event.
        if (m_pLeaveModalEvent != null)
            m_pLeaveModalEvent(sender, value);
    }

    /// <summary>
    ///   Triggered when a modal condition exists within the application.
    /// </summary>
    /// <remarks>
    ///   This event is raised when the application is in a modal state (there are modal dialogs being displayed).
    /// </remarks>
    public static event EventHandler EnterModal
    {
        add
        {
            m_pEnterModalEvent = (EventHandler)Delegate.Combine(m_pEnterModalEvent, value);
            // Sets bit 8192 (1 << 13). Add and remove follow the same rules as LeaveModal.
            reactorAddRef(8192);
        }
        remove
        {
            m_pEnterModalEvent = (EventHandler)Delegate.Remove(m_pEnterModalEvent, value);
            if (m_pEnterModalEvent == null)
                reactorRelease(8192);
        }
    }

    /// <summary>
    ///   Raises the <see cref="EnterModal">EnterModal event</see>. 
    /// </summary>
    [SpecialName]
    public static void raise_EnterModal(object sender, EventArgs value)
    {
        if (m_pEnterModalEvent != null)
            m_pEnterModalEvent(sender, value);
    }

    /// <summary>
    ///   Triggered when a Windows message is detected before message translation.
    /// </summary>
    public static event PreTranslateMessageEventHandler PreTranslateMessage
    {
        add
        {
            m_pPreTranslateMessageEvent = (PreTranslateMessageEventHandler)Delegate.Combine(
                m_pPreTranslateMessageEvent, value);
            // Sets bit 32768 (1 << 15). Every subscribed handler then sees each message
            // FirePreTranslateMessage forwards.
            reactorAddRef(32768);
        }
        remove
        {
            m_pPreTranslateMessageEvent = (PreTranslateMessageEventHandler)Delegate.Remove(m_pPreTranslateMessageEvent,
                value);
            if (m_pPreTranslateMessageEvent == null)
                reactorRelease(32768);
        }
    }

    /// <summary>
    ///   Triggered when the application is idle.
    /// </summary>
    /// <remarks>
    ///   This event is raised when the application is in an idle state.
    /// </remarks>
    public static event EventHandler Idle
    {
        add
        {
            m_pIdleEvent = (EventHandler)Delegate.Combine(m_pIdleEvent, value);
            // Sets bit 4096 (1 << 12). Add and remove follow the same rules as LeaveModal.
            reactorAddRef(4096);
        }
        remove
        {
            m_pIdleEvent = (EventHandler)Delegate.Remove(m_pIdleEvent, value);
            if (m_pIdleEvent == null)
                reactorRelease(4096);
        }
    }

    /// <summary>
    ///   Raises the <see cref="Idle">Idle event</see>. 
    /// </summary>
    [SpecialName]
    public static void raise_Idle(object sender, EventArgs value)
    {
        if (m_pIdleEvent != null)
            m_pIdleEvent(sender, value);
    }

    /// <summary>
    ///   Triggered when the application is about to display the Customize dialog box.
    /// </summary>
    /// <remarks>
    ///   This event is raised when the Customize dialog box is about to be displayed.
    /// </remarks>
    public static event TabbedDialogEventHandler DisplayingCustomizeDialog
    {
        add
        {
            m_pDisplayingCustomizeDialogEvent =
                (TabbedDialogEventHandler)Delegate.Combine(m_pDisplayingCustomizeDialogEvent, value);
            // Sets bit 2048 (1 << 11). The event is raised from addCustomizeDlgTab.
            reactorAddRef(2048);
        }
        remove
        {
            m_pDisplayingCustomizeDialogEvent =
                (TabbedDialogEventHandler)Delegate.Remove(m_pDisplayingCustomizeDialogEvent, value);
            if (m_pDisplayingCustomizeDialogEvent == null)
                reactorRelease(2048);
        }
    }

    /// <summary>
    ///   Raises the <see cref="DisplayingCustomizeDialog">DisplayingCustomizeDialog event</see>. 
    /// </summary>
    [SpecialName]
    public static void raise_DisplayingCustomizeDialog(
        object sender,
        TabbedDialogEventArgs value)
    {
        if (m_pDisplayingCustomizeDialogEvent != null)
            m_pDisplayingCustomizeDialogEvent(sender, value);
    }

    /// <summary>
    ///   Triggered when the application is about to display the Drafting Settings dialog box.
    /// </summary>
    /// <remarks>
    ///   This event is raised when the Drafting Settings dialog box is about to be displayed.
    /// </remarks>
    public static event TabbedDialogEventHandler DisplayingDraftingSettingsDialog
    {
        add
        {
            m_pDisplayingDraftingSettingsDialogEvent =
                (TabbedDialogEventHandler)Delegate.Combine(m_pDisplayingDraftingSettingsDialogEvent, value);
            // Sets bit 1024 (1 << 10). The event is raised from addDrawingSettingsDlgTab.
            reactorAddRef(1024);
        }
        remove
        {
            m_pDisplayingDraftingSettingsDialogEvent =
                (TabbedDialogEventHandler)Delegate.Remove(m_pDisplayingDraftingSettingsDialogEvent, value);
            if (m_pDisplayingDraftingSettingsDialogEvent == null)
                reactorRelease(1024);
        }
    }

    /// <summary>
    ///   Raises the <see cref="DisplayingDraftingSettingsDialog">DisplayingDraftingSettingsDialog event</see>. 
    /// </summary>
    [SpecialName]
    public static void raise_DisplayingDraftingSettingsDialog(
        object sender,
        TabbedDialogEventArgs value)
    {
        if (m_pDisplayingDraftingSettingsDialogEvent != null)
            m_pDisplayingDraftingSettingsDialogEvent(sender, value);
    }

    /// <summary>
    ///   Triggered when the application is about to display the Options dialog box. 
    /// </summary>
    /// <remarks>
    ///   This event is raised when the Options dialog box is about to be displayed.
    /// </remarks>
    public static event TabbedDialogEventHandler DisplayingOptionDialog
    {
        add
        {
            m_pDisplayingOptionDialogEvent =
                (TabbedDialogEventHandler)Delegate.Combine(m_pDisplayingOptionDialogEvent, value);
            // Sets bit 512 (1 << 9). The event is raised from addOptionsDlgTab.
            reactorAddRef(512);
        }
        remove
        {
            m_pDisplayingOptionDialogEvent =
                (TabbedDialogEventHandler)Delegate.Remove(m_pDisplayingOptionDialogEvent, value);
            if (m_pDisplayingOptionDialogEvent == null)
                reactorRelease(512);
        }
    }

    /// <summary>
    ///   Raises the <see cref="DisplayingOptionDialog">DisplayingOptionDialog event</see>. 
    /// </summary>
    [SpecialName]
    public static void raise_DisplayingOptionDialog(object sender, TabbedDialogEventArgs value)
    {
        if (m_pDisplayingOptionDialogEvent != null)
            m_pDisplayingOptionDialogEvent(sender, value);
    }

    /// <summary>
    ///   Triggered when the customization mode changes; see OnCustomizationModeChange.
    /// </summary>
    public static event EventHandler EndCustomizationMode
    {
        add
        {
            m_pEndCustomizationModeEvent = (EventHandler)Delegate.Combine(m_pEndCustomizationModeEvent, value);
            // Sets bit 256 (1 << 8). The event is raised when OnCustomizationModeChange receives
            // false.
            reactorAddRef(256);
        }
        remove
        {
            m_pEndCustomizationModeEvent = (EventHandler)Delegate.Remove(m_pEndCustomizationModeEvent, value);
            if (m_pEndCustomizationModeEvent == null)
                reactorRelease(256);
        }
    }

    /// <summary>
    ///   Raises the <see cref="EndCustomizationMode">EndCustomizationMode event</see>. 
    /// </summary>
    [SpecialName]
    public static void raise_EndCustomizationMode(object sender, EventArgs value)
    {
        if (m_pEndCustomizationModeEvent != null)
            m_pEndCustomizationModeEvent(sender, value);
    }

    /// <summary>
    ///   Triggered when the customization mode changes; see OnCustomizationModeChange.
    /// </summary>
    public static event EventHandler BeginCustomizationMode
    {
        add
        {
            m_pBeginCustomizationModeEvent = (EventHandler)Delegate.Combine(m_pBeginCustomizationModeEvent, value);
            // Sets bit 128 (1 << 7). The event is raised when OnCustomizationModeChange receives
            // true.
            reactorAddRef(128);
        }
        remove
        {
            m_pBeginCustomizationModeEvent = (EventHandler)Delegate.Remove(m_pBeginCustomizationModeEvent, value);
            if (m_pBeginCustomizationModeEvent == null)
                reactorRelease(128);
        }
    }

    /// <summary>
    ///   Raises the <see cref="BeginCustomizationMode">BeginCustomizationMode event</see>. 
    /// </summary>
    [SpecialName]
    public static void raise_BeginCustomizationMode(object sender, EventArgs value)
    {
        if (m_pBeginCustomizationModeEvent != null)
            m_pBeginCustomizationModeEvent(sender, value);
    }

    /// <summary>
    ///   Triggered when a user is about to double-click an object in the drawing area against a null command background.
    /// </summary>
    public static event BeginDoubleClickEventHandler BeginDoubleClick
    {
        add
        {
            m_pBeginDoubleClickEvent =
                (BeginDoubleClickEventHandler)Delegate.Combine(m_pBeginDoubleClickEvent, value);
            // Sets bit 64 (1 << 6). Add and remove follow the same rules as LeaveModal.
            reactorAddRef(64);
        }
        remove
        {
            m_pBeginDoubleClickEvent =
                (BeginDoubleClickEventHandler)Delegate.Remove(m_pBeginDoubleClickEvent, value);
            if (m_pBeginDoubleClickEvent == null)
                reactorRelease(64);
        }
    }

    /// <summary>
    ///   Raises the <see cref="BeginDoubleClick">BeginDoubleClick event</see>. 
    /// </summary>
    [SpecialName]
    public static void raise_BeginDoubleClick(object sender, BeginDoubleClickEventArgs value)
    {
        if (m_pBeginDoubleClickEvent != null)
            m_pBeginDoubleClickEvent(sender, value);
    }

    /// <summary>
    ///   Triggered when the application has modified the value of a system variable.
    /// </summary>
    public static event SystemVariableChangedEventHandler SystemVariableChanged
    {
        add
        {
            m_pSystemVariableChangedEvent =
                (SystemVariableChangedEventHandler)Delegate.Combine(m_pSystemVariableChangedEvent, value);
            // Sets bit 32 (1 << 5). Add and remove follow the same rules as LeaveModal.
            reactorAddRef(32);
        }
        remove
        {
            m_pSystemVariableChangedEvent =
                (SystemVariableChangedEventHandler)Delegate.Remove(m_pSystemVariableChangedEvent, value);
            if (m_pSystemVariableChangedEvent == null)
                reactorRelease(32);
        }
    }

    /// <summary>
    ///   Raises the <see cref="SystemVariableChanged">SystemVariableChanged event</see>. 
    /// </summary>
    [SpecialName]
    public static void raise_SystemVariableChanged(
        object sender,
        SystemVariableChangedEventArgs value)
    {
        if (m_pSystemVariableChangedEvent != null)
            m_pSystemVariableChangedEvent(sender, value);
    }

    /// <summary>
    ///   Triggered when the application is about to change the value of a system variable.
    /// </summary>
    public static event SystemVariableChangingEventHandler SystemVariableChanging
    {
        add
        {
            m_pSystemVariableChangingEvent =
                (SystemVariableChangingEventHandler)Delegate.Combine(m_pSystemVariableChangingEvent, value);
            // Sets bit 16 (1 << 4). Add and remove follow the same rules as LeaveModal.
            reactorAddRef(16);
        }
        remove
        {
            m_pSystemVariableChangingEvent =
                (SystemVariableChangingEventHandler)Delegate.Remove(m_pSystemVariableChangingEvent, value);
            if (m_pSystemVariableChangingEvent == null)
                reactorRelease(16);
        }
    }

    /// <summary>
    ///   Raises the <see cref="SystemVariableChanging">SystemVariableChanging event</see>. 
    /// </summary>
    [SpecialName]
    public static void raise_SystemVariableChanging(
        object sender,
        SystemVariableChangingEventArgs value)
    {
        if (m_pSystemVariableChangingEvent != null)
            m_pSystemVariableChangingEvent(sender, value);
    }

    /// <summary>
    ///   Triggered when the application is about to exit but is still running.
    /// </summary>
    public static event EventHandler QuitWillStart
    {
        add
        {
            m_pQuitWillStartEvent = (EventHandler)Delegate.Combine(m_pQuitWillStartEvent, value);
            // Sets bit 8 (1 << 3). Add and remove follow the same rules as LeaveModal.
            reactorAddRef(8);
        }
        remove
        {
            m_pQuitWillStartEvent = (EventHandler)Delegate.Remove(m_pQuitWillStartEvent, value);
            if (m_pQuitWillStartEvent == null)
                reactorRelease(8);
        }
    }

    /// <summary>
    ///   Raises the <see cref="QuitWillStart">QuitWillStart event</see>. 
    /// </summary>
    [SpecialName]
    public static void raise_QuitWillStart(object sender, EventArgs value)
    {
        if (m_pQuitWillStartEvent != null)
            m_pQuitWillStartEvent(sender, value);
    }

    /// <summary>
    ///   Triggered when the application has aborted the exit process.
    /// </summary>
    public static event EventHandler QuitAborted
    {
        add
        {
            m_pQuitAbortedEvent = (EventHandler)Delegate.Combine(m_pQuitAbortedEvent, value);
            // Sets bit 4 (1 << 2). Add and remove follow the same rules as LeaveModal.
            reactorAddRef(4);
        }
        remove
        {
            m_pQuitAbortedEvent = (EventHandler)Delegate.Remove(m_pQuitAbortedEvent, value);
            if (m_pQuitAbortedEvent == null)
                reactorRelease(4);
        }
    }

    /// <summary>
    ///   Raises the <see cref="QuitAborted">QuitAborted event</see>. 
    /// </summary>
    [SpecialName]
    public static void raise_QuitAborted(object sender, EventArgs value)
    {
        if (m_pQuitAbortedEvent != null)
            m_pQuitAbortedEvent(sender, value);
    }

    /// <summary>
    ///   Triggered just before the application begins the process of exiting.
    /// </summary>
    public static event BeginQuitEventHandler BeginQuit
    {
        add
        {
            m_pBeginQuitEvent = (BeginQuitEventHandler)Delegate.Combine(m_pBeginQuitEvent, value);
            // Sets bit 2 (1 << 1). Add and remove follow the same rules as LeaveModal.
            reactorAddRef(2);
        }
        remove
        {
            m_pBeginQuitEvent = (BeginQuitEventHandler)Delegate.Remove(m_pBeginQuitEvent, value);
            if (m_pBeginQuitEvent == null)
                reactorRelease(2);
        }
    }

    /// <summary>
    ///   Raises the <see cref="BeginQuit">BeginQuit event</see>. 
    /// </summary>
    [SpecialName]
    public static void raise_BeginQuit(object sender, BeginQuitEventArgs value)
    {
        if (m_pBeginQuitEvent != null)
            m_pBeginQuitEvent(sender, value);
    }

    /// <summary>
    ///   Gets the Publisher object.
    /// </summary>
    public static Publisher Publisher
    {
        get => m_Publisher;
    }

    /// <summary>Gets the UserConfigurationManager object.</summary>
    public static UserConfigurationManager UserConfigurationManager
    {
        get => m_userConfigMan;
    }

    /// <summary>Not supported.</summary>
    public static bool IsInCustomizationMode
    {
        [return: MarshalAs(UnmanagedType.U1)] get => throw new Runtime.Exception(ErrorStatus.NotImplementedYet);

        [param: MarshalAs(UnmanagedType.U1)]
        set => throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>Displays the text screen or graphics screen.</summary>
    public static bool DisplayTextScreen
    {
        // There is no getter, so the current screen cannot be read back through this property.
        // Each assignment issues the native call again, even if that screen is already showing.
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            if (value)
                Interop.CheckAds(Module1.gcedTextScr());
            else
                Interop.CheckAds(Module1.gcedGraphScr());
        }
    }

    /// <summary>Gets the application main window</summary>
    /// <returns>Window object if the main frame exists; null otherwise</returns>
    public static Windows.Window NonInPlaceMainWindow
    {
        // Returns a new wrapper on every get, so two reads never give the same reference. Returns
        // null when the native frame pointer is null.
        get
        {
            var pFrame = (CWnd*)Module1.gcedGetGcadFrame();
            if (pFrame != null)
                return new Windows.Window(pFrame, false);
            return null;
        }
    }

    /// <summary>Gets the collection of DocumentWindow objects.</summary>
    public static DocumentWindowCollection DocumentWindowCollection
    {
        get => m_docWinMan;
    }

    /// <summary>
    /// Gets the DocumentCollection object.
    /// </summary>
    public static DocumentCollection DocumentManager
    {
        get => m_docman;
    }

    /// <summary>Not supported.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool LoadMainMenu(string filename)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>Not supported.</summary>
    public static void ReloadAllMenus()
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>Not supported.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool SetCurrentWorkspace(string workspacename)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>Not supported.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool IsConnectEnabled()
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>Not supported.</summary>
    public static void PostSearchQuery(string searchString)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>Not supported.</summary>
    public static ResultBuffer Invoke(ResultBuffer args)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>Not supported.</summary>
    public static void LoadJSScript(Uri urlJSFile)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>Not supported.</summary>
    public static object TryGetSystemVariable(string name)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>Not supported.</summary>
    public static void AddModelessWindow(WeakReference form)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>Not supported.</summary>
    public static IntPtr GetSafeOwner(IntPtr owner)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>
    ///   Triggered when the drawing editor is about to close all documents.
    /// </summary>
    public static event BeginCloseAllEventHandler BeginCloseAll
    {
        add
        {
            m_pBeginCloseAllEvent = (BeginCloseAllEventHandler)Delegate.Combine(m_pBeginCloseAllEvent, value);
            reactorAddRef(32768);
        }
        remove
        {
            m_pBeginCloseAllEvent = (BeginCloseAllEventHandler)Delegate.Remove(m_pBeginCloseAllEvent, value);
            if (m_pBeginCloseAllEvent == null)
                reactorRelease(32768);
        }
    }

    /// <summary>
    ///   Raises the <see cref="BeginCloseAll">BeginCloseAll event</see>. 
    /// </summary>
    [SpecialName]
    public static void raise_BeginCloseAll(object sender, BeginCloseAllEventArgs value)
    {
        if (m_pBeginCloseAllEvent != null)
            m_pBeginCloseAllEvent(sender, value);
    }

    /// <summary>Not supported.</summary>
    protected static void SetEnableWinFormHandler(EnableWinFormHandler handler)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>Not supported.</summary>
    protected static void SetFilterMessageWinFormsHandler(FilterMessageWinFormsHandler handler)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>Not supported.</summary>
    protected static void SetOnIdleWinFormsHandler(OnIdleWinFormsHandler handler)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>Not supported.</summary>
    protected static void SetOnWinFormsLoadedHandler(OnWinFormsLoadedHandler handler)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>Not supported.</summary>
    protected static void SetOnWpfLoadedHandler(OnWpfLoadedHandler handler)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>Not supported.</summary>
    protected static void SetPreProcessMessageWinFormsHandler(PreProcessMessageWinFormsHandler handler)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }

    /// <summary>Not supported.</summary>
    protected static void SetShowExceptionDialogHandler(ShowExceptionDialogHandler handler)
    {
        throw new Runtime.Exception(ErrorStatus.NotImplementedYet);
    }
}
