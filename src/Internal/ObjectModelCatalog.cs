/*
 * Builds three fixed lookup tables that describe a scriptable object model: its events, its
 * methods and its properties. Each table is an array indexed by the integer value of its own code
 * enum (EventCode, MethCode, PropCode). The static constructor fills all three before any public
 * member can run. The getters then return an entry by direct index and do no other work.
 * BuildPropertyMap turns the property table into a Hashtable of defaults for a given Type, and
 * ForEachProperty passes each property entry, in index order, to a caller's callback until the
 * callback returns false.
 */
using System;
using System.Collections;
using System.ComponentModel;


namespace FendaLin.Basic.Internal
{
    /// <summary>
    /// Has only static state and static members. The private constructor below stops instances from
    /// being created, so every caller goes through the static methods. The three arrays are private
    /// and are written only in the static constructor.
    /// </summary>
    internal class ObjectModelCatalog
    {
        /// <summary>
        /// Sized to 52 and indexed by (int)EventCode. The constructor makes exactly 52 assignments
        /// to it. A new EventCode whose integer value is 52 or more needs a larger array as well as
        /// its own line. Otherwise the assignment throws IndexOutOfRangeException while the type is
        /// being initialized.
        /// </summary>
        private static readonly EventSpec[] _events;        // Events
        /// <summary>
        /// Sized to 52 and indexed by (int)MethCode, with exactly 52 assignments below. As with
        /// _events, a MethCode value past the end must come with a larger array, or the static
        /// constructor throws.
        /// </summary>
        private static readonly MethodSpec[] _methods;      // Methods

        // Object properties

        private static readonly PropertySpec[] _properties; // Props


        /// <summary>
        /// Runs once, before the first use of any static member. If an assignment throws, for
        /// example on an index past an array's end, the CLR wraps the error in a
        /// TypeInitializationException, and every later use of the class throws it again. Each line
        /// uses the same code both as the array index and as the entry's own code. The two must
        /// stay in step, because lookups trust the slot and BuildPropertyMap keys its map on the
        /// entry's Code. If two lines write the same index, the later one silently replaces the
        /// earlier one.
        /// </summary>
        static ObjectModelCatalog()
        {
            // Events

            _events = new EventSpec[52];

            // Events with no arguments pass null as the argument-kind string and give no names
            // array.
            _events[(int)EventCode.ActiveSheetChange] = new EventSpec(EventCode.ActiveSheetChange, TraceConstants.ActionEvent, null);
            // For events with arguments, the string has one character per argument, and the names
            // array lists those arguments in the same order. Here "iib" has three characters for
            // three names. Every entry in this table keeps the two lengths equal, so a new
            // argument must be added to both.
            _events[(int)EventCode.AdjustReturnType] = new EventSpec(EventCode.AdjustReturnType, TraceConstants.ActionEvent, "iib", new string[] { "FullDataTypeName", "Method", "ReturnType" });

            // Array position comes from the EventCode value, not from where a line sits. The
            // alphabetical order of these lines can change without moving any entry.
            _events[(int)EventCode.Begin] = new EventSpec(EventCode.Begin, TraceConstants.ActionEvent, null);
            _events[(int)EventCode.CaptionChange] = new EventSpec(EventCode.CaptionChange, TraceConstants.ActionEvent, null);
            _events[(int)EventCode.Change] = new EventSpec(EventCode.Change, TraceConstants.ActionEvent, null);
            // CloseSheet has two arguments, "io" matched by Sheet and Cancel. An EventCode and a
            // MethCode share this name, but they index separate arrays, so the two entries never
            // collide.
            _events[(int)EventCode.CloseSheet] = new EventSpec(EventCode.CloseSheet, TraceConstants.ActionEvent, "io", new string[] { "Sheet", "Cancel" });
            _events[(int)EventCode.CloseWindow] = new EventSpec(EventCode.CloseWindow, TraceConstants.ActionEvent, "o", new string[] { "MinimizeWindow" });
            _events[(int)EventCode.DebugClear] = new EventSpec(EventCode.DebugClear, TraceConstants.ActionEvent, null);
            // Events use TraceConstants.ActionEvent or QueryEvent, set entry by entry. DebugPrint
            // is a QueryEvent, while the DebugTrace line below is the only event that passes
            // TraceConstants.None.
            _events[(int)EventCode.DebugPrint] = new EventSpec(EventCode.DebugPrint, TraceConstants.QueryEvent, "i", new string[] { "Text" });
            _events[(int)EventCode.DebugTrace] = new EventSpec(EventCode.DebugTrace, TraceConstants.None, "i", new string[] { "Text" });
            _events[(int)EventCode.DialogIdle] = new EventSpec(EventCode.DialogIdle, TraceConstants.ActionEvent, null);
            _events[(int)EventCode.Disconnected] = new EventSpec(EventCode.Disconnected, TraceConstants.ActionEvent, null);
            _events[(int)EventCode.Disconnecting] = new EventSpec(EventCode.Disconnecting, TraceConstants.ActionEvent, null);
            _events[(int)EventCode.DoEvents] = new EventSpec(EventCode.DoEvents, TraceConstants.ActionEvent, null);
            _events[(int)EventCode.End] = new EventSpec(EventCode.End, TraceConstants.ActionEvent, null);
            _events[(int)EventCode.EnterDesignMode] = new EventSpec(EventCode.EnterDesignMode, TraceConstants.ActionEvent, "o", new string[] { "Cancel" });
            _events[(int)EventCode.ErrorAlert] = new EventSpec(EventCode.ErrorAlert, TraceConstants.ActionEvent, null);
            _events[(int)EventCode.ErrorLog] = new EventSpec(EventCode.ErrorLog, TraceConstants.ActionEvent, "i", new string[] { "Index" });
            _events[(int)EventCode.FileMRUChange] = new EventSpec(EventCode.FileMRUChange, TraceConstants.ActionEvent, null);
            _events[(int)EventCode.FileExit] = new EventSpec(EventCode.FileExit, TraceConstants.ActionEvent, null);
            _events[(int)EventCode.FontChanged] = new EventSpec(EventCode.FontChanged, TraceConstants.QueryEvent, null);
            _events[(int)EventCode.GetAssemblyNames] = new EventSpec(EventCode.GetAssemblyNames, TraceConstants.QueryEvent, "o", new string[] { "AssemblyNames" });
            _events[(int)EventCode.GetMacroCaption] = new EventSpec(EventCode.GetMacroCaption, TraceConstants.QueryEvent, "b", new string[] { "MacroCaption" });
            // Has the longest argument list in this table: five kind characters, "iiioo", matched
            // by five names.
            _events[(int)EventCode.GetMacroName] = new EventSpec(EventCode.GetMacroName, TraceConstants.QueryEvent, "iiioo", new string[] { "OpenDialog", "DefaultExt", "Filter", "FileName", "Cancel" });
            _events[(int)EventCode.HandleError] = new EventSpec(EventCode.HandleError, TraceConstants.ActionEvent, null);
            _events[(int)EventCode.Help] = new EventSpec(EventCode.Help, TraceConstants.QueryEvent, "io", new string[] { "Text", "Cancel" });
            _events[(int)EventCode.IdeUpdate] = new EventSpec(EventCode.IdeUpdate, TraceConstants.ActionEvent, "i", new string[] { "IdeElement" });
            _events[(int)EventCode.LeaveDesignMode] = new EventSpec(EventCode.LeaveDesignMode, TraceConstants.ActionEvent, "o", new string[] { "Cancel" });
            _events[(int)EventCode.MacroBegin] = new EventSpec(EventCode.MacroBegin, TraceConstants.ActionEvent, "i", new string[] { "FileName" });
            _events[(int)EventCode.MacroEnd] = new EventSpec(EventCode.MacroEnd, TraceConstants.ActionEvent, "i", new string[] { "FileName" });
            _events[(int)EventCode.MapMacroName] = new EventSpec(EventCode.MapMacroName, TraceConstants.QueryEvent, "ib", new string[] { "BaseName", "FileName" });
            _events[(int)EventCode.MenuCommandsEnableChanged] = new EventSpec(EventCode.MenuCommandsEnableChanged, TraceConstants.ActionEvent, null);
            _events[(int)EventCode.ModalDialog] = new EventSpec(EventCode.ModalDialog, TraceConstants.ActionEvent, "i", new string[] { "Displayed" });
            _events[(int)EventCode.ModalIdeDialog] = new EventSpec(EventCode.ModalIdeDialog, TraceConstants.ActionEvent, "i", new string[] { "Displayed" });
            _events[(int)EventCode.NewInstance] = new EventSpec(EventCode.NewInstance, TraceConstants.ActionEvent, "io", new string[] { "FileName", "Instance" });
            _events[(int)EventCode.OpenSheet] = new EventSpec(EventCode.OpenSheet, TraceConstants.ActionEvent, "i", new string[] { "Sheet" });
            _events[(int)EventCode.OverrideMenuCommand] = new EventSpec(EventCode.OverrideMenuCommand, TraceConstants.ActionEvent, "io", new string[] { "CmdId", "Cancel" });
            _events[(int)EventCode.OverrideModalWindowOwner] = new EventSpec(EventCode.OverrideModalWindowOwner, TraceConstants.ActionEvent, "b", new string[] { "Handle" });
            _events[(int)EventCode.OverrideTypeLibHelp] = new EventSpec(EventCode.OverrideTypeLibHelp, TraceConstants.ActionEvent, "iio", new string[] { "TypeLibGUID", "HelpContext", "Cancel" });
            _events[(int)EventCode.ParseProperties] = new EventSpec(EventCode.ParseProperties, TraceConstants.ActionEvent, "iio", new string[] { "FileName", "Properties", "Cancel" });
            _events[(int)EventCode.Pause] = new EventSpec(EventCode.Pause, TraceConstants.ActionEvent, null);
            _events[(int)EventCode.Pending] = new EventSpec(EventCode.Pending, TraceConstants.ActionEvent, null);
            // Four kinds, "iooo", for four names. When an entry is edited, count the kind
            // characters against the names.
            _events[(int)EventCode.ReadMacro] = new EventSpec(EventCode.ReadMacro, TraceConstants.ActionEvent, "iooo", new string[] { "FileName", "Code", "Changed", "Cancel" });
            _events[(int)EventCode.ReceivedAppSyncMessage] = new EventSpec(EventCode.ReceivedAppSyncMessage, TraceConstants.ActionEvent, "ii", new string[] { "Data", "Id" });
            _events[(int)EventCode.Resume] = new EventSpec(EventCode.Resume, TraceConstants.ActionEvent, null);
            _events[(int)EventCode.SelChange] = new EventSpec(EventCode.SelChange, TraceConstants.ActionEvent, null);
            _events[(int)EventCode.ShowWindow] = new EventSpec(EventCode.ShowWindow, TraceConstants.ActionEvent, null);
            _events[(int)EventCode.Special1Print] = new EventSpec(EventCode.Special1Print, TraceConstants.QueryEvent, "i", new string[] { "Text" });
            _events[(int)EventCode.StatusBar] = new EventSpec(EventCode.StatusBar, TraceConstants.QueryEvent, "iio", new string[] { "Text", "Alert", "Handled" });
            _events[(int)EventCode.Synchronizing] = new EventSpec(EventCode.Synchronizing, TraceConstants.ActionEvent, "ii", new string[] { "Param", "Id" });
            _events[(int)EventCode.UpdateProperties] = new EventSpec(EventCode.UpdateProperties, TraceConstants.ActionEvent, "ib", new string[] { "FileName", "Properties" });
            _events[(int)EventCode.WriteMacro] = new EventSpec(EventCode.WriteMacro, TraceConstants.ActionEvent, "iio", new string[] { "FileName", "Code", "Cancel" });

            // Methods.  

            _methods = new MethodSpec[52];

            // Uses the two-argument MethodSpec constructor, with no return TypeCode and no
            // parameter names. It is the only entry in this table built that way.
            _methods[(int)MethCode.ActivateWindow] =
                new MethodSpec(MethCode.ActivateWindow, TraceConstants.Action);
            // Most method entries give a trace constant, a return TypeCode and the parameter names
            // in call order. The names array holds names only; no types are listed for the
            // parameters.
            _methods[(int)MethCode.AddExtension] =
                new MethodSpec(MethCode.AddExtension, TraceConstants.Action, TypeCode.Boolean, new string[] { "prefix", "extObj" });
            _methods[(int)MethCode.AddExtensionObject] =
                new MethodSpec(MethCode.AddExtensionObject, TraceConstants.Action, TypeCode.Boolean, new string[] { "prefix", "extObj" });
            _methods[(int)MethCode.AddExtensionObjectWithEvents] =
                new MethodSpec(MethCode.AddExtensionObjectWithEvents, TraceConstants.Action, TypeCode.Boolean, new string[] { "name", "extObj" });
            _methods[(int)MethCode.AddExtensionWithEvents] =
                new MethodSpec(MethCode.AddExtensionWithEvents, TraceConstants.Action, TypeCode.Boolean, new string[] { "name", "extObj" });
            _methods[(int)MethCode.AddImports] =
                new MethodSpec(MethCode.AddImports, TraceConstants.Action, TypeCode.Boolean, new string[] { "imports" });
            _methods[(int)MethCode.AddReference] =
                new MethodSpec(MethCode.AddReference, TraceConstants.Action, TypeCode.Boolean, new string[] { "assembly", "imports", "sandboxRules" });
            _methods[(int)MethCode.AddSafeReference] =
                new MethodSpec(MethCode.AddSafeReference, TraceConstants.Action, TypeCode.Boolean, new string[] { "assembly", "imports" });
            _methods[(int)MethCode.AddScriptableReference] =
                new MethodSpec(MethCode.AddScriptableReference, TraceConstants.Action, TypeCode.Boolean, new string[] { "assembly", "imports" });
            // Assign passes TypeCode.Empty as its return type, as do AttachToWindow,
            // CreateOverlappedWindow, FindOrCreateProc, MergeMenu, MergeMenuStrip, RunFile,
            // RunThis, SendAppSyncMessage, SelectSheet, SetMacroStale, Synchronize, Trace and
            // Wait.
            _methods[(int)MethCode.Assign] =
                new MethodSpec(MethCode.Assign, TraceConstants.Action, TypeCode.Empty, new string[] { "expression", "newValue" });
            _methods[(int)MethCode.AttachToWindow] =
                new MethodSpec(MethCode.AttachToWindow, TraceConstants.Action, TypeCode.Empty, new string[] { "window", "manage" });
            _methods[(int)MethCode.CloseSheet] =
                new MethodSpec(MethCode.CloseSheet, TraceConstants.Action, TypeCode.Boolean, new string[] { "sheet" });
            _methods[(int)MethCode.CreateHandler] =
                new MethodSpec(MethCode.CreateHandler, TraceConstants.Action, TypeCode.Object, new string[] { "prototype" });
            _methods[(int)MethCode.CreateHandlers] =
                new MethodSpec(MethCode.CreateHandlers, TraceConstants.Action, TypeCode.Object, new string[] { "prefix", "eventObj" });
            _methods[(int)MethCode.CreateInstance] =
                new MethodSpec(MethCode.CreateInstance, TraceConstants.Action, TypeCode.Object, new string[] { "fileName" });
            // Uses the three-argument form: a return TypeCode but no parameter-name array.
            // Disconnect, IsInitialized, Shutdown and SyntaxCheck are built the same way.
            _methods[(int)MethCode.CreateOverlappedWindow] =
                new MethodSpec(MethCode.CreateOverlappedWindow, TraceConstants.Action, TypeCode.Empty);
            _methods[(int)MethCode.Disconnect] =
                new MethodSpec(MethCode.Disconnect, TraceConstants.Action, TypeCode.Boolean);
            _methods[(int)MethCode.Evaluate] =
                new MethodSpec(MethCode.Evaluate, TraceConstants.Action, TypeCode.String, new string[] { "expression" });
            _methods[(int)MethCode.EvaluateObject] =
                new MethodSpec(MethCode.EvaluateObject, TraceConstants.Action, TypeCode.Object, new string[] { "expression" });
            _methods[(int)MethCode.EvaluateVariant] =
                new MethodSpec(MethCode.EvaluateVariant, TraceConstants.Action, TypeCode.Object, new string[] { "expression" });
            _methods[(int)MethCode.ExecuteMenuCommand] =
                new MethodSpec(MethCode.ExecuteMenuCommand, TraceConstants.Action, TypeCode.Boolean, new string[] { "cmdId" });
            _methods[(int)MethCode.FindOrCreateProc] =
                new MethodSpec(MethCode.FindOrCreateProc, TraceConstants.Action, TypeCode.Empty, new string[] { "procName" });
            // Method entries use TraceConstants.Query or TraceConstants.Action. The Query entries
            // are FindSheet, IndexFromLine, IndexFromPoint, IsInitialized, IsMenuCommandChecked,
            // IsMenuCommandEnabled, IsModuleLoaded, LineFromIndex, MacroCaption, MacroCode and
            // SelectSheet.
            _methods[(int)MethCode.FindSheet] =
                new MethodSpec(MethCode.FindSheet, TraceConstants.Query, TypeCode.Int32, new string[] { "fileName" });
            _methods[(int)MethCode.IndexFromLine] =
                new MethodSpec(MethCode.IndexFromLine, TraceConstants.Query, TypeCode.Int32, new string[] { "line" });
            _methods[(int)MethCode.IndexFromPoint] =
                new MethodSpec(MethCode.IndexFromPoint, TraceConstants.Query, TypeCode.Int32, new string[] { "x", "y" });
            _methods[(int)MethCode.Initialize] =
                new MethodSpec(MethCode.Initialize, TraceConstants.Action, TypeCode.Empty, new string[] { "secret" });
            _methods[(int)MethCode.IsInitialized] =
                new MethodSpec(MethCode.IsInitialized, TraceConstants.Query, TypeCode.Boolean);
            _methods[(int)MethCode.IsMenuCommandChecked] =
                new MethodSpec(MethCode.IsMenuCommandChecked, TraceConstants.Query, TypeCode.Boolean, new string[] { "cmdId" });
            _methods[(int)MethCode.IsMenuCommandEnabled] =
                new MethodSpec(MethCode.IsMenuCommandEnabled, TraceConstants.Query, TypeCode.Boolean, new string[] { "cmdId" });
            _methods[(int)MethCode.IsModuleLoaded] =
                new MethodSpec(MethCode.IsModuleLoaded, TraceConstants.Query, TypeCode.Boolean, new string[] { "fileName" });
            _methods[(int)MethCode.LineFromIndex] =
                new MethodSpec(MethCode.LineFromIndex, TraceConstants.Query, TypeCode.Int32, new string[] { "index" });
            _methods[(int)MethCode.LoadModule] =
                new MethodSpec(MethCode.LoadModule, TraceConstants.Action, TypeCode.Boolean, new string[] { "fileName" });
            _methods[(int)MethCode.MacroCaption] =
                new MethodSpec(MethCode.MacroCaption, TraceConstants.Query, TypeCode.String, new string[] { "fileName" });
            _methods[(int)MethCode.MacroCode] =
                new MethodSpec(MethCode.MacroCode, TraceConstants.Query, TypeCode.String, new string[] { "fileName" });
            _methods[(int)MethCode.MergeMenu] =
                new MethodSpec(MethCode.MergeMenu, TraceConstants.Action, TypeCode.Empty, new string[] { "menu", "fileExitVisible" });
            _methods[(int)MethCode.MergeMenuStrip] =
                new MethodSpec(MethCode.MergeMenuStrip, TraceConstants.Action, TypeCode.Empty, new string[] { "menuStrip", "fileExitVisible" });
            _methods[(int)MethCode.ModuleInstance] =
                new MethodSpec(MethCode.ModuleInstance, TraceConstants.Action, TypeCode.Object, new string[] { "fileName", "createNew" });
            _methods[(int)MethCode.Query] =
                new MethodSpec(MethCode.Query, TraceConstants.Action, TypeCode.Object, new string[] { "command" });
            _methods[(int)MethCode.RemoveExtensions] =
                new MethodSpec(MethCode.RemoveExtensions, TraceConstants.Action, TypeCode.Boolean, new string[] { "fileName" });
            _methods[(int)MethCode.ReportError] =
                new MethodSpec(MethCode.ReportError, TraceConstants.Action, TypeCode.Boolean, new string[] { "err" });
            _methods[(int)MethCode.RunFile] =
                new MethodSpec(MethCode.RunFile, TraceConstants.Action, TypeCode.Empty, new string[] { "fileName" });
            _methods[(int)MethCode.RunThis] =
                new MethodSpec(MethCode.RunThis, TraceConstants.Action, TypeCode.Empty, new string[] { "code" });
            _methods[(int)MethCode.SendAppSyncMessage] =
                new MethodSpec(MethCode.SendAppSyncMessage, TraceConstants.Action, TypeCode.Empty, new string[] { "data", "id" });
            // SelectSheet pairs TraceConstants.Query with TypeCode.Empty. It is the only Query
            // entry here whose return TypeCode is Empty.
            _methods[(int)MethCode.SelectSheet] =
                new MethodSpec(MethCode.SelectSheet, TraceConstants.Query, TypeCode.Empty, new string[] { "sheet" });
            _methods[(int)MethCode.SetMacroStale] =
                new MethodSpec(MethCode.SetMacroStale, TraceConstants.Action, TypeCode.Empty, new string[] { "fileName" });

            // The blank line above has no effect. MethCode alone decides the slot, so entries can
            // be regrouped or reordered freely.
            _methods[(int)MethCode.Shutdown] =
                new MethodSpec(MethCode.Shutdown, TraceConstants.Action, TypeCode.Int32);
            _methods[(int)MethCode.SymbolInfo] =
                new MethodSpec(MethCode.SymbolInfo, TraceConstants.Action, TypeCode.String, new string[] { "fileName", "expr", "index", "publicOnly" });
            _methods[(int)MethCode.Synchronize] =
                new MethodSpec(MethCode.Synchronize, TraceConstants.Action, TypeCode.Empty, new string[] { "param", "id" });
            _methods[(int)MethCode.SyntaxCheck] =
                new MethodSpec(MethCode.SyntaxCheck, TraceConstants.Action, TypeCode.Boolean);
            _methods[(int)MethCode.Trace] =
                new MethodSpec(MethCode.Trace, TraceConstants.Action, TypeCode.Empty, new string[] { "categories" });
            _methods[(int)MethCode.UnloadModule] =
                new MethodSpec(MethCode.UnloadModule, TraceConstants.Action, TypeCode.Boolean, new string[] { "fileName" });
            _methods[(int)MethCode.Wait] =
                new MethodSpec(MethCode.Wait, TraceConstants.Action, TypeCode.Empty, new string[] { "delay" });


            // Properties

            _properties = new PropertySpec[105];

            // Most property entries pass a TypeCode followed by one or two integer codes. How
            // those integers are used is decided inside PropertySpec, which reads them by
            // position. ActiveSheet gives two.
            _properties[(int)PropCode.ActiveSheet] = new PropertySpec(PropCode.ActiveSheet, TypeCode.Int32, 1349, 1350);
            // Uses the (code, int, bool) overload instead of a TypeCode. EditTools, Enabled,
            // FileChangeDir, FileTools, FullPopupMenu, MultiSheet, ProjectMode, StatusVisible,
            // ToolbarVisible and Visible are built the same way.
            _properties[(int)PropCode.AlwaysSplit] = new PropertySpec(PropCode.AlwaysSplit, 16, false);
            _properties[(int)PropCode.AttributeInstancing] = new PropertySpec(PropCode.AttributeInstancing, TypeCode.Int32, 1544, 1545);
            _properties[(int)PropCode.AttributeName] = new PropertySpec(PropCode.AttributeName, TypeCode.String, 1398, 1399);
            // Colour properties take a ColorPropertyCode in place of a TypeCode and codes. Each
            // colour property below uses a different slot.
            _properties[(int)PropCode.BackColor] = new PropertySpec(PropCode.BackColor, ColorPropertyCode.BackColor);
            _properties[(int)PropCode.BlockedKeywords] = new PropertySpec(PropCode.BlockedKeywords, TypeCode.String, 1376, 1377);
            // Passes only a TypeCode, with no integer codes. Error, FileAccessControl,
            // FileMenuVisible, FileMRU, Handle, HelpMenuVisible, IsHandleCreated, NegotiateMenus,
            // SandboxRules, VirtualFileSystem and WindowState use the same bare form.
            _properties[(int)PropCode.BorderStyle] = new PropertySpec(PropCode.BorderStyle, TypeCode.Int32);
            _properties[(int)PropCode.BreakPoints] = new PropertySpec(PropCode.BreakPoints, TypeCode.Object, 1385, 1386);
            _properties[(int)PropCode.Caption] = new PropertySpec(PropCode.Caption, TypeCode.String, 1312, 1313);
            _properties[(int)PropCode.Changed] = new PropertySpec(PropCode.Changed, TypeCode.Boolean, 184, 185);
            // Code's two integers are not consecutive, unlike most two-code entries. Each pair is
            // passed exactly as written, so values must be copied with care rather than derived
            // from a neighbour.
            _properties[(int)PropCode.Code] = new PropertySpec(PropCode.Code, TypeCode.String, 1281, 1298);
            _properties[(int)PropCode.DebugHeight] = new PropertySpec(PropCode.DebugHeight, TypeCode.Int32, 1390, 1391);
            _properties[(int)PropCode.DefaultDataType] = new PropertySpec(PropCode.DefaultDataType, TypeCode.String, 1388, 1389);
            _properties[(int)PropCode.DefaultMacroName] = new PropertySpec(PropCode.DefaultMacroName, TypeCode.String, 1378, 1379);
            _properties[(int)PropCode.DefaultObjectName] = new PropertySpec(PropCode.DefaultObjectName, TypeCode.String, 1380, 1381);
            _properties[(int)PropCode.DefaultProjectName] = new PropertySpec(PropCode.DefaultProjectName, TypeCode.String, 1564, 1565);
            _properties[(int)PropCode.DesignMode] = new PropertySpec(PropCode.DesignMode, TypeCode.Boolean, 1264, 1265);
            _properties[(int)PropCode.DesignModeVisible] = new PropertySpec(PropCode.DesignModeVisible, TypeCode.Boolean, 1266, 1267);
            _properties[(int)PropCode.EditOnly] = new PropertySpec(PropCode.EditOnly, TypeCode.Boolean, 1572, 1573);
            _properties[(int)PropCode.EditTools] = new PropertySpec(PropCode.EditTools, 8, false);
            _properties[(int)PropCode.Enabled] = new PropertySpec(PropCode.Enabled, 134217728, true);
            _properties[(int)PropCode.Error] = new PropertySpec(PropCode.Error, TypeCode.Object);
            // Gives a single integer code after its TypeCode. Every Error entry from ErrorFile to
            // ErrorText does the same, except ErrorLimit, which gives two.
            _properties[(int)PropCode.ErrorFile] = new PropertySpec(PropCode.ErrorFile, TypeCode.String, 1282);
            _properties[(int)PropCode.ErrorHelpContext] = new PropertySpec(PropCode.ErrorHelpContext, TypeCode.Int32, 1369);
            _properties[(int)PropCode.ErrorHelpFile] = new PropertySpec(PropCode.ErrorHelpFile, TypeCode.String, 1370);
            _properties[(int)PropCode.ErrorInnerException] = new PropertySpec(PropCode.ErrorInnerException, TypeCode.Object, 1578);
            _properties[(int)PropCode.ErrorLimit] = new PropertySpec(PropCode.ErrorLimit, TypeCode.Int32, 1550, 1551);
            _properties[(int)PropCode.ErrorLine] = new PropertySpec(PropCode.ErrorLine, TypeCode.Int32, 1283);
            _properties[(int)PropCode.ErrorLineText] = new PropertySpec(PropCode.ErrorLineText, TypeCode.String, 1589);
            _properties[(int)PropCode.ErrorNumber] = new PropertySpec(PropCode.ErrorNumber, TypeCode.Int32, 1371);
            _properties[(int)PropCode.ErrorOffset] = new PropertySpec(PropCode.ErrorOffset, TypeCode.Int32, 1284);
            _properties[(int)PropCode.ErrorSource] = new PropertySpec(PropCode.ErrorSource, TypeCode.String, 1372);
            _properties[(int)PropCode.ErrorText] = new PropertySpec(PropCode.ErrorText, TypeCode.String, 1285);
            _properties[(int)PropCode.EventMode] = new PropertySpec(PropCode.EventMode, TypeCode.Boolean, 1316, 1317);
            _properties[(int)PropCode.FileAccessControl] = new PropertySpec(PropCode.FileAccessControl, TypeCode.Object);
            _properties[(int)PropCode.FileChangeDir] = new PropertySpec(PropCode.FileChangeDir, 640, true);
            _properties[(int)PropCode.FileDesc] = new PropertySpec(PropCode.FileDesc, TypeCode.String, 1288, 1301);
            _properties[(int)PropCode.FileDir] = new PropertySpec(PropCode.FileDir, TypeCode.String, 1546, 1547);
            _properties[(int)PropCode.FileExt] = new PropertySpec(PropCode.FileExt, TypeCode.String, 1289, 1302);
            _properties[(int)PropCode.FileMenuVisible] = new PropertySpec(PropCode.FileMenuVisible, TypeCode.Boolean);
            _properties[(int)PropCode.FileMRU] = new PropertySpec(PropCode.FileMRU, TypeCode.Object);
            _properties[(int)PropCode.FileMRULimit] = new PropertySpec(PropCode.FileMRULimit, TypeCode.Int32, 1268, 1269);
            _properties[(int)PropCode.FileName] = new PropertySpec(PropCode.FileName, TypeCode.String, 1290, 1303);
            _properties[(int)PropCode.FileTools] = new PropertySpec(PropCode.FileTools, 4, false);
            _properties[(int)PropCode.FixKeywords] = new PropertySpec(PropCode.FixKeywords, TypeCode.Boolean, 1552, 1553);
            // Font lists its two codes in descending order. Every other two-code entry here lists
            // them in ascending order. The constructor takes them by position, so swapping them
            // would change which value fills which parameter.
            _properties[(int)PropCode.Font] = new PropertySpec(PropCode.Font, TypeCode.Object, 49, 48);
            _properties[(int)PropCode.ForeColor] = new PropertySpec(PropCode.ForeColor, ColorPropertyCode.ForeColor);
            _properties[(int)PropCode.FullPopupMenu] = new PropertySpec(PropCode.FullPopupMenu, 16384, true);
            _properties[(int)PropCode.Handle] = new PropertySpec(PropCode.Handle, TypeCode.Object);
            _properties[(int)PropCode.HeaderLineCount] = new PropertySpec(PropCode.HeaderLineCount, TypeCode.Int32, 1396);
            _properties[(int)PropCode.HelpFilePath] = new PropertySpec(PropCode.HelpFilePath, TypeCode.String, 1556, 1557);
            _properties[(int)PropCode.HelpMenuVisible] = new PropertySpec(PropCode.HelpMenuVisible, TypeCode.Boolean);
            _properties[(int)PropCode.HiddenCode] = new PropertySpec(PropCode.HiddenCode, TypeCode.String, 1291, 1304);
            _properties[(int)PropCode.HideSelection] = new PropertySpec(PropCode.HideSelection, TypeCode.Boolean, 1548, 1549);
            // Position and size properties take a RectPartCode, the part of the window rectangle
            // they read and write.
            _properties[(int)PropCode.Height] = new PropertySpec(PropCode.Height, RectPartCode.Height);
            // The Highlight entries, like BackColor, ForeColor, SelBackColor and SelForeColor,
            // each pass a ColorPropertyCode of the same name.
            _properties[(int)PropCode.HighlightBreak] = new PropertySpec(PropCode.HighlightBreak, ColorPropertyCode.HighlightBreak);
            _properties[(int)PropCode.HighlightBuiltin] = new PropertySpec(PropCode.HighlightBuiltin, ColorPropertyCode.HighlightBuiltin);
            _properties[(int)PropCode.HighlightComment] = new PropertySpec(PropCode.HighlightComment, ColorPropertyCode.HighlightComment);
            _properties[(int)PropCode.HighlightError] = new PropertySpec(PropCode.HighlightError, ColorPropertyCode.HighlightError);
            _properties[(int)PropCode.HighlightExec] = new PropertySpec(PropCode.HighlightExec, ColorPropertyCode.HighlightExec);
            _properties[(int)PropCode.HighlightExtension] = new PropertySpec(PropCode.HighlightExtension, ColorPropertyCode.HighlightExtension);
            _properties[(int)PropCode.HighlightReserved] = new PropertySpec(PropCode.HighlightReserved, ColorPropertyCode.HighlightReserved);
            _properties[(int)PropCode.HighlightString] = new PropertySpec(PropCode.HighlightString, ColorPropertyCode.HighlightString);
            // InEvent, HeaderLineCount, ModuleKind, ProjectSheetCount, SheetCount and
            // SynchronizedId give a single integer code after a TypeCode.
            _properties[(int)PropCode.InEvent] = new PropertySpec(PropCode.InEvent, TypeCode.Boolean, 1561);
            _properties[(int)PropCode.IsHandleCreated] = new PropertySpec(PropCode.IsHandleCreated, TypeCode.Boolean);
            _properties[(int)PropCode.LargeIcon] = new PropertySpec(PropCode.LargeIcon, TypeCode.Object, 1540, 1541);
            // Left, together with Height, Top and Width, makes up the four RectPartCode entries.
            _properties[(int)PropCode.Left] = new PropertySpec(PropCode.Left, RectPartCode.Left);
            _properties[(int)PropCode.LineNumbers] = new PropertySpec(PropCode.LineNumbers, TypeCode.Boolean, 1568, 1569);
            _properties[(int)PropCode.Locked] = new PropertySpec(PropCode.Locked, TypeCode.Boolean, 1320, 1321);
            _properties[(int)PropCode.ModuleKind] = new PropertySpec(PropCode.ModuleKind, TypeCode.Int32, 1397);
            _properties[(int)PropCode.MultiSheet] = new PropertySpec(PropCode.MultiSheet, 32, false);
            _properties[(int)PropCode.NegotiateMenus] = new PropertySpec(PropCode.NegotiateMenus, TypeCode.Boolean);
            _properties[(int)PropCode.Outlining] = new PropertySpec(PropCode.Outlining, TypeCode.Boolean, 1566, 1567);
            _properties[(int)PropCode.Pause] = new PropertySpec(PropCode.Pause, TypeCode.Boolean, 1292, 1305);
            _properties[(int)PropCode.ProcDisplayMode] = new PropertySpec(PropCode.ProcDisplayMode, TypeCode.Int32, 1382, 1383);
            _properties[(int)PropCode.ProjectMode] = new PropertySpec(PropCode.ProjectMode, 4096, false);
            _properties[(int)PropCode.ProjectSheetCount] = new PropertySpec(PropCode.ProjectSheetCount, TypeCode.Int32, 1570);
            _properties[(int)PropCode.ProjectWidth] = new PropertySpec(PropCode.ProjectWidth, TypeCode.Int32, 1392, 1393);
            _properties[(int)PropCode.Run] = new PropertySpec(PropCode.Run, TypeCode.Boolean, 1294, 1307);
            _properties[(int)PropCode.Sandboxed] = new PropertySpec(PropCode.Sandboxed, TypeCode.Boolean, 1439, 1440);
            _properties[(int)PropCode.SandboxRules] = new PropertySpec(PropCode.SandboxRules, TypeCode.Object);
            _properties[(int)PropCode.SelBackColor] = new PropertySpec(PropCode.SelBackColor, ColorPropertyCode.SelBackColor);
            _properties[(int)PropCode.SelForeColor] = new PropertySpec(PropCode.SelForeColor, ColorPropertyCode.SelForeColor);
            _properties[(int)PropCode.SelLength] = new PropertySpec(PropCode.SelLength, TypeCode.Int32, 1322, 1323);
            _properties[(int)PropCode.SelStart] = new PropertySpec(PropCode.SelStart, TypeCode.Int32, 1324, 1325);
            _properties[(int)PropCode.SelText] = new PropertySpec(PropCode.SelText, TypeCode.String, 1326, 1327);
            _properties[(int)PropCode.SheetCount] = new PropertySpec(PropCode.SheetCount, TypeCode.Int32, 1347);
            _properties[(int)PropCode.SmallIcon] = new PropertySpec(PropCode.SmallIcon, TypeCode.Object, 1542, 1543);
            _properties[(int)PropCode.SortSheets] = new PropertySpec(PropCode.SortSheets, TypeCode.Boolean, 1576, 1577);
            _properties[(int)PropCode.StatusVisible] = new PropertySpec(PropCode.StatusVisible, 2, false);
            _properties[(int)PropCode.Synchronized] = new PropertySpec(PropCode.Synchronized, TypeCode.Boolean, 1558, 1559);
            _properties[(int)PropCode.SynchronizedEdit] = new PropertySpec(PropCode.SynchronizedEdit, TypeCode.Boolean, 1580, 1581);
            _properties[(int)PropCode.SynchronizedId] = new PropertySpec(PropCode.SynchronizedId, TypeCode.Int32, 1585);
            _properties[(int)PropCode.SynchronizingInterval] = new PropertySpec(PropCode.SynchronizingInterval, TypeCode.Int32, 1583, 1584);
            _properties[(int)PropCode.TabAsSpaces] = new PropertySpec(PropCode.TabAsSpaces, TypeCode.Boolean, 1402, 1403);
            _properties[(int)PropCode.TabWidth] = new PropertySpec(PropCode.TabWidth, TypeCode.Int32, 1404, 1405);
            _properties[(int)PropCode.TaskbarIcon] = new PropertySpec(PropCode.TaskbarIcon, TypeCode.Object, 1536, 1537);
            _properties[(int)PropCode.TaskbarIconMode] = new PropertySpec(PropCode.TaskbarIconMode, TypeCode.Int32, 1538, 1539);
            _properties[(int)PropCode.Text] = new PropertySpec(PropCode.Text, TypeCode.String, 1406, 1407);
            _properties[(int)PropCode.ToolbarVisible] = new PropertySpec(PropCode.ToolbarVisible, 1, false);
            _properties[(int)PropCode.Top] = new PropertySpec(PropCode.Top, RectPartCode.Top);
            _properties[(int)PropCode.VirtualFileSystem] = new PropertySpec(PropCode.VirtualFileSystem, TypeCode.Object);
            _properties[(int)PropCode.Visible] = new PropertySpec(PropCode.Visible, 268435456, false);
            _properties[(int)PropCode.Width] = new PropertySpec(PropCode.Width, RectPartCode.Width);
            _properties[(int)PropCode.WindowState] = new PropertySpec(PropCode.WindowState, TypeCode.Int32);
        }


        /// <summary>
        /// Private, so no code outside this class can create an instance. All state lives in the
        /// static fields.
        /// </summary>
        private ObjectModelCatalog()
        {
        }


        /// <summary>
        /// Builds a new map from property code to default value for the given type, asking each
        /// entry of the property table through TryGetDefault. Entries are visited in index order,
        /// which is PropCode order. The result holds only the properties for which a default was
        /// produced. Each call creates its own Hashtable, so a caller may change the map it gets
        /// without affecting other callers or the table.
        /// </summary>
        public static Hashtable BuildPropertyMap(Type type)
        {
            // Keyed by each entry's Code, the same value used as its index in the constructor.
            var t = new Hashtable();
            // Walks the table in PropCode order. An unassigned slot holds a default PropertySpec.
            foreach (var p in _properties)
            {
                // Reset on every pass because value is passed by ref. Without the reset, whatever
                // the previous property stored would be what TryGetDefault sees for this one, and
                // a call that leaves value untouched would carry it over.
                object value = null;
                // Only entries for which TryGetDefault returns true get a key. The rest are left
                // out of the map rather than stored as null.
                if (p.TryGetDefault(type, ref value))
                {
                    // Hashtable.Add throws ArgumentException when the key is already present. Two
                    // entries reporting the same Code would therefore make the whole call fail
                    // instead of overwriting.
                    t.Add(p.Code, value);
                }
            }
            // May be empty if no entry produced a default for this type. It is never null.
            return t;
        }


        /// <summary>
        /// Returns the stored entry directly, with no bounds check of its own. A code outside the
        /// array throws IndexOutOfRangeException. A code with no entry returns a default EventSpec.
        /// </summary>
        public static EventSpec GetEventDefinition(EventCode eventCode)
        {
            return _events[(int)eventCode];
        }


        /// <summary>
        /// This method follows the same rules as GetEventDefinition: an out-of-range code throws,
        /// and an unassigned code returns a default MethodSpec.
        /// </summary>
        public static MethodSpec GetMethodDefinition(MethCode methCode)
        {
            // Indexes _methods in the same way _events is indexed.
            return _methods[(int)methCode];
        }

        /// <summary>
        /// Returns the PropertySpec stored at (int)propCode, with no bounds check of its own. A
        /// PropCode whose integer value is negative or 105 or more throws IndexOutOfRangeException.
        /// </summary>
        public static PropertySpec GetPropertyDefinition(PropCode propCode)
        {
            return _properties[(int)propCode];
        }

        /// <summary>
        /// Calls func once for each entry of the property table, in index order, passing the same
        /// parms array every time. A callback can therefore use parms both for input and to gather
        /// results across calls. The walk stops at the first entry for which func returns false.
        /// </summary>
        public static bool ForEachProperty(ForEach func, params object[] parms)
        {
            foreach (var p in _properties)
            {
                // Stops early: if func returns false on, say, the third entry, the entries from
                // the fourth on are never visited, and the method returns false.
                if (!func(p, parms)) return false;
            }
            // Reached only after func has returned true for every entry.
            return true;
        }

        /// <summary>
        /// Callback for ForEachProperty. It gets one entry and the caller's shared parms array, and
        /// returns true to go on to the next entry or false to stop.
        /// </summary>
        public delegate bool ForEach(PropertySpec propdef, object[] parms);
    }
}
