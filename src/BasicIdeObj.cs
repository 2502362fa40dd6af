/*
 * Exposes a macro IDE window on top of the window-less Basic object and routes its events,
 * properties and methods to whichever object is current. Events are stored as delegates in
 * eventHandlers, keyed by EventCode. Properties go through PropGet and PropSet, keyed by PropCode,
 * and methods through InvokeMethod, keyed by MethCode. CreateOverlappedWindow builds a
 * ControlBridge window, copies settings into it and moves the loaded code and file state across,
 * then makes the bridge the target and disposes the compiled target and the property store. Fire
 * turns target notifications into typed event args, raises them and writes handler results back
 * into the same parameter array. Dispose destroys the bridge window before the base cleanup runs.
 */
using System; using System.ComponentModel; using System.Runtime.InteropServices; using FendaLin.Basic;
using System.Windows;
using FendaLin.Basic.Internal;


namespace FendaLin {
  namespace Basic {
    /// <summary>
    /// BasicIdeObj is the component that supports the macro IDE for Basic programming language.
    /// </summary>
    public class BasicIdeObj : BasicNoUIObj, IBasicIde, IFire {
      /// <summary>
      /// Null until CreateOverlappedWindow builds the window, and null again after Dispose. A
      /// non-null value makes later CreateOverlappedWindow calls return at once, and it is a
      /// condition for ExecuteMenuCommand to show the pending error itself.
      /// </summary>
      FendaLin.Basic.Codes.Internal.ControlBridge ideBridge;
      /// <summary>
      /// The error being reported by an ErrorAlert notification. Fire sets it only while
      /// OnErrorAlert runs and then restores the previous value, so ExecuteMenuCommand(ShowError)
      /// sees it only during that dispatch.
      /// </summary>
      Error alertError;
      /// <summary>
      /// showingError is true only while ReportError runs, so a nested ShowError request falls
      /// through to InvokeMethod instead of reporting again. disposed makes the cleanup in
      /// Dispose(bool) run at most once.
      /// </summary>
      bool showingError, disposed;
    
      /// <summary>Construct the object.</summary>
      public BasicIdeObj() {
        }
#region Events
      /// <summary>the active sheet changed.</summary>
        [CategoryAttribute("Sheet"), DescriptionAttribute("The active sheet changed.")]
        public event EventHandler<EventArgs> ActiveSheetChange {
          // Reads the delegate already stored for this code, or null when the slot holds none, and
          // combines the new handler with it. Combining with a null first argument yields the new
          // handler itself, so the first subscriber needs no special case.
          add {eventHandlers[EventCode.ActiveSheetChange] = EventHandler<EventArgs>.Combine(eventHandlers[EventCode.ActiveSheetChange] as EventHandler<EventArgs>, value);}
          // Delegate.Remove returns null once the last handler is gone, so the slot then holds
          // null. The On... raiser's type test then fails and nothing is invoked. Unsubscribing is
          // skipped entirely when eventHandlers is null.
          remove {if (eventHandlers != null) {eventHandlers[EventCode.ActiveSheetChange] = EventHandler<EventArgs>.Remove(eventHandlers[EventCode.ActiveSheetChange] as EventHandler<EventArgs>, value);}}
        } //ActiveSheetChange
/// <summary>Adjust the return type text for a method.</summary>
        [CategoryAttribute("Browser"), DescriptionAttribute("Adjust the return type text for a method.")]
        public event EventHandler<FendaLin.Basic.Classic.AdjustReturnTypeEventArgs> AdjustReturnType {
          // Fire builds the args from the first three string parameters. After the handlers run,
          // it copies ReturnType back into parms[2], so a handler changes the browser text by
          // assigning ReturnType.
          add {eventHandlers[EventCode.AdjustReturnType] = EventHandler<FendaLin.Basic.Classic.AdjustReturnTypeEventArgs>.Combine(eventHandlers[EventCode.AdjustReturnType] as EventHandler<FendaLin.Basic.Classic.AdjustReturnTypeEventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.AdjustReturnType] = EventHandler<FendaLin.Basic.Classic.AdjustReturnTypeEventArgs>.Remove(eventHandlers[EventCode.AdjustReturnType] as EventHandler<FendaLin.Basic.Classic.AdjustReturnTypeEventArgs>, value);}}
        } //AdjustReturnType
/// <summary>Macro/module text or caption has changed.</summary>
        [CategoryAttribute("IDE"), DescriptionAttribute("Macro/module text or caption has changed.")]
        public event EventHandler<EventArgs> CaptionChange {
          // OnCaptionChange updates the managed window's title before these handlers run, so a
          // handler reading the window title already sees the new Caption.
          add {eventHandlers[EventCode.CaptionChange] = EventHandler<EventArgs>.Combine(eventHandlers[EventCode.CaptionChange] as EventHandler<EventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.CaptionChange] = EventHandler<EventArgs>.Remove(eventHandlers[EventCode.CaptionChange] as EventHandler<EventArgs>, value);}}
        } //CaptionChange
/// <summary>Macro/module text or caption has changed.</summary>
        [CategoryAttribute("IDE"), DescriptionAttribute("Macro/module text or caption has changed.")]
        public event EventHandler<EventArgs> Change {
          // Fire raises this with fresh, empty EventArgs and returns nothing from the handlers to
          // the caller.
          add {eventHandlers[EventCode.Change] = EventHandler<EventArgs>.Combine(eventHandlers[EventCode.Change] as EventHandler<EventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.Change] = EventHandler<EventArgs>.Remove(eventHandlers[EventCode.Change] as EventHandler<EventArgs>, value);}}
        } //Change
/// <summary>a sheet is being closed.</summary>
        [CategoryAttribute("Sheet"), DescriptionAttribute("A sheet is being closed.")]
        public event EventHandler<FendaLin.Basic.Classic.CloseSheetEventArgs> CloseSheet_ {
          // The trailing underscore keeps this name apart from the CloseSheet method below,
          // because C# does not allow an event and a method with the same name in one class. Fire
          // reads the sheet number from parms[0] as a boxed short and returns Cancel in parms[1].
          add {eventHandlers[EventCode.CloseSheet] = EventHandler<FendaLin.Basic.Classic.CloseSheetEventArgs>.Combine(eventHandlers[EventCode.CloseSheet] as EventHandler<FendaLin.Basic.Classic.CloseSheetEventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.CloseSheet] = EventHandler<FendaLin.Basic.Classic.CloseSheetEventArgs>.Remove(eventHandlers[EventCode.CloseSheet] as EventHandler<FendaLin.Basic.Classic.CloseSheetEventArgs>, value);}}
        } //CloseSheet_
/// <summary>User is closing the main IDE window.</summary>
        [CategoryAttribute("IDE"), DescriptionAttribute("User is closing the main IDE window.")]
        public event EventHandler<FendaLin.Basic.Classic.CloseWindowEventArgs> CloseWindow {
          // The handlers get an args object with no inputs. Fire copies its MinimizeWindow value
          // into parms[0], replacing whatever the caller passed in that slot.
          add {eventHandlers[EventCode.CloseWindow] = EventHandler<FendaLin.Basic.Classic.CloseWindowEventArgs>.Combine(eventHandlers[EventCode.CloseWindow] as EventHandler<FendaLin.Basic.Classic.CloseWindowEventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.CloseWindow] = EventHandler<FendaLin.Basic.Classic.CloseWindowEventArgs>.Remove(eventHandlers[EventCode.CloseWindow] as EventHandler<FendaLin.Basic.Classic.CloseWindowEventArgs>, value);}}
        } //CloseWindow
/// <summary>File menu's MRU list has changed.</summary>
        [CategoryAttribute("IDE"), DescriptionAttribute("File menu's MRU list has changed.")]
        public event EventHandler<EventArgs> FileMRUChange {
          // Raised with empty args when the target reports that the MRU list changed. The list
          // itself is read through the FileMRU property.
          add {eventHandlers[EventCode.FileMRUChange] = EventHandler<EventArgs>.Combine(eventHandlers[EventCode.FileMRUChange] as EventHandler<EventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.FileMRUChange] = EventHandler<EventArgs>.Remove(eventHandlers[EventCode.FileMRUChange] as EventHandler<EventArgs>, value);}}
        } //FileMRUChange
/// <summary>Font changed.</summary>
        [CategoryAttribute("IDE"), DescriptionAttribute("Font changed.")]
        public event EventHandler<EventArgs> FontChanged {
          // Raised with empty args. The new font is read through the Font property.
          add {eventHandlers[EventCode.FontChanged] = EventHandler<EventArgs>.Combine(eventHandlers[EventCode.FontChanged] as EventHandler<EventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.FontChanged] = EventHandler<EventArgs>.Remove(eventHandlers[EventCode.FontChanged] as EventHandler<EventArgs>, value);}}
        } //FontChanged
/// <summary>Gets a macro/module name to open or save.</summary>
        [CategoryAttribute("IDE"), DescriptionAttribute("Gets a macro/module name to open or save.")]
        public event EventHandler<FendaLin.Basic.Classic.GetMacroNameEventArgs> GetMacroName {
          // Fire passes a bool and three strings from parms[0..3]. After the handlers run, it
          // writes FileName back over parms[3] and Handled into parms[4], so the caller's array
          // needs at least five slots.
          add {eventHandlers[EventCode.GetMacroName] = EventHandler<FendaLin.Basic.Classic.GetMacroNameEventArgs>.Combine(eventHandlers[EventCode.GetMacroName] as EventHandler<FendaLin.Basic.Classic.GetMacroNameEventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.GetMacroName] = EventHandler<FendaLin.Basic.Classic.GetMacroNameEventArgs>.Remove(eventHandlers[EventCode.GetMacroName] as EventHandler<FendaLin.Basic.Classic.GetMacroNameEventArgs>, value);}}
        } //GetMacroName
/// <summary>Show help for text (if it is a language extension).</summary>
        [CategoryAttribute("IDE"), DescriptionAttribute("Show help for text (if it is a language extension).")]
        public event EventHandler<FendaLin.Basic.Classic.HelpEventArgs> Help {
          // The text comes from parms[0], and Cancel is written back into parms[1] after the
          // handlers run.
          add {eventHandlers[EventCode.Help] = EventHandler<FendaLin.Basic.Classic.HelpEventArgs>.Combine(eventHandlers[EventCode.Help] as EventHandler<FendaLin.Basic.Classic.HelpEventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.Help] = EventHandler<FendaLin.Basic.Classic.HelpEventArgs>.Remove(eventHandlers[EventCode.Help] as EventHandler<FendaLin.Basic.Classic.HelpEventArgs>, value);}}
        } //Help
/// <summary>Debug text changed by an evaluation.</summary>
        [CategoryAttribute("IDE"), DescriptionAttribute("Debug text changed by an evaluation.")]
        public event EventHandler<FendaLin.Basic.Classic.IdeUpdateEventArgs> IdeUpdate {
          // The args carry only the IdeElementConstants value unboxed from parms[0]. Nothing is
          // copied back to the caller.
          add {eventHandlers[EventCode.IdeUpdate] = EventHandler<FendaLin.Basic.Classic.IdeUpdateEventArgs>.Combine(eventHandlers[EventCode.IdeUpdate] as EventHandler<FendaLin.Basic.Classic.IdeUpdateEventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.IdeUpdate] = EventHandler<FendaLin.Basic.Classic.IdeUpdateEventArgs>.Remove(eventHandlers[EventCode.IdeUpdate] as EventHandler<FendaLin.Basic.Classic.IdeUpdateEventArgs>, value);}}
        } //IdeUpdate
/// <summary>One or more menu item's enabled state changed.</summary>
        [CategoryAttribute("IDE"), DescriptionAttribute("One or more menu item's enabled state changed.")]
        public event EventHandler<EventArgs> MenuCommandsEnableChanged {
          // Raised with empty args. Handlers query individual commands through
          // IsMenuCommandEnabled or IsMenuCommandChecked.
          add {eventHandlers[EventCode.MenuCommandsEnableChanged] = EventHandler<EventArgs>.Combine(eventHandlers[EventCode.MenuCommandsEnableChanged] as EventHandler<EventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.MenuCommandsEnableChanged] = EventHandler<EventArgs>.Remove(eventHandlers[EventCode.MenuCommandsEnableChanged] as EventHandler<EventArgs>, value);}}
        } //MenuCommandsEnableChanged
/// <summary>A modal Ide dialog is about to be displayed or has been removed.</summary>
        [CategoryAttribute("IDE"), DescriptionAttribute("A modal Ide dialog is about to be displayed or has been removed.")]
        public event EventHandler<FendaLin.Basic.Classic.ModalDialogEventArgs> ModalIdeDialog {
          // Takes its Displayed flag from parms[0]. It is separate from the ModalDialog
          // notification, which OnModalDialog uses to disable the IDE window.
          add {eventHandlers[EventCode.ModalIdeDialog] = EventHandler<FendaLin.Basic.Classic.ModalDialogEventArgs>.Combine(eventHandlers[EventCode.ModalIdeDialog] as EventHandler<FendaLin.Basic.Classic.ModalDialogEventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.ModalIdeDialog] = EventHandler<FendaLin.Basic.Classic.ModalDialogEventArgs>.Remove(eventHandlers[EventCode.ModalIdeDialog] as EventHandler<FendaLin.Basic.Classic.ModalDialogEventArgs>, value);}}
        } //ModalIdeDialog
/// <summary>A sheet has been opened.</summary>
        [CategoryAttribute("Sheet"), DescriptionAttribute("A sheet has been opened.")]
        public event EventHandler<FendaLin.Basic.Classic.OpenSheetEventArgs> OpenSheet {
          // Fire unboxes the sheet number from parms[0] as a short, and the handlers return
          // nothing.
          add {eventHandlers[EventCode.OpenSheet] = EventHandler<FendaLin.Basic.Classic.OpenSheetEventArgs>.Combine(eventHandlers[EventCode.OpenSheet] as EventHandler<FendaLin.Basic.Classic.OpenSheetEventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.OpenSheet] = EventHandler<FendaLin.Basic.Classic.OpenSheetEventArgs>.Remove(eventHandlers[EventCode.OpenSheet] as EventHandler<FendaLin.Basic.Classic.OpenSheetEventArgs>, value);}}
        } //OpenSheet
/// <summary>Override a menu command issued by the control.</summary>
        [CategoryAttribute("IDE"), DescriptionAttribute("Override a menu command issued by the control.")]
        public event EventHandler<FendaLin.Basic.Classic.OverrideMenuCommandEventArgs> OverrideMenuCommand {
          // If the handlers leave Cancel false, Fire itself executes the command through
          // InvokeMethod and then reports it as handled, so the command runs by default.
          add {eventHandlers[EventCode.OverrideMenuCommand] = EventHandler<FendaLin.Basic.Classic.OverrideMenuCommandEventArgs>.Combine(eventHandlers[EventCode.OverrideMenuCommand] as EventHandler<FendaLin.Basic.Classic.OverrideMenuCommandEventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.OverrideMenuCommand] = EventHandler<FendaLin.Basic.Classic.OverrideMenuCommandEventArgs>.Remove(eventHandlers[EventCode.OverrideMenuCommand] as EventHandler<FendaLin.Basic.Classic.OverrideMenuCommandEventArgs>, value);}}
        } //OverrideMenuCommand
/// <summary>Override how type lib help is shown.</summary>
        [CategoryAttribute("IDE"), DescriptionAttribute("Override how type lib help is shown.")]
        public event EventHandler<FendaLin.Basic.Classic.OverrideTypeLibHelpEventArgs> OverrideTypeLibHelp {
          // Takes a string and an int from parms[0] and parms[1], and writes Cancel back into
          // parms[2].
          add {eventHandlers[EventCode.OverrideTypeLibHelp] = EventHandler<FendaLin.Basic.Classic.OverrideTypeLibHelpEventArgs>.Combine(eventHandlers[EventCode.OverrideTypeLibHelp] as EventHandler<FendaLin.Basic.Classic.OverrideTypeLibHelpEventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.OverrideTypeLibHelp] = EventHandler<FendaLin.Basic.Classic.OverrideTypeLibHelpEventArgs>.Remove(eventHandlers[EventCode.OverrideTypeLibHelp] as EventHandler<FendaLin.Basic.Classic.OverrideTypeLibHelpEventArgs>, value);}}
        } //OverrideTypeLibHelp
/// <summary>Selection changed.</summary>
        [CategoryAttribute("IDE"), DescriptionAttribute("Selection changed.")]
        public event EventHandler<EventArgs> SelChange {
          // Raised with empty args. The new selection is read through SelStart, SelLength and
          // SelText.
          add {eventHandlers[EventCode.SelChange] = EventHandler<EventArgs>.Combine(eventHandlers[EventCode.SelChange] as EventHandler<EventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.SelChange] = EventHandler<EventArgs>.Remove(eventHandlers[EventCode.SelChange] as EventHandler<EventArgs>, value);}}
        } //SelChange
/// <summary>The window needs to be displayed.</summary>
        [CategoryAttribute("IDE"), DescriptionAttribute("The window needs to be displayed.")]
        public event EventHandler<EventArgs> ShowWindow {
          // Before these handlers run, OnShowWindow may create and activate the window when
          // show-window management is registered.
          add {eventHandlers[EventCode.ShowWindow] = EventHandler<EventArgs>.Combine(eventHandlers[EventCode.ShowWindow] as EventHandler<EventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.ShowWindow] = EventHandler<EventArgs>.Remove(eventHandlers[EventCode.ShowWindow] as EventHandler<EventArgs>, value);}}
        } //ShowWindow
/// <summary>Show status bar text.</summary>
        [CategoryAttribute("IDE"), DescriptionAttribute("Show status bar text.")]
        public event EventHandler<FendaLin.Basic.Classic.StatusBarEventArgs> StatusBar {
          // Takes the text and a bool from parms[0] and parms[1], and writes Handled into parms[2]
          // for the caller.
          add {eventHandlers[EventCode.StatusBar] = EventHandler<FendaLin.Basic.Classic.StatusBarEventArgs>.Combine(eventHandlers[EventCode.StatusBar] as EventHandler<FendaLin.Basic.Classic.StatusBarEventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.StatusBar] = EventHandler<FendaLin.Basic.Classic.StatusBarEventArgs>.Remove(eventHandlers[EventCode.StatusBar] as EventHandler<FendaLin.Basic.Classic.StatusBarEventArgs>, value);}}
        } //StatusBar
/// <summary>An object module's properties need to be updated.</summary>
        [CategoryAttribute("IDE"), DescriptionAttribute("An object module's properties need to be updated.")]
        public event EventHandler<FendaLin.Basic.Classic.UpdatePropertiesEventArgs> UpdateProperties {
          // Fire writes Properties back over parms[1], replacing the input text that the args were
          // built from.
          add {eventHandlers[EventCode.UpdateProperties] = EventHandler<FendaLin.Basic.Classic.UpdatePropertiesEventArgs>.Combine(eventHandlers[EventCode.UpdateProperties] as EventHandler<FendaLin.Basic.Classic.UpdatePropertiesEventArgs>, value);}
          remove {if (eventHandlers != null) {eventHandlers[EventCode.UpdateProperties] = EventHandler<FendaLin.Basic.Classic.UpdatePropertiesEventArgs>.Remove(eventHandlers[EventCode.UpdateProperties] as EventHandler<FendaLin.Basic.Classic.UpdatePropertiesEventArgs>, value);}}
        } //UpdateProperties
#endregion Events
#region Properties
      /// <summary>Gets or sets the active macro/module sheet.</summary>
        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DescriptionAttribute("Gets or sets the active macro/module sheet.")]
        public int ActiveSheet {
          // The boxed value is unboxed straight to int, so PropGet must return a boxed int. A null
          // or a different boxed type makes the cast throw.
          get {return (int)PropGet(PropCode.ActiveSheet);}
          set {PropSet(PropCode.ActiveSheet, value);}
        } //ActiveSheet
      /// <summary>Gets or sets the split mode.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Behavior"), DefaultValueAttribute(false)]
        [DescriptionAttribute("Gets or sets the split mode.")]
        public bool AlwaysSplit {
          // DefaultValueAttribute here and on the other properties only tells designers and
          // serializers which value counts as default. The real starting value is whatever PropGet
          // returns.
          get {return (bool)PropGet(PropCode.AlwaysSplit);}
          set {PropSet(PropCode.AlwaysSplit, value);}
        } //AlwaysSplit
      /// <summary>Gets or sets the module's attribute instancing.</summary>
        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DescriptionAttribute("Gets or sets the module's attribute instancing.")]
        public InstancingConstants AttributeInstancing {
          get {return (InstancingConstants)PropGet(PropCode.AttributeInstancing);}
          set {PropSet(PropCode.AttributeInstancing, value);}
        } //AttributeInstancing
      /// <summary>Gets or sets the module's attribute name.</summary>
        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DescriptionAttribute("Gets or sets the module's attribute name.")]
        public string AttributeName {
          get {return (string)PropGet(PropCode.AttributeName);}
          set {PropSet(PropCode.AttributeName, value);}
        } //AttributeName
      /// <summary>Gets or sets the background color of the normal text.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(typeof(SystemColors), "Window")]
        [DescriptionAttribute("Gets or sets the background color of the normal text.")]
        public System.Drawing.Color BackColor {
          // The colour value is unboxed as System.Drawing.Color, even though several of these
          // attributes name System.Windows.SystemColors as the default's type.
          get {return (System.Drawing.Color)PropGet(PropCode.BackColor);}
          set {PropSet(PropCode.BackColor, value);}
        } //BackColor
      /// <summary>Gets or sets the break point line numbers.</summary>
        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DescriptionAttribute("Gets or sets the break point line numbers.")]
        public int[] BreakPoints {
          // A reference-type cast, so a null result passes through as null instead of throwing.
          get {return (int[])PropGet(PropCode.BreakPoints);}
          set {PropSet(PropCode.BreakPoints, value);}
        } //BreakPoints
      /// <summary>Gets or sets the debug window height.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(0)]
        [DescriptionAttribute("Gets or sets the debug window height.")]
        public int DebugHeight {
          get {return (int)PropGet(PropCode.DebugHeight);}
          set {PropSet(PropCode.DebugHeight, value);}
        } //DebugHeight
      /// <summary>Gets or sets the default data type for the browser.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Behavior"), DefaultValueAttribute("")]
        [DescriptionAttribute("Gets or sets the default data type for the browser.")]
        public string DefaultDataType {
          get {return (string)PropGet(PropCode.DefaultDataType);}
          set {PropSet(PropCode.DefaultDataType, value);}
        } //DefaultDataType
      /// <summary>Gets or sets the edit tool visibility in the toolbar.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(true)]
        [DescriptionAttribute("Gets or sets the edit tool visibility in the toolbar.")]
        public bool EditTools {
          // Like every property here, it keeps no local copy: each read and write goes through
          // PropGet or PropSet with this property's code.
          get {return (bool)PropGet(PropCode.EditTools);}
          set {PropSet(PropCode.EditTools, value);}
        } //EditTools
      /// <summary>Gets or sets the enabled flag.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(true)]
        [DescriptionAttribute("Gets or sets the enabled flag.")]
        public bool Enabled {
          // OnModalDialog writes this setter to disable the IDE window while a modal dialog is
          // shown and to enable it again afterwards.
          get {return (bool)PropGet(PropCode.Enabled);}
          set {PropSet(PropCode.Enabled, value);}
        } //Enabled
      /// <summary>Gets or sets the file change directory mode for open and save.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Behavior"), DefaultValueAttribute(true)]
        [DescriptionAttribute("Gets or sets the file change directory mode for open and save.")]
        public bool FileChangeDir {
          get {return (bool)PropGet(PropCode.FileChangeDir);}
          set {PropSet(PropCode.FileChangeDir, value);}
        } //FileChangeDir
      /// <summary>Gets or sets the file directory for open and save.</summary>
        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DescriptionAttribute("Gets or sets the file directory for open and save.")]
        public string FileDir {
          // A string cast lets PropGet return null, so callers should expect null as well as empty
          // text.
          get {return (string)PropGet(PropCode.FileDir);}
          set {PropSet(PropCode.FileDir, value);}
        } //FileDir
      /// <summary>Gets or sets the file MRU list.</summary>
        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DescriptionAttribute("Gets or sets the file MRU list.")]
        public string[] FileMRU {
          // Held as a whole array. When FileMRULimit is copied into the bridge,
          // CopyPropertyToBridge pushes this list straight after it.
          get {return (string[])PropGet(PropCode.FileMRU);}
          set {PropSet(PropCode.FileMRU, value);}
        } //FileMRU
      /// <summary>Gets or sets the MRU limit.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Behavior"), DefaultValueAttribute(4)]
        [DescriptionAttribute("Gets or sets the MRU limit.")]
        public int FileMRULimit {
          // CopyPropertyToBridge handles this code specially, setting the limit first and then the
          // FileMRU list read from the compiled target.
          get {return (int)PropGet(PropCode.FileMRULimit);}
          set {PropSet(PropCode.FileMRULimit, value);}
        } //FileMRULimit
      /// <summary>Gets or sets the fix keywords mode.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Behavior"), DefaultValueAttribute(true)]
        [DescriptionAttribute("Gets or sets the fix keywords mode.")]
        public bool FixKeywords {
          get {return (bool)PropGet(PropCode.FixKeywords);}
          set {PropSet(PropCode.FixKeywords, value);}
        } //FixKeywords
      /// <summary>Gets or sets the foreground color of the normal text.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(typeof(SystemColors), "SystemColors.WindowText")]
        [DescriptionAttribute("Gets or sets the foreground color of the normal text.")]
        public System.Drawing.Color ForeColor {
          get {return (System.Drawing.Color)PropGet(PropCode.ForeColor);}
          set {PropSet(PropCode.ForeColor, value);}
        } //ForeColor
      /// <summary>Gets or sets the display font object.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(null)]
        [DescriptionAttribute("Gets or sets the display font object.")]
        public System.Drawing.Font Font {
          // A reference cast, so a missing font comes back as null.
          get {return (System.Drawing.Font)PropGet(PropCode.Font);}
          set {PropSet(PropCode.Font, value);}
        } //Font
      /// <summary>Gets or sets the popup menu full/small.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Behavior"), DefaultValueAttribute(false)]
        [DescriptionAttribute("Gets or sets the popup menu full/small.")]
        public bool FullPopupMenu {
          get {return (bool)PropGet(PropCode.FullPopupMenu);}
          set {PropSet(PropCode.FullPopupMenu, value);}
        } //FullPopupMenu
      /// <summary>Gets the window handle.</summary>
        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DescriptionAttribute("Gets the window handle.")]
        public nint Handle {
          // Read-only, and unboxed as nint, so PropGet must return a boxed nint rather than a
          // boxed IntPtr created some other way or a boxed int.
          get {return (nint)PropGet(PropCode.Handle);}
        } //Handle
      /// <summary>Gets the number of lines in the header.</summary>
        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DescriptionAttribute("Gets the number of lines in the header.")]
        public int HeaderLineCount {
          // Read-only. CopyPropertyToBridge never copies this code into the bridge.
          get {return (int)PropGet(PropCode.HeaderLineCount);}
        } //HeaderLineCount
      /// <summary>Gets or sets the hide selection flag.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(false)]
        [DescriptionAttribute("Gets or sets the hide selection flag.")]
        public bool HideSelection {
          get {return (bool)PropGet(PropCode.HideSelection);}
          set {PropSet(PropCode.HideSelection, value);}
        } //HideSelection
      /// <summary>Gets or sets the window's height.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(400)]
        [DescriptionAttribute("Gets or sets the window's height.")]
        public int Height {
          // CreateOverlappedWindow reads Height, Left, Top and Width directly from the property
          // store and passes them to CreateWindow. CopyPropertyToBridge skips these four codes.
          get {return (int)PropGet(PropCode.Height);}
          set {PropSet(PropCode.Height, value);}
        } //Height
      /// <summary>Gets or sets the color of the break point lines.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(typeof(System.Drawing.Color), "DarkRed")]
        [DescriptionAttribute("Gets or sets the color of the break point lines.")]
        public System.Drawing.Color HighlightBreak {
          get {return (System.Drawing.Color)PropGet(PropCode.HighlightBreak);}
          set {PropSet(PropCode.HighlightBreak, value);}
        } //HighlightBreak
      /// <summary>Gets or sets the color of the built-in keywords.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(typeof(System.Drawing.Color), "DarkCyan")]
        [DescriptionAttribute("Gets or sets the color of the built-in keywords.")]
        public System.Drawing.Color HighlightBuiltin {
          get {return (System.Drawing.Color)PropGet(PropCode.HighlightBuiltin);}
          set {PropSet(PropCode.HighlightBuiltin, value);}
        } //HighlightBuiltin
      /// <summary>Gets or sets the color of the comment text.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(typeof(System.Drawing.Color), "DarkGreen")]
        [DescriptionAttribute("Gets or sets the color of the comment text.")]
        public System.Drawing.Color HighlightComment {
          get {return (System.Drawing.Color)PropGet(PropCode.HighlightComment);}
          set {PropSet(PropCode.HighlightComment, value);}
        } //HighlightComment
      /// <summary>Gets or sets the color of the error line.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(typeof(System.Drawing.Color), "Red")]
        [DescriptionAttribute("Gets or sets the color of the error line.")]
        public System.Drawing.Color HighlightError {
          get {return (System.Drawing.Color)PropGet(PropCode.HighlightError);}
          set {PropSet(PropCode.HighlightError, value);}
        } //HighlightError
      /// <summary>Gets or sets the color of the exec line.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(typeof(System.Drawing.Color), "Yellow")]
        [DescriptionAttribute("Gets or sets the color of the exec line.")]
        public System.Drawing.Color HighlightExec {
          get {return (System.Drawing.Color)PropGet(PropCode.HighlightExec);}
          set {PropSet(PropCode.HighlightExec, value);}
        } //HighlightExec
      /// <summary>Gets or sets the color of the language extensions.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(typeof(System.Drawing.Color), "Blue")]
        [DescriptionAttribute("Gets or sets the color of the language extensions.")]
        public System.Drawing.Color HighlightExtension {
          get {return (System.Drawing.Color)PropGet(PropCode.HighlightExtension);}
          set {PropSet(PropCode.HighlightExtension, value);}
        } //HighlightExtension
      /// <summary>Gets or sets the color of the reserved keywords.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(typeof(System.Drawing.Color), "DarkBlue")]
        [DescriptionAttribute("Gets or sets the color of the reserved keywords.")]
        public System.Drawing.Color HighlightReserved {
          get {return (System.Drawing.Color)PropGet(PropCode.HighlightReserved);}
          set {PropSet(PropCode.HighlightReserved, value);}
        } //HighlightReserved
      /// <summary>Gets or sets the color of literal strings.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(typeof(System.Drawing.Color), "DarkRed")]
        [DescriptionAttribute("Gets or sets the color of literal strings.")]
        public System.Drawing.Color HighlightString {
          get {return (System.Drawing.Color)PropGet(PropCode.HighlightString);}
          set {PropSet(PropCode.HighlightString, value);}
        } //HighlightString
      /// <summary>Gets a value indicating whether the object has a handle associated with it.</summary>
        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DescriptionAttribute("Gets a value indicating whether the object has a handle associated with it.")]
        public bool IsHandleCreated {
          // OnErrorAlert and OnPause create the window only while this is false, and OnModalDialog
          // changes Enabled only while it is true.
          get {return (bool)PropGet(PropCode.IsHandleCreated);}
        } //IsHandleCreated
      /// <summary>Gets or sets the window's left edge.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(0)]
        [DescriptionAttribute("Gets or sets the window's left edge.")]
        public int Left {
          get {return (int)PropGet(PropCode.Left);}
          set {PropSet(PropCode.Left, value);}
        } //Left
      /// <summary>Gets or sets the line number mode.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(true)]
        [DescriptionAttribute("Gets or sets the line number mode.")]
        public bool LineNumbers {
          get {return (bool)PropGet(PropCode.LineNumbers);}
          set {PropSet(PropCode.LineNumbers, value);}
        } //LineNumbers
      /// <summary>Gets or sets the locked flag.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Behavior"), DefaultValueAttribute(false)]
        [DescriptionAttribute("Gets or sets the locked flag.")]
        public bool Locked {
          get {return (bool)PropGet(PropCode.Locked);}
          set {PropSet(PropCode.Locked, value);}
        } //Locked
      /// <summary>Gets the module kind.</summary>
        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DescriptionAttribute("Gets the module kind.")]
        public ModuleKindConstants ModuleKind {
          // Read-only and unboxed to ModuleKindConstants. An enum unbox also accepts a boxed value
          // of its underlying integer type.
          get {return (ModuleKindConstants)PropGet(PropCode.ModuleKind);}
        } //ModuleKind
      /// <summary>Gets or sets the multiple sheet mode.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Behavior"), DefaultValueAttribute(true)]
        [DescriptionAttribute("Gets or sets the multiple sheet mode.")]
        public bool MultiSheet {
          get {return (bool)PropGet(PropCode.MultiSheet);}
          set {PropSet(PropCode.MultiSheet, value);}
        } //MultiSheet
      /// <summary>Gets or sets the outlining mode.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(true)]
        [DescriptionAttribute("Gets or sets the outlining mode.")]
        public bool Outlining {
          get {return (bool)PropGet(PropCode.Outlining);}
          set {PropSet(PropCode.Outlining, value);}
        } //Outlining
      /// <summary>Gets or sets the object/proc list display mode.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(ProcDisplayModeConstants.ProcBoth)]
        [DescriptionAttribute("Gets or sets the object/proc list display mode.")]
        public ProcDisplayModeConstants ProcDisplayMode {
          get {return (ProcDisplayModeConstants)PropGet(PropCode.ProcDisplayMode);}
          set {PropSet(PropCode.ProcDisplayMode, value);}
        } //ProcDisplayMode
      /// <summary>Gets the project's sheet count.</summary>
        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DescriptionAttribute("Gets the project's sheet count.")]
        public int ProjectSheetCount {
          get {return (int)PropGet(PropCode.ProjectSheetCount);}
        } //ProjectSheetCount
      /// <summary>Gets or sets the project window width.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(0)]
        [DescriptionAttribute("Gets or sets the project window width.")]
        public int ProjectWidth {
          get {return (int)PropGet(PropCode.ProjectWidth);}
          set {PropSet(PropCode.ProjectWidth, value);}
        } //ProjectWidth
      /// <summary>Gets or sets the background color of the selected text.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(typeof(System.Windows.SystemColors), "SystemColors.Highlight")]
        [DescriptionAttribute("Gets or sets the background color of the selected text.")]
        public System.Drawing.Color SelBackColor {
          get {return (System.Drawing.Color)PropGet(PropCode.SelBackColor);}
          set {PropSet(PropCode.SelBackColor, value);}
        } //SelBackColor
      /// <summary>Gets or sets the foreground color of the selected text.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(typeof(SystemColors), "SystemColors.HighlightText")]
        [DescriptionAttribute("Gets or sets the foreground color of the selected text.")]
        public System.Drawing.Color SelForeColor {
          get {return (System.Drawing.Color)PropGet(PropCode.SelForeColor);}
          set {PropSet(PropCode.SelForeColor, value);}
        } //SelForeColor
      /// <summary>Gets or sets the selection's length.</summary>
        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DescriptionAttribute("Gets or sets the selection's length.")]
        public int SelLength {
          // SelStart and SelLength are character offsets within the text. IndexFromLine,
          // IndexFromPoint and LineFromIndex convert between these offsets, lines and window
          // points.
          get {return (int)PropGet(PropCode.SelLength);}
          set {PropSet(PropCode.SelLength, value);}
        } //SelLength
      /// <summary>Gets or sets the selection's starting offset.</summary>
        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DescriptionAttribute("Gets or sets the selection's starting offset.")]
        public int SelStart {
          get {return (int)PropGet(PropCode.SelStart);}
          set {PropSet(PropCode.SelStart, value);}
        } //SelStart
      /// <summary>Gets or sets the selection's text.</summary>
        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DescriptionAttribute("Gets or sets the selection's text.")]
        public string SelText {
          // Assigning SelText goes through PropSet like every other property, so what it does to
          // the selection is decided by the object that handles the code.
          get {return (string)PropGet(PropCode.SelText);}
          set {PropSet(PropCode.SelText, value);}
        } //SelText
      /// <summary>Gets the sheet count.</summary>
        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DescriptionAttribute("Gets the sheet count.")]
        public int SheetCount {
          get {return (int)PropGet(PropCode.SheetCount);}
        } //SheetCount
      /// <summary>Gets or sets the sort macro names mode.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Behavior"), DefaultValueAttribute(true)]
        [DescriptionAttribute("Gets or sets the sort macro names mode.")]
        public bool SortSheets {
          get {return (bool)PropGet(PropCode.SortSheets);}
          set {PropSet(PropCode.SortSheets, value);}
        } //SortSheets
      /// <summary>Gets or sets the status line visibility.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(true)]
        [DescriptionAttribute("Gets or sets the status line visibility.")]
        public bool StatusVisible {
          get {return (bool)PropGet(PropCode.StatusVisible);}
          set {PropSet(PropCode.StatusVisible, value);}
        } //StatusVisible
      /// <summary>Gets the synchronized id.</summary>
        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DescriptionAttribute("Gets the synchronized id.")]
        public int SynchronizedId {
          get {return (int)PropGet(PropCode.SynchronizedId);}
        } //SynchronizedId
      /// <summary>Gets or sets the synchronizing interval.</summary>
        [BrowsableAttribute(true), CategoryAttribute("IDE"), DefaultValueAttribute(50)]
        [DescriptionAttribute("Gets or sets the synchronizing interval.")]
        public int SynchronizingInterval {
          get {return (int)PropGet(PropCode.SynchronizingInterval);}
          set {PropSet(PropCode.SynchronizingInterval, value);}
        } //SynchronizingInterval
      /// <summary>Gets or sets the tab as spaces mode.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Behavior"), DefaultValueAttribute(true)]
        [DescriptionAttribute("Gets or sets the tab as spaces mode.")]
        public bool TabAsSpaces {
          get {return (bool)PropGet(PropCode.TabAsSpaces);}
          set {PropSet(PropCode.TabAsSpaces, value);}
        } //TabAsSpaces
      /// <summary>Gets or sets the tab width.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Behavior"), DefaultValueAttribute(4)]
        [DescriptionAttribute("Gets or sets the tab width.")]
        public int TabWidth {
          get {return (int)PropGet(PropCode.TabWidth);}
          set {PropSet(PropCode.TabWidth, value);}
        } //TabWidth
      /// <summary>Gets or sets the macro/module text.</summary>
        [BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DescriptionAttribute("Gets or sets the macro/module text.")]
        public string Text {
          // Copied into the bridge through CopyPropertyToBridge's default case. The loaded code
          // itself is moved separately by CreateOverlappedWindow's open sequence.
          get {return (string)PropGet(PropCode.Text);}
          set {PropSet(PropCode.Text, value);}
        } //Text
      /// <summary>Gets or sets the toolbar visibility.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Behavior"), DefaultValueAttribute(true)]
        [DescriptionAttribute("Gets or sets the toolbar visibility.")]
        public bool ToolbarVisible {
          get {return (bool)PropGet(PropCode.ToolbarVisible);}
          set {PropSet(PropCode.ToolbarVisible, value);}
        } //ToolbarVisible
      /// <summary>Gets or sets the window's top edge.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(0)]
        [DescriptionAttribute("Gets or sets the window's top edge.")]
        public int Top {
          get {return (int)PropGet(PropCode.Top);}
          set {PropSet(PropCode.Top, value);}
        } //Top
      /// <summary>Gets or sets the window visibility.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(true)]
        [DescriptionAttribute("Gets or sets the window visibility.")]
        public bool Visible {
          // CreateOverlappedWindow reads Visible from the property store before creation and calls
          // SetWindowState only when it is true.
          get {return (bool)PropGet(PropCode.Visible);}
          set {PropSet(PropCode.Visible, value);}
        } //Visible
      /// <summary>Gets or sets the window's width.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(400)]
        [DescriptionAttribute("Gets or sets the window's width.")]
        public int Width {
          get {return (int)PropGet(PropCode.Width);}
          set {PropSet(PropCode.Width, value);}
        } //Width
      /// <summary>Gets or sets the window's state.</summary>
        [BrowsableAttribute(true), CategoryAttribute("Appearance"), DefaultValueAttribute(WindowState.Normal)]
        [DescriptionAttribute("Gets or sets the window's state.")]
        public WindowState WindowState {
          get {return (WindowState)PropGet(PropCode.WindowState);}
          // The value CreateOverlappedWindow passes to SetWindowState once the window is built,
          // provided Visible was true.
          set {PropSet(PropCode.WindowState, value);}
        } //WindowState
#endregion Properties
#region Methods
      /// <summary>Show the main IDE window.</summary>
        [DescriptionAttribute("Show the main IDE window.")]
        public void ActivateWindow() {
          // Both OnPause and OnShowWindow call this right after CreateOverlappedWindow, so the
          // window exists when it is activated.
          InvokeMethod(MethCode.ActivateWindow);
        } //ActivateWindow
      /// <summary>Close a sheet.</summary>
        [DescriptionAttribute("Close a sheet.")]
        public bool CloseSheet(int sheet) {
          // The result is unboxed to bool, so InvokeMethod must return a boxed bool for this
          // method code.
          return (bool)InvokeMethod(MethCode.CloseSheet, sheet);
        } //CloseSheet
      /// <summary>
      /// Callback for ObjectModelCatalog.ForEachProperty during CreateOverlappedWindow. parms is
      /// the two-element array built there: the bridge first, then the active TraceScope. It copies
      /// only properties for which HasDefaultValue holds for the real runtime type. The value comes
      /// from the local property store when it has the code, and otherwise from the compiled
      /// target, so it must run before the compiled target is disposed.
      /// </summary>
      bool CopyPropertyToBridge(PropertySpec propdef, object[] parms) {
          FendaLin.Basic.Codes.Internal.ControlBridge bridge = parms[0] as FendaLin.Basic.Codes.Internal.ControlBridge;
          TraceScope traceItem = parms[1] as TraceScope;
          if (propdef.HasDefaultValue(GetTheRealType())){
            // Worked case: if the store holds TabWidth = 8, then 8 is copied. If the store has no
            // entry for TabWidth, the compiled target's current value is copied instead.
            object v = properties.ContainsKey(propdef.Code) ? properties[propdef.Code] : compiledTarget.GetProperty(propdef.Code);
            // The codes listed first are left out of the bridge here. CreateOverlappedWindow
            // passes the geometry to CreateWindow, sends Code and FileName in its open sequence,
            // restores Changed after the open, and applies Visible and WindowState through
            // SetWindowState. HeaderLineCount is read-only.
            switch (propdef.Code){
              case PropCode.Changed:
              case PropCode.Code:
              case PropCode.DesignMode:
              case PropCode.EventMode:
              case PropCode.FileName:
              case PropCode.HeaderLineCount:
              case PropCode.Height:
              case PropCode.LargeIcon:
              case PropCode.Left:
              case PropCode.SmallIcon:
              case PropCode.TaskbarIcon:
              case PropCode.TaskbarIconMode:
              case PropCode.Top:
              case PropCode.Visible:
              case PropCode.Width:
              case PropCode.WindowState:
                break;
              // The limit is set first and the FileMRU list straight after it, so the bridge
              // receives the list once the limit is in place. The list is read from the compiled
              // target, not from the local store.
              case PropCode.FileMRULimit:
                bridge.SetProperty(propdef.Code, v);
                bridge.SetProperty(PropCode.FileMRU, compiledTarget.GetProperty(PropCode.FileMRU));
                break;
              // These codes are named only for clarity. They share the default branch and are
              // copied like any other property.
              case PropCode.Text:
              case PropCode.ToolbarVisible:
              case PropCode.VirtualFileSystem:
              default:
                bridge.SetProperty(propdef.Code, v);
                break;
              }
            // The log entry is written for every property that passes the HasDefaultValue test,
            // including the codes skipped by the switch, so the trace shows values that were not
            // copied.
            if (traceItem.Tracing) {loader.LogInfo(propdef.PropertyName, v, true);}
            }
          // Returning true asks ForEachProperty to continue to the next property.
          return true; // continue
          } //CopyPropertyToBridge

      /// <summary>Create the main IDE window.</summary>
        [DescriptionAttribute("Create the main IDE window.")]
        public void CreateOverlappedWindow() {
          // Creation needs a loader. Its trace flags and window-icon settings are used immediately
          // below.
          if (loader == null) {NativeHelpers.ThrowApplicationError("Basic Object has not been initialized.");}
          TraceConstants tfMask = loader.TraceFlags;
          // Both scopes are disposed when the method ends, even through the early return. Tracing
          // happens only when the loader's trace flags include Action.
          using (new LoadingScope(loader)){ //suspend trace
          using (TraceScope traceItem = new TraceScope(loader, (tfMask & TraceConstants.Action) != 0, true)) {
            if (traceItem.Tracing) {loader.TraceEnter("CreateOverlappedWindow");}
            // Makes repeated calls harmless. OnShowWindow calls this without checking
            // IsHandleCreated and relies on this return. Later calls also never reach the property
            // store, which is null after the first call.
            if (ideBridge != null) {return;}
            // These reads index the property store directly, so all four geometry codes must be
            // present and stored as boxed ints.
            int left = (int)properties[PropCode.Left];
            int top = (int)properties[PropCode.Top];
            int width = (int)properties[PropCode.Width];
            int height = (int)properties[PropCode.Height];
            ideBridge = new FendaLin.Basic.Codes.Internal.ControlBridge(loader, this);
            // Window-icon setting is switched on only around CreateWindow and reset right after
            // it, so only the new window's creation sees it.
            loader.SetWindowIcons(3, secret);
            ideBridge.CreateWindow(left, top, width, height);
            loader.SetWindowIcons(0, default(Guid)); //disable SetWindowIcons behaviors
            // Message 1441 is sent with different parameter pairs at fixed points in this method.
            // This first one goes out before any property is copied.
            ideBridge.SendMessage(1441, IntPtr.Zero, new IntPtr(1));
            // This runs while compiledTarget is still alive, because CopyPropertyToBridge falls
            // back to it for values the local store lacks.
            ObjectModelCatalog.ForEachProperty(CopyPropertyToBridge, new object[]{ideBridge, traceItem});
            // The state below is read now because compiledTarget is disposed and the property
            // store is cleared a few steps later. Everything after that point uses only these
            // locals and ideBridge.
            bool bChanged = (bool)compiledTarget.GetProperty(PropCode.Changed);                                 
            string fileName = compiledTarget.FileName;                                               
            // bNoFile is true when there is no file name (null or empty). In
            // that case no code is read and the open sequence in the else branch is skipped.
            bool bNoFile = string.IsNullOrEmpty(fileName);
            string code = null;
            // Code is read only when there is a file name, so in the no-file case code stays null
            // and is never sent.
            if (!bNoFile){code = (string)compiledTarget.GetProperty(PropCode.Code);}
            bool bFileTools = (bool)compiledTarget.GetProperty(PropCode.FileTools);
            bool bVisible = (bool)properties[PropCode.Visible];
            WindowState wState = (WindowState)properties[PropCode.WindowState];
            ideBridge.Attach(compiledTarget);    //rundown causes problem if obj is disposed           
            target = ideBridge; //must be set before InvokeMethod
            // The result of adding the feature line is kept in bAutoCleanup. Further down it
            // decides whether the bridge also receives the Off line. When it is true, nothing is
            // sent to the bridge and its own setting stands.
            bool bAutoCleanup = (bool)compiledTarget.InvokeMethod(MethCode.AddExtension, new object[]{"$Feature DotNetAutoCleanup", null});
            compiledTarget.InvokeMethod(MethCode.AddExtension, new object[]{"$Feature DotNetAutoCleanup Off", null}); //avoid crash
            // From here on, compiledTarget and properties are null, so any later read of either in
            // this method would fail.
            compiledTarget.Dispose();
            compiledTarget = null;
            DisposeProperties(); //Initialized property gets mishandled
            properties = null;
            if (!bAutoCleanup){ideBridge.InvokeMethod(MethCode.AddExtension, new object[]{"$Feature DotNetAutoCleanup Off", null});}
            // No file: a single 1441 message with the parameters swapped replaces the whole open
            // sequence, and Changed and FileTools are not restored.
            if (bNoFile){ideBridge.SendMessage(1441, new IntPtr(1), IntPtr.Zero);}
            else { //MultiSheet must be executed before other actions
              // Open sequence: message 1441 is sent with no parameters and then with 2 and 3. Next
              // the file name and the code are set, and the pointer from SetString(1351, …) is
              // passed as the lParam of message 1350. A final 1441 with 4 closes the sequence. The
              // order of these calls is kept as written.
              ideBridge.SendMessage(1441);
              ideBridge.SendMessage(1441, IntPtr.Zero, new IntPtr(2));
              ideBridge.SendMessage(1441, IntPtr.Zero, new IntPtr(3));
              ideBridge.SetString(1303, fileName); //caller may have set it wrong
              ideBridge.SetString(1298, code); 
              nint ptr = ideBridge.SetString(1351, fileName);
              ideBridge.SendMessage(1350, IntPtr.Zero, ptr);
              // errorPtr is always zero when it is sent, so it is equivalent to passing
              // IntPtr.Zero.
              nint errorPtr = IntPtr.Zero;
              ideBridge.SendMessage(1441, errorPtr, new IntPtr(4));//finish open
              // Changed and FileTools are restored from the values read before the compiled target
              // was disposed, so the open steps above do not leave their own Changed or FileTools
              // values in effect.
              ideBridge.SetProperty(PropCode.Changed, bChanged);
              ideBridge.SetProperty(PropCode.FileTools, bFileTools);
            }//else: must set bChanged after initialization
            // When Visible was false, no window state is applied at all and the window keeps
            // whatever state CreateWindow gave it.
            if (bVisible) {ideBridge.SetWindowState(wState);}
            }} //traceItem, suspend trace
          } //CreateOverlappedWindow
      /// <summary>Execute the menu command (if it is enabled).</summary>
        [DescriptionAttribute("Execute the menu command (if it is enabled).")]
        public bool ExecuteMenuCommand(CommandConstants cmdId) {
          // Handled here only if all of these hold: the window exists, no report is already
          // running, and an error is pending. alertError is set only while Fire is dispatching
          // ErrorAlert. Otherwise the command, ShowError included, goes to InvokeMethod.
          if (cmdId == CommandConstants.ShowError && ideBridge != null && !showingError && alertError != null) {
            // The flag is raised around ReportError so that a ShowError issued while reporting
            // goes to InvokeMethod instead of reporting the same error again.
            showingError = true;
            ideBridge.ReportError(alertError);
            showingError = false;
            return true;
            }
          // All other commands are forwarded, and InvokeMethod's result must be a boxed bool.
          return (bool)InvokeMethod(MethCode.ExecuteMenuCommand, cmdId);
          } //ExecuteMenuCommand
      /// <summary>Find or create a procedure.</summary>
        [DescriptionAttribute("Find or create a procedure.")]
        public void FindOrCreateProc(string procName) {
          InvokeMethod(MethCode.FindOrCreateProc, procName);
          } //FindOrCreateProc
      /// <summary>Return a macro/module's sheet number.</summary>
        [DescriptionAttribute("Return a macro/module's sheet number.")]
        public int FindSheet(string fileName) {
          // The file name is passed unchanged. The returned sheet number must come back as a boxed
          // int.
          return (int)InvokeMethod(MethCode.FindSheet, fileName);
        } //FindSheet
      /// <summary>Return the index for the first char in a line.</summary>
        [DescriptionAttribute("Return the index for the first char in a line.")]
        public int IndexFromLine(int line) {
          // IndexFromLine and LineFromIndex convert in opposite directions between a line number
          // and a character offset. Both unbox an int result.
          return (int)InvokeMethod(MethCode.IndexFromLine, line);
        } //IndexFromLine
      /// <summary>Return the index for the point.</summary>
        [DescriptionAttribute("Return the index for the point.")]
        public int IndexFromPoint(int x, int y) {
          // The point's coordinates are passed as two separate ints, and the result is a character
          // offset.
          return (int)InvokeMethod(MethCode.IndexFromPoint, x, y);
        } //IndexFromPoint
      /// <summary>Return True if the menu command is checked.</summary>
        [DescriptionAttribute("Return True if the menu command is checked.")]
        public bool IsMenuCommandChecked(CommandConstants cmdId) {
          return (bool)InvokeMethod(MethCode.IsMenuCommandChecked, cmdId);
          } //IsMenuCommandChecked
      /// <summary>Return True if the menu command is enabled.</summary>
        [DescriptionAttribute("Return True if the menu command is enabled.")]
        public bool IsMenuCommandEnabled(CommandConstants cmdId) {
          return (bool)InvokeMethod(MethCode.IsMenuCommandEnabled, cmdId);
          } //IsMenuCommandEnabled
      /// <summary>Return the line number of the line containing the char at the index.</summary>
        [DescriptionAttribute("Return the line number of the line containing the char at the index.")]
        public int LineFromIndex(int index) {
          return (int)InvokeMethod(MethCode.LineFromIndex, index);
        } //LineFromIndex
      /// <summary>Select the sheet for the next operation.</summary>
        [DescriptionAttribute("Select the sheet for the next operation.")]
        public bool SelectSheet(int sheet) {
          // The result says whether the selection succeeded and must be a boxed bool.
          return (bool)InvokeMethod(MethCode.SelectSheet, sheet);
          } //SelectSheet
#endregion Methods
      /// <summary>the active sheet changed.</summary>
        protected virtual void OnActiveSheetChange(EventArgs e) {
          // The type test fails when the slot holds null or another delegate type, so raising with
          // no subscribers does nothing. The same pattern is used by every raiser below.
          if (eventHandlers[EventCode.ActiveSheetChange] is EventHandler<EventArgs> handler) {
            handler(this, e);
            }
          } //OnActiveSheetChange
      /// <summary>Adjust the return type text for a method.</summary>
        protected virtual void OnAdjustReturnType(FendaLin.Basic.Classic.AdjustReturnTypeEventArgs e) {
          if (eventHandlers[EventCode.AdjustReturnType] is EventHandler<FendaLin.Basic.Classic.AdjustReturnTypeEventArgs> handler) {
            handler(this, e);
            }
          } //OnAdjustReturnType
      /// <summary>Macro/module text or caption has changed.</summary>
        protected virtual void OnCaptionChange(EventArgs e) {
          // When caption handling is enabled, the managed window's title follows this object's
          // Caption, read from the current target, before the handlers run.
          if (forms_.TryGetValue(ManageConstants.OnCaptionChange, out Window form)){
            form.Title = Caption;
            }
          // Handlers run after the managed title update above, so they observe the window already
          // renamed.
          if (eventHandlers[EventCode.CaptionChange] is EventHandler<EventArgs> handler) {
            handler(this, e);
            }
          } //OnCaptionChange
      /// <summary>Macro/module text or caption has changed.</summary>
        protected virtual void OnChange(EventArgs e) {
          if (eventHandlers[EventCode.Change] is EventHandler<EventArgs> handler) {
            handler(this, e);
            }
          } //OnChange
      /// <summary>a sheet is being closed.</summary>
        protected virtual void OnCloseSheet(FendaLin.Basic.Classic.CloseSheetEventArgs e) {
          if (eventHandlers[EventCode.CloseSheet] is EventHandler<FendaLin.Basic.Classic.CloseSheetEventArgs> handler) {
            handler(this, e);
            }
          } //OnCloseSheet
      /// <summary>User is closing the main IDE window.</summary>
        protected virtual void OnCloseWindow(FendaLin.Basic.Classic.CloseWindowEventArgs e) {
          if (eventHandlers[EventCode.CloseWindow] is EventHandler<FendaLin.Basic.Classic.CloseWindowEventArgs> handler) {
            handler(this, e);
            }
          } //OnCloseWindow
      /// <summary>
      /// Runs while Fire has alertError set. If error-alert management is registered and no window
      /// exists yet, the window is created and the pending error is shown at once. Base handling
      /// then runs in every case.
      /// </summary>
      protected override void OnErrorAlert(EventArgs e) {
          if (forms_.ContainsKey(ManageConstants.OnErrorAlert) && !IsHandleCreated){
            CreateOverlappedWindow();
            // This reaches ReportError because CreateOverlappedWindow has just set ideBridge, and
            // alertError is still set by the ErrorAlert dispatch in Fire.
            ExecuteMenuCommand(CommandConstants.ShowError);
            }
          base.OnErrorAlert(e);
          } //OnErrorAlert
      /// <summary>File menu's MRU list has changed.</summary>
        protected virtual void OnFileMRUChange(EventArgs e) {
          if (eventHandlers[EventCode.FileMRUChange] is EventHandler<EventArgs> handler) {
            handler(this, e);
            }
          } //OnFileMRUChange
      /// <summary>Font changed.</summary>
        protected virtual void OnFontChanged(EventArgs e) {
          if (eventHandlers[EventCode.FontChanged] is EventHandler<EventArgs> handler) {
            handler(this, e);
            }
          } //OnFontChanged
      /// <summary>Gets a macro/module name to open or save.</summary>
        protected virtual void OnGetMacroName(FendaLin.Basic.Classic.GetMacroNameEventArgs e) {
          if (eventHandlers[EventCode.GetMacroName] is EventHandler<FendaLin.Basic.Classic.GetMacroNameEventArgs> handler) {
            handler(this, e);
            }
          } //OnGetMacroName
      /// <summary>Show help for text (if it is a language extension).</summary>
        protected virtual void OnHelp(FendaLin.Basic.Classic.HelpEventArgs e) {
          if (eventHandlers[EventCode.Help] is EventHandler<FendaLin.Basic.Classic.HelpEventArgs> handler) {
            handler(this, e);
            }
          } //OnHelp
      /// <summary>Debug text changed by an evaluation.</summary>
        protected virtual void OnIdeUpdate(FendaLin.Basic.Classic.IdeUpdateEventArgs e) {
          if (eventHandlers[EventCode.IdeUpdate] is EventHandler<FendaLin.Basic.Classic.IdeUpdateEventArgs> handler) {
            handler(this, e);
            }
          } //OnIdeUpdate
      /// <summary>One or more menu item's enabled state changed.</summary>
        protected virtual void OnMenuCommandsEnableChanged(EventArgs e) {
          if (eventHandlers[EventCode.MenuCommandsEnableChanged] is EventHandler<EventArgs> handler) {
            handler(this, e);
            }
          } //OnMenuCommandsEnableChanged
      protected override void OnModalDialog(FendaLin.Basic.Classic.ModalDialogEventArgs e) {
          // Only acts on an existing window: Displayed = true disables it and Displayed = false
          // enables it again. The base handling runs either way.
          if (forms_.ContainsKey(ManageConstants.OnModalDialog) && IsHandleCreated) {
            Enabled = !e.Displayed;
            }
          base.OnModalDialog(e);
          } //OnModalDialog
      /// <summary>A modal Ide dialog is about to be displayed or has been removed.</summary>
        protected virtual void OnModalIdeDialog(FendaLin.Basic.Classic.ModalDialogEventArgs e) {
          if (eventHandlers[EventCode.ModalIdeDialog] is EventHandler<FendaLin.Basic.Classic.ModalDialogEventArgs> handler) {
            handler(this, e);
            }
          } //OnModalIdeDialog
      /// <summary>A sheet has been opened.</summary>
        protected virtual void OnOpenSheet(FendaLin.Basic.Classic.OpenSheetEventArgs e) {
          if (eventHandlers[EventCode.OpenSheet] is EventHandler<FendaLin.Basic.Classic.OpenSheetEventArgs> handler) {
            handler(this, e);
            }
          } //OnOpenSheet
      /// <summary>Override a menu command issued by the control.</summary>
        protected virtual void OnOverrideMenuCommand(FendaLin.Basic.Classic.OverrideMenuCommandEventArgs e) {
          if (eventHandlers[EventCode.OverrideMenuCommand] is EventHandler<FendaLin.Basic.Classic.OverrideMenuCommandEventArgs> handler) {
            handler(this, e);
            }
          } //OnOverrideMenuCommand
      /// <summary>Override how type lib help is shown.</summary>
        protected virtual void OnOverrideTypeLibHelp(FendaLin.Basic.Classic.OverrideTypeLibHelpEventArgs e) {
          if (eventHandlers[EventCode.OverrideTypeLibHelp] is EventHandler<FendaLin.Basic.Classic.OverrideTypeLibHelpEventArgs> handler) {
            handler(this, e);
            }
          } //OnOverrideTypeLibHelp
      protected override void OnPause(EventArgs e) {
          // When pausing and pause management is registered, the window is created and brought
          // forward only if it does not exist yet.
          if (forms_.ContainsKey(ManageConstants.OnPause) && !IsHandleCreated) {
            CreateOverlappedWindow();
            ActivateWindow();
            }
          base.OnPause(e);
          } //OnPause
      /// <summary>Selection changed.</summary>
        protected virtual void OnSelChange(EventArgs e) {
          if (eventHandlers[EventCode.SelChange] is EventHandler<EventArgs> handler) {
            handler(this, e);
            }
          } //OnSelChange
      /// <summary>The window needs to be displayed.</summary>
        protected virtual void OnShowWindow(EventArgs e) {
          // No IsHandleCreated check here. CreateOverlappedWindow returns early when the bridge
          // already exists, but ActivateWindow is still called every time.
          if (forms_.ContainsKey(ManageConstants.OnShowWindow)){
            CreateOverlappedWindow();
            ActivateWindow();
            }          
          if (eventHandlers[EventCode.ShowWindow] is EventHandler<EventArgs> handler) {
            handler(this, e);
            }
          } //OnShowWindow
      /// <summary>Show status bar text.</summary>
        protected virtual void OnStatusBar(FendaLin.Basic.Classic.StatusBarEventArgs e) {
          if (eventHandlers[EventCode.StatusBar] is EventHandler<FendaLin.Basic.Classic.StatusBarEventArgs> handler) {
            handler(this, e);
            }
          } //OnStatusBar
      /// <summary>An object module's properties need to be updated.</summary>
        protected virtual void OnUpdateProperties(FendaLin.Basic.Classic.UpdatePropertiesEventArgs e) {
          if (eventHandlers[EventCode.UpdateProperties] is EventHandler<FendaLin.Basic.Classic.UpdatePropertiesEventArgs> handler) {
            handler(this, e);
            }
          } //OnUpdateProperties
      /// <summary>
      /// Entry point for notifications. With no target, nothing is raised and parms comes back
      /// untouched. The listed codes are passed to the base class. Every other code is converted
      /// here, and results go back into the same array.
      /// </summary>
      public override object[] Fire(EventCode eventCode, params object[] parms) {
          if (target != null) {
            switch (eventCode) {
              case EventCode.Begin:
              case EventCode.DebugClear:
              case EventCode.DebugPrint:
              case EventCode.DebugTrace:
              case EventCode.DialogIdle:
              case EventCode.Disconnected:
              case EventCode.Disconnecting:
              case EventCode.DoEvents:
              case EventCode.End:
              case EventCode.EnterDesignMode:
              case EventCode.ErrorLog:
              case EventCode.GetMacroCaption:
              case EventCode.HandleError:
              case EventCode.LeaveDesignMode:
              case EventCode.MacroBegin:
              case EventCode.MacroEnd:
              case EventCode.MapMacroName:
              case EventCode.ModalDialog:
              case EventCode.NewInstance:
              case EventCode.OverrideModalWindowOwner:
              case EventCode.ParseProperties:
              case EventCode.Pause:
              case EventCode.Pending:
              case EventCode.ReadMacro:
              case EventCode.Resume:
                return base.Fire(eventCode, parms);
              default: {
                // FireScope wraps the whole dispatch, including the deferred menu command below.
                // The TraceScope covers only the conversion and handler call.
                using (new FireScope(this)) { //protect events
                  var eventDef = ObjectModelCatalog.GetEventDefinition(eventCode);
                  using (TraceScope traceItem = loader.BeginScope(eventDef.Trace, true)) {
                    try {
                      if (traceItem.Tracing) {loader.TraceEventEnter(eventDef, parms);}
                      switch (eventCode) {
                        case EventCode.AdjustReturnType: {
                          // Each case with outputs follows the same pattern: build the args from
                          // the caller's parms, raise the event, then copy the handler-set fields
                          // back into fixed slots. Each caller must supply values of the exact
                          // types unboxed here.
                          var ev = new FendaLin.Basic.Classic.AdjustReturnTypeEventArgs((string)parms[0], (string)parms[1], (string)parms[2]);
                          OnAdjustReturnType(ev);
                          parms[2] = ev.ReturnType;
                          break;}
                        case EventCode.ActiveSheetChange:
                          OnActiveSheetChange(new EventArgs());
                          break;
                        case EventCode.Begin:
                          OnBegin(new EventArgs());
                          break;
                        case EventCode.Change:
                          OnChange(new EventArgs());
                          break;
                        case EventCode.CaptionChange:
                          OnCaptionChange(new EventArgs());
                          break;
                        case EventCode.CloseSheet: {
                          // parms[0] must be a boxed short, because unboxing a boxed int to short
                          // throws.
                          var ev = new FendaLin.Basic.Classic.CloseSheetEventArgs((short)parms[0]);
                          OnCloseSheet(ev);
                          parms[1] = ev.Cancel;
                          break;}
                        case EventCode.CloseWindow: {
                          var ev = new FendaLin.Basic.Classic.CloseWindowEventArgs();
                          OnCloseWindow(ev);
                          parms[0] = ev.MinimizeWindow;
                          break;}
                        case EventCode.DebugClear:
                          OnDebugClear(new EventArgs());
                          break;
                        case EventCode.DebugPrint:
                          OnDebugPrint(new FendaLin.Basic.Classic.TextEventArgs((string)parms[0]));
                          break;
                        case EventCode.DoEvents:
                          OnDoEvents(new EventArgs());
                          break;
                        case EventCode.End:
                          OnEnd(new EventArgs());
                          break;
                        case EventCode.ErrorAlert: {
                          // The previous error is saved and restored, so nested ErrorAlert
                          // notifications each see their own error. Worked case: if error A is
                          // being reported and error B arrives inside a handler, B is visible
                          // during its dispatch and A is pending again afterwards. An empty parms
                          // means no error.
                          Error savedError = alertError;
                          alertError = (parms.Length == 0) ? null : parms[0] as Error;
                          OnErrorAlert(new EventArgs());
                          alertError = savedError;
                          break;}
                        case EventCode.FileMRUChange:
                          OnFileMRUChange(new EventArgs());
                          break;
                        case EventCode.FontChanged:
                          OnFontChanged(new EventArgs());
                          break;
                        case EventCode.GetAssemblyNames: {
                          var ev = new FendaLin.Basic.Classic.GetAssemblyNamesEventArgs();
                          OnGetAssemblyNames(ev);
                          parms[0] = ev.AssemblyNames;
                          break;}
                        case EventCode.GetMacroName: {
                          // The caller's array needs five slots: four inputs in 0..3, with the
                          // resolved FileName replacing slot 3 and Handled going to slot 4.
                          var ev = new FendaLin.Basic.Classic.GetMacroNameEventArgs((bool)parms[0], (string)parms[1], (string)parms[2], (string)parms[3]);
                          OnGetMacroName(ev);
                          parms[3] = ev.FileName;
                          parms[4] = ev.Handled;
                          break;}
                        case EventCode.HandleError:
                          OnHandleError(new EventArgs());
                          break;
                        case EventCode.Help: {
                          var ev = new FendaLin.Basic.Classic.HelpEventArgs((string)parms[0]);
                          OnHelp(ev);
                          parms[1] = ev.Cancel;
                          break;}
                        case EventCode.IdeUpdate: {
                          var ev = new FendaLin.Basic.Classic.IdeUpdateEventArgs((IdeElementConstants)parms[0]);
                          OnIdeUpdate(ev);
                          break;}
                        case EventCode.MapMacroName: {
                          var ev = new FendaLin.Basic.Classic.MapMacroNameEventArgs((string)parms[0], (string)parms[1]);
                          OnMapMacroName(ev);
                          parms[1] = ev.FileName;
                          break;}
                        case EventCode.MenuCommandsEnableChanged:
                          OnMenuCommandsEnableChanged(new EventArgs());
                          break;
                        case EventCode.ModalDialog:
                          OnModalDialog(new FendaLin.Basic.Classic.ModalDialogEventArgs((bool)parms[0]));
                          break;
                        case EventCode.ModalIdeDialog:
                          OnModalIdeDialog(new FendaLin.Basic.Classic.ModalDialogEventArgs((bool)parms[0]));
                          break;
                        case EventCode.NewInstance: {
                          var ev = new FendaLin.Basic.Classic.NewInstanceEventArgs((string)parms[0], (string)parms[1]);
                          OnNewInstance(ev);
                          // A COM IUnknown pointer is written only when a handler supplied an
                          // object. Marshal.GetIUnknownForObject returns the pointer with its
                          // reference count already incremented. Without an object, parms[2] keeps
                          // the caller's value.
                          if (ev.Obj != null){parms[2] = Marshal.GetIUnknownForObject(ev.Obj);}
                          break;}
                        case EventCode.OpenSheet:
                          OnOpenSheet(new FendaLin.Basic.Classic.OpenSheetEventArgs((short)parms[0]));
                          break;
                        case EventCode.OverrideMenuCommand: {
                          var ev = new FendaLin.Basic.Classic.OverrideMenuCommandEventArgs((CommandConstants)parms[0]);
                          // The host handler runs unless the target is disconnecting.
                          // Then Cancel keeps its initial value from the event args.
                          if (!target.IsDisconnecting()) {OnOverrideMenuCommand(ev);}
                          parms[1] = ev.Cancel;
                          break;}
                        case EventCode.OverrideModalWindowOwner: {
                          // parms[0] must be a boxed nint. The handler's OwnerHandle replaces it
                          // in the same slot.
                          var ev = new FendaLin.Basic.Classic.OverrideModalWindowOwnerEventArgs((nint)parms[0]);
                          OnOverrideModalWindowOwner(ev);
                          parms[0] = ev.OwnerHandle;
                          break;}
                        case EventCode.OverrideTypeLibHelp: {
                          var ev = new FendaLin.Basic.Classic.OverrideTypeLibHelpEventArgs((string)parms[0], (int)parms[1]);
                          OnOverrideTypeLibHelp(ev);
                          parms[2] = ev.Cancel;
                          break;}
                        case EventCode.ParseProperties: {
                          var ev = new FendaLin.Basic.Classic.ParsePropertiesEventArgs((string)parms[0], (string)parms[1]);
                          OnParseProperties(ev);
                          parms[2] = ev.Cancel;
                          break;}
                        case EventCode.Pending:
                          OnPending(new EventArgs());
                          break;
                        case EventCode.ReadMacro: {
                          var ev = new FendaLin.Basic.Classic.ReadMacroEventArgs((string)parms[0]);
                          OnReadMacro(ev);
                          // Three results go back: the code text in slot 1, the changed flag in
                          // slot 2 and Cancel in slot 3. The file name stays in slot 0.
                          parms[1] = ev.Code;
                          parms[2] = ev.Changed;
                          parms[3] = ev.Cancel;
                          break;}
                        case EventCode.ReceivedAppSyncMessage:
                          // No results are returned for this code, and the same holds for
                          // Synchronizing.
                          OnReceivedAppSyncMessage(new FendaLin.Basic.Classic.ReceivedAppSyncMessageEventArgs((string)parms[0], (int)parms[1]));
                          break;
                        case EventCode.Resume:
                          OnResume(new EventArgs());
                          break;
                        case EventCode.SelChange:
                          OnSelChange(new EventArgs());
                          break;
                        case EventCode.ShowWindow:
                          OnShowWindow(new EventArgs());
                          break;
                        case EventCode.Special1Print:
                          OnSpecial1Print(new FendaLin.Basic.Classic.TextEventArgs((string)parms[0]));
                          break;
                        case EventCode.StatusBar: {
                          var ev = new FendaLin.Basic.Classic.StatusBarEventArgs((string)parms[0], (bool)parms[1]);
                          OnStatusBar(ev);
                          parms[2] = ev.Handled;
                          break;}
                        case EventCode.Synchronizing:
                          OnSynchronizing(new FendaLin.Basic.Classic.SynchronizingEventArgs((string)parms[0], (int)parms[1]));
                          break;
                        case EventCode.UpdateProperties: {
                          var ev = new FendaLin.Basic.Classic.UpdatePropertiesEventArgs((string)parms[0], (string)parms[1]);
                          OnUpdateProperties(ev);
                          parms[1] = ev.Properties;
                          break;}
                        case EventCode.WriteMacro: {
                          var ev = new FendaLin.Basic.Classic.WriteMacroEventArgs((string)parms[0], (string)parms[1]);
                          OnWriteMacro(ev);
                          // Only Cancel is returned, in parms[2]. The macro name and text the
                          // handlers saw are not changed in the array.
                          parms[2] = ev.Cancel;
                          break;}
                        }
                      // Outputs are logged after the write-back, so the trace shows the values the
                      // caller will receive.
                      if (traceItem.Tracing) {loader.LogEventOutputs(eventDef, parms);}
                      }
                    catch (Exception e) {
                      // The exception is logged and rethrown with its original stack, so the
                      // caller still sees the failure.
                      loader.LogException(e);
                      throw;
                      }
                    }
                  // Runs after the trace scope has closed but still inside FireScope. Worked case:
                  // a handler leaves Cancel false for a command, so that command is executed here
                  // and parms[1] becomes true to tell the caller it was handled. This also happens
                  // when the handlers were skipped because the target was disconnecting.
                  if (eventCode == EventCode.OverrideMenuCommand && !(bool)parms[1]) {
                    InvokeMethod(MethCode.ExecuteMenuCommand, parms[0]);
                    parms[1] = true;
                    }
                  }
                } break;
              } //switch
            } //if
          // The same array the caller passed in is returned, with the output slots filled in
          // place.
          return parms;
          } //Fire
      protected override void Dispose(bool disposing) {
          // Window cleanup runs only for the first Dispose(true). A finalizer-style call with
          // disposing false skips straight to the base.
          if (disposing && !disposed) {
            disposed = true;
            using (new TraceScope(loader, true, true)) { //always trace
              if (loader != null) {loader.TraceEnter("Dispose");}
              if (ideBridge != null) {
                using (new TraceScope(loader, true, true)) { //always trace
                  if (loader != null) {loader.TraceEnter("*MC.Dispose");}
                  // The window handle is destroyed before the bridge is disposed. Nulling the
                  // field afterwards stops ExecuteMenuCommand from reporting through a disposed
                  // window.
                  ideBridge.DestroyHandle(true);
                  ideBridge.Dispose();
                  ideBridge = null;
                  }
                }
              }
            // The pending alert error is dropped, so later ShowError requests fall through to
            // InvokeMethod. The loader is left to base.Dispose, which still needs it to shut down,
            // disconnect, dispose the code unit and release the tracer.
            alertError = null;
            }
          // Reached on every call, including repeated ones and disposing false, so the base class
          // handles its own repeat calls.
          base.Dispose(disposing);
          } //Dispose
      } //class
    } //ns
  } //ns
