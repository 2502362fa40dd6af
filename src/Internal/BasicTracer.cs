/*
 * Loads a native runtime library for the first live instance, binds its exports to static
 * delegates, and writes indented, time-stamped trace lines for each instance. The first
 * constructor searches several directories, loads the library, looks up exports by decoded names,
 * binds each one it finds and, when the bootstrap export exists, calls it with a loader object.
 * The library handle, delegates and instance count are shared statics guarded by SyncRoot. Each
 * instance keeps its own reference count, trace depth, deferral buffer and pipe. Trace text flows
 * through Log, which buffers while deferred and otherwise sends each line to the event sink and
 * the named pipe; when the instance count falls to zero the delegates are cleared and the library
 * is freed.
 */
namespace FendaLin.Basic.Internal;
using System.IO;
using System.IO.Pipes;
using System.Diagnostics;
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections;
using System.Security.Principal;

/// <summary>
/// Loads the native runtime library and binds its entry points
/// Every instance holds the library; the last one to be disposed frees it
/// Also writes trace output to DebugTrace listeners and the trace pipe
/// </summary>
internal class BasicTracer : IDisposable
{
  /// <summary>
  /// Delegate types mirror the native export signatures; strings marshal as UTF-16 pointers, and
  /// RunSecure returns its text as a BSTR by reference.
  /// </summary>
  private delegate void ShutdownCallback();
  private delegate void ResetCallback();
  /// <summary>
  /// Called once with a null buffer and max 0 to get a size, then again with a buffer of that size
  /// (see ConnectPipe).
  /// </summary>
  private unsafe delegate int TraceInfoWriterCallback([MarshalAs(UnmanagedType.LPWStr)] string tag, [MarshalAs(UnmanagedType.LPWStr)] string data, byte* buffer, int max);
  private delegate int QueryEnabledCallback();
  private delegate void InitializeNetRuntimeCallback(int netver100, [MarshalAs(UnmanagedType.LPWStr)]string platformname, [MarshalAs(UnmanagedType.LPWStr)]string appname, IntPtr pNetUtil);
  private delegate int ReadErrorInfoCallback(ref object data);
  private delegate bool OwnerResultCallback(IntPtr hwndOwner, int result);
  private delegate int QueryStatusCallback(ref Guid secretguid, ref Guid actionguid, ref Guid platformguid);
  private delegate IntPtr AcquireHandleCallback(ref Guid secretguid, ref Guid actionguid, ref Guid platformguid, IntPtr pNotUsed1, IntPtr pNotUsed2);
  private delegate IntPtr PlaceWindowCallback(int x, int y, int cx, int cy);
  private delegate void SetIconsCallback(int create, ref Guid secretguid, ref Guid actionguid, ref Guid platformguid, IntPtr hIconLarge, IntPtr hIconSmall, IntPtr hIconTaskbar, IntPtr pNotUsed1, IntPtr pNotUsed2);
  private delegate int RunSecureCallback(int ifunc, [MarshalAs(UnmanagedType.LPWStr)]string password, [MarshalAs(UnmanagedType.LPWStr)]string data, [MarshalAs(UnmanagedType.BStr)]ref string result);
  private delegate int FlagGetterCallback();
  private delegate void FlagSetterCallback(int ignore);

  /// <summary>
  /// Shared by every instance, null until bound in the first constructor and reset to null when the
  /// library is freed; most wrappers test for null and fall back to zero, false or null.
  /// </summary>
  private static QueryStatusCallback queryStatus;
  private static SetIconsCallback setIcons;
  private static RunSecureCallback runSecure;
  private static FlagGetterCallback getKeepLoaded;
  private static FlagSetterCallback setKeepLoaded;
  private static AcquireHandleCallback acquireHandle;
  private static PlaceWindowCallback placeWindow;
  private static OwnerResultCallback ownerResult;
  private static QueryEnabledCallback queryEnabled;
  private static TraceInfoWriterCallback writeTraceInfo;
  private static ReadErrorInfoCallback readErrorInfo;
  private static ShutdownCallback shutdown;
  /// <summary>
  /// Computed once at type initialisation from the sign of GetVersion.
  /// </summary>
  private static bool supportedPlatform = NativeMethods.GetVersion() >= 0;
  /// <summary>
  /// Starts at 1 in the constructor, rises with AddRef and falls with Release; Dispose cleans up
  /// only at 0 and then sets -1, so cleanup runs once.
  /// </summary>
  private int refCount; // 0, -1, 1+
  private IFire eventSink;
  private string protocolVersion;
  /// <summary>
  /// Counts live instances under SyncRoot; only the 0 to 1 step loads the library and only the 1 to
  /// 0 step in Dispose frees it.
  /// </summary>
  private static int instanceCount;
  private static string dllPath;
  private static IntPtr dllHandle;
  private int comObjectCount;
  /// <summary>
  /// Each instance takes the next id; Dispose steps this back only when the disposed instance holds
  /// the newest id, so with ids 1 and 2 live, disposing 2 lets the next instance reuse 2.
  /// </summary>
  private static int lastTraceId;
  private int traceId;
  /// <summary>
  /// Set when the library search begins; CreateLinePrefix prints seconds elapsed since then.
  /// </summary>
  private static System.DateTime startTime;
  /// <summary>
  /// Holds the flag while no setter export is bound; Dispose saves it before unloading and the next
  /// load reapplies it.
  /// </summary>
  private static bool keepLoaded;
  public static object SyncRoot = new object();
  public TraceConstants TraceFlags;
  /// <summary>
  /// Nesting counter; BeginScope reports tracing only while it is zero.
  /// </summary>
  private int suppressCount;
  private int depth;
  /// <summary>
  /// While above zero, Log appends to deferred instead of emitting.
  /// </summary>
  private int deferCount;
  private ArrayList deferred;
  private NamedPipeClientStream pipe;
  /// <summary>
  /// Makes ConnectPipe try at most once per instance, whether or not the attempt succeeds.
  /// </summary>
  private bool pipeUntried = true;
  
  public BasicTracer(IFire fire)
  {
    // Serialises library loading against other constructors and against unloading in Dispose.
    lock(SyncRoot)
    {
      refCount = 1;
    
      eventSink = fire;
      traceId = ++lastTraceId;
      
      // Post-increment, so only the instance that finds the count at zero runs the load and bind
      // sequence.
      if(instanceCount++ == 0)
      {
        deferCount++; // buffer trace output until the library has been loaded
        startTime = System.DateTime.Now;
        bool arm64ec = false;
        
        // Each pass tries every candidate directory; the loop is left by break once a handle is
        // obtained.
        while(true)
        {
          string sdll = NativeHelpers.GetRuntimeDllName(arm64ec);
           
          // Candidate directories in priority order; each is joined directly to the file name, so
          // it must end with a separator, and null or empty entries are skipped.
          string[] lsloc = new string[]{Util.GetDllDir_(), NativeHelpers.GetAppDirectory(), NativeHelpers.GetRegisteredInstallPath( "redist\\"), NativeHelpers.GetAllInstallPath("e", arm64ec) };
            
          foreach(string sloc in lsloc)
          {
            if(sloc != null && sloc.Length > 0)
            {
              dllPath = sloc + sdll;

              if(System.IO.File.Exists(dllPath)) // file exists 
              {
                // 0x8000  Don't display a dialogue if the file fails to open
                // 1       Don't display a dialogue on critical errors
                if(IntPtr.Size == 8)
                {
                  // The previous mode is returned and restored right after loading, so the change
                  // covers only this LoadLibrary call.
                  uint oldmode = NativeMethods.SetErrorMode(0x8000 | 1);                
                  dllHandle = NativeMethods.LoadLibrary(dllPath);
                  NativeMethods.SetErrorMode(oldmode);
                }
                else
                {
                  dllHandle = NativeMethods.LoadLibrary(dllPath);
                }
                
                // The first directory that yields a handle wins; later candidates are not tried.
                if(dllHandle != IntPtr.Zero) break;
                
                // Logged while deferCount is raised, so the line is buffered until the library is
                // loaded.
                Log(FormatLine(" ", null, "*DllNotLoaded \"" + dllPath+ "\"", false));
              }
            }
          }
          
          if(dllHandle != IntPtr.Zero) break;
          
          if(NativeHelpers.IsRunningOnArm64())
          {
            // On Arm64 the cache is reset to false and the whole search runs once more for the
            // x64 library; if that fails too, the next pass takes the branch below and throws.
            NativeHelpers.ResetArm64Cache();
          }
          else
          {
            --instanceCount; // allow multiple ctor attempts
            // The message names the first non-empty of the first two candidate directories and
            // lists its files, for example " a.dll, b.dll".
            string sloc = lsloc[0];
            if(string.IsNullOrEmpty(sloc)) 
            {
              sloc = lsloc[1];
            }
            StringBuilder message = new StringBuilder();
            message.Append("Can't find " + sdll + " in ");
            DirectoryInfo dir = new DirectoryInfo(sloc);
            message.Append(dir.FullName);
            message.Append(" which contains:");

            string spre = " ";
            foreach(FileInfo file in dir.GetFiles())
            {
              message.Append(spre + file.Name);
              spre = ", ";
            }
            
          NativeHelpers.ThrowApplicationError(message.ToString());
          }
        }
        
        // Still buffered; the decrement that follows lets the next Log call flush every buffered
        // line in order.
        Log(FormatLine(" ", null, "*DllLoaded \"" + dllPath + "\"", false));

        deferCount--;
      
        // Export names in a fixed index order that the bindings below rely on; index 7 is null and
        // gets no lookup.
        string[] ls = new string[]
        {
          NativeHelpers.DecodeString("Bw4NBAo4LDY2KBJiZg==" ),
          NativeHelpers.DecodeString("BBUYBxwxOTkhZGUQZmA=" ),
          NativeHelpers.DecodeString("HA0AHw4hKys5Lw0hLiIiKyAVNCQXZg=="),
          NativeHelpers.DecodeString("HA0AHw4hKys5Lw0hLiIiKyABNCQXYg=="),
          NativeHelpers.DecodeString("HwIXHAc3IyY8LAkkKCgbITklEmFk" ),
          NativeHelpers.DecodeString("FwQJFA8/Ky40JA01ITcqJigpPz8LNDA7PyYSYmI="),
          NativeHelpers.DecodeString("GwgFGBMkNg8lLwchLiYKeGI=" ),
          null,
          NativeHelpers.DecodeString("GhMQGRIoLDUePCMvOiALcg=="),
          NativeHelpers.DecodeString("GxIRGAguMTcIIjoBLT0KemI=" ),
          NativeHelpers.DecodeString("GhMQGQkhMAYoOgwrOzwLeg=="),
          NativeHelpers.DecodeString("BA0OBxg7KRgyJjAQZmA=" ),
          NativeHelpers.DecodeString("BQwPBhI+LykXISI+JBdg" ),
          NativeHelpers.DecodeString("BQwPBhowGSs3PSQiZBdk" ),
          NativeHelpers.DecodeString("GhMQGQUvLTYYPyoZGQ4Leg==" ),
        };
        
        // Entries stay IntPtr.Zero for the null name and for any export GetProcAddress cannot
        // find.
        IntPtr[] lp = new IntPtr[ls.Length];

        for(int ix = 0; ix < ls.Length; ix++)
        {
          if(ls[ix] != null)
          {
            // On 32-bit the name is looked up exactly as decoded.
            if(IntPtr.Size == 8)
            {
              ls[ix] = ls[ix].Substring(1); // chop off '_'
              ls[ix] = ls[ix].Split(new char[]{'@'}, 2)[0]; // truncate
            }
            
            lp[ix] = NativeMethods.GetProcAddress(dllHandle, ls[ix]);
          }
        }

        // Each binding is conditional, so an absent export leaves its delegate null and its
        // wrapper returns a neutral result.
        if(lp[ 0] != IntPtr.Zero) queryStatus = (QueryStatusCallback)Marshal.GetDelegateForFunctionPointer(lp[ 0], typeof(QueryStatusCallback));
        if(lp[ 1] != IntPtr.Zero) runSecure = (RunSecureCallback)Marshal.GetDelegateForFunctionPointer(lp[ 1], typeof(RunSecureCallback));
        if(lp[ 2] != IntPtr.Zero) getKeepLoaded = (FlagGetterCallback)Marshal.GetDelegateForFunctionPointer(lp[ 2], typeof(FlagGetterCallback));
        if(lp[ 3] != IntPtr.Zero) setKeepLoaded = (FlagSetterCallback)Marshal.GetDelegateForFunctionPointer(lp[ 3], typeof(FlagSetterCallback));
        if(lp[ 4] != IntPtr.Zero) acquireHandle = (AcquireHandleCallback)Marshal.GetDelegateForFunctionPointer(lp[ 4], typeof(AcquireHandleCallback));
        if(lp[ 5] != IntPtr.Zero) placeWindow = (PlaceWindowCallback)Marshal.GetDelegateForFunctionPointer(lp[ 5], typeof(PlaceWindowCallback));
        if(lp[ 6] != IntPtr.Zero) setIcons = (SetIconsCallback)Marshal.GetDelegateForFunctionPointer(lp[ 6], typeof(SetIconsCallback));
        // not used = 7
        if(lp[ 8] != IntPtr.Zero) ownerResult = (OwnerResultCallback)Marshal.GetDelegateForFunctionPointer(lp[ 8], typeof(OwnerResultCallback));
        // The bootstrap export is not stored; it is called once here and the delegate is dropped.
        if(lp[ 9] != IntPtr.Zero)
        {
          string sserviceTypeFullName = Util.GetCurrentServiceTypeFullName_();
          using(ComHandle loaderHandle = new ComHandle(new NetLoader()))
          {
            InitializeNetRuntimeCallback bstrap = (InitializeNetRuntimeCallback)Marshal.GetDelegateForFunctionPointer(lp[ 9], typeof(InitializeNetRuntimeCallback));  
            
            // Major version times 100, so major 8 gives 800, while major 4 is reported as 480.
            int net100Version = NativeHelpers.GetVersionMajor() * 100;
            if(net100Version == 400) net100Version = 480;
            
            // Called once per library load, while loaderHandle still holds the loader object; it is
            // disposed right after the call returns.
            bstrap(net100Version, NativeHelpers.GetProductVersionName(), sserviceTypeFullName, loaderHandle.IntPtr);
          }
        }
        
        if(lp[10] != IntPtr.Zero) queryEnabled = (QueryEnabledCallback)Marshal.GetDelegateForFunctionPointer(lp[10], typeof(QueryEnabledCallback));
        if(lp[11] != IntPtr.Zero) writeTraceInfo = (TraceInfoWriterCallback)Marshal.GetDelegateForFunctionPointer(lp[11], typeof(TraceInfoWriterCallback));
        if(lp[12] != IntPtr.Zero) readErrorInfo = (ReadErrorInfoCallback)Marshal.GetDelegateForFunctionPointer(lp[12], typeof(ReadErrorInfoCallback));
        if(lp[13] != IntPtr.Zero) shutdown = (ShutdownCallback)Marshal.GetDelegateForFunctionPointer(lp[13], typeof(ShutdownCallback));

        // Reapplies the flag saved at the last unload, through the setter export when it is bound
        // and otherwise back into the static field.
        KeepLoaded = keepLoaded;
        try
        {
          // Loads the library again by path with the auto-free flag set; any exception is ignored.
          NativeMethods.CoLoadLibrary(dllPath, 1);
        }
        catch
        {}
      }
    }
  }
  
  /// <summary>
  /// Dispose(false) skips the cleanup branch; the try/catch keeps the finalizer thread from
  /// throwing.
  /// </summary>
  ~BasicTracer()
  {
    try
    {
      Dispose(false);
    }
    catch
    {}
  }

  /// <summary>
  /// Not locked; each AddRef must be matched by a Release before cleanup can run.
  /// </summary>
  public void AddRef() // increment reference count that stops us shutting down
  {
    refCount++;
  }

  /// <summary>
  /// The count changes even when ownertype is null; a trace line is written only when the Internal
  /// flag is set and tracing is not suppressed.
  /// </summary>
  public void TrackComObject(Type ownertype, int delta) // +-1
  {
    comObjectCount += delta;
    if(ownertype != null)
    {
      using(TraceScope scope = BeginScope(TraceConstants.Internal, true))
      {
        if(scope.Tracing)
        {
          string sfuncname = ownertype.Name + (delta > 0 ? ".New" : ".Dispose");
          TraceEnter(sfuncname);
          LogOutput("ComObjectCount", comObjectCount, false);
        }
      }
    }
  }

  /// <summary>
  /// The temporary instance triggers loading and binding if no other instance exists; the result is
  /// false when the export is absent, otherwise true for any non-zero native return.
  /// </summary>
  public static bool CallSecure(int ifunc, string password, string data, ref string result)
  {
    using(new BasicTracer(null))
    {
      if(runSecure == null) return false;
      return runSecure(ifunc, password, data, ref result) != 0;
    }
  }

  public string ProtocolVersion
  {
    set
    {
      // Accepted only if the first five characters match "10.60" and the first nine compare at or
      // above "10.60.001"; for example "10.60.002x" stores "10.60.002", while "10.61.000" and
      // "10.60.000" are rejected.
      if(value != null && value.Length >= 9 && (string.Compare(value.Substring(0, 5), "10.60.001".Substring(0, 5)) == 0))
      {
        if(string.Compare(value.Substring(0, 9), "10.60.001") >= 0) // minor version equal or greater than now
        {
          protocolVersion = value.Substring(0, 9);
          return;
        }
      }
      // On rejection, a line naming the library file, the given value and this assembly's file and
      // version is logged, and the stored value is cleared.
      string sdll = Path.GetFileName(dllPath);
      string sassembly = Path.GetFileName(typeof(BasicTracer).Assembly.Location);
      Log(FormatLine(" ** ", "VersionControl", (sdll + " (" + value + ") is not compatible with " + sassembly + " (" + typeof(BasicTracer).Assembly.GetName().Version + ")"), false));
      protocolVersion = null;
    }
    get
    {
      return protocolVersion;
    }
  }

  public FendaLin.Basic.Callbacks.Internal.ComHandle CreateComObject(int action, Guid secret)
  {
    // Action 1 passes an empty secret so that a new one is requested; other actions pass the
    // caller's secret.
    Guid secretg = action == 1 ? new Guid() : secret; // ask for new secret
    Guid actiong = GetActionGuid(action);
    Guid platformg = GetPlatformGuid(action);
    // A zero handle means the action is not available, and null is returned.
    IntPtr pHostUI = acquireHandle(ref secretg, ref actiong, ref platformg, IntPtr.Zero, IntPtr.Zero);
    
    if(pHostUI == IntPtr.Zero) // system doesn't support this action
    {
      return null;
    }
    
    // Connects the trace pipe before the handle is wrapped, at most once per instance.
    ConnectPipe(); // see what Trace want

    return new FendaLin.Basic.Callbacks.Internal.ComHandle(this, pHostUI);
  }

  public TraceScope BeginScope(TraceConstants trace, bool enabled = true)
  {
    // Tracing is on only when nothing is suppressed and the category bits overlap TraceFlags.
    return new TraceScope(this, suppressCount == 0 && (trace & TraceFlags) != 0, enabled);
  }

  public IntPtr PositionWindow(int x, int y, int cx, int cy)
  {
    return placeWindow == null ? IntPtr.Zero : placeWindow(x, y, cx, cy);
  }

  public void Log(string text)
  {
    // Buffered lines are flushed in order before the new line, so output order is preserved across
    // a deferral.
    if(deferCount > 0)
    {
      if(deferred == null) deferred = new ArrayList();
      deferred.Add(text);
    }
    else
    {
      if(deferred != null) // flush buffer
      {
        foreach(string s in deferred) Emit(s);
        deferred = null;
      }
      Emit(text);
    }
  }

  private void Emit(string text)
  {
    // Listeners receive the line only when some trace flag is set and a sink is attached; the pipe
    // gets it either way.
    if(TraceFlags != TraceConstants.None && eventSink != null)
    {
      eventSink.Fire(EventCode.DebugTrace, new object[] { text });  // sends the event to DebugTrace listeners
    }
    WriteToPipe(text);
  }

  private void WriteToPipe(string text)
  {
    if(pipe != null)
    {
      // Lines are sent as UTF-16 with CRLF terminators.
      var bytes = System.Text.Encoding.Unicode.GetBytes(text + "\r\n");
      try
      {
        pipe.Write(bytes, 0, bytes.Length);
      }
      catch // may throw an exception if shutting down at the same time
      {
        // After a write failure the pipe is closed and later writes do nothing.
        DisconnectPipe();
      }
    }
  }

  public NamedPipeClientStream GetPipeStream()
  {
    return pipe;
  }

  /// <summary>
  /// Goes through the native getter and setter when they are bound; otherwise it reads and writes
  /// the static field.
  /// </summary>
  public static bool KeepLoaded
  {
    set
    {
      if(setKeepLoaded != null) setKeepLoaded(value ? 1 : 0);
      else keepLoaded = value;
    }
    get
    {
      return getKeepLoaded == null ? keepLoaded : getKeepLoaded() != 0;
    }
  }

  public bool IsDetached
  {
    get
    {
      return eventSink == null;
    }
  }
  
  public static bool IsSupportedPlatform()
  {
    return supportedPlatform;
  }

  public void Detach()
  {
    eventSink = null;  // essential to break circular references
  }

  public int ComObjectTotal
  {
    get
    {
      return comObjectCount;
    }
  }

  /// <summary>
  /// When the count reaches zero, Dispose runs the real cleanup.
  /// </summary>
  public void Release() // decrement reference count, dispose when it reaches zero
  {
    if(--refCount == 0)
    {
      Dispose();
    }
  }

  /// <summary>
  /// Actions 1, 2 and 3 map to fixed GUIDs; any other action gets an empty GUID.
  /// </summary>
  static Guid GetActionGuid(int action)
  {
    return action == 1
      ? new Guid(NativeHelpers.DecodeString("CEtHSTVHNzBLV09LTk5QSFAAWE0lVSRVRlJfUCktLl1kYGERZys="))
      : action == 2
        ? new Guid(NativeHelpers.DecodeString("CEQwMkBHNExJV0o9PElQSFBRUk0mVCdVRlheUVgqWFoQYRQVZis="))
        : action == 3
          ? new Guid(NativeHelpers.DecodeString("CDZGNEFOMU09V01OPT1QSAVTAk1eJFMgRllZWytXXlxrZGJhZys="))
          : new Guid();
    
  }

  /// <summary>
  /// Only actions 2 and 3 carry a platform GUID; all others pass an empty one.
  /// </summary>
  static Guid GetPlatformGuid(int action)
  {
    return action == 2 || action == 3
      ? new Guid(NativeHelpers.DecodeString("CDNGQ0ZBTEY/Vz9ASj1QSCIhUE0lJFJdRl8tXCxWK1UWEBRnFCs="))
      : new Guid();
    
  }

  public bool IsEnabled()
  {
    return queryEnabled != null && queryEnabled() != 0;
  }
  
  public static void ShutdownNative()
  {
    // The temporary instance makes sure the library is loaded before its shutdown export is looked
    // at.
    using(new BasicTracer(null))
    {
      if(shutdown != null)
      {
        shutdown();
      }
    }
  }
  
  public static string GetErrorMessage()
  {
    string serror = null;
    if(readErrorInfo != null)
    {
      object oErrorObject = null;
      // A zero hresult gives null; otherwise the text is, for example, "0x80004005 " followed by
      // the message, with the hex lowercase and padded to eight digits.
      int hresult = readErrorInfo(ref oErrorObject);
      if(hresult != 0)
      {
        serror = string.Format("0x{0:x08} {1}", hresult, (string)oErrorObject);
      }
    }
    return serror;
  }

  public void SetWindowIcons(int action, Guid secret)
  {
    if(setIcons != null)
    {
      // As in CreateComObject, action 1 requests a new secret; action is also passed as the create
      // argument and every icon handle is zero.
      Guid secretg = action == 1 ? new Guid() : secret; // ask for new secret
      Guid actiong = GetActionGuid(action);
      Guid platformg = GetPlatformGuid(action);
      setIcons(action, ref secretg, ref actiong, ref platformg, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
    }
  }
  
  public bool HandleOwnerResult(IntPtr hwndOwner, uint result)
  {
    // The unsigned result is reinterpreted as int; the result is false when the export is absent.
    return ownerResult != null && ownerResult(hwndOwner, (int)result);
  }

  public unsafe void ConnectPipe()
  {
    if(pipeUntried)
    {
#pragma warning disable CA1416 // Validate platform compatibility
      pipeUntried = false;
      // The pipe is opened only when the native side reports tracing enabled.
      if(pipe == null && IsEnabled()) // not already open
      {
        // Connects to a local pipe; the Identification level lets the server identify this client
        // but not impersonate it.
        pipe = new NamedPipeClientStream(".", "FendaLin.Basic.Trace", PipeDirection.InOut, PipeOptions.None, TokenImpersonationLevel.Identification);	
        try
        {
          // Timeout 0 means a single immediate attempt; failure disposes the pipe and leaves it
          // null.
          pipe.Connect(0); // don't wait
        }
        catch
        {
          DisconnectPipe();
        }
        if(pipe != null)
        {
          if(writeTraceInfo != null)
          {
            System.Reflection.Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();

            string tag = "FendaLinBasic";
            string data = "  TraceId='" + traceId + "'\r\n  AssemblyPath='" + assem.Location + "'\r\n  AssemblyVersion='" + assem.GetName().Version + "'\r\n";
            // The first call only sizes; its return value is doubled to give the byte count, and
            // the second call fills the pinned buffer.
            int max = writeTraceInfo(tag, data, null, 0) * 2;
            byte[] buffer = new byte[max];
            unsafe
            {
              fixed(byte* pbuffer = buffer)
              {
                writeTraceInfo(tag, data, pbuffer, max);
              }
            }

            try
            {
              // The whole buffer is written, whatever the native call placed in it.
              pipe.Write(buffer, 0, buffer.Length);
            }
            catch
            {
              DisconnectPipe();
            }
          }
        }
      }
#pragma warning restore CA1416 // Validate platform compatibility
    }
  }

  /// <summary>
  /// Does nothing when no pipe is open; otherwise it sends an empty tag and data to the native
  /// writer before closing.
  /// </summary>
  public void DisconnectPipe()
  {
    if(pipe != null)
    {
      if(writeTraceInfo != null)
      {
        unsafe
        {
          writeTraceInfo("", "", null, 0); // last message
        }
      }
      pipe.Dispose();
      pipe = null;
    }
  }

  public void CheckFileVersion()
  {
    System.Diagnostics.FileVersionInfo dllVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(dllPath);
    System.Version version = typeof(BasicTracer).Assembly.GetName().Version;
    // The library's file version parts must equal this assembly's Major, Minor, Build and
    // Revision, in that order.
    if(dllVersion.FileMajorPart != version.Major || dllVersion.FileMinorPart != version.Minor || dllVersion.FileBuildPart != version.Build || dllVersion.FilePrivatePart != version.Revision)
    {
      System.Reflection.Assembly assembly = typeof(BasicTracer).Assembly;
      throw new Exception(string.Format("'{0}' v{1}.{2}.{3}.{4} loading '{5}' v{6}.{7}.{8}.{9} which is the wrong version.", assembly.Location, version.Major, version.Minor, version.Build, version.Revision, dllPath, dllVersion.FileMajorPart, dllVersion.FileMinorPart, dllVersion.FileBuildPart, dllVersion.FilePrivatePart));
    }
  }

  public uint GetStatusCode(int action, Guid secret)
  {
    Guid secretg = action == 1 ? new Guid() : secret; // ask for new secret
    Guid actiong = GetActionGuid(action);
    Guid platformg = GetPlatformGuid(action);
    // Returns 0 when the export is absent; the native int is reinterpreted as unsigned.
    return queryStatus == null ? 0 : (uint)queryStatus(ref secretg, ref actiong, ref platformg);
  }

  public bool IsDeferred
  {
    get
    {
      return deferCount > 0;
    }
    set
    {
      // A counter, so each true must be matched by a false before output resumes.
      deferCount += value ? 1 : -1;
    }
  }

  public void LogEscaped(string code)
  {
    StringBuilder S = new StringBuilder();
    foreach(char ch in code)
    {
      // Characters below space become \xNNNN, so a tab becomes \x0009.
      if(ch >= ' ')
      {
        S.Append(ch);
      }
      else
      {
        S.AppendFormat("\\x{0:x4}", (ushort)ch);
      }
    }
    // Name is null, so FormatLine adds no quotes even though escape is true.
    Log(FormatLine(" ** ", null, S.ToString(), true));
  }

  public bool Suppress
  {
    set
    {
      // Nesting counter; each true must be matched by a false.
      suppressCount += value ? 1 : -1;
    }
  }

  public void TraceEnter(string name)
  {
    StringBuilder sb = CreateLinePrefix();
    sb.Append("\\ ");
    sb.Append(name);
    // The entry line is drawn at the current depth before the increment, so nested lines indent
    // one level further.
    ++depth;
    Log(sb.ToString());
  }

  public void TraceEventEnter(EventSpec eventdef, object[] parms)
  {
    TraceEnter("On" + eventdef.CodeName + " [Event]");
    int ix = 0;
    foreach(string sname in eventdef.Names)
    {
      // IoMode holds one character per name; only 'b' and 'i' parameters are logged on entry, and
      // names other than "Param" are escaped.
      char otype = eventdef.IoMode[ix];
      if(otype == 'b' || otype == 'i') // byref or in
      {
        LogValue(sname, parms[ix], sname != "Param");
      }
      ++ix;
    }
  }
  
  public void TraceMethodEnter(MethodSpec methdef, object[] parms)
  {
    TraceEnter(methdef.CodeName);
    int ix = 0;
    foreach(string sname in methdef.Names)
    {
      // Assumes parms has at least as many entries as Names.
      LogValue(sname, parms[ix], sname != "param"); // don't escape funcparams[] which is probably empty
      ++ix;
    }
  }
  
  public void TracePropertyEnter(PropertySpec propdef, bool let)
  {
    string s = propdef.PropertyName;
    s += (let ? " [Let]" : " [Get]");
    TraceEnter(s);
  }
  
  public void LogException(Exception ex)
  {
    Log(FormatLine(" <- ", "Exception", ex.Message, true));
  }
  
  public void TraceExit()
  {
    // Decrementing first lines the "/" up with its matching "\"; depth never goes below zero.
    if(depth > 0)
      --depth;
    StringBuilder sb = CreateLinePrefix();
    sb.Append("/");
    Log(sb.ToString());
  }

  public void LogValue(string name, object value, bool escape = false) // arg passed in
  {
    Log(FormatLine(" -> ", name, value, escape));
  }

  public void LogResult(object value)
  {
    LogOutput("Result", value, true);
  }

  public void LogOutput(string name, object value, bool escape) // return value OR arg out
  {
    Log(FormatLine(" <- ", name, value, escape));
  }

  public void LogEventOutputs(EventSpec eventdef, object[] parms)
  {
    int ix = 0;
    foreach(string sname in eventdef.Names)
    {
      char otype = eventdef.IoMode[ix];
      // The counterpart of TraceEventEnter: only 'b' and 'o' parameters are logged on exit.
      if(otype == 'b' || otype == 'o') // byref or out
      {
        LogOutput(sname, parms[ix], true);
      }
      ++ix;
    }
  }
  
  public void LogInfo(string name, object value, bool escape)
  {
    Log(FormatLine(" ", name, value, escape));
  }

  /// <summary>
  /// Returns the index of the first '&gt;' that closes more than has been opened, or -1; for
  /// "a&gt;b&lt;c&gt;" it returns 1.
  /// </summary>
  int FindUnbalancedClose(string s)
  {
    int startat = 0;
    int depth = 0;
    while(true)
    {
      int found = s.IndexOfAny(new char[]{'<', '>'}, startat);
      if(found == -1) return -1;
      if(s[found] == '<') 
      {
        ++depth;
      }
      else if(--depth < 0)
      {
        return found;
      }
      startat = found + 1;
    }
  }

  /// <summary>
  /// Keeps the text before the first backslash and from the last one; "C:\a\b\c\file.txt" becomes
  /// "C:...\file.txt", and strings with fewer than four characters between the two are returned
  /// unchanged.
  /// </summary>
  string ShortenPath(string s)
  {
    int first = s.IndexOf('\\');
    if(first == -1) return s;
    
    int last = s.LastIndexOf('\\');
    if(last < first + 4) return s;
    
    return s.Substring(0, first) + "..." + s.Substring(last);
  }

  string FormatLine(string prefix, string name, object value, bool escape)
  {
    StringBuilder sb = CreateLinePrefix();

    sb.Append(prefix);
    if(name != null)
    {
      sb.Append(name);
      sb.Append('=');
      // The value of any item named "password" is replaced before formatting.
      if(name == "password") 
      {
        value = "***";
      }
    }
  
    string s = value == null ? "<null>" : value.ToString();
    if(!escape) 
    {
      // Unescaped text has CRLF turned to spaces, then double spaces are collapsed repeatedly
      // until the length stops changing.
      s = s.Replace("\r\n", " "); // better for long errormessages
      int prev;
      do
      {
        prev = s.Length;
        s = s.Replace("  ", " ");
      }
      while(s.Length != prev);
    }

    if(s.Length > 512)
    {
      // Long escaped text is split at the first unbalanced '>' and each part is shortened
      // separately; any result still over 512 characters is cut and gets "...".
      if(escape)
      {
        int n = FindUnbalancedClose(s);
        if(n == -1)
        {
          s = ShortenPath(s);
        }
        else
        {
          string sbody = s.Substring(n);
          s = s.Substring(0, n);
          s = ShortenPath(s) + ShortenPath(sbody);
        }
      }
      if(s.Length > 512)
      {
        s = s[..512] + "...";
      }
    }
 
    // Convert all characters to whatever they represent in C#
    if(value != null && name != null && escape && (Type.GetTypeCode(value.GetType()) == TypeCode.String || value.GetType() == typeof(Error)))
    {
      // Quoting applies only to a named string or Error value with escape set; characters outside
      // printable ASCII become \xNNNN, so 'é' is written as \x00e9.
      sb.Append('"');
      for(int ix = 0, len = s.Length; ix < len; ++ix)
      {
        if(s[ix] == '\n')
        {
          sb.Append("\\n");
        }
        else if(s[ix] == '\r')
        {
          sb.Append("\\r");
        }
        else if(s[ix] == '"')
        {
          sb.Append("\\\"");
        }
        else if(s[ix] == '\\')
        {
          sb.Append("\\\\");
        }
        else if(s[ix] >= ' ' && s[ix] < 127)
        {
          sb.Append(s[ix]);
        }
        else
        {
          sb.Append($"\\x{(int)s[ix]:x04}");
        }
      }
      
      sb.Append('"');
    } 
    else if(value is Array arr && arr.Rank == 1)
    {
      // Arrays use the original elements rather than the shortened text; elements stop once the
      // builder reaches 512 characters, nulls print "(null)", and the trailing comma is removed.
      sb.Append('[');
      int len = arr.GetLength(0);
      for(int ix = 0; ix < len && sb.Length < 512; ++ix)
      {
        sb.Append(arr.GetValue(ix) ?.ToString() ?? "(null)");
        sb.Append(',');
      }
      if(len > 0) sb.Remove(sb.Length - 1, 1);
      sb.Append(']');
    }
    else // numbers, dates, object ids, etc.
    {
      // Everything else is written as the processed text, without quotes.
      sb.Append(s);
    }
    
    return sb.ToString();
  }
  
  StringBuilder CreateLinePrefix()
  {
    // For traceId 3, 12.34 seconds after start, at depth 2, the prefix is "*WW_Basic(3) 0012.3: |
    // | |".
    StringBuilder sb = new StringBuilder();
    
    System.TimeSpan tmsp = System.DateTime.Now.Subtract(startTime);

    sb.Append("*WW_Basic");
    sb.AppendFormat("({0}) ", traceId);
    sb.AppendFormat("{0:0000.0}: |", tmsp.TotalMilliseconds / 1000);
    for(int ix = 0; ix < depth; ++ix)
    {
      sb.Append(" |");
    }

    return sb;
  }

  public void Dispose()
  {
    Dispose(true); // real cleanup rather than GC
    // The finalizer is no longer needed once Dispose has run.
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing)
  {
    if(disposing && refCount == 0) // real cleanup required and no outer code protecting it
    {
      refCount = -1; // protection cannot be restored
      eventSink = null; // break circular references
      protocolVersion = null;
      deferred = null;
      
      // Built inside the lock but written to the pipe after the lock is released.
      string slast = null;
      
      lock(SyncRoot)
      {
        if(traceId == lastTraceId)
        {
          --lastTraceId;
        }

        if(--instanceCount == 0 && dllHandle != IntPtr.Zero) // only thread which finalizes the last instance closes the library
        {
          // Read through the getter before the delegates are cleared, so the native value survives
          // until the next load.
          keepLoaded = KeepLoaded;
          queryStatus = null;
          setIcons = null;
          runSecure = null;
          getKeepLoaded = null;
          setKeepLoaded = null;
          acquireHandle = null;
          placeWindow = null;
          ownerResult = null;
          queryEnabled = null;
          writeTraceInfo = null;
          readErrorInfo = null;
          shutdown = null;
          // The delegates are cleared before the library is freed, so no wrapper calls into the
          // unloaded library.
          NativeMethods.FreeLibrary(dllHandle);
          dllHandle = IntPtr.Zero;
          slast = FormatLine(" ", null, "*DllUnloaded \"" + dllPath + "\" ComObjectCount=" + comObjectCount, false);
        }
      }

      // Sends the unload line when this instance freed the library, then a closing marker, and
      // then closes the pipe.
      if(pipe != null)
      {
        if(slast != null)
        {
          WriteToPipe(slast);
        }
        WriteToPipe("<FendaLinBasic/>");
      }
      DisconnectPipe();
    }
  }
}
