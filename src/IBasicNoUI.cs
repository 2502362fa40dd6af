/*
 * Declares the contract for a Basic script engine host that has no user interface of its own.
 * Properties hold the code, file and mode settings. Events let subscribers supply storage,
 * dialogs, idle processing and debug output. Methods register language extensions and references,
 * load and unload modules, evaluate expressions and run code. Every member carries a Description
 * attribute except EditOnly, so tools that read the attribute show text for each member but that
 * one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows;
using FendaLin.Basic;
using FendaLin.Basic.Classic;

namespace FendaLin.Basic {
  #region IBasicNoUI
  /// <summary>
  /// Adding a member to this public interface breaks every class that implements it, so any new
  /// property, event or method must be added to each implementer at the same time.
  /// </summary>
  public interface IBasicNoUI {
    #region properties
    /// <summary>
    /// The Description attributes are metadata read through reflection or TypeDescriptor, for
    /// example by a property grid; they change nothing about how the members behave.
    /// </summary>
    [Description("Gets or sets the blocked keywords.")]
    string BlockedKeywords { get; set; }
    [Description("Gets or sets the caption.")]
    string Caption { get; set; }
    [Description("Gets or sets the changed flag.")]
    bool Changed { get; set; }
    [Description("Gets or sets the macro/module code.")]
    string Code { get; set; }
    [Description("Gets or sets the design mode.")]
    bool DesignMode_ { get; set; }
    [Description("Gets or sets the design mode visibility.")]
    bool DesignModeVisible { get; set; }
    /// <summary>
    /// With no Description attribute, tools that display member descriptions show nothing for this
    /// property.
    /// </summary>
    bool EditOnly { get; set; }
    [Description("Gets the syntax or execution error information object.")]
    Error Error { get; }
    [Description("Gets or sets the syntax error limit.")]
    int ErrorLimit { get; set; }
    [Description("Gets or sets the execution mode.")]
    bool EventMode { get; set; }
    [Description("Gets or sets the virtual file system.")]
    IFileAccessControl FileAccessControl { get; set; }
    [Description("Gets or sets the file type description for open and save.")]
    string FileDesc { get; set; }
    [Description("Gets or sets the file extension for open and save.")]
    string FileExt { get; set; }
    [Description("Gets or sets the macro/module's file name.  Set loads the file first.")]
    string FileName { get; set; }
    [Description("Gets or sets the file tools visibility in the toolbar.")]
    bool FileTools { get; set; }
    [Description("Gets or sets the help file path.")]
    string HelpFilePath { get; set; }
    [Description("Gets or sets the hidden code.")]
    string HiddenCode { get; set; }
    [Description("Return true if in an event.")]
    bool InEvent { get; }
    /// <summary>
    /// The icons are System.Drawing (GDI+) Icon objects, while AttachToWindow takes a WPF Window,
    /// so an implementer works with both UI stacks.
    /// </summary>
    [Description("Gets or sets the large icon object.")]
    Icon LargeIcon { get; set; }
    [Description("Gets or sets the paused execution flag.")]
    bool Pause { get; set; }
    [Description("Gets or sets the running execution flag.")]
    bool Run { get; set; }
    [Description("Gets or sets sandboxed mode")]
    bool Sandboxed { get; set; }
    [Description("Gets or sets the sandbox rules")]
    SandboxRules SandboxRules { get; set; }
    [Description("Sets or sets the secret.")]
    Guid Secret { get; set; }
    [Description("Gets or sets the small icon object.")]
    Icon SmallIcon { get; set; }
    [Description("Gets or sets the synchronized mode.")]
    bool Synchronized { get; set; }
    [Description("Gets or sets the taskbar icon object.")]
    Icon TaskbarIcon { get; set; }
    [Description("Gets or sets the taskbar icon mode.")]
    TaskbarIconModeConstants TaskbarIconMode { get; set; }
    [Description("Gets or sets the virtual file system.")]
    IVirtualFileSystem VirtualFileSystem { get; set; }
    #endregion
    #region events
    /// <summary>
    /// Every event uses EventHandler&lt;T&gt;, so a subscriber receives the sender and a typed
    /// argument object; events that carry no data use plain EventArgs.
    /// </summary>
    [Description("Execution is beginning.")]
    event EventHandler<EventArgs> Begin;
    [Description("Clear the window where Debug.Print prints.")]
    event EventHandler<EventArgs> DebugClear;
    [Description("Debug.Print instruction text to be printed.")]
    event EventHandler<TextEventArgs> DebugPrint;
    [Description("The trace text to be printed.")]
    event EventHandler<TextEventArgs> DebugTrace;
    [Description("Do dialog idle processing.")]
    event EventHandler<EventArgs> DialogIdle;
    [Description("Disconnect has been called successfully.")]
    event EventHandler<EventArgs> Disconnected;
    [Description("Disconnect is being called.")]
    event EventHandler<EventArgs> Disconnecting;
    [Description("Call Application.DoEvents.")]
    event EventHandler<EventArgs> DoEvents;
    [Description("Execution is ending.")]
    event EventHandler<EventArgs> End;
    [Description("Enter design mode.")]
    event EventHandler<DesignModeEventArgs> EnterDesignMode;
    [Description("A syntax or run-time error has occurred.")]
    event EventHandler<EventArgs> ErrorAlert;
    [Description("A syntax error has occurred.")]
    event EventHandler<ErrorLogEventArgs> ErrorLog;
    [Description("Get additional assembly names to show in the Edit|References dialog.")]
    event EventHandler<GetAssemblyNamesEventArgs> GetAssemblyNames;
    [Description("Gets a macro/module's caption.")]
    event EventHandler<GetMacroCaptionEventArgs> GetMacroCaption;
    [Description("An unhandled error has occurred.")]
    event EventHandler<EventArgs> HandleError;
    [Description("Leave design mode.")]
    event EventHandler<DesignModeEventArgs> LeaveDesignMode;
    [Description("A macro has been started or a module has been loaded.")]
    event EventHandler<MacroEventArgs> MacroBegin;
    [Description("A macro has been ended or a module has been unloaded.")]
    event EventHandler<MacroEventArgs> MacroEnd;
    [Description("Map a macro/module name.")]
    event EventHandler<MapMacroNameEventArgs> MapMacroName;
    [Description("A modal dialog is about to be displayed or has been removed.")]
    event EventHandler<ModalDialogEventArgs> ModalDialog;
    [Description("A new instance from an object or class module is being created.")]
    event EventHandler<NewInstanceEventArgs> NewInstance;
    [Description("Override the window handle for a modal dialog.")]
    event EventHandler<OverrideModalWindowOwnerEventArgs> OverrideModalWindowOwner;
    [Description("An object module's properties need to be parsed.")]
    event EventHandler<ParsePropertiesEventArgs> ParseProperties;
    /// <summary>
    /// The trailing underscore is needed because C# does not let this event share the name Pause
    /// with the bool property declared above.
    /// </summary>
    [Description("Execution is pausing.")]
    event EventHandler<EventArgs> Pause_;
    [Description("A pause is pending.")]
    event EventHandler<EventArgs> Pending;
    [Description("Read a macro/module from storage.")]
    event EventHandler<ReadMacroEventArgs> ReadMacro;
    [Description("The remote Basic Control/Object receives an app synchronizing message.")]
    event EventHandler<ReceivedAppSyncMessageEventArgs> ReceivedAppSyncMessage;
    [Description("Execution is resuming.")]
    event EventHandler<EventArgs> Resume;
    /// <summary>
    /// This event has the same Description text as DebugPrint but is a separate event, so a handler
    /// on DebugPrint does not receive text raised here, and the reverse.
    /// </summary>
    [Description("Debug.Print instruction text to be printed.")]
    event EventHandler<TextEventArgs> Special1Print;
    [Description("The remote Basic Control/Object needs to Synchronize.")]
    event EventHandler<SynchronizingEventArgs> Synchronizing;
    [Description("Write a macro/module to storage.")]
    event EventHandler<WriteMacroEventArgs> WriteMacro;
    #endregion
    #region methods
    /// <summary>
    /// The four Add methods differ by whether the object is COM or .NET and whether its events are
    /// wired; each reports its outcome only as a bool.
    /// </summary>
    [Description("Add a COM object as a language extension.")]
    bool AddExtension(string prefix, object extObj);
    [Description("Add a .NET object as a language extension.")]
    bool AddExtensionObject(string name, object extObj);
    [Description("Add a .NET object with events as a language extension.")]
    bool AddExtensionObjectWithEvents(string name, object extObj);
    [Description("Add a COM object with events as a language extension.")]
    bool AddExtensionWithEvents(string name, object extObj);
    [Description("Add automatic imports to the language.")]
    bool AddImports(string imports);
    [Description("Add an assembly reference as a language extension.")]
    bool AddReference(Assembly assembly, string imports = null, SandboxRules sandboxRules = null);
    [Description("Add a scriptable assembly reference as a language extension.")]
    bool AddSafeReference(Assembly assembly, string imports = null);
    [Description("Add a scriptable type and its namespace as a language extension.")]
    bool AddScriptableObjectModel(Type type);
    [Description("Add a scriptable assembly reference as a language extension.")]
    bool AddScriptableReference(Assembly assembly, string imports = null);
    [Description("Attach this object to the containing window.")]
    void AttachToWindow(Window window, ManageConstants manage);
    [Description("Assign the expression.")]
    void Assign(string expression, string newValue);
    [Description("Create an object that can invoke a module sub or function.")]
    Handler CreateHandler(string prototype);
    [Description("Create a collection of handlers.")]
    Handlers CreateHandlers(string prefix, object eventObj);
    [Description("Create an instance of an object implemented by a class module.")]
    Instance CreateInstance(string fileName);
    [Description("Disconnect language extensions.")]
    bool Disconnect();
    /// <summary>
    /// The three Evaluate methods take the same expression string and differ only in what they
    /// return: a string, a ComObject or a plain object.
    /// </summary>
    [Description("Evaluate the expression.")]
    string Evaluate(string expression);
    [Description("Evaluate the expression and return an object.")]
    ComObject EvaluateObject(string expression);
    [Description("Evaluate the expression and return an object.")]
    object EvaluateVariant(string expression);
    [Description("Return True if module is loaded.")]
    bool IsModuleLoaded(string fileName);
    [Description("Load a module.")]
    bool LoadModule(string fileName);
    [Description("Return a macro/module's caption")]
    string MacroCaption(string fileName);
    [Description("Return a macro/module's code")]
    string MacroCode(string fileName);
    [Description("Gets or create an instance of an object implemented by a module.")]
    Module ModuleInstance(string fileName, bool createNew);
    /// <summary>
    /// Because args is params, callers may pass zero or more values; with none, args is an empty
    /// array, but passing null explicitly makes args itself null.
    /// </summary>
    [Description("Query.")]
    Result Query(string command, params object[] args);
    [Description("Remove module specific language extensions.")]
    bool RemoveExtensions(string fileName);
    [Description("Report an error generated by the Handler object.")]
    bool ReportError(Exception err);
    [Description("Run a macro by name.")]
    void RunFile(string fileName);
    [Description("Run this macro text.")]
    void RunThis(string code);
    [Description("Set the macro source code in the cache as stale.")]
    void SetMacroStale(string fileName);
    /// <summary>
    /// Shutdown returns an int, while Disconnect returns a bool.
    /// </summary>
    [Description("Shutdown the basic engine and prepare to disconnect.")]
    int Shutdown();
    [Description("Synchronize with the remote Basic Control/Object.")]
    void Synchronize(string param, int id);
    [Description("Return True if the macro/module text is without syntax errors.")]
    bool SyntaxCheck();
    [Description("Set the tracing categories.")]
    void Trace(TraceConstants categories);
    [Description("Unload a module.")]
    bool UnloadModule(string fileName);
    #endregion
  }
  #endregion
}
