/*
 * Declares the interop contract with a native Basic engine. IVirtualFileSystem and ISourceBuffer
 * are imported IUnknown interfaces whose implementations live outside managed code.
 * IBasicEventSink is a callback interface whose ref parameters carry answers back to the caller.
 * The enums name the numeric codes used on both sides of that boundary. COM binds IUnknown
 * interfaces by vtable slot, so the order in which members are declared is part of the contract,
 * and so are the enum values. Strings cross the boundary as BSTRs, either through explicit
 * MarshalAs attributes or through the COM interop default.
 */
using System;
using System.Runtime.InteropServices;

namespace FendaLin.Basic
{
  /// <summary>
  /// Script storage addressed by script path. ComImport with InterfaceIsIUnknown means each call
  /// goes to the vtable slot given by declaration order, so reordering or inserting members sends
  /// calls to the wrong native method.
  /// </summary>
  [ComImport]
  [Guid("B20ABC95-3858-1110-8F7F-0000861EF01D")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IVirtualFileSystem
  {
    /// <summary>
    /// Returns a new BSTR built from a base script path and a name; how the two are joined is
    /// decided by the native implementation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string Combine([MarshalAs(UnmanagedType.BStr)] string baseScriptPath, [MarshalAs(UnmanagedType.BStr)] string name);
    void Delete([MarshalAs(UnmanagedType.BStr)] string scriptPath);
    /// <summary>
    /// The bool result has no explicit MarshalAs, so its wire format is the interop default, unlike
    /// the VariantBool members declared elsewhere in this library.
    /// </summary>
    bool Exists([MarshalAs(UnmanagedType.BStr)] string scriptPath);
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetCaption([MarshalAs(UnmanagedType.BStr)] string scriptPath);
    /// <summary>
    /// The DateTime is marshaled as an OLE Automation DATE value.
    /// </summary>
    DateTime GetTimeStamp([MarshalAs(UnmanagedType.BStr)] string scriptPath);
    [return: MarshalAs(UnmanagedType.BStr)]
    string Read([MarshalAs(UnmanagedType.BStr)] string scriptPath);
    /// <summary>
    /// Both the path and the text are passed as input BSTRs; nothing is returned, so failures can
    /// only surface as exceptions raised from the returned HRESULT.
    /// </summary>
    void Write([MarshalAs(UnmanagedType.BStr)] string scriptPath, [MarshalAs(UnmanagedType.BStr)] string text);
  }

  /// <summary>
  /// Internal buffer interface that takes content either as raw bytes through SetData or from a
  /// path through LoadFile. GetHandle takes a native pointer and returns one, and the signature
  /// says nothing about who owns the returned handle.
  /// </summary>
  [ComImport]
  [Guid("B20ABCFF-3858-1110-8F7F-0000861EF01D")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  internal interface ISourceBuffer
  {
    IntPtr GetHandle(IntPtr falc);
    void SetData(byte[] data);
    /// <summary>
    /// With no MarshalAs attribute, the path still marshals as a BSTR, which is the COM interop
    /// default for strings.
    /// </summary>
    void LoadFile(string path);
  }
}

namespace FendaLin.Basic.Callbacks
{
  /// <summary>
  /// Callback sink. The ref parameters let the sink rewrite strings, replace handles or set Cancel
  /// and Handled, and the caller reads those values once the call returns. Slots follow declaration
  /// order, so inserting a member shifts every later slot.
  /// </summary>
  [ComImport]
  [Guid("B20ABC94-3858-1110-8F7F-0000861EF01D")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  internal interface IBasicEventSink
  {
    /// <summary>
    /// Text is passed by ref, so the sink may replace the string in place.
    /// </summary>
    void OnText([MarshalAs(UnmanagedType.BStr)] ref string Text);
    void OnTypedText(short Type, [MarshalAs(UnmanagedType.BStr)] ref string Text);
    /// <summary>
    /// DesignMode is an input passed by value; Cancel is the sink's only way to answer.
    /// </summary>
    void OnDesignModeChange(bool DesignMode, ref bool Cancel);
    void OnStartup();
    void RegisterHandler([MarshalAs(UnmanagedType.BStr)] ref string Handler, bool Any);
    void OnAssemblyLoad([MarshalAs(UnmanagedType.BStr)] ref string AssemblyNames);
    void OnMacroStart([MarshalAs(UnmanagedType.BStr)] ref string MacroName);
    void OnMacroStop([MarshalAs(UnmanagedType.BStr)] ref string MacroName);
    void OnMacroRename([MarshalAs(UnmanagedType.BStr)] ref string MacroName, [MarshalAs(UnmanagedType.BStr)] ref string BaseName);
    /// <summary>
    /// Instance is a raw pointer passed by ref, so the sink may hand back a different pointer; an
    /// IntPtr carries no reference counting or lifetime management.
    /// </summary>
    void OnMacroCall([MarshalAs(UnmanagedType.BStr)] ref string MacroName, [MarshalAs(UnmanagedType.BStr)] ref string Param, ref IntPtr Instance);
    void OnNotify(short NotifyCode);
    void OnDataChanged([MarshalAs(UnmanagedType.BStr)] ref string Data, int Id);
    /// <summary>
    /// hWndOwner is passed by ref, so the sink can supply or replace the owner window handle.
    /// </summary>
    void OnOwnerWindow(ref IntPtr hWndOwner);
    void OnMacroProperties([MarshalAs(UnmanagedType.BStr)] ref string MacroName, [MarshalAs(UnmanagedType.BStr)] ref string Properties, ref bool Cancel);
    void OnIdle();
    /// <summary>
    /// Five by-ref values in one call let the sink change the code, Revision and Changed together,
    /// as a single answer.
    /// </summary>
    void OnMacroLoad([MarshalAs(UnmanagedType.BStr)] ref string MacroName, ref short Decrypt, ref int Revision, ref bool Changed, [MarshalAs(UnmanagedType.BStr)] ref string Code);
    void OnSearchText([MarshalAs(UnmanagedType.BStr)] ref string Text);
    void OnParamEvent([MarshalAs(UnmanagedType.BStr)] ref string Param, int Id);
    void OnWindowActivate(ref IntPtr hWnd);
    void OnMacroError([MarshalAs(UnmanagedType.BStr)] ref string MacroName, [MarshalAs(UnmanagedType.BStr)] ref string Code, [MarshalAs(UnmanagedType.BStr)] ref string Error);
    /// <summary>
    /// All three strings are passed by ref, so the sink may fill in or change the type name, the
    /// method and the return type.
    /// </summary>
    void ResolveMethod([MarshalAs(UnmanagedType.BStr)] ref string fullTypeName, [MarshalAs(UnmanagedType.BStr)] ref string method, [MarshalAs(UnmanagedType.BStr)] ref string returnType);
    /// <summary>
    /// Cancel and Handled are separate outputs, so the sink can set either one without the other.
    /// </summary>
    void OnSheetClosing(short sheet, ref bool Cancel, ref bool Handledl);
    /// <summary>
    /// openDialog is passed by value, while the extension, filter and file name are passed by ref,
    /// so the sink may replace any of those three strings as well as setting Cancel and Handled.
    /// </summary>
    void OnFileDialog(bool openDialog, [MarshalAs(UnmanagedType.BStr)] ref string defaultExt, [MarshalAs(UnmanagedType.BStr)] ref string filter, [MarshalAs(UnmanagedType.BStr)] ref string fileName, ref bool Cancel, ref bool Handled);
    void OnHelp([MarshalAs(UnmanagedType.BStr)] ref string text, ref bool Handled);
    void OnSheetActivate(short sheet);
    void OnCommand(short cmdId, ref bool Handled);
    void OnTypeLibHelp([MarshalAs(UnmanagedType.BStr)] ref string typeLibGUID, int helpContext, ref bool Handled);
    void OnAlert([MarshalAs(UnmanagedType.BStr)] ref string text, bool alert, ref bool Handled);
    void OnFileOpen([MarshalAs(UnmanagedType.BStr)] ref string fileName, [MarshalAs(UnmanagedType.BStr)] ref string properties);
    void OnMinimize(ref bool Minimize);
  }
}

namespace FendaLin.Basic
{
  /// <summary>
  /// Implicit values follow declaration order, from 0 for Private to 5 for GlobalMultiUse;
  /// inserting a member renumbers every member after it.
  /// </summary>
  [System.ComponentModel.Description("Basic module attribute instancing constants.")]
  public enum InstancingConstants
  {
    [System.ComponentModel.Description("Private.")] Private,
    [System.ComponentModel.Description("Public non-creatable.")] PublicNonCreatable,
    [System.ComponentModel.Description("Single use.")] SingleUse,
    [System.ComponentModel.Description("Global single use.")] GlobalSingleUse,
    [System.ComponentModel.Description("Multi use.")] MultiUse,
    [System.ComponentModel.Description("Global multi use.")] GlobalMultiUse
  }

  /// <summary>
  /// Macro through Class take 0 to 3 implicitly, and Project is set explicitly to -1. A member
  /// added after Project would implicitly take 0, the same value as Macro.
  /// </summary>
  [System.ComponentModel.Description("Basic module kind constants.")]
  public enum ModuleKindConstants
  {
    [System.ComponentModel.Description("Macro.")] Macro,
    [System.ComponentModel.Description("Code module.")] Code,
    [System.ComponentModel.Description("Object module.")] Object,
    [System.ComponentModel.Description("Class module.")] Class,
    [System.ComponentModel.Description("Project.")] Project = -1
  }

  /// <summary>
  /// Implicit values run from 0 for Debug to 9 for UndoStack; the trailing comma is allowed and
  /// adds no member.
  /// </summary>
  [System.ComponentModel.Description("Basic menu command constants.")]
  public enum IdeElementConstants
  {
    [System.ComponentModel.Description("Update debug.")] Debug,
    [System.ComponentModel.Description("Update scope.")] Scope,
    [System.ComponentModel.Description("Update scroll.")] Scroll,
    [System.ComponentModel.Description("Update sheet.")] Sheet,
    [System.ComponentModel.Description("Update stack.")] Stack,
    [System.ComponentModel.Description("Update watch.")] Watch,
    [System.ComponentModel.Description("Update auto (macro).")] Auto,
    [System.ComponentModel.Description("Update auto (debug).")] AutoDebug,
    [System.ComponentModel.Description("Update auto (watch).")] AutoWatch,
    [System.ComponentModel.Description("Update undo stack.")] UndoStack,
  }

  /// <summary>
  /// Not declared Flags: the eight members take 0 to 7 in order. For example, IconBothSysmenuNone
  /// is 3 and IconNoneSysmenuBoth is 4, so each value names one whole mode.
  /// </summary>
  [System.ComponentModel.Description("Taskbar icon mode.")]
  public enum TaskbarIconModeConstants
  {
    [System.ComponentModel.Description("Taskbar none, sysmenu none.")] IconNoneSysmenuNone,
    [System.ComponentModel.Description("Taskbar Pause, sysmenu none.")] IconPauseSysmenuNone,
    [System.ComponentModel.Description("Taskbar End, sysmenu none.")] IconEndSysmenuNone,
    [System.ComponentModel.Description("Taskbar both, sysmenu none.")] IconBothSysmenuNone,
    [System.ComponentModel.Description("Taskbar none, sysmenu both.")] IconNoneSysmenuBoth,
    [System.ComponentModel.Description("Taskbar Pause, sysmenu Pause.")] IconPauseSysmenuPause,
    [System.ComponentModel.Description("Taskbar End, sysmenu End.")] IconEndSysmenuEnd,
    [System.ComponentModel.Description("Taskbar both, sysmenu both.")] IconBothSysmenuBoth,
  }

  /// <summary>
  /// Flags enum with one bit per category, so categories combine with bitwise OR. For example,
  /// OnEnd | OnPause is 32 + 2048 = 2080. All is Int32.MaxValue, which sets every bit except the
  /// sign bit, so it contains each named category.
  /// </summary>
  [System.ComponentModel.Description("Manage category constants.")]
  [System.Flags()]
  public enum ManageConstants
  {
    [System.ComponentModel.Description("No management.")] None = 0,
    [System.ComponentModel.Description("Manage form closing or thread exiting.")] Disconnecting = 1,
    [System.ComponentModel.Description("Manage OnCaptionChange method.")] OnCaptionChange = 4,
    [System.ComponentModel.Description("Manage OnCloseWindow method.")] OnCloseWindow = 8,
    [System.ComponentModel.Description("Manage OnDoEvents method.")] OnDoEvents = 16,
    [System.ComponentModel.Description("Manage OnEnd method.")] OnEnd = 32,
    [System.ComponentModel.Description("Manage OnErrorAlert method.")] OnErrorAlert = 64,
    [System.ComponentModel.Description("Manage OnFileExit method.")] OnFileExit = 128,
    [System.ComponentModel.Description("Manage OnModalDialog method.")] OnModalDialog = 256,
    [System.ComponentModel.Description("Manage OnModalIdeDialog method.")] OnModalIdeDialog = 512,
    [System.ComponentModel.Description("Manage OnOverrideModalWindowOwner method.")] OnOverrideModalWindowOwner = 1024,
    [System.ComponentModel.Description("Manage OnPause method.")] OnPause = 2048,
    [System.ComponentModel.Description("Manage OnShowWindow method.")] OnShowWindow = 4096,
    [System.ComponentModel.Description("Manage all categories.")] All = System.Int32.MaxValue
  }

  /// <summary>
  /// Flags combine with bitwise OR. All is 255, the low eight bits, so it covers every named
  /// category (1+2+4+8+64+128 = 207) and also the bits 16 and 32, which no member names.
  /// </summary>
  [System.ComponentModel.Description("Basic trace category constants.")]
  [System.Flags()]
  public enum TraceConstants
  {
    [System.ComponentModel.Description("No tracing.")] None = 0,
    [System.ComponentModel.Description("Trace action calls. Property let or method calls.")] Action = 1,
    [System.ComponentModel.Description("Trace query calls. Property get calls or non-action method calls.")] Query = 2,
    [System.ComponentModel.Description("Trace action event calls.")] ActionEvent = 4,
    [System.ComponentModel.Description("Trace query event calls.")] QueryEvent = 8,
    [System.ComponentModel.Description("Trace internal activity of the Basic engine.")] Internal = 64,
    [System.ComponentModel.Description("Trace execution of Basic code.")] Execution = 128,
    [System.ComponentModel.Description("Trace all calls.")] All = 255
  }

  /// <summary>
  /// Implicit values: ProcNone is 0, ProcOnly is 1 and ProcBoth is 2.
  /// </summary>
  [System.ComponentModel.Description("Display proc mode.")]
  public enum ProcDisplayModeConstants
  {
    [System.ComponentModel.Description("Neither")] ProcNone,
    [System.ComponentModel.Description("Proc only")] ProcOnly,
    [System.ComponentModel.Description("Both")] ProcBoth
  }

  /// <summary>
  /// Codes are explicit and consecutive from 0 to 104. Max is 105, one past the last code, so it
  /// equals the number of properties and can bound a loop or size an array indexed by code. A new
  /// property must get the next free code, and Max must then move up by one.
  /// </summary>
  public enum PropCode
  {
    ActiveSheet = 0,
    AlwaysSplit = 1,
    AttributeInstancing = 2,
    AttributeName = 3,
    BackColor = 4,
    BlockedKeywords = 5,
    BorderStyle = 6,
    BreakPoints = 7,
    Caption = 8,
    Changed = 9,
    Code = 10,
    DebugHeight = 11,
    DefaultDataType = 12,
    DefaultMacroName = 13,
    DefaultObjectName = 14,
    DefaultProjectName = 15,
    DesignMode = 16,
    DesignModeVisible = 17,
    EditOnly = 18,
    EditTools = 19,
    Enabled = 20,
    Error = 21,
    ErrorFile = 22,
    ErrorHelpContext = 23,
    ErrorHelpFile = 24,
    ErrorInnerException = 25,
    ErrorLimit = 26,
    ErrorLine = 27,
    ErrorLineText = 28,
    ErrorNumber = 29,
    ErrorOffset = 30,
    ErrorSource = 31,
    ErrorText = 32,
    EventMode = 33,
    FileAccessControl = 34,
    FileChangeDir = 35,
    FileDesc = 36,
    FileDir = 37,
    FileExt = 38,
    FileMenuVisible = 39,
    FileMRU = 40,
    FileMRULimit = 41,
    FileName = 42,
    FileTools = 43,
    FixKeywords = 44,
    Font = 45,
    ForeColor = 46,
    FullPopupMenu = 47,
    Handle = 48,
    HeaderLineCount = 49,
    HelpFilePath = 50,
    HelpMenuVisible = 51,
    Height = 52,
    HiddenCode = 53,
    HideSelection = 54,
    HighlightBreak = 55,
    HighlightBuiltin = 56,
    HighlightComment = 57,
    HighlightError = 58,
    HighlightExec = 59,
    HighlightExtension = 60,
    HighlightReserved = 61,
    HighlightString = 62,
    InEvent = 63,
    IsHandleCreated = 64,
    LargeIcon = 65,
    Left = 66,
    LineNumbers = 67,
    Locked = 68,
    ModuleKind = 69,
    MultiSheet = 70,
    NegotiateMenus = 71,
    Outlining = 72,
    Pause = 73,
    ProcDisplayMode = 74,
    ProjectMode = 75,
    ProjectSheetCount = 76,
    ProjectWidth = 77,
    Run = 78,
    Sandboxed = 79,
    SandboxRules = 80,
    SelBackColor = 81,
    SelForeColor = 82,
    SelLength = 83,
    SelStart = 84,
    SelText = 85,
    SheetCount = 86,
    SmallIcon = 87,
    SortSheets = 88,
    Synchronized = 89,
    SynchronizedEdit = 90,
    SynchronizedId = 91,
    SynchronizingInterval = 92,
    StatusVisible = 93,
    TabAsSpaces = 94,
    TabWidth = 95,
    TaskbarIcon = 96,
    TaskbarIconMode = 97,
    Text = 98,
    ToolbarVisible = 99,
    Top = 100,
    VirtualFileSystem = 101,
    Visible = 102,
    Width = 103,
    WindowState = 104,
    Max = 105
  }

  /// <summary>
  /// Same layout as PropCode: explicit consecutive codes from 0 to 51, with Max at 52, which equals
  /// the method count.
  /// </summary>
  public enum MethCode
  {
    ActivateWindow = 0,
    AddExtension = 1,
    AddExtensionObject = 2,
    AddExtensionObjectWithEvents = 3,
    AddExtensionWithEvents = 4,
    AddImports = 5,
    AddReference = 6,
    AddSafeReference = 7,
    AddScriptableReference = 8,
    Assign = 9,
    AttachToWindow = 10,
    CloseSheet = 11,
    CreateHandler = 12,
    CreateHandlers = 13,
    CreateInstance = 14,
    CreateOverlappedWindow = 15,
    Disconnect = 16,
    Evaluate = 17,
    EvaluateObject = 18,
    EvaluateVariant = 19,
    ExecuteMenuCommand = 20,
    FindOrCreateProc = 21,
    FindSheet = 22,
    IndexFromLine = 23,
    IndexFromPoint = 24,
    Initialize = 25,
    IsInitialized = 26,
    IsMenuCommandChecked = 27,
    IsMenuCommandEnabled = 28,
    IsModuleLoaded = 29,
    LineFromIndex = 30,
    LoadModule = 31,
    MacroCaption = 32,
    MacroCode = 33,
    MergeMenu = 34,
    MergeMenuStrip = 35,
    ModuleInstance = 36,
    Query = 37,
    RemoveExtensions = 38,
    ReportError = 39,
    RunFile = 40,
    RunThis = 41,
    SendAppSyncMessage = 42,
    SelectSheet = 43,
    SetMacroStale = 44,
    Shutdown = 45,
    SymbolInfo = 46,
    Synchronize = 47,
    SyntaxCheck = 48,
    Trace = 49,
    UnloadModule = 50,
    Wait = 51,
    Max = 52
  }

}
