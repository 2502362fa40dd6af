/*
 * Drives a native Basic IDE window from managed code by sending it window messages, choosing the
 * ANSI or Unicode SendMessage form from BasicLoader.IsSupportedPlatform() on every call. Strings,
 * colors, fonts, icons, VARIANTs and callback objects are packed into wParam and lParam.
 * ExecuteMethod, GetProperty and SetProperty turn method and property codes into those messages,
 * with PropertyRegistry descriptors covering any property not handled by name. A handle must first
 * come from CreateWindow or AttachWindow, since every raw send goes through EnsureWindow;
 * ConnectFeatures then gives the window its callback, sandbox state and extensions. A sheet chosen
 * by SelectSheet waits in pendingSheet until the next message that acts on a sheet, and the
 * disconnecting flag limits which calls run while Disconnect fires its events.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Text;
using System.Windows.Threading;
using FendaLin.Basic.Classic;
using FendaLin.Basic.CU.Internal;
using FendaLin.Basic.Internal;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Controls;

namespace FendaLin.Basic.Messaging.Internal
   {
   // ------------------------- IdeWindowHost ------------------------
   //
   internal class IdeWindowHost:
      IDisposable,

      IIdeHost
      {
      /// <summary>
      /// Supplies window positioning, the protocol version and the platform check that picks ANSI
      /// or Unicode messages, and is passed to each converter that turns a returned pointer into an
      /// object.
      /// </summary>
      private BasicLoader basicLoader;
      /// <summary>
      /// Receives every event this host raises; its EventDepth also decides the InEvent property
      /// and the Shutdown result.
      /// </summary>
      private IFire eventSink;
      /// <summary>
      /// Given to the window as a VARIANT by ConnectFeatures; it is released and set to null only
      /// by Dispose(true).
      /// </summary>
      private CallBack wrapperCallback;
      /// <summary>
      /// Last value given to the VirtualFileSystem property; null means the window was told to
      /// clear it.
      /// </summary>
      private IVirtualFileSystem virtualFileSystem;
      /// <summary>
      /// Set by ConnectFeatures so its setup messages go out once per window; ReleaseWindow resets
      /// it so that a new window is connected again.
      /// </summary>
      private bool featuresConnected;
      /// <summary>
      /// Only LockMenus sets this and nothing in this class clears it; while it is set, SetProperty
      /// no longer stores NegotiateMenus.
      /// </summary>
      private bool menusLocked;
      /// <summary>
      /// Zero until CreateWindow or AttachWindow runs; EnsureWindow throws while it is zero, and
      /// ReleaseWindow(true) sets it back to zero.
      /// </summary>
      private IntPtr windowHandle;
      /// <summary>
      /// Kept here so GetProperty returns the last value set instead of reading it back from the
      /// window styles.
      /// </summary>
      private BorderStyle borderStyle;
      /// <summary>
      /// Last caption seen by FireEventForKind kind 15, so CaptionChange fires only when the text
      /// differs; null makes the next comparison fire.
      /// </summary>
      private string caption;
      private bool fileMenuVisible;
      private bool helpMenuVisible;
      private bool negotiateMenus;
      /// <summary>
      /// One-based sheet number waiting to be selected, or 0 for none; see SelectPendingSheet.
      /// </summary>
      private int pendingSheet;
      /// <summary>
      /// True only while Disconnect runs; ExecuteMethod and SetProperty check it to ignore or
      /// refuse calls made from event handlers during that time.
      /// </summary>
      private bool disconnecting;
      /// <summary>
      /// Tracks the sandboxed state, rules and references; its rules are connected back to it in
      /// the constructor and again whenever SandboxRules is replaced.
      /// </summary>
      private SandboxManager sandbox = new SandboxManager();
      /// <summary>
      /// One wrapper reused for every VirtualFileSystem assignment; only the file system inside it
      /// is swapped.
      /// </summary>
      private FendaLin.Basic.Internal.VirtualFileSystem_ virtualFileSystemWrapper =
         new FendaLin.Basic.Internal.VirtualFileSystem_();
      /// <summary>
      /// True until CreateWindow runs; it sets wParam for icon messages and for FileNew in
      /// SendString.
      /// </summary>
      private bool designMode = true;

      // ------------------- IdeWindowHost ---------------
      //
      public IdeWindowHost(BasicLoader loader, IFire fire)
         {
         // This pressure is removed in Dispose(true), or by the finalizer when Dispose never ran.
         GC.AddMemoryPressure(100000);
         basicLoader = loader;
         eventSink = fire;
         // Built from the loader, this host and the event sink; ConnectFeatures later passes it to
         // the window.
         wrapperCallback = new CallBack(basicLoader, this, fire);
         // Connects the default rules to the sandbox, as SetProperty does for rules assigned
         // later.
         sandbox.Rules.Connect(sandbox);
         }

      /// <summary>
      /// Runs only when Dispose was never called, since Dispose suppresses finalization; any
      /// exception is swallowed so that none escapes the finalizer.
      /// </summary>
      ~IdeWindowHost()
         {
         try
            {
            Dispose(false);
            }
         catch // Ignore errors
            {
            }
         }

      /// <summary>
      /// Restores a minimized window and shows a hidden one before activating it.
      /// GetLastActivePopup passes activation to the window's most recently active owned popup,
      /// such as an open dialog, or to the window itself when it has none.
      /// </summary>
      public void BringToFront()
         {
         if (GetWindowState() == System.Windows.WindowState.Minimized)
            SetWindowState(System.Windows.WindowState.Normal);
         if (!IsWindowVisible())
            SetWindowVisible(true);
         NativeMethods.SetForegroundWindow(NativeMethods.GetLastActivePopup(windowHandle));
         }

      /// <summary>
      /// Splits on spaces and drops empty entries, so "System  System.IO" yields two imports; each
      /// sends "Imports X" with message 1300 and then message 1280 with no argument. Null sends
      /// nothing, and the result is true in every case.
      /// </summary>
      private bool AddImports(string importsx)
         {
         if (importsx != null)
            {
            string[] imports = importsx.Split(
               new char[] { ' ' },
               StringSplitOptions.RemoveEmptyEntries);
            foreach (string import in imports)
               {
               SendString(1300, "Imports " + import.Trim());
               SendMessage(1280);
               }
            }
         return true;
         }

      /// <summary>
      /// The window fills the array through the VARIANT passed by reference; the empty array is
      /// only the starting value, and the cast needs the window to hand back an int array.
      /// </summary>
      public int[] GetBreakPoints(int uMsg)
         {
         EnsureWindow();
         object obj = new int[0];
         SendVariantMessage(uMsg, IntPtr.Zero, ref obj);
         return (int[])obj;
         }

      /// <summary>
      /// No EnsureWindow here, but SendVariantMessage calls it, so a missing window still throws.
      /// </summary>
      public void SetBreakPoints(int uMsg, int[] v)
         {
         object obj = v;
         SendVariantMessage(uMsg, IntPtr.Zero, ref obj);
         }

      // ---------------------- ConnectFeatures -----------------------
      // Connects this instance to its internal window.
      //
      public void ConnectFeatures(bool setLanguage)
         {
         // Both checks matter: without a window the messages below would throw, and the flag keeps
         // the callback, sandbox and extension setup from being repeated by later calls such as
         // the one in SyncToCodeUnit.
         if (!featuresConnected && windowHandle != IntPtr.Zero)
            {
            // Set before any message is sent, so a call back into ConnectFeatures while these
            // messages run does nothing.
            featuresConnected = true;
            //
            // Connect this instance to its internal window.
            //
            using (ComVariantHandle callback =
               new ComVariantHandle(wrapperCallback))
               {
               SendMessage(1508, // SetWrapperPtr
                  IntPtr.Zero, callback.IntPtr);
               }
            //
            // Keep the sandboxed state and SandboxRules of this instance
            // in synch with its internal window's sandboxed state and
            // SandboxRules.
            //
            IntPtr pVar = Marshal.AllocCoTaskMem(24);
            // 24 bytes hold one native VARIANT in 32-bit and 64-bit processes; it is initialized
            // before the window writes to it, and cleared and freed once the value has been copied
            // out.
            NativeVariantHelper.VariantInit(pVar);
            SendMessage(1510, // SAFEGetSandboxed
               IntPtr.Zero, pVar);
            object sandboxed = Marshal.GetObjectForNativeVariant(pVar);
            NativeVariantHelper.VariantClear(pVar);
            Marshal.FreeCoTaskMem(pVar);
            // The window's answer must be a Hashtable or null, or the cast throws.
            sandbox.SetInstances((Hashtable)sandboxed);
            //
            // Get and save the version of the internal window, which
            // we consider the version of this instance.
            //
            string version = GetString(1368); // GetVersion
            // A leading lower-case v is stripped, so "vX" is stored as "X"; an empty string is
            // stored as it is.
            if (!string.IsNullOrEmpty(version)
               && version[0] == 'v')
               version = version.Substring(1);
            // Storing the version is what lets WrapValue work, since it returns null while the
            // version is null.
            basicLoader.ProtocolVersion = version;
            //
            // Tell the internal window that we use UTF-8 encoding.
            //
            ExecuteMethod(MethCode.AddExtension, new object[] { "$$Feature StoreUTF-8 True", null });
            // The second feature line is sent only when requested and when BasicLoader._le_() is
            // non-null; SyncToCodeUnit passes false.
            if (setLanguage && BasicLoader._le_() != null)
               {
               //
               // Tell the internal window that we're a WW.NET client.
               //
               ExecuteMethod(MethCode.AddExtension, new object[] { "$Feature WWB.NET True", null });
               }
            }
         }

      // ------------------ SendFlagMessage -------------------
      //
      public bool SendFlagMessage(int uMsg)
         {
         // The pending sheet is selected first for sheet messages, and any nonzero reply gives
         // true.
         SelectPendingSheet(uMsg);
         return SendMessage(uMsg) != IntPtr.Zero;
         }

      // ---------------- SendBoolMessage ------------------
      //
      public IntPtr SendBoolMessage(int uMsg, bool b)
         {
         SelectPendingSheet(uMsg);
         // Message 185 takes the flag in wParam; every other message takes it in lParam, with
         // wParam zero.
         if (uMsg == 185)
            return SendMessage(uMsg, new IntPtr(b ? 1: 0));
         else
            return SendMessage(uMsg, IntPtr.Zero, new IntPtr(b ? 1: 0));
         }

      // ---------------- ClearCaption ------------------
      //
      public void ClearCaption()
         {
         // After this the next kind 15 event in FireEventForKind fires CaptionChange, because
         // GetString always returns a non-null string.
         caption = null; // Zap caption
         }

      // --------------------- GetColor -----------------------
      //
      public Color GetColor(ColorPropertyCode color)
         {
         // The color code goes in wParam and the reply is a Win32 COLORREF, which
         // ColorTranslator.FromWin32 turns into a Color.
         IntPtr crefx = SendMessage(1314, // GetUserColor
            new IntPtr((int)color));
         return ColorTranslator.FromWin32(crefx.ToInt32());
         }

      // ----------------------- SetColor -----------------------
      //
      public IntPtr SetColor(ColorPropertyCode color, Color c)
         {
         // ToWin32 packs the color as a COLORREF for lParam and drops alpha.
         IntPtr crefx = new IntPtr(ColorTranslator.ToWin32(c));
         return SendMessage(1315, // SetUserColor
            new IntPtr((int)color), crefx);
         }

      // ------------------- LockMenus ---------------------
      //
      public void LockMenus()
         {
         menusLocked = true;
         }

      // ------------------ AreMenusLocked -------------------
      //
      public bool AreMenusLocked()
         {
         return menusLocked;
         }

      // -------------- SyncToCodeUnit ---------------
      //
      public void SyncToCodeUnit(CodeUnit cu)
         {
         // Order matters: the state value is read before the runtime library is switched off and
         // on with the code unit's callback pointer, and the code unit is set up with that earlier
         // value. ConnectFeatures then runs without the language feature and does nothing if this
         // window is already connected.
         using (HandleWrapper v =
            cu.GetCallbackPointer())
            {
            IntPtr stateValue = SendMessage(1504);
            SendMessage(1507, // RuntimeLibOff
               IntPtr.Zero, v._nj_);
            SendMessage(1506, // RuntimeLibOn
               IntPtr.Zero, v._nj_);
            cu.Setup(stateValue);
            ConnectFeatures(false);
            }
         }

      // ----------------- WrapValue --------------------
      //
      public object WrapValue(
         object value)
         {
         // Returns null until ConnectFeatures has stored a protocol version, so AddExtensionObject
         // calls made before then pass a null object to the window.
         if (basicLoader.ProtocolVersion == null)
            {
            return null;
            }
         else
            {
            IntPtr stateValue = SendMessage(1504); // GetLanguage
            // A new wrapper over the window's current state value does the conversion and is
            // disposed right after.
            using (ObjectWrapper cu =
               new ObjectWrapper(
                  basicLoader, stateValue))
               return cu._ei_(value);
            }
         }

      // ------------------- CreateWindow ----------------------
      //
      public void CreateWindow(int x, int y, int cx, int cy)
         {
         // PositionWindow supplies the handle; a window made here is not in design mode, which
         // changes wParam for icon and FileNew messages.
         windowHandle = basicLoader.PositionWindow(x, y, cx, cy);
         designMode = false;
         }

      // ---------------- ReleaseWindow ------------
      //
      public void ReleaseWindow(bool destroy)
         {
         // The window is destroyed only when asked and when the handle is live; in both cases the
         // features must be connected again afterwards.
         if (destroy && windowHandle != IntPtr.Zero)
            {
            NativeMethods.DestroyWindow(windowHandle);
            windowHandle = IntPtr.Zero;
            }
         featuresConnected = false;
         }

      // ------------------- Disconnect ------------------
      //
      // Clears this window from memory (so that it's in a state
      // like it was before Connect was called), and destroys the
      // window if the window was created by Connect.
      //
      private bool Disconnect()
         {
         if (!HasWindow())  // If window hasn't been created,
            return true; // there's nothing to do.

         if (disconnecting) // Resist reentrancy.
            return false;

         disconnecting = true;
         try
            {
            // Handlers run with disconnecting already true, so ExecuteMethod ignores or refuses
            // most calls they make and SetProperty refuses all of them.
            eventSink.Fire(EventCode.Disconnecting);
            // Message 1360 goes with wParam 2, and a zero reply is taken as destroyed, the only
            // case in which Disconnected fires. Shutdown sends the same message with no wParam.
            bool destroy =
               SendMessage(1360, new IntPtr(
                  2)) == IntPtr.Zero;

            if (destroy)
               eventSink.Fire(EventCode.Disconnected);
            //
            // Exercise the GC and the finalizer, to lessen the odds
            // that a leak will occur.
            //
            GC.Collect();
            GC.WaitForPendingFinalizers();
            return destroy; // True ==> Destroyed
            }
         finally
            {
            // Cleared even when an event handler throws, so later calls are not refused.
            disconnecting = false;
            }
         }

      // ----------------- GetFont ---------------
      //
      public Font GetFont()
         {
         IntPtr hFont = SendMessage(49); // DMP3_GETFONT
         Font rtn = null;
         // A zero handle gives null, not a default font.
         if (hFont != IntPtr.Zero)
            {
            try
               {
               // The copy keeps family, point size and style, so the returned Font does not depend
               // on the temporary font built from the handle, which is disposed here.
               using (Font read = Font.FromHfont(hFont))
                  rtn = new Font(read.FontFamily, read.SizeInPoints, read.Style);
               }
            catch // Do nothing
               {
               rtn = new Font("MS Shell Dlg 2", 10F);
               } 
            }
         return rtn;
         }

      // -------------------- SetFont ---------------------
      //
      public IntPtr SetFont(Font font)
         {
         EnsureWindow();
         IntPtr hFont = IntPtr.Zero;
         // With a null font the size message is skipped and WM_SETFONT gets a zero handle.
         if (font != null)
            {
            hFont = font.ToHfont();
            float sizePts = font.SizeInPoints;
            // The point size is rounded with Math.Round's default round-to-even rule, so 10.5
            // sends 10 and 11.5 sends 12; the multiplier is set only around the WM_SETFONT below
            // and reset to 0 just after it.
            SendMessage(1442, // SetTextSizeMult
               IntPtr.Zero, new IntPtr((int)Math.Round((double)sizePts)));
            }
         // lParam 1 asks the window to redraw, as WM_SETFONT defines.
         IntPtr rtn = SendMessage(48, // WM_SETFONT
            hFont, new IntPtr(1));
         SendMessage(1442, // SetTextSizeMult
            IntPtr.Zero, IntPtr.Zero);
         // FontChanged fires even when the font is null.
         eventSink.Fire(EventCode.FontChanged);
         return rtn;
         }

      // ------------------- AttachWindow ------------------
      //
      // Attaches this instance to an existing window.
      //
      public void AttachWindow(IntPtr handle, bool designmode)
         {
         // Unlike CreateWindow, the caller decides the design mode, and featuresConnected keeps
         // its current value.
         windowHandle = handle;
         designMode = designmode;
         }

      // -------------------- GetIcon -------------------
      //
      public Icon GetIcon(int uMsg)
         {
         IntPtr hIcon = SendMessage(uMsg);
         Icon rtn = null;
         if (hIcon != IntPtr.Zero)
            rtn = Icon.FromHandle(hIcon);
         return rtn;
         }

      // ---------------- SetIcon ----------------
      //
      public IntPtr SetIcon(
         int uMsg, Icon icon)
         {
         IntPtr hIcon = IntPtr.Zero;
         if (icon != null)
            hIcon = icon.Handle;
         // wParam is 1 in design mode, and 0 once CreateWindow has run or AttachWindow has passed
         // false.
         IntPtr WParam = designMode ? new IntPtr(1): IntPtr.Zero;
         return SendMessage(uMsg, WParam, hIcon);
         }

      // ------------- GetInt ----------
      //
      // Intended for methods that return an int not a Boolean.
      //
      public int GetInt(int uMsg)
         {
         // In a 64-bit process ToInt32 throws OverflowException if the reply does not fit in an
         // int.
         SelectPendingSheet(uMsg);
         return SendMessage(uMsg).ToInt32();
         }

      // ------------ SendIntMessage ------------
      //
      public IntPtr SendIntMessage(int uMsg, int i)
         {
         SelectPendingSheet(uMsg);
         return SendMessage(uMsg, IntPtr.Zero, new IntPtr(i));
         }

      // ----------- SendIntMessage -----------
      //
      public IntPtr SendIntMessage(int uMsg, IntPtr p, int i)
         {
         // This form lets the caller give wParam, as EvaluateVariant does with a VARIANT pointer.
         SelectPendingSheet(uMsg);
         return SendMessage(uMsg, p, new IntPtr(i));
         }

      /// <summary>
      /// GetWindowRect gives the outer rectangle in screen coordinates, so Left 100 and Right 400
      /// give Width 300; codes other than the four handled give 0.
      /// </summary>
      public int GetWindowRectPart(RectPartCode rectpart)
         {
         EnsureWindow();
         NativeMethods.RECT r = new NativeMethods.RECT();
         NativeMethods.GetWindowRect(windowHandle, ref r);
         switch (rectpart)
            {
         case RectPartCode.Height:
            return r.Bottom - r.Top;
         case RectPartCode.Left:
            return r.Left;
         case RectPartCode.Top:
            return r.Top;
         case RectPartCode.Width:
            return r.Right - r.Left;
         default:
            return 0;
            }
         }

      /// <summary>
      /// Only the chosen edge or size changes: with Left 100 and Right 400, setting Left to 150
      /// keeps the right edge, so MoveWindow gets x 150 and width 250, while setting Width to 200
      /// keeps Left and moves Right to 300. Other codes pass the same rectangle back.
      /// </summary>
      public void SetWindowRectPart(RectPartCode rectpart, int dim)
         {
         EnsureWindow();
         NativeMethods.RECT r = new NativeMethods.RECT();
         NativeMethods.GetWindowRect(windowHandle, ref r);
         switch (rectpart)
            {
         case RectPartCode.Height:
            r.Bottom = r.Top + dim;
            break;
         case RectPartCode.Left:
            r.Left = dim;
            break;
         case RectPartCode.Top:
            r.Top = dim;
            break;
         case RectPartCode.Width:
            r.Right = r.Left + dim;
            break;
         default:
            break;
            }
         // The last argument 1 asks MoveWindow to repaint.
         NativeMethods.MoveWindow(windowHandle,
            r.Left, r.Top, r.Right - r.Left, r.Bottom - r.Top, 1);
         }

      // ------------------- ReportError ------------------
      //
      // This method sets the Error variable of the internal window.
      //
      public bool ReportError(Error error)
         {
         // The error goes to the window as a VARIANT with wParam 1, and any nonzero reply is
         // returned as true.
         using (ComVariantHandle v =
            new ComVariantHandle(error))
            return SendMessage(1362, new IntPtr(1), v.IntPtr) != IntPtr.Zero;
         }

      // ---------------------- SelectPendingSheet ---------------------
      //
      // For the messages below, a sheet selected by SelectSheet is
      // passed on to the internal window first.
      //
      private int SelectPendingSheet(
         int uMsg)
         {
         // Only these messages act on a selected sheet. Any other message leaves the pending sheet
         // in place for a later message that does, and returns it so that callers storing the
         // result back keep it.
         switch (uMsg)
            {
         case 184:
         case 185:
         case 1281:
         case 1290:
         case 1298:
         case 1303:
         case 1385:
         case 1386:
         case 1396:
         case 1397:
         case 1398:
         case 1399:
         case 1544:
         case 1545:
            break;
         default:
            return pendingSheet;
            }
         // Example: after SelectSheet(2), message 1290 first sends 1348 with lParam 2, clears
         // pendingSheet and returns 2; a second sheet message then sends nothing extra and returns
         // 0.
         if (pendingSheet != 0)
            {
            int rtn = pendingSheet;
            pendingSheet = 0;
            SendMessage(1348, IntPtr.Zero, new IntPtr(rtn));
            return rtn;
            }
         return 0;
         }

      // ------------- SendMessage --------------
      //
      public IntPtr SendMessage(
         int uMsg)
         {
         // When BasicLoader.IsSupportedPlatform() is false the ANSI form is used, otherwise the
         // Unicode form; the three overloads differ only in which parameters are left at zero.
         if (!BasicLoader.IsSupportedPlatform())
            return SendAnsiMessage(uMsg);
         else
            return SendUnicodeMessage(uMsg);
         }

      // ------------ SendMessage -----------
      //
      public IntPtr SendMessage(
         int uMsg, IntPtr wParam)
         {
         if (!BasicLoader.IsSupportedPlatform())
            return SendAnsiMessage(uMsg, wParam);
         else
            return SendUnicodeMessage(uMsg, wParam);
         }

      // ------------- SendMessage -------------
      //
      public IntPtr SendMessage(
         int uMsg, IntPtr wParam, IntPtr lParam)
         {
         if (!BasicLoader.IsSupportedPlatform())
            return SendAnsiMessage(uMsg, wParam, lParam);
         else
            return SendUnicodeMessage(uMsg, wParam, lParam);
         }

      // -------------- SendAnsiMessage -------------
      //
      public IntPtr SendAnsiMessage(int uMsg)
         {
         // Each raw send checks the handle first, so a missing window raises an application error
         // instead of sending to a zero handle.
         EnsureWindow();
         return NativeMethods.SendMessageA(windowHandle, uMsg,
            IntPtr.Zero, IntPtr.Zero);
         }

      // -------------- SendUnicodeMessage ---------------
      //
      public IntPtr SendUnicodeMessage(int uMsg)
         {
         EnsureWindow();
         return NativeMethods.SendMessageW(windowHandle, uMsg,
            IntPtr.Zero, IntPtr.Zero);
         }

      // ---------------- SendAnsiMessage -------------
      //
      public IntPtr SendAnsiMessage(int uMsg, IntPtr wParam)
         {
         EnsureWindow();
         return NativeMethods.SendMessageA(windowHandle, uMsg,
            wParam, IntPtr.Zero);
         }

      // --------------- SendUnicodeMessage ---------------
      //
      public IntPtr SendUnicodeMessage(int uMsg, IntPtr wParam)
         {
         EnsureWindow();
         return NativeMethods.SendMessageW(windowHandle, uMsg,
            wParam, IntPtr.Zero);
         }

      // ---------------- SendAnsiMessage -------------
      //
      public IntPtr SendAnsiMessage(int uMsg, IntPtr wParam, IntPtr lParam)
         {
         EnsureWindow();
         return NativeMethods.SendMessageA(windowHandle, uMsg,
            wParam, lParam);
         }

      // --------------- SendUnicodeMessage ---------------
      //
      public IntPtr SendUnicodeMessage(int uMsg, IntPtr wParam, IntPtr lParam)
         {
         EnsureWindow();
         return NativeMethods.SendMessageW(windowHandle, uMsg,
            wParam, lParam);
         }

      // ------------------ SendVariantMessage -----------------
      //
      public IntPtr SendVariantMessage(int uMsg, IntPtr wParam, ref object obj)
         {
         EnsureWindow();
         // obj is passed by reference so the window can replace it with its answer, which
         // GetBreakPoints and GetObjectValue depend on.
         return NativeMethods.SendMessageV(windowHandle, uMsg,
            wParam, ref obj);
         }

      // --------------------- GetString ---------------------
      //
      public string GetString(
         int uMsg)
         {
         // Storing the result back keeps the sheet pending through the length query, so the second
         // SelectPendingSheet below selects it again for the text request. Example: pendingSheet 2
         // with message 1290 sends 1348 twice and leaves pendingSheet at 0; for a message outside
         // the list the value is stored back unchanged.
         pendingSheet = SelectPendingSheet(uMsg);
         if (!BasicLoader.IsSupportedPlatform())
            {
            // The first send returns the text length; for ANSI a length of 5 makes a 6-byte
            // buffer, wParam 6, and the first 5 bytes are decoded.
            IntPtr retv = SendAnsiMessage(uMsg);
            Int32 length = retv.ToInt32();
            byte[] text = new byte[length + 1];
            unsafe
               {
               fixed (byte* textPtr = text)
                  {
                  //
                  // Call SendMessage again since we now have a buffer
                  // (previously SendMessage was used to get the length
                  // of the text).
                  //
                  SelectPendingSheet(uMsg);
                  SendAnsiMessage(uMsg, new IntPtr(length + 1), new IntPtr(textPtr));
                  //
                  // Convert returned bytes to an unencoded string.
                  //
                  return Encoding.Default.GetString(text, 0, length);
                  }
               }
            }
         else
            {
            IntPtr retv = SendUnicodeMessage(uMsg);
            Int32 length = retv.ToInt32();
            // Here the length counts characters, so 5 makes a 12-byte buffer, wParam 6, and 10
            // bytes are decoded.
            byte[] text = new byte[(length + 1) * 2];
            unsafe
               {
               fixed (byte* textPtr = text)
                  {
                  //
                  // Call SendMessage again since we now have a buffer
                  // (previously SendMessage was used to get the length
                  // of the text).
                  //
                  SelectPendingSheet(uMsg);
                  SendUnicodeMessage(uMsg, new IntPtr(length + 1), new IntPtr(textPtr));
                  //
                  // Convert returned bytes to a Unicode string.
                  //
                  return Encoding.Unicode.GetString(text, 0, length * 2);
                  }
               }
            }
         }

      // ------------------- ExchangeString --------------------
      //
      // Exchanges a string with the internal window.
      //
      public string ExchangeString(
         int uMsg, string s)
         {
         // Storing the result back leaves the sheet of a listed message pending even after it has
         // been selected here, so the next sheet message selects it again.
         pendingSheet = SelectPendingSheet(uMsg);
         if (!BasicLoader.IsSupportedPlatform())
            {
            // Avoid memory-sharing problem by making buffer always
            // longer than it actually is
            s = s + "\0" + (new string(' ', 256));
            // The length counts characters of the padded text: "ab" becomes 259 characters, sent
            // as wParam, and the reply is read back from the same buffer and cut at its first NUL.
            Int32 length = s.Length;
            byte[] buffer = Encoding.Default.GetBytes(s);
            unsafe
               {
               fixed (byte* bPtr =  buffer)
                  {
                  SendAnsiMessage(uMsg, new IntPtr(length), new IntPtr(bPtr));
                  // 
                  // Convert unencoded string to a .NET string.
                  //
                  s = Encoding.Default.GetString(buffer, 0, length);
                  return s.Substring(0, s.IndexOf('\0'));
                  }
               }
            }
         else
            {
            // Avoid memory-sharing problem by making buffer always
            // longer than it actually is
            s = s + "\0" + (new string(' ', 256));
            Int32 length = s.Length;
            byte[] buffer = Encoding.Unicode.GetBytes(s);
            unsafe
               {
               fixed (byte* bPtr = buffer)
                  {
                  SendUnicodeMessage(uMsg, new IntPtr(length), new IntPtr(bPtr));
                  // 
                  // Convert Unicode string to a .NET string.
                  //
                  s = Encoding.Unicode.GetString(buffer, 0, length * 2);
                  // Here length counts characters, so the decoded byte range is length * 2, which
                  // matches the UTF-16 buffer size.
                  return s.Substring(0, s.IndexOf('\0'));
                  }
               }
            }
         }

      // -------------------- SendString -------------
      //
      // Sends a string to the internal window via a window message
      //
      public IntPtr SendString(
         int uMsg, string s)
         {
         // wParam is 1 only for FileNew (1304) on a window that is not in design mode; every other
         // message gets 0.
         int wParam = (uMsg == 1304 // FileNew
            && !designMode) ? 1 : 0;
         return SendString(uMsg, new IntPtr(wParam), s);
         }

      public IntPtr SendString(
         int uMsg, IntPtr wParam, string s)
         {
         SelectPendingSheet(uMsg);
         // A null or empty string sends no buffer and leaves lParam zero.
         if (s == null || s.Length == 0)
            return SendMessage(uMsg, wParam);
         else if (!BasicLoader.IsSupportedPlatform())
            {
            // The NUL terminator is added before encoding, in both branches, and the buffer stays
            // pinned only for the synchronous send, so the window has to copy anything it keeps
            // before returning.
            byte[] controlBytes = Encoding.Default.GetBytes(s + '\0');
            unsafe
               {
               fixed (byte* controlPtr = controlBytes)
                  {
                  return SendAnsiMessage(uMsg, wParam, new IntPtr(controlPtr));
                  }
               }
            }
         else
            {
            byte[] controlBytes = Encoding.Unicode.GetBytes(s + '\0');
            unsafe
               {
               fixed (byte* controlPtr = controlBytes)
                  {
                  return SendUnicodeMessage(uMsg, wParam, new IntPtr(controlPtr));
                  }
               }
            }
         }

      public int GetWindowStyle()
         {
         EnsureWindow();
         return NativeMethods.GetWindowLong(windowHandle, (int)ExKind.GWL_STYLE);
         }

      /// <summary>
      /// wParam is the mask and lParam the new bits: for style 0x10, setting sends (0x10, 0x10) and
      /// clearing sends (0x10, 0). The change goes through message 1308, unlike BorderStyle, which
      /// calls SetWindowLong.
      /// </summary>
      public void SetWindowStyleBit(int style, bool bSet)
         {
         SendMessage(1308, // SetStyle
            new IntPtr(style),
            new IntPtr(bSet ? style : 0));
         }

      // ----------------------- UpdateFileMenu -------------------
      //
      public void UpdateFileMenu()
         {
         EnsureWindow();
         // 0 when menus are not negotiated; otherwise 2 when the File menu is visible and 1 when
         // it is hidden.
         int action = !negotiateMenus ? 0: fileMenuVisible ? 2: 1;
         SendMessage(1426, IntPtr.Zero, new IntPtr(action));
         }

      // ---------------------- EnsureWindow ---------------------
      //
      public void EnsureWindow()
         {
         if (!HasWindow())
            ErrorRaiser.ThrowApplicationError(
               "Basic IDE's internal window has not been created.");
         }

      // ----------- IsWindowVisible -----------
      //
      public bool IsWindowVisible()
         {
         EnsureWindow();
         return NativeMethods.IsWindowVisible(windowHandle) != 0;
         }

      // ----------------- SetWindowVisible ------------
      //
      public void SetWindowVisible(bool visible)
         {
         EnsureWindow();
         NativeMethods.ShowWindow(windowHandle, visible ? 5: 0);
         }

      // ------------------- GetWindowState ------------
      //
      public System.Windows.WindowState GetWindowState()
         {
         EnsureWindow();
         // Maximized is checked first, and anything not minimized then counts as Normal, so
         // exactly one state is returned.
         if (NativeMethods.IsZoomed(windowHandle) != 0)
            return System.Windows.WindowState.Maximized;
         else if (NativeMethods.IsIconic(windowHandle) == 0)
            return System.Windows.WindowState.Normal;
         else
            return System.Windows.WindowState.Minimized;
         }

      // -------------------- SetWindowState -----------------
      //
      public void SetWindowState(
         System.Windows.WindowState windowstate)
         {
         EnsureWindow();
         // Normal and Maximized also bring the last active popup forward; Minimized does not, and
         // any other value does nothing.
         switch (windowstate)
            {
         case System.Windows.WindowState.Normal:
            NativeMethods.ShowWindow(windowHandle, 1);
            NativeMethods.SetForegroundWindow(NativeMethods.GetLastActivePopup(windowHandle));
            break;
         case System.Windows.WindowState.Minimized:
            NativeMethods.ShowWindow(windowHandle, 2);
            break;
         case System.Windows.WindowState.Maximized:
            NativeMethods.ShowWindow(windowHandle, 3);
            NativeMethods.SetForegroundWindow(NativeMethods.GetLastActivePopup(windowHandle));
            break;
            }
         }

      // --------- FireEventForKind ------------
      //
      public void FireEventForKind(
         IFire fire,
         int kind)
         {
         // Kinds not listed, such as 13, 14, 23 to 28, 30, 31 or anything above 40, fire nothing.
         // Kinds 5, 9, 10 and 15 also query the window, so they need a live one.
         switch (kind)
            {
         case 0:
            fire.Fire(EventCode.ErrorAlert, new object[] { });
            break;
         case 5:
            fire.Fire(EventCode.ErrorLog, new object[] { GetInt(1555) });
            break;
         case 1:
            fire.Fire(EventCode.Begin, new object[] { });
            break;
         case 2:
            fire.Fire(EventCode.End, new object[] { });
            break;
         case 3:
            fire.Fire(EventCode.Pause, new object[] { });
            break;
         case 4:
            fire.Fire(EventCode.Resume, new object[] { });
            break;
         case 6:
            fire.Fire(EventCode.ModalDialog, new object[] { true });
            break;
         case 7:
            fire.Fire(EventCode.ModalDialog, new object[] { false });
            break;
         case 8:
            fire.Fire(EventCode.Pending, new object[] { true });
            break;
         case 9:
            fire.Fire(EventCode.MacroBegin, new object[] { GetString(1387) });
            break;
         case 10:
            fire.Fire(EventCode.MacroEnd, new object[] { GetString(1387) });
            break;
         case 11:
            fire.Fire(EventCode.ModalIdeDialog, new object[] { true });
            break;
         case 12:
            fire.Fire(EventCode.ModalIdeDialog, new object[] { false });
            break;
         case 15:
            // Change fires before the caption is read, and CaptionChange follows only when the
            // text differs from the cached caption.
            fire.Fire(EventCode.Change);
            string newCaption = GetString(1312); // GetCaption
            if (newCaption != caption)
               {
               caption = newCaption;
               fire.Fire(EventCode.CaptionChange); // Now Change has finished
               }
            break;
         case 16:
            fire.Fire(EventCode.FontChanged);
            break;
         case 17:
            fire.Fire(EventCode.ShowWindow);
            break;
         case 18:
            fire.Fire(EventCode.DialogIdle);
            break;
         case 19:
            fire.Fire(EventCode.HandleError);
            break;
         case 20:
            fire.Fire(EventCode.FileMRUChange);
            break;
         case 21:
            fire.Fire(EventCode.DebugClear);
            break;
         case 22:
            fire.Fire(EventCode.SelChange);
            break;
         case 29:
            fire.Fire(EventCode.MenuCommandsEnableChanged);
            break;

         case 32:
         case 33:
         case 34:
         case 35:
         case 36:
         case 37:
         case 38:
         case 39:
         case 40:
            // Kinds 32 to 40 map to element values 0 to 8, so 35 becomes 3.
            IdeElementConstants eleKind = (IdeElementConstants)(
               kind - 32);
            fire.Fire(EventCode.IdeUpdate, new object[] { eleKind });
            break;
            }
         }

      // ------------ GetMacroValue -----------
      //
      public string GetMacroValue(
         string macro)
         {
         // Returns null for every macro, as do GetMacroText, GetMacroReplacement and
         // GetCurrentMacro below.
         return null;
         }

      // --------------- GetMacroText ----------------
      //
      public string GetMacroText(
         string macro)
         {
         return null;
         }

      // --------------- GetMacroReplacement -------------
      //
      public string GetMacroReplacement(
         string macro, string code)
         {
         return null;
         }

      public string GetCurrentMacro()
         {
         return null;
         }

      // ---------------- IsDisconnecting ------------
      //
      public bool IsDisconnecting()
         {
         return disconnecting;
         }

      // ---------------- HasWindow -------------
      //
      // This method returns True if the internal window is valid
      // (i.e. has been created already).
      //
      public bool HasWindow()
         {
         return windowHandle != IntPtr.Zero;
         }

      // ------------- ExecuteMethod ------------
      //
      public object ExecuteMethod(
         MethCode methCode, params object[] parms)
         {
         //
         // During Disconnect, only a few calls are allowed;
         // SendAppSyncMessage, SymbolInfo and Synchronize are ignored.
         //
         switch (methCode)
            {
         case MethCode.SendAppSyncMessage:
         case MethCode.SymbolInfo:
         case MethCode.Synchronize:
            if (disconnecting)
               return null;
            break;
         // These run during Disconnect too; Disconnect itself then returns false through its own
         // reentrancy check, and Shutdown returns 0 or -1 without sending a message.
         case MethCode.Disconnect:
         case MethCode.IsInitialized:
         case MethCode.Query:
         case MethCode.SelectSheet:
         case MethCode.Shutdown:
         case MethCode.Trace:
            break;
         default:
            if (disconnecting)
               ErrorRaiser.ThrowApplicationError(
                  "Operation not allowed during Disconnect.");
            break;
            }
         // Codes without a case below return null, as do cases that send but never set rtn, such
         // as Assign or RunFile.
         object rtn = null;
         switch (methCode)
            {
         case MethCode.ActivateWindow:
            BringToFront();
            break;
         case MethCode.AddExtension:
            {
            // Only AddExtension refreshes the sandbox extensions first; it passes its object as it
            // is, while the Object forms wrap theirs through WrapValue. Message 1300 carries the
            // text and 1280 the object, with wParam 1 for the WithEvents forms, and a zero reply
            // gives true.
            sandbox.RefreshExtensions();
            SendString(1300, (string)parms[0]);
            using (ComVariantHandle callback = new ComVariantHandle(parms[1]))
               rtn = SendMessage(1280, IntPtr.Zero, callback.IntPtr) == IntPtr.Zero;
            }
            break;
         case MethCode.AddExtensionObject:
            SendString(1300, (string)parms[0]);
            object wrappedObject = WrapValue(parms[1]);
            using (ComVariantHandle callback = new ComVariantHandle(wrappedObject))
               rtn = SendMessage(1280, IntPtr.Zero, callback.IntPtr) == IntPtr.Zero;
            break;
         case MethCode.AddExtensionObjectWithEvents:
            SendString(1300, (string)parms[0]);
            object wrappedEventObject = WrapValue(parms[1]);
            using (ComVariantHandle callback = new ComVariantHandle(wrappedEventObject))
               rtn = SendMessage(1280, new IntPtr(1), callback.IntPtr) == IntPtr.Zero;
            break;
         case MethCode.AddExtensionWithEvents:
            SendString(1300, (string)parms[0]);
            using (ComVariantHandle callback = new ComVariantHandle(parms[1]))
               rtn = SendMessage(1280, new IntPtr(1), callback.IntPtr) == IntPtr.Zero;
            break;
         case MethCode.AddImports:
            rtn = AddImports((string)parms[0]);
            break;
         case MethCode.AddReference:
         case MethCode.AddSafeReference:
         case MethCode.AddScriptableReference:
            {
            // parms holds the assembly, a space-separated imports string and, for AddReference,
            // the SandboxRules; a first argument that is not an Assembly gives false without any
            // message.
            rtn = false;
            Assembly assembly = parms[0] as Assembly;
            if (assembly != null)
               {
               //
               // Set the context.
               //
               SendString(1300, "#");
               // Message 1280 always goes with wParam 1 here, whichever of the three codes was
               // used.
               using (ComVariantHandle callback = new ComVariantHandle(assembly))
                  rtn = SendMessage(1280, new IntPtr(1), callback.IntPtr) == IntPtr.Zero;
               // Sandbox tracking and imports happen only when the window accepted the reference.
               if ((bool)rtn)
                  {
                  // A scriptable assembly is recorded as scriptable even when added with
                  // AddReference or AddSafeReference, and parms[2] is then not read.
                  if (methCode != MethCode.AddScriptableReference
                     && SandboxManager.IsScriptableAssembly(assembly))
                     methCode = MethCode.AddScriptableReference;
                  //
                  // Keep track of the references individually for SandboxRules.
                  //
                  switch (methCode)
                     {
                  case MethCode.AddReference:
                     sandbox.AddReference(assembly, (SandboxRules)parms[2]);
                     break;
                  case MethCode.AddSafeReference:
                     sandbox.AddSafeReference(assembly);
                     break;
                  case MethCode.AddScriptableReference:
                     sandbox.AddScriptableReference(assembly);
                     break;
                     }
                  //
                  // Import the namespaces.
                  //
                  AddImports((string)parms[1]);
                  }
               }
            }
            break;
         case MethCode.Assign:
            SendString(1299, (string)parms[0]); // Navigate
            SendString(1306, (string)parms[1]); // LoadText
            break;
         case MethCode.CloseSheet:
            // The sheet number goes in lParam, and a zero reply gives true.
            rtn = SendIntMessage(1355, (int)parms[0]) == IntPtr.Zero;
            break;
         case MethCode.CreateHandler:
            // Handler.ConvertToHandler turns the pointer returned by message 1319 into a handler
            // object.
            rtn = Handler.ConvertToHandler(basicLoader, SendString(1319, (string)parms[0]), eventSink);
            break;
         case MethCode.CreateHandlers:
            using (ComVariantHandle callback = new ComVariantHandle(parms[1]))
               {
               IntPtr pHandlers = IntPtr.Zero;
               IntPtr wParam = callback.IntPtr;
               if (wParam == IntPtr.Zero)
                  wParam = new IntPtr(1);
               pHandlers = SendString(1354, wParam, (string)parms[0]);
               rtn = Handlers.Convert(basicLoader, pHandlers, eventSink);
               }
            break;
         case MethCode.CreateInstance:
            // CreateInstance and ModuleInstance share message 1357: CreateInstance always sends
            // wParam 2, and ModuleInstance sends 1 or 0 from its flag.
            rtn = Instance.ConvertToInstance(basicLoader, SendString(1357, new IntPtr(2), (string)parms[0]), eventSink);
            break;
         case MethCode.Disconnect:
            rtn = Disconnect();
            break;
         case MethCode.Evaluate:
            // Evaluate, EvaluateObject and EvaluateVariant all set the expression with 1299 and
            // read the result with 1293; GetString reads it as text, lParam -1 returns an object
            // pointer, and lParam -2 fills the VARIANT passed in wParam.
            SendString(1299, (string)parms[0]);
            rtn = GetString(1293); // GetSymValue
            break;
         case MethCode.EvaluateObject:
            SendString(1299, (string)parms[0]);
            rtn = ComObject.ConvertToComObject(basicLoader, SendIntMessage(1293, -1), eventSink);
            break;
         case MethCode.EvaluateVariant:
            SendString(1299, (string)parms[0]);
            IntPtr pVar = Marshal.AllocCoTaskMem(24);
            NativeVariantHelper.VariantInit(pVar);
            SendIntMessage(1293, pVar, -2); // GetSymValue
            rtn = Marshal.GetObjectForNativeVariant(pVar);
            NativeVariantHelper.VariantClear(pVar);
            Marshal.FreeCoTaskMem(pVar);
            break;
         case MethCode.ExecuteMenuCommand:
            // ExecuteMenuCommand and IsMenuCommandEnabled share message 1344; lParam 1 is sent
            // only by ExecuteMenuCommand, and for both a nonzero reply gives true.
            rtn = SendMessage(1344, new IntPtr((int)parms[0]), new IntPtr(1)) != IntPtr.Zero;
            break;
         case MethCode.FindOrCreateProc:
            SendString(1356, (string)parms[0]);
            break;
         case MethCode.FindSheet:
            rtn = SendString(1351, (string)parms[0]).ToInt32();
            break;
         case MethCode.IndexFromLine:
            rtn = SendIntMessage(1400,
               (int)parms[0]).ToInt32();
            break;
         case MethCode.IndexFromPoint:
            // x fills the low 16 bits and y is shifted into the high bits, since << binds tighter
            // than |, so x 10 and y 3 give 10 + 196608 = 196618.
            rtn = SendIntMessage(1571,
               (int)parms[0] | (int)parms[1] << 16).ToInt32();
            break;
         case MethCode.IsMenuCommandChecked:
            rtn = SendMessage(1365, new IntPtr((int)parms[0])) != IntPtr.Zero;
            break;
         case MethCode.IsMenuCommandEnabled:
            rtn = SendMessage(1344, new IntPtr((int)parms[0])) != IntPtr.Zero;
            break;
         case MethCode.IsModuleLoaded:
            // IsModuleLoaded, LoadModule and UnloadModule all treat a zero reply as true.
            rtn = SendString(1353, (string)parms[0]) == IntPtr.Zero;
            break;
         case MethCode.LineFromIndex:
            rtn = SendIntMessage(1401,
               (int)parms[0]).ToInt32();
            break;
         case MethCode.LoadModule:
            rtn = SendString(1345, (string)parms[0]) == IntPtr.Zero;
            break;
         case MethCode.MacroCaption:
            rtn = ExchangeString(1384, (string)parms[0]);
            break;
         case MethCode.MacroCode:
            SendString(1579, (string)parms[0]);
            // Message 1579 goes out twice: first with the text, then through GetString to read the
            // reply.
            rtn = GetString(1579);
            break;
         case MethCode.MergeMenu:
            // parms[0] is the menu, parms[1] a flag, parms[2] to parms[4] the handlers and
            // parms[5] the control; the bar text and bitmap come from the window, and MultiSheet
            // comes through GetProperty.
            BasicIdeMenuItem.Merge(
               parms[5] as BasicIdeCtl,
               parms[0] as System.Windows.Controls.Menu,
               GetString(1434), // GetMenuBarText
               System.Drawing.Image.FromHbitmap(SendMessage(1435)), // GetMenuBarImage
               parms[2] as EventHandler,
               parms[3] as EventHandler,
               parms[4] as EventHandler,
               fileMenuVisible,
               helpMenuVisible,
               (bool)GetProperty(PropCode.MultiSheet),
               (bool)parms[1]);
            break;
         case MethCode.ModuleInstance:
            rtn = Module.ConvertToModule(
               basicLoader,
               SendString(1357, new IntPtr((bool)parms[1] ? 1 : 0), (string)parms[0]),
               eventSink);
            break;
         case MethCode.Query:
            // The query text goes first with 1562; the argument is copied into a native VARIANT
            // and sent with 1563 and wParam 1, and the reply pointer is converted before the
            // VARIANT is cleared and freed.
            SendString(1562, (string)parms[0]);
            IntPtr hVar = Marshal.AllocCoTaskMem(24);
            NativeVariantHelper.VariantInit(hVar);
            Marshal.GetNativeVariantForObject(parms[1], hVar);
            rtn = Result.ConvertToResult(basicLoader, SendMessage(1563, new IntPtr(1), hVar), eventSink);
            NativeVariantHelper.VariantClear(hVar);
            Marshal.FreeCoTaskMem(hVar);
            break;
         case MethCode.RemoveExtensions: // Remove specified, or remove all
            //
            // An empty string removes all references.
            //
            if (string.IsNullOrEmpty((string)parms[0]))
               sandbox.ClearExtensions();
            // The text, empty or not, is sent with 1300 before message 1352, and a zero reply
            // gives true.
            sandbox.RefreshExtensions();
            SendString(1300, (string)parms[0]); // Sheet
            rtn = SendMessage(1352) == IntPtr.Zero; // RemoveExtensions
            break;
         case MethCode.ReportError:
            rtn = ReportError(parms[0] as Error);
            break;
         case MethCode.RunFile:
            SendString(1296, (string)parms[0]);
            break;
         case MethCode.RunThis:
            SendString(1297, (string)parms[0]);
            break;
         case MethCode.SelectSheet:
            {
            // The count comes from the window, so with 3 sheets SelectSheet(4) or SelectSheet(0)
            // stores 0, cancels any pending sheet and returns false. 1347 is not a sheet message,
            // so reading it leaves the pending sheet alone.
            int nsheets = GetInt(1347); // GetSheetCount
            int sheet = (int)parms[0];
            if (sheet < 1 || sheet > nsheets)
               sheet = 0;
            pendingSheet = sheet;
            rtn = pendingSheet != 0;
            }
            break;
         case MethCode.SendAppSyncMessage:
            SendString(1586, new IntPtr((int)parms[1]), (string)parms[0]);
            break;
         case MethCode.SetMacroStale:
            SendString(1582, (string)parms[0]);
            break;
         case MethCode.Shutdown:
            // No window, or a Disconnect in progress, gives 0 without a message; a 0 while an
            // event is being handled becomes -1.
            rtn = HasWindow() && !disconnecting ? GetInt(1360) : 0;
            if (0 == (int)rtn && eventSink.EventDepth > 0)
               rtn = -1;
            break;
         case MethCode.SymbolInfo:
            // Builds tab-separated text: parms "obj", "Foo", 2, true give obj, a tab, -2, a tab,
            // Foo; false puts * in place of -. The same message then reads back the answer.
            string newanswer = (string)parms[0];
            newanswer += ((bool)parms[3] ? "\t-" : "\t*"); // Category
            newanswer += ((int)parms[2]).ToString() + "\t"; // Kind
            newanswer += (string)parms[1]; // Name
            SendString(1587, newanswer); // SymbolInfo
            rtn = GetString(1587);
            break;
         case MethCode.Synchronize:
            SendString(1560, new IntPtr((int)parms[1]), (string)parms[0]);
            break;
         case MethCode.SyntaxCheck:
            rtn = SendFlagMessage(1310); // CheckSyntax
            break;
         case MethCode.Trace:
            // A missing window drops the trace instead of throwing through EnsureWindow.
            if (HasWindow())
               SendIntMessage(1367, ((TraceData)parms[0]).CategoryValue);
            break;
         case MethCode.UnloadModule:
            rtn = SendString(1346, (string)parms[0]) == IntPtr.Zero;
            break;
            }
         return rtn;
         }

      // ----------------- GetObjectValue -------------
      //
      public object GetObjectValue(int uMsg)
         {
         EnsureWindow();
         // The placeholder object is replaced by whatever the window writes into the VARIANT.
         object obj = new object();
         SendVariantMessage(uMsg, IntPtr.Zero, ref obj);
         return obj;
         }

      // ---------------- GetProperty ----------------------
      //
      public object GetProperty(PropCode propCode)
         {
         // The descriptor supplies the get message and the fallback data used after the named
         // cases.
         PropertyDescriptor pd = PropertyRegistry.GetPropertyDefinition(propCode);
         int messid = pd.GetMessage;
         switch (propCode)
            {
         // Values kept in fields, such as this one, are answered without touching the window, so
         // they work before a window exists.
         case PropCode.BorderStyle:
            return borderStyle;
         case PropCode.BreakPoints:
            return GetBreakPoints(messid);
         case PropCode.Enabled:
            EnsureWindow();
            return NativeMethods.IsWindowEnabled(windowHandle) != 0;
         case PropCode.Error:
            Error error = new Error(this);
            // An Error built from this host with empty text is reported as null.
            if (string.IsNullOrEmpty(error.Text))
               return null;
            return error;
         case PropCode.FileMenuVisible:
            return fileMenuVisible;
         case PropCode.FileMRU:
            // The count comes from 1268 and entry i from message 1270 + i, so 3 entries read 1270,
            // 1271 and 1272.
            string[] ret = new string[GetInt(1268)];
            for (int i = 0; i < ret.Length; i++)
               ret[i] = GetString(1270 + i);
            return ret;
         case PropCode.Font:
            return GetFont();
         case PropCode.Handle:
            return windowHandle;
         case PropCode.HelpMenuVisible:
            return helpMenuVisible;
         case PropCode.InEvent:
            // A nonzero event depth gives true without asking the window; otherwise the window is
            // asked only if one exists.
            return eventSink.EventDepth > 0 || (HasWindow() && SendFlagMessage(messid));
         case PropCode.IsHandleCreated:
            return windowHandle != IntPtr.Zero;
         case PropCode.NegotiateMenus:
            return negotiateMenus;
         case PropCode.Run:
            return SendFlagMessage(messid);
         case PropCode.Sandboxed:
            return sandbox.Sandboxed;
         case PropCode.SandboxRules:
            return sandbox.Rules;
         case PropCode.LargeIcon:
         case PropCode.SmallIcon:
         case PropCode.TaskbarIcon:
            return GetIcon(messid);
         case PropCode.VirtualFileSystem:
            return virtualFileSystem;
         case PropCode.Visible:
            return IsWindowVisible();
         case PropCode.WindowState:
            return GetWindowState();
         default:
            // Fallback order is color, rectangle part, style bit, then the get message by kind; a
            // descriptor that matches none of these throws.
            if (pd.Color != ColorPropertyCode.None)
               return GetColor(pd.Color);
            else if (pd.RectPartValue != RectPartCode.None)
               return GetWindowRectPart(pd.RectPartValue);
            else if (pd.Style != 0)
               return ((GetWindowStyle() & pd.Style) != 0) ^ pd.Invert;
            else if (messid != 0)
               {
               // Any kind other than these four ends up in the throw below.
               switch (pd.Kind)
                  {
               case TypeCode.Boolean:
                  return SendFlagMessage(messid);
               case TypeCode.Int32:
                  return GetInt(messid);
               case TypeCode.String:
                  return GetString(messid);
               case TypeCode.Object:
                  return GetObjectValue(messid);
                  }
               }
            //
            // Include "property" in the caption to make it clear that
            // this is an error in FendaLin Basic.
            //
            ErrorRaiser.ThrowApplicationError(pd.PropertyName + " Property get is not supported.");
            return null;
            }
         }

      // --------------- SetProperty ---------------------
      //
      public void SetProperty(PropCode propCode, object newvalue)
         {
         // Unlike ExecuteMethod, every property set is refused while disconnecting.
         if (disconnecting)
            ErrorRaiser.ThrowApplicationError("Operation not allowed during Disconnect.");
         PropertyDescriptor pd = PropertyRegistry.GetPropertyDefinition(propCode);
         switch (propCode)
            {
         case PropCode.BorderStyle:
            {
            // The field is stored before EnsureWindow, so it keeps the new value even when there
            // is no window and the call throws.
            borderStyle = (BorderStyle)newvalue;
            EnsureWindow();
            int style = NativeMethods.GetWindowLong(windowHandle, (int)ExKind.GWL_STYLE);
            int exStyle = NativeMethods.GetWindowLong(windowHandle, (int)ExKind.GWL_EXSTYLE);
            // Both border bits are cleared first; FixedSingle then sets WS_BORDER, Fixed3D sets
            // WS_EX_CLIENTEDGE, and None leaves both off.
            style &= ~(int)(WindowStyles.WS_BORDER);
            exStyle &= ~(int)(ExWindowStyles.WS_EX_CLIENTEDGE);
            switch (borderStyle)
               {
            case BorderStyle.FixedSingle:
               style |= (int)WindowStyles.WS_BORDER;
               break;
            case BorderStyle.Fixed3D:
               exStyle |= (int)ExWindowStyles.WS_EX_CLIENTEDGE;
               break;
               }
            NativeMethods.SetWindowLong(windowHandle, (int)ExKind.GWL_STYLE, style);
            NativeMethods.SetWindowLong(windowHandle, (int)ExKind.GWL_EXSTYLE, exStyle);
            return;
            }
         case PropCode.BreakPoints:
            SetBreakPoints(pd.SetMessage, (int[])newvalue);
            return;
         case PropCode.Enabled:
            EnsureWindow();
            NativeMethods.EnableWindow(windowHandle, (bool)newvalue ? 1 : 0);
            return;
         case PropCode.FileMenuVisible:
            fileMenuVisible = (bool)newvalue;
            // The File menu is updated in the window at once, while HelpMenuVisible is only stored
            // and later read by MergeMenu.
            UpdateFileMenu();
            return;
         case PropCode.FileMRU:
            string[] entries = (string[])newvalue;
            EnsureWindow();
            // Entries are sent from the last to the first, so the first array entry is added last,
            // one per MRU slot; a slot past the end of the array gets an empty entry.
            for (int i = GetInt(1268); i >= 1; i--)
               SendString(1279, i <= entries.Length ? entries[i - 1] : "");
            return;
         case PropCode.Font:
            SetFont((Font)newvalue);
            return;
         case PropCode.HelpMenuVisible:
            helpMenuVisible = (bool)newvalue;
            return;
         case PropCode.NegotiateMenus:
            // When menus are locked, control breaks out to the descriptor path below instead of
            // storing the value.
            if (!menusLocked)
               {
               negotiateMenus = (bool)newvalue;
               return;
               }
            break;
         case PropCode.Sandboxed:
            sandbox.Sandboxed = (bool)newvalue;
            // This ends with break, not return, so after the sandbox flag and the "*" import the
            // descriptor path below also runs for this property.
            AddImports("*");
            break;
         case PropCode.SandboxRules:
            // A null value is replaced by new rules, which are connected to the sandbox before the
            // extensions are refreshed and the imports sent again.
            sandbox.Rules = (SandboxRules)newvalue ?? new SandboxRules();
            sandbox.Rules.Connect(sandbox); // Allow SandboxRules to talk to SandboxHandler
            sandbox.RefreshExtensions();
            AddImports("*");
            return;
         case PropCode.LargeIcon:
         case PropCode.SmallIcon:
         case PropCode.TaskbarIcon:
            SetIcon(pd.SetMessage, (Icon)newvalue);
            return;
         case PropCode.VirtualFileSystem:
            // The shared wrapper is first detached from the old file system; message 1575 with no
            // pointer clears it in the window, and with the wrapper as a VARIANT it sets it.
            if (virtualFileSystem != null)
               virtualFileSystemWrapper.VirtualFileSystem = null;
            virtualFileSystem = (IVirtualFileSystem)newvalue;
            if (virtualFileSystem == null)
               SendMessage(1575); // SetVirtualFileSystem -- clear it
            else
               {
               virtualFileSystemWrapper.VirtualFileSystem = virtualFileSystem;
               using (ComVariantHandle callBack = new ComVariantHandle(virtualFileSystemWrapper))
                  SendMessage(1575, IntPtr.Zero, callBack.IntPtr);
               }
            return;
         case PropCode.Visible:
            SetWindowVisible((bool)newvalue);
            return;
         case PropCode.WindowState:
            SetWindowState((System.Windows.WindowState)newvalue);
            return;
         default:
            break;
            }
         // Same fallback order as GetProperty; for a style bit, Invert flips the value before it
         // is sent.
         if (pd.Color != ColorPropertyCode.None)
            SetColor(pd.Color, (Color)newvalue);
         else if (pd.RectPartValue != RectPartCode.None)
            SetWindowRectPart(pd.RectPartValue, (int)newvalue);
         else if (pd.Style != 0)
            SetWindowStyleBit(pd.Style, (bool)newvalue ^ pd.Invert);
         else
            {
            // Object-kind properties and descriptors without a set message end in the throw.
            if (pd.SetMessage != 0)
               {
               switch (pd.Kind)
                  {
               case TypeCode.Boolean:
                  SendBoolMessage(pd.SetMessage, (bool)newvalue);
                  return;
               case TypeCode.Int32:
                  SendIntMessage(pd.SetMessage, (int)newvalue);
                  return;
               case TypeCode.String:
                  SendString(pd.SetMessage, (string)newvalue);
                  return;
                  }
               }
            ErrorRaiser.ThrowApplicationError(pd.PropertyName + " Property set is not supported.");
            }
         }

      public void Dispose()
         {
         Dispose(true);
         // Suppressing finalization stops the finalizer from removing the memory pressure a second
         // time.
         GC.SuppressFinalize(this);
         }

      protected virtual void Dispose(bool disposing)
         {
         // Only an explicit Dispose releases the callback; the finalizer path only removes the
         // pressure. Running it a second time is a no-op because the callback is set to null.
         if (disposing && wrapperCallback != null)
            {
            wrapperCallback.Dispose();
            wrapperCallback = null;
            GC.RemoveMemoryPressure(100000);
            }
         else if (!disposing)
            GC.RemoveMemoryPressure(100000); // finalized without Dispose
         }
      }
   }
