/*
 * Hosts the engine's code unit for a Basic object that has no window yet. Connect gets the unit
 * from the tracer and gives it the callback sink. It then reads back the sandbox table and the
 * version. After that, InvokeMethod, GetProperty and SetProperty turn MethCode and PropCode values
 * into automation calls by name, and answer or reshape a few codes locally: icons cross as
 * handles, sandbox state lives in a SandboxManager, and objects the engine returns are wrapped by
 * the ConvertToX factories. Engine notifications arrive in FireEvent and host questions in
 * GetMacro, ResolveMacro and ApplyMacro, and all of them are raised through the shared IFire.
 */
namespace FendaLin.Basic.CU.Internal {
using System;
using System.Collections;
using System.Runtime.InteropServices;
using FendaLin.Basic.Callbacks;
using FendaLin.Basic.Codes.Internal;
using FendaLin.Basic.Internal;
/// <summary>
/// The engine's code unit before any window exists: BasicNoUIObj's script host. It talks to the
/// code unit by automation, each method and property by its MethCode or PropCode name, and keeps
/// the rules ControlBridge keeps without a window. BasicIdeObj later hands it to a ControlBridge
/// (GetCallbackPointer, Setup).
/// </summary>
internal class CompiledTarget : ComObject, IScriptHost {
  /// <summary>
  /// The event sink the engine calls back into; Dispose disposes it before the code unit.
  /// </summary>
  private CallBack _callBack;
  /// <summary>
  /// Set by Connect and never cleared there, so IsConnected reports true even after its pointer has
  /// been detached into this object.
  /// </summary>
  private FendaLin.Basic.Callbacks.Internal.ComHandle _codeUnit;
  /// <summary>
  /// Guards Disconnect against being re-entered from the events it raises; Shutdown also skips the
  /// engine while it is set.
  /// </summary>
  private bool _inDisconnect;
  /// <summary>
  /// Last caption FireEvent saw; it starts null, so the first change notice with a non-null caption
  /// also raises CaptionChange.
  /// </summary>
  private string _caption; // for CaptionChange event
  /// <summary>
  /// Its rules are linked back to it here in the constructor and again whenever SandboxRules is
  /// set.
  /// </summary>
  private SandboxManager _sandbox = new SandboxManager();
  private IVirtualFileSystem _virtualFileSystem;
  /// <summary>
  /// One wrapper lasts for the object's lifetime; SetProperty swaps the host's file system inside
  /// it and hands the wrapper itself to the engine.
  /// </summary>
  private VirtualFileSystem_ _virtualFileSystemWrapper = new VirtualFileSystem_();

  /// <summary>
  /// The engine's version with any leading 'v' removed; null until Connect succeeds.
  /// </summary>
  public string DllVersion;

  /// <summary>
  /// The base gets IntPtr.Zero, so the object holds no engine pointer until Connect calls
  /// ReplacePointer.
  /// </summary>
  public CompiledTarget(BasicTracer loader, IFire fire) : base(loader, IntPtr.Zero, "CU.", fire, null) {
    _callBack = new CallBack(loader, this, fire);
    _sandbox.Rules.Connect(_sandbox);
  }

  /// <summary>
  /// Action 1 asks for a new secret, 3 is the IDE's run-time action and 2 the engine's. False
  /// when the engine refuses the action.
  /// </summary>
  public bool Connect(bool isIde, bool secretReadable, Guid secret) {
    // The secret flag wins over isIde: secretReadable true gives 1 whatever isIde is; otherwise
    // isIde true gives 3 and false gives 2.
    _codeUnit = Loader.CreateComObject(secretReadable ? 1 : isIde ? 3 : 2, secret);
    if (_codeUnit == null)
      return false;
    // Detach moves the reference into the base object; _codeUnit stays non-null for IsConnected,
    // and its later Dispose only ends the tracking.
    ReplacePointer(_codeUnit.Detach());
    IntPtr p = GetCallbackPointer();
    MethPA("SetCallback", new object[] { NativeHelpers.BoxIntPtr(p) });
    // GetCallbackPointer returns an AddRef'd pointer, so this method drops its own reference once
    // the pointer has been handed over.
    Marshal.Release(p);
    // From here on, every RefreshExtensions writes Sandboxed, SandboxRules and References into
    // this engine-owned table.
    _sandbox.SetInstances((Hashtable)MethPA("GetInstance", null));
    string version = (string)PropGet("DllVersion");
    // Only the first character is dropped, and only when it is a lowercase v; null or empty values
    // pass through unchanged.
    if (!String.IsNullOrEmpty(version) && version[0] == 'v')
      version = version.Substring(1);
    DllVersion = version;
    Loader.ProtocolVersion = version;
    // Sent through InvokeMethod rather than MethPA, so the sandbox table is refreshed before the
    // engine receives the extension.
    InvokeMethod(MethCode.AddExtension, "$$Feature StoreUTF-8 True", null);
    return true;
  }

  public string FileName {
    get { return (string)GetProperty(PropCode.FileName); }
  }

  /// <summary>
  /// AddRef'd; the caller releases it.
  /// </summary>
  public IntPtr GetCallbackPointer() {
    return NativeHelpers.GetInterfacePointer(_callBack, typeof(IBasicEventSink));
  }

  /// <summary>
  /// Hands the IDE's sheet to the code unit.
  /// </summary>
  public void Setup(IntPtr sheet) {
    MethPA("Setup", new object[] { NativeHelpers.BoxIntPtr(sheet) });
  }

  /// <summary>
  /// "a|b" becomes "a|Imports b", as in ControlBridge.
  /// </summary>
  private bool AddImports(string imports) {
    // Inserts after the first '|': "a|b" becomes "a|Imports b". Without a '|', IndexOf gives -1
    // and the insert is at 0, so "*" becomes "Imports *". Null sends nothing.
    if (imports != null)
      MethPA("AddExtension", new object[] { imports.Insert(imports.IndexOf('|') + 1, "Imports "), null });
    // Always true, so an AddImports request through InvokeMethod reports success even when nothing
    // was sent.
    return true;
  }

  private bool Disconnect() {
    // A unit that was never connected counts as already disconnected.
    if (!IsConnected())
      return true;
    // A nested call, made while the first is still running, answers false without touching the
    // engine.
    if (_inDisconnect)
      return false;
    _inDisconnect = true;
    try {
      // Disconnecting is raised before the engine is asked; Disconnected is raised only when the
      // engine answers true.
      fire.Fire(EventCode.Disconnecting);
      bool disconnected = (bool)MethPA("Disconnect", null);
      if (disconnected)
        fire.Fire(EventCode.Disconnected);
      // Forces a collection and waits for finalizers, so objects dropped during the disconnect are
      // finalized before the method returns.
      GC.Collect();
      GC.WaitForPendingFinalizers();
      return disconnected;
    } finally {
      // Cleared in finally, so a throwing engine call or handler does not leave later calls
      // refused.
      _inDisconnect = false;
    }
  }

  /// <summary>
  /// The IUnknown of an object the engine returned, for the ConvertToX factories, which own it.
  /// </summary>
  private static IntPtr TakePointer(object o) {
    // Reads the raw pointer first, then drops the runtime wrapper, so the pointer the factory gets
    // is not also held by a managed wrapper.
    IntPtr p = NativeHelpers.GetInterfacePointer(o);
    if (o != null && Marshal.IsComObject(o))
      Marshal.ReleaseComObject(o);
    return p;
  }

  //-------------------------------------------------------- notifications
  public void FireEvent(IFire fire, int kind) {
    // Kinds 5, 9, 10 and 15 are handled here; every other kind goes to ControlBridge.FireKind.
    switch (kind) {
      case 5: fire.Fire(EventCode.ErrorLog, Convert.ToInt32(PropGet("ErrorLogIndex"))); break;
      case 9: fire.Fire(EventCode.MacroBegin, GetLabel()); break;
      case 10: fire.Fire(EventCode.MacroEnd, GetLabel()); break;
      case 15: {
        fire.Fire(EventCode.Change);
        string caption = (string)GetProperty(PropCode.Caption);
        // Change is raised for every kind 15, but CaptionChange only when the caption differs from
        // the last one seen: captions "A" then "A" raise it once.
        if (caption != _caption) {
          _caption = caption;
          fire.Fire(EventCode.CaptionChange);
        }
      } break;
      default: ControlBridge.FireKind(fire, kind); break;
    }
  }

  public string GetMacro(string fileName) {
    // Slot 0 starts as fileName, so unless a handler replaces it the file name itself comes back.
    return (string)fire.Fire(EventCode.GetMacroCaption, fileName)[0];
  }

  public string ResolveMacro(string fileName) {
    // Slot 1 starts empty and slot 3 starts true. Unless a handler sets slot 3 to false the result
    // is null; otherwise it is the text in slot 1.
    object[] v = fire.Fire(EventCode.ReadMacro, fileName, "", false, true);
    return (bool)v[3] ? null : (string)v[1];
  }

  public string ApplyMacro(string fileName, string code) {
    // Slot 2 starts true, so unless a handler clears it the write is reported as canceled; null
    // means the write went through.
    return (bool)fire.Fire(EventCode.WriteMacro, fileName, code, true)[2] ? "Write canceled." : null;
  }

  public string GetLabel() {
    // The engine's current script name, which FireEvent also uses as the label for MacroBegin and
    // MacroEnd.
    return (string)MethPA("GetCurrentScript", null);
  }

  public bool IsDisconnecting() {
    return _inDisconnect;
  }

  public bool IsConnected() {
    return _codeUnit != null;
  }

  public object InvokeMethod(MethCode methCode, params object[] parms) {
    switch (methCode) {
      case MethCode.AddExtension:
        // The break leads to the generic call below, so the table is refreshed before the engine
        // receives the extension.
        _sandbox.RefreshExtensions();
        break;
      case MethCode.AddImports:
        return AddImports((string)parms[0]);
      case MethCode.AddReference:
      case MethCode.AddSafeReference:
      case MethCode.AddScriptableReference:
        bool added = false;
        // A first argument that is not an Assembly returns false without calling the engine.
        if (parms[0] is System.Reflection.Assembly) {
          var a = (System.Reflection.Assembly)parms[0];
          // All three reference kinds reach the engine the same way; the kind matters only to
          // RecordReference. After success parms[1] must exist, as a "a|b" string or null.
          added = (bool)MethPA("AddExtensionWithEvents", new object[] { "@", a });
          if (added) {
            ControlBridge.RecordReference(_sandbox, methCode, parms);
            AddImports((string)parms[1]);
          }
        }
        return added;
      case MethCode.CreateHandler:
        // Each factory returns null for a zero pointer, so an engine call that gives back nothing
        // ends as null here.
        return Handler.ConvertToHandler(Loader, TakePointer(MethPA("CreateHandler", parms)), fire);
      case MethCode.CreateHandlers:
        return Handlers.ConvertToHandlers(Loader, TakePointer(MethPA("CreateHandlers", parms)), fire);
      case MethCode.CreateInstance:
        return Instance.ConvertToInstance(Loader, TakePointer(MethPA("CreateInstance", parms)), fire);
      case MethCode.Disconnect:
        return Disconnect();
      case MethCode.EvaluateObject:
        return ComObject.ConvertToComObject(Loader, TakePointer(MethPA("EvaluateObject", parms)), fire);
      case MethCode.IsInitialized:
        return IsConnected();
      case MethCode.ModuleInstance:
        return Module.ConvertToModule(Loader, TakePointer(MethPA("ModuleInstance", parms)), fire);
      case MethCode.Query:
        return Result.ConvertToResult(Loader, TakePointer(MethPA("Query", parms)), fire);
      case MethCode.RemoveExtensions:
        // A null or empty name clears every recorded reference. The table is then refreshed, and
        // the break leads to the engine call with the same arguments.
        if (String.IsNullOrEmpty((string)parms[0]))
          _sandbox.ClearExtensions();
        _sandbox.RefreshExtensions();
        break;
      case MethCode.Shutdown:
        // -1 means the engine refused while an event handler was running.
        int v = IsConnected() && !_inDisconnect ? Convert.ToInt32(MethPA("Shutdown", null)) : 0;
        // When not connected or mid-disconnect, v is 0 without an engine call. A 0 answer during
        // an event becomes -1; any nonzero engine answer is returned as it is.
        return v == 0 && fire.EventDepth > 0 ? -1 : v;
      case MethCode.Trace:
        // The engine receives the category's numeric value, not the TraceCategories object.
        return MethPA("Trace", new object[] { ((TraceCategories)parms[0]).CategoryValue });
    }
    // Every other code is sent by its enum name, and so are AddExtension and RemoveExtensions
    // after their local step.
    return MethPA(methCode.ToString(), parms);
  }

  public object GetProperty(PropCode propCode) {
    switch (propCode) {
      case PropCode.Error:
        Error err = new Error(this);
        // Empty error text means there is no error, which is reported as null rather than as an
        // empty Error.
        if (String.IsNullOrEmpty(err.Text))
          return null;
        return err;
      case PropCode.Handle: return IntPtr.Zero; // no window yet
      // The engine is asked only when the host is not already raising an event, because of the
      // short-circuit.
      case PropCode.InEvent: return fire.EventDepth > 0 || (bool)PropGet("InEvent");
      case PropCode.IsHandleCreated: return false;
      case PropCode.LargeIcon:
      case PropCode.SmallIcon:
      case PropCode.TaskbarIcon:
        // Icons cross as handles, as in ControlBridge: LargeIconHandle, SmallIconHandle, TaskBarIconHandle.
        IntPtr h = NativeHelpers.ToIntPtr(PropGet(IconHandleName(propCode)));
        // A zero handle means no icon and gives null.
        return h == IntPtr.Zero ? null : System.Drawing.Icon.FromHandle(h);
      case PropCode.Sandboxed: return _sandbox.Sandboxed;
      case PropCode.SandboxRules: return _sandbox.Rules;
      // Returns the host's own object, not the wrapper the engine holds.
      case PropCode.VirtualFileSystem: return _virtualFileSystem;
    }
    object v = PropGet(propCode.ToString());
    // Int32 properties come back as int, whatever integer type the engine answers with.
    return ObjectModelCatalog.GetPropertyDefinition(propCode).Kind == TypeCode.Int32 ? Convert.ToInt32(v) : v;
  }

  static string IconHandleName(PropCode propCode) {
    // TaskbarIcon maps to "TaskBarIconHandle" with a capital B; other codes just append "Handle",
    // so LargeIcon gives "LargeIconHandle".
    return propCode == PropCode.TaskbarIcon ? "TaskBarIconHandle" : propCode + "Handle";
  }

  public void SetProperty(PropCode propCode, object newvalue) {
    switch (propCode) {
      case PropCode.LargeIcon:
      case PropCode.SmallIcon:
      case PropCode.TaskbarIcon:
        // A null icon is sent as a zero handle.
        PropLet(IconHandleName(propCode), NativeHelpers.BoxIntPtr(newvalue == null ? IntPtr.Zero : ((System.Drawing.Icon)newvalue).Handle));
        return;
      case PropCode.Sandboxed:
        _sandbox.Sandboxed = (bool)newvalue;
        // "*" becomes "Imports *" in AddImports, and the break then also stores the flag in the
        // engine through PropLet below.
        AddImports("*"); // recompile autoimports
        break;
      case PropCode.SandboxRules:
        // Null is replaced by fresh rules. The engine sees them only through the refreshed table,
        // since this case returns before PropLet.
        _sandbox.Rules = (SandboxRules)newvalue ?? new SandboxRules();
        _sandbox.Rules.Connect(_sandbox);
        _sandbox.RefreshExtensions();
        AddImports("*"); // recompile autoimports
        return;
      case PropCode.VirtualFileSystem:
        // The wrapper stops forwarding to the old file system before the new one is stored.
        if (_virtualFileSystem != null) _virtualFileSystemWrapper.VirtualFileSystem = null;
        _virtualFileSystem = (IVirtualFileSystem)newvalue;
        if (_virtualFileSystem != null)
          _virtualFileSystemWrapper.VirtualFileSystem = _virtualFileSystem;
        // The engine gets the wrapper, never the host's object; null clears it in the engine.
        PropLet("VirtualFileSystem", _virtualFileSystem == null ? null : _virtualFileSystemWrapper);
        return;
    }
    PropLet(propCode.ToString(), newvalue);
  }

  protected override void Dispose(bool disposing) {
    if (disposing) {
      // Done only on the disposing path, callback before code unit; base.Dispose runs in both
      // paths.
      if (_callBack != null) {
        _callBack.Dispose();
        _callBack = null;
      }
      if (_codeUnit != null) {
        _codeUnit.Dispose();
        _codeUnit = null;
      }
    }
    base.Dispose(disposing);
  }
}
}
