/*
 * Connects managed callers to a native script IDE window by turning properties, method codes and
 * notifications into window messages sent to one stored handle. Every send goes through
 * EnsureHandle, which throws while the handle is zero. BasicTracer.IsSupportedPlatform picks the
 * Unicode or ANSI SendMessage variant. Strings are pinned byte buffers, COM objects travel through
 * ComHandle, and variants use a CoTaskMem block. A handle must be set by SetHandle or CreateWindow
 * before Connect or Attach hands the window its callback sink. A sheet chosen by SelectSheet stays
 * pending in _defaultSheet until the next sheet-specific message consumes it. While Disconnect
 * runs, _inDisconnect makes most other calls return null or throw.
 */
namespace FendaLin.Basic.Codes.Internal {
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using FendaLin.Basic.CU.Internal;
using FendaLin.Basic.Callbacks;
using FendaLin.Basic;
using FendaLin.Basic.Classic;
using FendaLin.Basic.Internal;
internal class ControlBridge : IDisposable, IScriptHost {
  /// <summary>
  /// Passed to CallBack and to every Convert* factory, supplies PositionWindow for CreateWindow,
  /// and receives the protocol version read in Connect.
  /// </summary>
  private BasicTracer _loader; // loader
  /// <summary>
  /// Receives every outgoing event; the array it returns carries values back from handlers, and its
  /// EventDepth feeds InEvent and Shutdown.
  /// </summary>
  private IFire _fire; // Fire
  private CallBack _callBack;
  private IFileAccessControl _fileAccessControl;
  private IVirtualFileSystem _virtualFileSystem;
  /// <summary>
  /// Set by Connect so the setup messages go out once per handle; DestroyHandle clears it so the
  /// same or a new handle can be connected again.
  /// </summary>
  private bool _connected; // ?connected
  /// <summary>
  /// Once set, nothing here clears it, and later NegotiateMenus writes skip the field and fall into
  /// the generic setter paths.
  /// </summary>
  private bool _deferNegotiateMenus; // deferNegotiateMenus
  private IntPtr _handle; // handle
  private BorderStyle _borderStyle; // borderStyle
  /// <summary>
  /// Last caption seen by notification kind 15; after ResetCaption makes it null, the next kind 15
  /// always fires CaptionChange, because GetString never returns null.
  /// </summary>
  private string _caption; // caption (for CaptionChange event)
  private bool _fileMenuVisible; // fileMenuVisible
  private bool _helpMenuVisible; // helpMenuVisible
  private bool _negotiateMenus; // negotiateMenus
  /// <summary>
  /// Sheet number waiting to be sent; 0 means none. SelectSheet only stores values from 1 to the
  /// sheet count.
  /// </summary>
  private int _defaultSheet; // defaultsheet
  /// <summary>
  /// True only inside Disconnect; InvokeMethod and SetProperty consult it to refuse or ignore calls
  /// made from event handlers during shutdown.
  /// </summary>
  private bool _inDisconnect; // bInDisconnect
  private SandboxManager _sandbox = new SandboxManager(); // SandboxRules
  /// <summary>
  /// One wrapper object is kept for the lifetime of the bridge; the VirtualFileSystem setter only
  /// swaps its target.
  /// </summary>
  private VirtualFileSystem_ _virtualFileSystemWrapper = new VirtualFileSystem_(); // calls _virtualFileSystem
  /// <summary>
  /// Starts true and is cleared by CreateWindow or set by SetHandle; it picks the wParam for
  /// SetIcon and for string message 0x518.
  /// </summary>
  private bool _designMode = true; // designmode (!show)

  public ControlBridge(BasicTracer loader, IFire fire) {
    // Paired with RemoveMemoryPressure in Dispose, or in the finalizer when Dispose never ran.
    // The Dispose removal runs only while _callBack is still set, so it happens at most once.
    GC.AddMemoryPressure(0x186A0); // CU instance
    _loader = loader;
    _fire = fire;
    // The callback keeps this bridge and the event target; Connect later hands it to the window as
    // an IBasicEventSink pointer.
    _callBack = new CallBack(_loader, this, fire);
    // Rules are bound to the sandbox here once; the SandboxRules setter binds each replacement in
    // the same way.
    _sandbox.Rules.Connect(_sandbox);
  }

  ~ControlBridge() {
    // Exceptions are swallowed because a finalizer must not throw. Dispose(false) only removes
    // the memory pressure.
    try {Dispose(false);} catch {}
  }

  /// <summary>
  /// A minimized window is restored before it is shown. The last active popup is brought forward,
  /// so a dialog owned by the window gets focus instead of the window behind it.
  /// </summary>
  public void Activate() { // activate
    if (GetWindowState() == System.Windows.WindowState.Minimized)
      SetWindowState(System.Windows.WindowState.Normal);
    if (!IsVisible())
      SetVisible(true);
    NativeMethods.SetForegroundWindow(NativeMethods.GetLastActivePopup(_handle));
  }

  /// <summary>
  /// Puts "Imports " just after the first '|', or at the start when there is none (IndexOf gives
  /// -1, so at is 0): "a|b" becomes "a|Imports b", "*" becomes "Imports *". It sends that text as
  /// 0x514, then 0x500. Null sends nothing. The result is true in every case.
  /// </summary>
  private bool AddImports(string imports) { // Imports
    if (imports != null) {
      int at = imports.IndexOf('|') + 1;
      imports = imports.Insert(at, "Imports ");
      SetString(0x514, imports);
      SendMessage(0x500);
    }
    return true;
  }

  /// <summary>
  /// Records a reference the engine accepted (parms as for AddReference). An assembly recognised
  /// as scriptable is always recorded as scriptable, whichever add method was called.
  /// </summary>
  internal static void RecordReference(SandboxManager sandbox, MethCode methCode, object[] parms) {
    // InvokeMethod calls this only after checking that parms[0] is an Assembly; parms[2] is read
    // only in the AddReference case and must be a SandboxRules or null.
    var assembly = (System.Reflection.Assembly)parms[0];
    // Example: AddSafeReference with a scriptable assembly is recorded through
    // AddScriptableReference instead.
    if (methCode != MethCode.AddScriptableReference && SandboxManager.IsScriptableAssembly(assembly))
      methCode = MethCode.AddScriptableReference;
    switch (methCode) {
      case MethCode.AddReference: sandbox.AddReference(assembly, (SandboxRules)parms[2]); break;
      case MethCode.AddSafeReference: sandbox.AddSafeReference(assembly); break;
      case MethCode.AddScriptableReference: sandbox.AddScriptableReference(assembly); break;
    }
  }

  /// <summary>
  /// The empty int array makes the outgoing variant an array; the window replaces it by ref, and
  /// the cast throws if it hands back anything other than an int array.
  /// </summary>
  public int[] GetBreakPoints(int uMsg) { // BreakPoints
    SelectDefaultSheet(uMsg);
    object points = new int[0];
    SendMessageVariant(uMsg, IntPtr.Zero, ref points);
    return (int[])points;
  }

  public void SetBreakPoints(int uMsg, int[] v) { // BreakPoints
    SelectDefaultSheet(uMsg);
    object points = v;
    SendMessageVariant(uMsg, IntPtr.Zero, ref points);
  }

  /// <summary>
  /// Does nothing when already connected or when no handle is set. Otherwise it registers the
  /// callback sink, loads the instance table into the sandbox, reads the version, and enables
  /// features, in that order.
  /// </summary>
  public void Connect(bool setLanguage) { // connect
    if (!_connected && _handle != IntPtr.Zero) {
      _connected = true;
      SendMessage(0x5e4, IntPtr.Zero, _callBack, typeof(IBasicEventSink)); // setCU
      // 24 bytes covers a VARIANT on both 32-bit and 64-bit processes; it is initialised before
      // the window fills it and cleared before it is freed.
      IntPtr pVar = Marshal.AllocCoTaskMem(24);
      NativeConstants.VariantInit(pVar);
      SendMessage(0x5e6, IntPtr.Zero, pVar); // GetInstance
      // The object is read out of the variant before VariantClear releases the native contents.
      object hashtable = Marshal.GetObjectForNativeVariant(pVar);
      NativeConstants.VariantClear(pVar);
      Marshal.FreeCoTaskMem(pVar);
      _sandbox.SetInstances((Hashtable)hashtable);
      string version = GetString(0x558); // get IDE version
      // A leading 'v' is stripped, so "v7.1" becomes "7.1"; an empty or null version is stored
      // unchanged.
      if (!String.IsNullOrEmpty(version) && version[0] == 'v')
        version = version.Substring(1);
      _loader.ProtocolVersion = version; // Globals
      InvokeMethod(MethCode.AddExtension, "$$Feature StoreUTF-8 True", null);
      // The second feature line is added only when the caller asks for it and message 0x5e8 with
      // lParam 4 returns nonzero; Attach passes false, so it never adds it.
      if (setLanguage && SendMessage(0x5e8, IntPtr.Zero, new IntPtr(4)) != IntPtr.Zero)
        InvokeMethod(MethCode.AddExtension, "$Feature WWB.NET True", null);
    }
  }

  public bool GetBool(int uMsg) {
    SelectDefaultSheet(uMsg);
    // Any nonzero reply counts as true.
    return SendMessage(uMsg) != IntPtr.Zero; // send message
  }

  public IntPtr SetBool(int uMsg, bool b) {
    SelectDefaultSheet(uMsg);
    // Message 0xb9 takes the flag in wParam; every other boolean message takes it in lParam with
    // wParam zero.
    if (uMsg == 0xb9)
      return SendMessage(uMsg, b ? (IntPtr)1 : IntPtr.Zero);
    return SendMessage(uMsg, IntPtr.Zero, b ? (IntPtr)1 : IntPtr.Zero);
  }

  public void ResetCaption() {
    _caption = null; // caption
  }

  public Color GetColor(ColorPropertyCode color) {
    // The color code goes in wParam and the reply is a Win32 COLORREF value, which FromWin32 turns
    // into a Color.
    return ColorTranslator.FromWin32((int)SendMessage(0x522, (IntPtr)((int)color)).ToInt64()); // GetTextColor GetBkColor
  }

  public IntPtr SetColor(ColorPropertyCode color, Color c) {
    IntPtr lParam = (IntPtr)ColorTranslator.ToWin32(c);
    return SendMessage(0x523, (IntPtr)((int)color), lParam); // SetTextColor SetBkColor
  }

  public void DeferNegotiateMenus() {
    _deferNegotiateMenus = true;
  }

  public bool IsNegotiateMenusDeferred() {
    return _deferNegotiateMenus;
  }

  /// <summary>
  /// Order matters here: the callback pointer is taken, the sheet pointer is read, the window is
  /// told to drop and then set the default callback, the compiled target is given the sheet, and
  /// Connect(false) runs before p1 is released once.
  /// </summary>
  public void Attach(CompiledTarget cu) {
    IntPtr p1 = cu.GetCallbackPointer();
    IntPtr p2 = SendMessage(0x5e0); // findsheet
    SendMessage(0x5e3, IntPtr.Zero, p1); // ctxdelete (unref)
    SendMessage(0x5e2, IntPtr.Zero, p1); // setdefaultcallback
    cu.Setup(p2);
    Connect(false); // connect
    Marshal.Release(p1);
  }

  // design mode
  public void CreateWindow(int x, int y, int cx, int cy) {
    _handle = _loader.PositionWindow(x, y, cx, cy);
    // From here on SetIcon passes wParam 0 and message 0x518 passes wParam 1.
    _designMode = false; // do not hide (would fail with EW window)
  }

  /// <summary>
  /// With destroy false the handle is kept, so IsConnected stays true while _connected is cleared,
  /// and the next Connect sends its setup messages again.
  /// </summary>
  public void DestroyHandle(bool destroy) {
    if (destroy && _handle != IntPtr.Zero) {
      NativeHelpers.DestroyWindow(_handle);
      _handle = IntPtr.Zero;
    }
    _connected = false;
  }

  /// <summary>
  /// Returns true when no handle is set and false on a nested call made from an event handler.
  /// Otherwise the result reports whether shutdown message 0x550 (wParam 2) returned zero.
  /// Disconnecting fires before the message, and Disconnected fires only on success. The handle is
  /// not cleared here.
  /// </summary>
  private bool Disconnect() {
    if (!IsConnected()) // IsHandleCreated
      return true;
    if (_inDisconnect)
      return false; // was connected, will be connected, so not disconnected
    _inDisconnect = true;
    try {
      _fire.Fire(EventCode.Disconnecting);
      bool destroyed = SendMessage(0x550, new IntPtr(2)) == IntPtr.Zero; // shutdown (noprompt)
      if (destroyed)
        _fire.Fire(EventCode.Disconnected);
      // The full collection and finalizer wait run after the shutdown message whether or not it
      // succeeded.
      GC.Collect();
      GC.WaitForPendingFinalizers();
      return destroyed;
    } finally {
      // Cleared even when an event handler throws, so later calls are not refused.
      _inDisconnect = false;
    }
  }

  public Font GetFont() {
    // A zero font handle from the window gives a null result; any failure while rebuilding it
    // gives the fallback font below.
    IntPtr hFont = SendMessage(0x31);
    Font font = null;
    if (hFont != IntPtr.Zero)
      try {
        // Rebuilds the font from family, size and style, so the returned Font does not depend on
        // the HFONT it was read from; the font read from it is disposed.
        using (Font hfont = Font.FromHfont(hFont))
          font = new Font(
            hfont.FontFamily,
            hfont.SizeInPoints,
            hfont.Style);
      } catch {
        font = new Font("MS Shell Dlg 2", 10);
        // have to pick the closest matching font in case of logfont error
      }
    return font;
  }

  /// <summary>
  /// The size in whole points is sent through 0x5a2 before the font message and reset to 0 after
  /// it. Math.Round rounds halves to even, so 9.75 pt sends 10 and 10.5 pt also sends 10. A null
  /// font sends a zero font handle. FontChanged fires every time.
  /// </summary>
  public IntPtr SetFont(Font font) {
    EnsureHandle();
    IntPtr hFont = IntPtr.Zero;
    if (font != null) {
      hFont = font.ToHfont();
      float sz = font.SizeInPoints;
      SendMessage(0x5a2, IntPtr.Zero, (IntPtr)(int)Math.Round(sz));
    }
    IntPtr result = SendMessage(0x30, hFont, new IntPtr(1)); // setfont
    SendMessage(0x5a2, IntPtr.Zero, IntPtr.Zero);
    _fire.Fire(EventCode.FontChanged);
    return result;
  }

  /// <summary>
  /// Only replaces the handle and mode; when _connected is still true from an earlier handle,
  /// Connect will not set up the new one.
  /// </summary>
  public void SetHandle(IntPtr handle, bool designmode) {
    _handle = handle;
    _designMode = designmode;
  }

  public Icon GetIcon(int uMsg) {
    // Icon.FromHandle does not take ownership, so disposing the returned Icon leaves the window's
    // icon handle alone.
    IntPtr h = SendMessage(uMsg);
    Icon icon = null;
    if (h != IntPtr.Zero)
      icon = Icon.FromHandle(h);
    return icon;
  }

  public IntPtr SetIcon(int uMsg, Icon icon) {
    IntPtr h = IntPtr.Zero;
    if (icon != null)
      h = icon.Handle;
    // wParam is 1 in design mode and 0 otherwise; a null icon sends a zero handle.
    return SendMessage(uMsg, _designMode ? (IntPtr)1 : IntPtr.Zero, h);
  }

  public int GetInt(int uMsg) {
    SelectDefaultSheet(uMsg);
    // On 64-bit, a reply outside the int range makes ToInt32 throw OverflowException.
    return SendMessage(uMsg).ToInt32();
  }

  public IntPtr SetInt(int uMsg, int i) {
    SelectDefaultSheet(uMsg);
    return SendMessage(uMsg, IntPtr.Zero, new IntPtr(i));
  }

  /// <summary>
  /// Same as SetInt but with a caller-chosen wParam; EvaluateVariant uses it to pass a variant
  /// pointer.
  /// </summary>
  public IntPtr SetInt(int uMsg, IntPtr p, int i) {
    SelectDefaultSheet(uMsg);
    return SendMessage(uMsg, p, new IntPtr(i));
  }

  /// <summary>
  /// Values come from GetWindowRect in screen coordinates; a rectangle part with no case returns 0.
  /// Example: Left 100 and Right 300 give Width 200.
  /// </summary>
  public int GetRectPart(RectPartCode rectpart) {
    EnsureHandle();
    NativeMethods.RECT rect = new NativeMethods.RECT();
    NativeMethods.GetWindowRect(_handle, ref rect);
    switch (rectpart) {
      case RectPartCode.Height: return rect.Bottom - rect.Top; // height
      case RectPartCode.Left: return rect.Left; // left
      case RectPartCode.Top: return rect.Top; // top
      case RectPartCode.Width: return rect.Right - rect.Left; // width
    }
    return 0;
  }

  /// <summary>
  /// Height and Width keep the top-left corner fixed. Left and Top move only that edge, so the
  /// opposite edge stays put and the size changes: with Left 100 and Right 300, setting Left to 150
  /// gives a width of 150. MoveWindow is asked to repaint.
  /// </summary>
  public void SetRectPart(RectPartCode rectpart, int dim) {
    EnsureHandle();
    NativeMethods.RECT rect = new NativeMethods.RECT();
    NativeMethods.GetWindowRect(_handle, ref rect);
    switch (rectpart) {
      case RectPartCode.Height: rect.Bottom = rect.Top + dim; break; // height
      case RectPartCode.Left: rect.Left = dim; break; // left
      case RectPartCode.Top: rect.Top = dim; break; // top
      case RectPartCode.Width: rect.Right = rect.Left + dim; break; // width
    }
    NativeHelpers.MoveWindow(_handle, rect.Left, rect.Top,
      rect.Right - rect.Left, rect.Bottom - rect.Top, 1);
  }

  /// <summary>
  /// The error travels as an IError COM pointer with wParam 1; any nonzero reply counts as true.
  /// </summary>
  public bool ReportError(IError error) { // use MC IError on IDE Error object
    return SendMessage(0x552, new IntPtr(1), error, typeof(IError)) != IntPtr.Zero;
  }

  /// <summary>
  /// Only the listed messages act on a sheet. For those, a pending SelectSheet choice is sent first
  /// and then cleared, so it applies to one call only. The return value is the sheet sent, or 0 if
  /// none was sent; any other message leaves the pending sheet in place and returns it.
  /// </summary>
  private int SelectDefaultSheet(int uMsg) {
    switch (uMsg) {
      case 0xb8: // get code
      case 0xb9: // set code
      case 0x501: // set macrofile
      case 0x50a: // topline
      case 0x512: // pos2t
      case 0x517:
      case 0x569:
      case 0x56a:
      case 0x574:
      case 0x575:
      case 0x576:
      case 0x577:
      case 0x608:
      case 0x609:
        break;
      default:
        return _defaultSheet;
    }
    // With nothing pending, no message is sent. Example: after SelectSheet(2), a get-code call
    // sends 0x544 with 2 and clears the pending sheet.
    if (_defaultSheet == 0)
      return 0;
    int sheet = _defaultSheet;
    _defaultSheet = 0;
    SendMessage(0x544, IntPtr.Zero, new IntPtr(sheet)); // set defaultsheet
    return sheet;
  }

  /// <summary>
  /// Every overload ends in EnsureHandle, so any send throws while no handle is set.
  /// </summary>
  public IntPtr SendMessage(int uMsg) {
    if (!BasicTracer.IsSupportedPlatform())
      return SendMessageAnsi(uMsg);
    return SendMessageUnicode(uMsg);
  }

  public IntPtr SendMessage(int uMsg, IntPtr wParam) {
    if (!BasicTracer.IsSupportedPlatform())
      return SendMessageAnsi(uMsg, wParam);
    return SendMessageUnicode(uMsg, wParam);
  }

  public IntPtr SendMessage(int uMsg, IntPtr wParam, IntPtr lParam) {
    if (!BasicTracer.IsSupportedPlatform())
      return SendMessageAnsi(uMsg, wParam, lParam);
    return SendMessageUnicode(uMsg, wParam, lParam);
  }

  /// <summary>
  /// ComHandle supplies a pointer for the object only for the duration of this call and is disposed
  /// right after, so the window must not keep it.
  /// </summary>
  public IntPtr SendMessage(int uMsg, IntPtr wParam, object lParam) {
    using (ComHandle p = new ComHandle(lParam))
      return SendMessage(uMsg, wParam, p.IntPtr);
  }

  /// <summary>
  /// Like the overload above, but the pointer is for the given interface type.
  /// </summary>
  public IntPtr SendMessage(int uMsg, IntPtr wParam, object lParam, Type type) {
    using (ComHandle p = new ComHandle(lParam, type))
      return SendMessage(uMsg, wParam, p.IntPtr);
  }

  public IntPtr SendMessageAnsi(int uMsg) {
    EnsureHandle();
    return NativeMethods.SendMessageA(_handle, uMsg, IntPtr.Zero, IntPtr.Zero);
  }

  public IntPtr SendMessageUnicode(int uMsg) {
    EnsureHandle();
    return NativeMethods.SendMessageW(_handle, uMsg, IntPtr.Zero, IntPtr.Zero);
  }
    
  public IntPtr SendMessageAnsi(int uMsg, IntPtr wParam) { // int + nzstr | int | nval | ptr
    EnsureHandle();
    return NativeMethods.SendMessageA(_handle, uMsg, wParam, IntPtr.Zero);
  }
  
  public IntPtr SendMessageUnicode(int uMsg, IntPtr wParam) { // int + nzstr | int | nval | ptr
    EnsureHandle();
    return NativeMethods.SendMessageW(_handle, uMsg, wParam, IntPtr.Zero);
  }
    
  public IntPtr SendMessageAnsi(int uMsg, IntPtr wParam, IntPtr lParam) { // int + int | int
    EnsureHandle();
    return NativeMethods.SendMessageA(_handle, uMsg, wParam, lParam);
  }
    
  public IntPtr SendMessageUnicode(int uMsg, IntPtr wParam, IntPtr lParam) { // int + int | int
    EnsureHandle();
    return NativeMethods.SendMessageW(_handle, uMsg, wParam, lParam);
  }
  
  /// <summary>
  /// The object is passed by ref so the window can replace it with its reply.
  /// </summary>
  public IntPtr SendMessageVariant(int uMsg, IntPtr wParam, ref object obj) { // generic variant
    EnsureHandle();
    return NativeMethods.SendMessageV(_handle, uMsg, wParam, ref obj);
  }

  //-------------------------------------------------------- string with CRLF
  public string GetString(int uMsg) { // getstring
    // For a sheet message this sends the pending sheet and puts it back as pending, so the length
    // query and the later text fetch both act on the same sheet. The second SelectDefaultSheet
    // call consumes it. For other messages the field is left as it was.
    _defaultSheet = SelectDefaultSheet(uMsg); // no setmacro to return defaultsheet
    if (!BasicTracer.IsSupportedPlatform()) { // ansi
      IntPtr ip_gettext = SendMessageAnsi(uMsg);
      // The first send returns the text length without its terminator; the buffer adds one byte
      // for it, and wParam tells the window the full buffer size.
      int cext = ip_gettext.ToInt32(); // size
      byte[] rgb = new byte[cext + 1];
      // fixed pins the array, so the pointer stays valid while the window writes into it.
      unsafe { fixed (byte* a_gettext = rgb) {
        SelectDefaultSheet(uMsg);
        SendMessageAnsi(uMsg, (IntPtr)(cext + 1), (IntPtr)a_gettext);
        return Encoding.Default.GetString(rgb, 0, cext);
      }}
    } else { // unicode
      IntPtr ip_gettext = SendMessageUnicode(uMsg);
      // The length comes back in characters and is doubled into bytes. Example: 5 characters give
      // a 12-byte buffer, wParam 6, and 10 bytes decoded.
      int cext = ip_gettext.ToInt32() * 2;
      byte[] rgb = new byte[cext + 2];
      unsafe { fixed (byte* u_gettext = rgb) {
        SelectDefaultSheet(uMsg);
        SendMessageUnicode(uMsg, (IntPtr)(cext / 2 + 1), (IntPtr)u_gettext);
        return Encoding.Unicode.GetString(rgb, 0, cext);
      }}
    }
  }

  /// <summary>
  /// The input string is sent in a buffer followed by a NUL and 256 spaces, giving the window room
  /// to write its reply in place. The result is the text before the first NUL.
  /// </summary>
  public string GetString(int uMsg, string s) { // getstring with buffer usage
    _defaultSheet = SelectDefaultSheet(uMsg); // no setmacro to return defaultsheet
    if (!BasicTracer.IsSupportedPlatform()) { // ansi
      s = s + '\0' + new string(' ', 256);
      int len = s.Length;
      byte[] rgb = Encoding.Default.GetBytes(s);
      unsafe { fixed (byte* a_gettext = rgb) {
        SendMessageAnsi(uMsg, (IntPtr)len, (IntPtr)a_gettext);
        s = Encoding.Default.GetString(rgb, 0, len);
        return s.Substring(0, s.IndexOf('\0'));
      }}
    } else { // unicode
      s = s + '\0' + new string(' ', 256);
      int len = s.Length;
      byte[] rgb = Encoding.Unicode.GetBytes(s);
      unsafe { fixed (byte* u_gettext = rgb) {
        SendMessageUnicode(uMsg, (IntPtr)len, (IntPtr)u_gettext);
        s = Encoding.Unicode.GetString(rgb, 0, len * 2);
        return s.Substring(0, s.IndexOf('\0'));
      }}
    }
  }

  public IntPtr SetString(int uMsg, string s) { // setmessagestring
    // wParam is 1 only for message 0x518 outside design mode.
    int i = (uMsg == 0x518 && !_designMode) ? 1 : 0; // doevents showonlyifvisible
    return SetString(uMsg, (IntPtr)i, s);
  }

  public IntPtr SetString(int uMsg, IntPtr wParam, string s) { // setmessagestring
    SelectDefaultSheet(uMsg); // no setmacro to return defaultsheet
    // Null or empty text sends the message with lParam zero instead of a pointer to an empty
    // string.
    if (s == null || s.Length == 0)
      return SendMessage(uMsg, wParam);
    if (!BasicTracer.IsSupportedPlatform()) { // ansi
      // The terminator is appended before encoding, so the pinned buffer ends in a NUL.
      byte[] rgb = Encoding.Default.GetBytes(s + '\0');
      unsafe { fixed (byte* a_s = rgb) // byte[] to unsafe pointer
        return SendMessageAnsi(uMsg, wParam, (IntPtr)a_s); }
    } else { // unicode
      byte[] rgb = Encoding.Unicode.GetBytes(s + '\0');
      unsafe { fixed (byte* u_s = rgb) // byte[] to unsafe pointer
        return SendMessageUnicode(uMsg, wParam, (IntPtr)u_s); }
    }
  }

  /// <summary>
  /// Reads the style bits directly (index -16), while SetWindowStyle changes them through message
  /// 0x51c.
  /// </summary>
  public int GetWindowStyle() { // GetWindowLong empty title manipulation
    EnsureHandle();
    return NativeMethods.GetWindowLong(_handle, -16);
  }

  public void SetWindowStyle(int style, bool bSet) {
    // wParam is the bit mask and lParam its new value, so the bits are set when bSet is true and
    // cleared when it is false.
    SendMessage(0x51c, (IntPtr)style, (IntPtr)(bSet ? style : 0));
  }

  public void UpdateFileMenu() { // designmode close event silence
    EnsureHandle();
    // 0 when menus are not negotiated, otherwise 2 when the file menu is visible and 1 when it is
    // hidden.
    int action = !_negotiateMenus ? 0 : _fileMenuVisible ? 2 : 1;
    SendMessage(0x592, IntPtr.Zero, (IntPtr)action);
  }

  public void EnsureHandle() {
    // Checks only the handle, not _connected, so sends are allowed before Connect has run.
    if (!IsConnected()) // IsHandleCreated
      NativeHelpers.ThrowApplicationError("Basic IDE's internal window has not been created.");
  }

  public bool IsVisible() {
    EnsureHandle();
    return NativeMethods.IsWindowVisible(_handle) != 0;
  }

  public void SetVisible(bool visible) {
    EnsureHandle();
    // Uses show code 5 to show and 0 to hide.
    NativeMethods.ShowWindow(_handle, visible ? 5 : 0);
  }

  public System.Windows.WindowState GetWindowState() {
    EnsureHandle();
    // Maximized is checked first; a window that is neither maximized nor iconic counts as Normal.
    if (NativeMethods.IsZoomed(_handle) != 0)
      return System.Windows.WindowState.Maximized;
    if (NativeMethods.IsIconic(_handle) == 0)
      return System.Windows.WindowState.Normal;
    return System.Windows.WindowState.Minimized;
  }

  public void SetWindowState(System.Windows.WindowState windowstate) {
    EnsureHandle();
    // Normal and Maximized bring the last active popup forward, Minimized does not, and other
    // values are ignored.
    switch (windowstate) {
      case System.Windows.WindowState.Normal:
        NativeMethods.ShowWindow(_handle, 1 /*normal*/);
        NativeMethods.SetForegroundWindow(NativeMethods.GetLastActivePopup(_handle));
        break;
      case System.Windows.WindowState.Minimized:
        NativeMethods.ShowWindow(_handle, 2 /*minimized*/);
        break;
      case System.Windows.WindowState.Maximized:
        NativeMethods.ShowWindow(_handle, 3 /*maximized*/);
        NativeMethods.SetForegroundWindow(NativeMethods.GetLastActivePopup(_handle));
        break;
    }
  }

  //-------------------------------------------------------- notifications
  public void FireEvent(IFire fire, int kind) { // TriggerEvent
    switch (kind) {
      // Only these kinds read a value from the window to pass with the event.
      case 5: fire.Fire(EventCode.ErrorLog, GetInt(0x613)); break; // notifyhandleerror with log request
      case 9: fire.Fire(EventCode.MacroBegin, GetString(0x56b)); break; // load/run IDE macro
      case 10: fire.Fire(EventCode.MacroEnd, GetString(0x56b)); break;
      // Change fires on every kind 15; CaptionChange fires only when the caption text differs from
      // the last one stored.
      case 15: {
        fire.Fire(EventCode.Change);
        string caption = GetString(0x520);
        if (caption != _caption) {
          _caption = caption;
          fire.Fire(EventCode.CaptionChange);
        }
      } break;
      // Kinds handled neither here nor in FireKind are dropped without an event.
      default: FireKind(fire, kind); break;
    }
  }

  /// <summary>
  /// The notification kinds that carry no value from the engine (CompiledTarget uses them too).
  /// </summary>
  internal static void FireKind(IFire fire, int kind) {
    switch (kind) {
      case 0: fire.Fire(EventCode.ErrorAlert); break; // notifyhandleerror
      case 1: fire.Fire(EventCode.Begin); break;
      case 2: fire.Fire(EventCode.End); break; // exit
      case 3: fire.Fire(EventCode.Pause); break;
      case 4: fire.Fire(EventCode.Resume); break;
      case 6: fire.Fire(EventCode.ModalDialog, true); break; // DialogShown
      case 7: fire.Fire(EventCode.ModalDialog, false); break; // DialogHidden
      case 8: fire.Fire(EventCode.Pending, true); break;
      case 11: fire.Fire(EventCode.ModalIdeDialog, true); break;
      case 12: fire.Fire(EventCode.ModalIdeDialog, false); break; // DialogHideNew
      case 16: fire.Fire(EventCode.FontChanged); break;
      case 17: fire.Fire(EventCode.ShowWindow); break;
      case 18: fire.Fire(EventCode.DialogIdle); break; // DialogIdle
      case 19: fire.Fire(EventCode.HandleError); break; // sheet.HandleError
      case 20: fire.Fire(EventCode.FileMRUChange); break;
      case 21: fire.Fire(EventCode.DebugClear); break;
      case 22: fire.Fire(EventCode.SelChange); break;
      case 29: fire.Fire(EventCode.MenuCommandsEnableChanged); break;
      case 32:
      case 33:
      case 34:
      case 35:
      case 36:
      case 37:
      case 38:
      case 39:
      case 40:
      // Kinds 32 to 41 map to IdeElementConstants values 0 to 9, so kind 35 becomes 3.
      case 41: fire.Fire(EventCode.IdeUpdate, (IdeElementConstants)(kind - 32)); break;
    }
  }

  public string GetMacro(string fileName) { // FileCaption
    // Returns element 0 of the array Fire returns, cast to string.
    return (string)_fire.Fire(EventCode.GetMacroCaption, fileName)[0];
  }

  public string ResolveMacro(string fileName) { // ReadScript
    // Arguments are file name, code, a false flag and a true flag. When element 3 is still true,
    // as passed in, the result is null; otherwise element 1 is returned as the script text.
    object[] args = _fire.Fire(EventCode.ReadMacro, fileName, "", false,true);
    return (bool)args[3] ? null : (string)args[1];
  }

  public string ApplyMacro(string fileName, string code) { // WriteScript
    // Element 2 goes out as true. The result is "Write canceled." when it comes back true and null
    // otherwise, so null means the write went through.
    return (bool)_fire.Fire(EventCode.WriteMacro, fileName, code, true)[2] ? "Write canceled." : null;
  }

  public string GetLabel() { // get GetCurrentScript
    return GetString(0x5a4);
  }

  public bool IsDisconnecting() {
    return _inDisconnect; // bInDisconnect
  }

  public bool IsConnected() {
    return _handle != IntPtr.Zero; // handle
  }

  //-------------------------------------------------------- Windows Message
  public object InvokeMethod(MethCode methCode, params object[] parms) {
    // These three codes return null without effect during disconnect; all other codes not on the
    // allowed list below throw.
    if (_inDisconnect && (methCode == MethCode.SendAppSyncMessage || methCode == MethCode.SymbolInfo
           || methCode == MethCode.Synchronize))
      return null;
    if (_inDisconnect && methCode != MethCode.Disconnect && methCode != MethCode.IsInitialized
           && methCode != MethCode.Query && methCode != MethCode.SelectSheet
           && methCode != MethCode.Shutdown && methCode != MethCode.Trace)
      NativeHelpers.ThrowApplicationError("Operation not allowed during Disconnect.");
    object retval = null;
    IntPtr p;
    switch (methCode) {
      case MethCode.ActivateWindow:
        Activate();
        break;
      case MethCode.AddExtension:
        // Extensions are refreshed in the sandbox before the name is sent. Plain extensions use
        // the "{unk}" prefix and object extensions "{box}"; the WithEvents forms pass wParam 1.
        // parms[1] goes through ComHandle, and success is a zero reply.
        _sandbox.RefreshExtensions(); // AddExtension
        SetString(0x514, "{unk}" + (string)parms[0]);
        retval = SendMessage(0x500, IntPtr.Zero, parms[1]) == IntPtr.Zero;
        break;
      case MethCode.AddExtensionObject:
        SetString(0x514, "{box}" + (string)parms[0]);
        retval = SendMessage(0x500, IntPtr.Zero, parms[1]) == IntPtr.Zero;
        break;
      case MethCode.AddExtensionObjectWithEvents:
        SetString(0x514, "{box}" + (string)parms[0]);
        retval = SendMessage(0x500, (IntPtr)1, parms[1]) == IntPtr.Zero;
        break;
      case MethCode.AddExtensionWithEvents:
        SetString(0x514, "{unk}" + (string)parms[0]);
        retval = SendMessage(0x500, (IntPtr)1, parms[1]) == IntPtr.Zero;
        break;
      case MethCode.AddImports:
        retval = AddImports((string)parms[0]); // AddAssemblyImports
        break;
      case MethCode.AddReference:
      case MethCode.AddSafeReference:
      case MethCode.AddScriptableReference:
        // The result stays false when parms[0] is not an Assembly. The reference is recorded and
        // parms[1] is imported only after the window accepts it.
        retval = false;
        if (parms[0] is System.Reflection.Assembly) {
          var assembly = (System.Reflection.Assembly)parms[0];
          SetString(0x514, "{unk}@");
          retval = SendMessage(0x500, (IntPtr)1, assembly) == IntPtr.Zero;
          if ((bool)retval) {
            RecordReference(_sandbox, methCode, parms);
            AddImports((string)parms[1]);
          }
        }
        break;
      case MethCode.Assign:
        // The two strings are sent in this order, 0x513 then 0x51a; Evaluate uses the same 0x513
        // message for its expression.
        SetString(0x513, (string)parms[0]);
        SetString(0x51a, (string)parms[1]);
        break;
      case MethCode.CloseSheet:
        retval = SetInt(0x54b, (int)parms[0]) == IntPtr.Zero;
        break;
      case MethCode.CreateHandler:
        retval = Handler.ConvertToHandler(_loader, SetString(0x527, (string)parms[0]), _fire);
        break;
      case MethCode.CreateHandlers:
        // ap stays at 1 when no object is given; only an interface pointer obtained here is
        // released after the send.
        IntPtr createHandlersResults, ap = new IntPtr(1);
        if (parms[1] != null)
          ap = NativeHelpers.GetInterfacePointer(parms[1]); // convert IMacros to IntPtr
        createHandlersResults = SetString(0x54a, ap, "{unk}" + (string)parms[0]);
        if (ap != new IntPtr(1))
          NativeHelpers.ReleaseUnknown(ap);
        retval = Handlers.ConvertToHandlers(_loader, createHandlersResults, _fire);
        break;
      case MethCode.CreateInstance:
        // CreateInstance and ModuleInstance share message 0x54d: wParam 2 here, 1 or 0 from
        // parms[1] there.
        retval = Instance.ConvertToInstance(_loader, SetString(0x54d, new IntPtr(2), (string)parms[0]), _fire);
        break;
      case MethCode.Disconnect:
        retval = Disconnect();
        break;
      case MethCode.IsInitialized:
        retval = IsConnected();
        break;
      case MethCode.Evaluate:
        SetString(0x513, (string)parms[0]);
        retval = GetString(0x50d);
        break;
      case MethCode.EvaluateObject:
        SetString(0x513, (string)parms[0]);
        // lParam -1 asks for an object pointer, which ComObject converts; EvaluateVariant instead
        // sends -2 with a variant pointer in wParam.
        p = SetInt(0x50d, -1);
        retval = ComObject.ConvertToComObject(_loader, p, _fire);
        break;
      case MethCode.EvaluateVariant:
        SetString(0x513, (string)parms[0]);
        p = Marshal.AllocCoTaskMem(24);
        NativeConstants.VariantInit(p);
        SetInt(0x50d, p, -2);
        // The value is copied out of the variant before VariantClear and the free.
        retval = Marshal.GetObjectForNativeVariant(p);
        NativeConstants.VariantClear(p);
        Marshal.FreeCoTaskMem(p);
        break;
      case MethCode.ExecuteMenuCommand:
        // ExecuteMenuCommand and IsMenuCommandEnabled both send 0x540 with the command id and
        // differ only in lParam, 1 here and 0 there.
        retval = SendMessage(0x540, (IntPtr)(int)parms[0], (IntPtr)1) != IntPtr.Zero;
        break;
      case MethCode.FindOrCreateProc:
        SetString(0x54c, (string)parms[0]);
        break;
      case MethCode.FindSheet:
        retval = SetString(0x547, (string)parms[0]).ToInt32();
        break;
      case MethCode.IndexFromLine:
        retval = SetInt(0x578, (int)parms[0]).ToInt32();
        break;
      case MethCode.IndexFromPoint:
        // x fills the low 16 bits and y the high bits: x 10 and y 3 give 0x3000A. An x outside 0
        // to 65535 spills into y's bits.
        retval = SetInt(0x623, (int)parms[0] | ((int)parms[1] << 16)).ToInt32();
        break;
      case MethCode.IsMenuCommandChecked:
        retval = SendMessage(0x555, (IntPtr)(int)parms[0]) != IntPtr.Zero;
        break;
      case MethCode.IsMenuCommandEnabled:
        retval = SendMessage(0x540, (IntPtr)(int)parms[0]) != IntPtr.Zero;
        break;
      case MethCode.IsModuleLoaded:
        retval = SetString(0x549, (string)parms[0]) == IntPtr.Zero;
        break;
      case MethCode.LineFromIndex:
        retval = SetInt(0x579, (int)parms[0]).ToInt32();
        break;
      case MethCode.LoadModule:
        retval = SetString(0x541, (string)parms[0]) == IntPtr.Zero;
        break;
      case MethCode.MacroCaption:
        retval = GetString(0x568, (string)parms[0]);
        break;
      case MethCode.MacroCode:
        // The name is set and the code read back through the same message 0x62b.
        SetString(0x62b, (string)parms[0]);
        retval = GetString(0x62b);
        break;
      case MethCode.MergeMenu:
        // parms holds the menu at 0, a flag at 1, three handlers at 2 to 4 and the control at 5.
        // Message 0x59b is read twice, with wParam 0 for a bitmap and wParam 1 for an int.
        BasicIdeMenuItem.Merge(parms[5] as BasicIdeCtl, parms[0] as System.Windows.Controls.Menu,
          GetString(0x59a), System.Drawing.Image.FromHbitmap(SendMessage(0x59b)), (int)SendMessage(0x59b, (IntPtr)1),
          parms[2] as EventHandler, parms[3] as EventHandler, parms[4] as EventHandler,
          _fileMenuVisible, _helpMenuVisible, (bool)GetProperty(PropCode.MultiSheet), (bool)parms[1]);
        break;
      case MethCode.ModuleInstance:
        retval = Module.ConvertToModule(_loader, SetString(0x54d, new IntPtr((bool)parms[1] ? 1 : 0), (string)parms[0]), _fire);
        break;
      case MethCode.Query:
        // The query text goes first; parms[1] is placed in the variant and sent with wParam 1, and
        // the variant is cleared and freed after Result has converted the reply.
        SetString(0x61a, (string)parms[0]);
        p = Marshal.AllocCoTaskMem(24);
        NativeConstants.VariantInit(p);
        Marshal.GetNativeVariantForObject(parms[1], p);
        retval = Result.ConvertToResult(_loader, SendMessage(0x61b, (IntPtr)1, p), _fire);
        NativeConstants.VariantClear(p);
        Marshal.FreeCoTaskMem(p);
        break;
      case MethCode.RemoveExtensions:
        // A null or empty name clears every sandbox extension before the refresh; the name itself
        // is then sent and 0x548 removes it.
        if (String.IsNullOrEmpty((string)parms[0]))
          _sandbox.ClearExtensions();
        _sandbox.RefreshExtensions(); // AddExtension
        SetString(0x514, (string)parms[0]);
        retval = SendMessage(0x548) == IntPtr.Zero;
        break;
      case MethCode.ReportError:
        retval = ReportError(parms[0] as Error);
        break;
      case MethCode.RunFile:
        SetString(0x510, (string)parms[0]);
        break;
      case MethCode.RunThis:
        SetString(0x511, (string)parms[0]);
        break;
      case MethCode.SelectSheet:
        // Only stores the choice, which goes out on the next sheet message. An out-of-range number
        // stores 0 and returns false: with 3 sheets, 4 gives 0.
        int numberofsheets = GetInt(0x543);
        int n = (int)parms[0];
        if (n < 1 || n > numberofsheets)
          n = 0;
        _defaultSheet = n; // defaultsheet
        retval = _defaultSheet != 0;
        break;
      case MethCode.SendAppSyncMessage:
        SetString(0x632, new IntPtr((int)parms[1]), (string)parms[0]);
        break;
      case MethCode.SetMacroStale:
        SetString(0x62e, (string)parms[0]);
        break;
      case MethCode.Shutdown:
        // The result is 0 without a handle or during disconnect, otherwise the reply to 0x550. A
        // zero while an event is still running becomes -1.
        retval = IsConnected() && !_inDisconnect ? GetInt(0x550) : 0;
        if ((int)retval == 0 && _fire.EventDepth > 0)
          retval = -1; // wwbWM_SHUTDOWN returns FALSE if macro running
        break;
      case MethCode.SymbolInfo:
        string symbol = (string)parms[0];
        // parms are name, text, a number and a flag, giving "name", tab, "-" or "*", the number,
        // tab, then the text: ("Foo", "Sub Foo", 12, true) becomes "Foo\t-12\tSub Foo". It is read
        // back through the same message.
        symbol += (bool)parms[3] ? "\t-" : "\t*";
        symbol += ((int)parms[2]).ToString() + "\t";
        symbol += (string)parms[1];
        SetString(0x633, symbol);
        retval = GetString(0x633);
        break;
      case MethCode.Synchronize:
        SetString(0x618, new IntPtr((int)parms[1]), (string)parms[0]);
        break;
      case MethCode.SyntaxCheck:
        retval = GetBool(0x51e);
        break;
      case MethCode.Trace:
        // Without a handle the trace setting is dropped silently rather than throwing.
        if (IsConnected())
          SetInt(0x557, ((TraceCategories)parms[0]).CategoryValue);
        break;
      case MethCode.UnloadModule:
        retval = SetString(0x542, (string)parms[0]) == IntPtr.Zero;
        break;
    }
    return retval;
  }

  public object GetObject(int uMsg) {
    EnsureHandle();
    // The plain object seeds the variant; the window's reply replaces it by ref.
    object value = new object();
    SendMessageVariant(uMsg, IntPtr.Zero, ref value);
    return value;
  }

  //-------------------------------------------------------- Get property
  public object GetProperty(PropCode propCode) {
    PropertySpec pd = ObjectModelCatalog.GetPropertyDefinition(propCode);
    int uMsg = pd.GetMessage;
    switch (propCode) {
      case PropCode.BorderStyle: return _borderStyle;
      case PropCode.BreakPoints: return GetBreakPoints(uMsg);
      case PropCode.Enabled: EnsureHandle(); return NativeMethods.IsWindowEnabled(_handle) != 0;
      case PropCode.Error:
        // An Error object is built from the current window state and returned only when its text
        // is non-empty.
        Error err = new Error(this);
        if (String.IsNullOrEmpty(err.Text))
          return null;
        return err;
      case PropCode.FileAccessControl: return _fileAccessControl;
      case PropCode.FileMenuVisible: return _fileMenuVisible;
      case PropCode.FileMRU:
        // The MRU slot count comes from the FileMRULimit message. Entry i is read from message
        // 0x4f6 + i.
        string[] s = new string[GetInt(0x4f4)];
        for (int i = 0; i < s.Length; i++)
          s[i] = GetString(0x4f6 + i);
        return s;
      case PropCode.Font: return GetFont();
      case PropCode.Handle: return _handle;
      case PropCode.HelpMenuVisible: return _helpMenuVisible;
      // True while a fired event is still running even without a handle; the window is asked only
      // when a handle exists.
      case PropCode.InEvent: return _fire.EventDepth > 0 || (IsConnected() && GetBool(uMsg));
      case PropCode.IsHandleCreated: return _handle != IntPtr.Zero;
      case PropCode.NegotiateMenus: return _negotiateMenus;
      case PropCode.Run: return GetBool(uMsg);
      case PropCode.Sandboxed: return _sandbox.Sandboxed;
      case PropCode.SandboxRules: return _sandbox.Rules;
      case PropCode.LargeIcon:
      case PropCode.SmallIcon:
      case PropCode.TaskbarIcon: return GetIcon(uMsg);
      case PropCode.VirtualFileSystem: return _virtualFileSystem;
      case PropCode.Visible: return IsVisible();
      case PropCode.WindowState: return GetWindowState();
    }
    // Dedicated cases come first, then color, rectangle part, style bit, and finally a plain
    // message chosen by type. None (colour, rectangle part) and 0 mean "not this kind".
    if (pd.Color != ColorPropertyCode.None)
      return GetColor(pd.Color);
    if (pd.RectPartValue != RectPartCode.None)
      return GetRectPart(pd.RectPartValue);
    if (pd.Style != 0)
      return (GetWindowStyle() & pd.Style) != 0 ^ pd.Invert;
    // A zero get message, or a Kind outside these four, ends in the "not supported" error.
    if (uMsg != 0)
      switch (pd.Kind) {
        case TypeCode.Boolean: return GetBool(uMsg);
        case TypeCode.Int32: return GetInt(uMsg);
        case TypeCode.String: return GetString(uMsg);
        case TypeCode.Object: return GetObject(uMsg);
      }
    NativeHelpers.ThrowApplicationError(pd.PropertyName + " Property get is not supported.");
    return null;
  }

  //-------------------------------------------------------- Set property
  public void SetProperty(PropCode propCode, object newvalue) {
    // Every property write is refused during disconnect, including fields that never touch the
    // window.
    if (_inDisconnect)
      NativeHelpers.ThrowApplicationError("Operation not allowed during Disconnect.");
    PropertySpec pd = ObjectModelCatalog.GetPropertyDefinition(propCode);
    switch (propCode) {
      case PropCode.BorderStyle:
        _borderStyle = (BorderStyle)newvalue;
        EnsureHandle();
        // Index -16 holds the style and -20 the extended style. Both border bits are cleared, then
        // at most one is set again, so switching between styles never leaves both.
        int style = NativeMethods.GetWindowLong(_handle, -16);
        int exStyle = NativeMethods.GetWindowLong(_handle, -20);
        style &= ~0x00800000; // WS_BORDER
        exStyle &= ~0x00000200; // WS_EX_CLIENTEDGE
        switch (_borderStyle) {
          case BorderStyle.FixedSingle: style |= 0x00800000; break; // WS_BORDER
          case BorderStyle.Fixed3D: exStyle |= 0x00000200; break; // WS_EX_CLIENTEDGE
          default: break; // BorderStyle.None
        }
        NativeMethods.SetWindowLong(_handle, -16, style); // WS_BORDER
        NativeMethods.SetWindowLong(_handle, -20, exStyle); // WS_EX_CLIENTEDGE
        return;
      case PropCode.BreakPoints: SetBreakPoints(pd.SetMessage, (int[])newvalue); return;
      case PropCode.Enabled: EnsureHandle(); NativeMethods.EnableWindow(_handle, (bool)newvalue ? 1 : 0); return;
      case PropCode.FileAccessControl:
        EnsureHandle();
        // The field is set before the message; null sends 0x637 with lParam zero.
        _fileAccessControl = (IFileAccessControl)newvalue;
        if (_fileAccessControl == null)
          SendMessage(0x637);
        else
          SendMessage(0x637, IntPtr.Zero, _fileAccessControl, typeof(IFileAccessControl));
        return;
      case PropCode.FileMenuVisible:
        _fileMenuVisible = (bool)newvalue;
        UpdateFileMenu(); // designmode close event silence
        return;
      case PropCode.FileMRU:
        string[] s = (string[])newvalue;
        EnsureHandle();
        // Entries are written from last to first, one per MRU slot (the FileMRULimit message); a
        // slot past the end of the array gets an empty entry.
        for (int i = GetInt(0x4f4); i >= 1; i--)
          SetString(0x4ff, i <= s.Length ? s[i - 1] : "");
        return;
      case PropCode.Font: SetFont((Font)newvalue); return;
      case PropCode.HelpMenuVisible: _helpMenuVisible = (bool)newvalue; return;
      case PropCode.NegotiateMenus:
        // When deferred, the case breaks instead of returning, so the value falls into the generic
        // paths below and the field is left unchanged.
        if (!_deferNegotiateMenus) {
          _negotiateMenus = (bool)newvalue;
          return;
        }
        break;
      case PropCode.Sandboxed: _sandbox.Sandboxed = (bool)newvalue;
        // "*" has no '|', so AddImports sends "Imports *".
        AddImports("*"); // IDE recompile autoimports
        break;
      case PropCode.SandboxRules:
        // A null value is replaced by a fresh SandboxRules, which is bound and followed by an
        // extension refresh and a recompile of imports.
        _sandbox.Rules = (SandboxRules)newvalue ?? new SandboxRules();
        _sandbox.Rules.Connect(_sandbox);
        _sandbox.RefreshExtensions(); // AddExtension
        AddImports("*"); // IDE recompile autoimports
        return;
      case PropCode.LargeIcon:
      case PropCode.SmallIcon:
      case PropCode.TaskbarIcon:
        SetIcon(pd.SetMessage, (Icon)newvalue); // LargeIconHandle, SmallIconHandle, TaskBarIconHandle
        return;
      case PropCode.VirtualFileSystem:
        EnsureHandle();
        // The shared wrapper is detached from the old system before the swap; null then sends
        // 0x627 with lParam zero.
        if (_virtualFileSystem != null) _virtualFileSystemWrapper.VirtualFileSystem = null;
        _virtualFileSystem = (IVirtualFileSystem)newvalue;
        if (_virtualFileSystem == null)
          SendMessage(0x627);
        else {
          _virtualFileSystemWrapper.VirtualFileSystem = _virtualFileSystem;
          SendMessage(0x627, IntPtr.Zero, _virtualFileSystemWrapper, typeof(VirtualFile_));
        }
        return;
      case PropCode.Visible:
        SetVisible((bool)newvalue);
        return;
      case PropCode.WindowState:
        SetWindowState((System.Windows.WindowState)newvalue);
        return;
    }
    // Same order as the getter: color, rectangle part, style bit, then a plain message chosen by
    // type.
    if (pd.Color != ColorPropertyCode.None) {
      SetColor(pd.Color, (Color)newvalue);
      return;
    } else if (pd.RectPartValue != RectPartCode.None) {
      SetRectPart(pd.RectPartValue, (int)newvalue);
      return;
    } else if (pd.Style != 0) {
      // Invert flips the requested value before it becomes the set or clear flag.
      SetWindowStyle(pd.Style, (bool)newvalue ^ pd.Invert); // GetWindowLong empty title manipulation
      return;
    }
    // Only Boolean, Int32 and String kinds can be set this way; Object kinds and a zero set
    // message throw.
    if (pd.SetMessage != 0)
      switch (pd.Kind) {
        case TypeCode.Boolean: SetBool(pd.SetMessage, (bool)newvalue); return;
        case TypeCode.Int32: SetInt(pd.SetMessage, (int)newvalue); return;
        case TypeCode.String: SetString(pd.SetMessage, (string)newvalue); return;
      }
    NativeHelpers.ThrowApplicationError(pd.PropertyName + " Property set is not supported.");
  }

    public void Dispose() {
        // SuppressFinalize stops the finalizer from removing the memory pressure a second time.
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Clearing _callBack makes a second Dispose skip both the callback disposal and the
            // pressure removal.
            if (_callBack != null)
            {
                _callBack.Dispose();
                _callBack = null;
                GC.RemoveMemoryPressure(0x186A0); // CU instance
            }
        }
        else
            GC.RemoveMemoryPressure(0x186A0); // finalized without Dispose

    }
}
}
