namespace FendaLin.Basic;

using System;
using System.Drawing;
using System.ComponentModel;
using FendaLin.Basic.Classic;

/// <summary>
/// Basic IDE interface.
/// </summary>
/// <remarks>
/// Exceptions that could be thrown include ObjectDisposedException, InvalidOperationException, ArgumentNullException,
/// ArgumentOutOfRangeException, and COMException.
/// </remarks>
public interface IBasicIde {

    /// <summary>
    /// The active sheet changed.
    /// </summary>
    [Description("The active sheet changed.")]
    event EventHandler<EventArgs> ActiveSheetChange;
    /// <summary>
    /// Adjust the return type text for a method.
    /// </summary>
    [Description("Adjust the return type text for a method.")]
    event EventHandler<AdjustReturnTypeEventArgs> AdjustReturnType;
    /// <summary>
    /// Caption has changed.
    /// </summary>
    [Description("Caption has changed.")]
    event EventHandler<EventArgs> CaptionChange;
    /// <summary>
    /// Macro/module text or caption has changed.
    /// </summary>
    [Description("Macro/module text or caption has changed.")]
    event EventHandler<EventArgs> Change;
    /// <summary>
    /// A sheet is being closed.
    /// </summary>
    [Description("A sheet is being closed.")]
    event EventHandler<CloseSheetEventArgs> CloseSheet_;
    /// <summary>
    /// File menu's MRU list has changed.
    /// </summary>
    [Description("File menu's MRU list has changed.")]
    event EventHandler<EventArgs> FileMRUChange;
    /// <summary>
    /// Font changed.
    /// </summary>
    [Description("Font changed.")]
    event EventHandler<EventArgs> FontChanged;
    /// <summary>
    /// Gets a macro/module name to open or save.
    /// </summary>
    [Description("Gets a macro/module name to open or save.")]
    event EventHandler<GetMacroNameEventArgs> GetMacroName;
    /// <summary>
    /// Show help for text (if it is a language extension).
    /// </summary>
    [Description("Show help for text (if it is a language extension).")]
    event EventHandler<HelpEventArgs> Help;
    /// <summary>
    /// IDE element updated.
    /// </summary>
    [Description("IDE element updated.")]
    event EventHandler<IdeUpdateEventArgs> IdeUpdate;
    /// <summary>
    /// One or more menu item's enabled state changed.
    /// </summary>
    [Description("One or more menu item's enabled state changed.")]
    event EventHandler<EventArgs> MenuCommandsEnableChanged;
    /// <summary>
    /// A modal Ide dialog is about to be displayed or has been removed.
    /// </summary>
    [Description("A modal Ide dialog is about to be displayed or has been removed.")]
    event EventHandler<ModalDialogEventArgs> ModalIdeDialog;
    /// <summary>
    /// A sheet has been opened.
    /// </summary>
    [Description("A sheet has been opened.")]
    event EventHandler<OpenSheetEventArgs> OpenSheet;
    /// <summary>
    /// Override a menu command issued by the control.
    /// </summary>
    [Description("Override a menu command issued by the control.")]
    event EventHandler<OverrideMenuCommandEventArgs> OverrideMenuCommand;
    /// <summary>
    /// Override how type library help is shown.
    /// </summary>
    [Description("Override how type library help is shown.")]
    event EventHandler<OverrideTypeLibHelpEventArgs> OverrideTypeLibHelp;
    /// <summary>
    /// Selection changed.
    /// </summary>
    [Description("Selection changed.")]
    event EventHandler<EventArgs> SelChange;
    /// <summary>
    /// The window needs to be displayed.
    /// </summary>
    [Description("The window needs to be displayed.")]
    event EventHandler<EventArgs> ShowWindow;
    /// <summary>
    /// Show status bar text.
    /// </summary>
    [Description("Show status bar text.")]
    event EventHandler<StatusBarEventArgs> StatusBar;
    /// <summary>
    /// An object module's properties need to be updated.
    /// </summary>
    [Description("An object module's properties need to be updated.")]
    event EventHandler<UpdatePropertiesEventArgs> UpdateProperties;
    /// <summary>
    /// Gets or sets the active sheet number.
    /// </summary>
    int ActiveSheet { get; set; }
    /// <summary>
    /// Gets or sets the split mode.
    /// </summary>
    [Description("Gets or sets the split mode.")]
    bool AlwaysSplit { get; set; }
    /// <summary>
    /// Gets or sets the module's attribute instancing.
    /// </summary>
    [Description("Gets or sets the module's attribute instancing.")]
    InstancingConstants AttributeInstancing { get; set; }
    /// <summary>
    /// Gets or sets the module's attribute name.
    /// </summary>
    [Description("Gets or sets the module's attribute name.")]
    string AttributeName { get; set; }
    /// <summary>
    /// Gets or sets the background color of the normal text.
    /// </summary>
    [Description("Gets or sets the background color of the normal text.")]
    Color BackColor { get; set; }
    /// <summary>
    /// Gets or sets the break point line numbers.
    /// </summary>
    [Description("Gets or sets the break point line numbers.")]
    int[] BreakPoints { get; set; }
    /// <summary>
    /// Close a sheet.
    /// </summary>
    [Description("Close a sheet.")]
    bool CloseSheet(int sheet);
    /// <summary>
    /// Gets or sets the debug window height.
    /// </summary>
    [Description("Gets or sets the debug window height.")]
    int DebugHeight { get; set; }
    /// <summary>
    /// Gets or sets the default data type for the browser.
    /// </summary>
    [Description("Gets or sets the default data type for the browser.")]
    string DefaultDataType { get; set; }
    /// <summary>
    /// Gets or sets the default name for new macros.
    /// </summary>
    [Description("Gets or sets the default name for new macros.")]
    string DefaultMacroName { get; set; }
    /// <summary>
    /// Gets or sets the default name for new object modules.
    /// </summary>
    [Description("Gets or sets the default name for new object modules.")]
    string DefaultObjectName { get; set; }
    /// <summary>
    /// Gets or sets the default name for new projects.
    /// </summary>
    [Description("Gets or sets the default name for new projects.")]
    string DefaultProjectName { get; set; }
    /// <summary>
    /// Execute the menu command (if it is enabled).
    /// </summary>
    [Description("Execute the menu command (if it is enabled).")]
    bool ExecuteMenuCommand(CommandConstants cmdId);
    /// <summary>
    /// Gets or sets the edit tool visibility in the toolbar.
    /// </summary>
    [Description("Gets or sets the edit tool visibility in the toolbar.")]
    bool EditTools { get; set; }
    /// <summary>
    /// Gets or sets the enabled flag.
    /// </summary>
    [Description("Gets or sets the enabled flag.")]
    bool Enabled { get; set; }
    /// <summary>
    /// Gets or sets the file change directory mode for open and save.
    /// </summary>
    [Description("Gets or sets the file change directory mode for open and save.")]
    bool FileChangeDir { get; set; }
    /// <summary>
    /// Gets or sets the file directory for open and save.
    /// </summary>
    [Description("Gets or sets the file directory for open and save.")]
    string FileDir { get; set; }
    /// <summary>
    /// Gets or sets the file MRU list.
    /// </summary>
    [Description("Gets or sets the file MRU list.")]
    string[] FileMRU { get; set; }
    /// <summary>
    /// Gets or sets the MRU limit.
    /// </summary>
    [Description("Gets or sets the MRU limit.")]
    int FileMRULimit { get; set; }
    /// <summary>
    /// Gets or sets the fix keywords mode.
    /// </summary>
    [Description("Gets or sets the fix keywords mode.")]
    bool FixKeywords { get; set; }
    /// <summary>
    /// Gets or sets the foreground color of the normal text.
    /// </summary>
    [Description("Gets or sets the foreground color of the normal text.")]
    Color ForeColor { get; set; }
    /// <summary>
    /// Gets or sets the display font object.
    /// </summary>
    [Description("Gets or sets the display font object.")]
    Font Font { get; set; }
    /// <summary>
    /// Find or create a procedure.
    /// </summary>
    [Description("Find or create a procedure.")]
    void FindOrCreateProc(string procName);
    /// <summary>
    /// Return a macro/module's sheet number.
    /// </summary>
    [Description("Return a macro/module's sheet number.")]
    int FindSheet(string fileName);
    /// <summary>
    /// Gets or sets the popup menu full/small.
    /// </summary>
    [Description("Gets or sets the popup menu full/small.")]
    bool FullPopupMenu { get; set; }
    /// <summary>
    /// Gets the window handle.
    /// </summary>
    [Description("Gets the window handle.")]
    IntPtr Handle { get; }
    /// <summary>
    /// Gets or sets the hide selection flag.
    /// </summary>
    [Description("Gets or sets the hide selection flag.")]
    bool HideSelection { get; set; }
    /// <summary>
    /// Gets or sets the color of the break point lines.
    /// </summary>
    [Description("Gets or sets the color of the break point lines.")]
    Color HighlightBreak { get; set; }
    /// <summary>
    /// Gets or sets the color of the built-in keywords.
    /// </summary>
    [Description("Gets or sets the color of the built-in keywords.")]
    Color HighlightBuiltin { get; set; }
    /// <summary>
    /// Gets or sets the color of the comment text.
    /// </summary>
    [Description("Gets or sets the color of the comment text.")]
    Color HighlightComment { get; set; }
    /// <summary>
    /// Gets or sets the color of the error line.
    /// </summary>
    [Description("Gets or sets the color of the error line.")]
    Color HighlightError { get; set; }
    /// <summary>
    /// Gets or sets the color of the exec line.
    /// </summary>
    [Description("Gets or sets the color of the exec line.")]
    Color HighlightExec { get; set; }
    /// <summary>
    /// Gets or sets the color of the language extensions.
    /// </summary>
    [Description("Gets or sets the color of the language extensions.")]
    Color HighlightExtension { get; set; }
    /// <summary>
    /// Gets or sets the color of the reserved keywords.
    /// </summary>
    [Description("Gets or sets the color of the reserved keywords.")]
    Color HighlightReserved { get; set; }
    /// <summary>
    /// Gets or sets the color of literal strings.
    /// </summary>
    [Description("Gets or sets the color of literal strings.")]
    Color HighlightString { get; set; }
    /// <summary>
    /// Return the index for the first char in a line.
    /// </summary>
    [Description("Return the index for the first char in a line.")]
    int IndexFromLine(int line);
    /// <summary>
    /// Return True if the menu command is checked.
    /// </summary>
    [Description("Return True if the menu command is checked.")]
    bool IsMenuCommandChecked(CommandConstants cmdId);
    /// <summary>
    /// Return True if the menu command is enabled.
    /// </summary>
    [Description("Return True if the menu command is enabled.")]
    bool IsMenuCommandEnabled(CommandConstants cmdId);
    /// <summary>
    /// Gets or sets the line number mode.
    /// </summary>
    [Description("Gets or sets the line number mode.")]
    bool LineNumbers { get; set; }
    /// <summary>
    /// Return the line number of the line containing the char at the index.
    /// </summary>
    [Description("Return the line number of the line containing the char at the index.")]
    int LineFromIndex(int index);
    /// <summary>
    /// Gets or sets the locked flag.
    /// </summary>
    [Description("Gets or sets the locked flag.")]
    bool Locked { get; set; }
    /// <summary>
    /// Gets the module kind.
    /// </summary>
    [Description("Gets the module kind.")]
    ModuleKindConstants ModuleKind { get; }
    /// <summary>
    /// Gets or sets the multiple sheet mode.
    /// </summary>
    [Description("Gets or sets the multiple sheet mode.")]
    bool MultiSheet { get; set; }
    /// <summary>
    /// Gets or sets the outlining mode.
    /// </summary>
    [Description("Gets or sets the outlining mode.")]
    bool Outlining { get; set; }
    /// <summary>
    /// Gets or sets the object/proc list display mode.
    /// </summary>
    [Description("Gets or sets the object/proc list display mode.")]
    ProcDisplayModeConstants ProcDisplayMode { get; set; }
    /// <summary>
    /// Gets or sets the project mode.
    /// </summary>
    [Description("Gets or sets the project mode.")]
    bool ProjectMode { get; set; }
    /// <summary>
    /// Gets the project's sheet count.
    /// </summary>
    [Description("Gets the project's sheet count.")]
    int ProjectSheetCount { get; }
    /// <summary>
    /// Gets or sets the project window width.
    /// </summary>
    [Description("Gets or sets the project window width.")]
    int ProjectWidth { get; set; }
    /// <summary>
    /// Gets or sets the background color of the selected text.
    /// </summary>
    [Description("Gets or sets the background color of the selected text.")]
    Color SelBackColor { get; set; }
    /// <summary>
    /// Gets or sets the foreground color of the selected text.
    /// </summary>
    [Description("Gets or sets the foreground color of the selected text.")]
    Color SelForeColor { get; set; }
    /// <summary>
    /// Gets or sets the selection's length.
    /// </summary>
    [Description("Gets or sets the selection's length.")]
    int SelLength { get; set; }
    /// <summary>
    /// Gets or sets the selection's starting offset.
    /// </summary>
    [Description("Gets or sets the selection's starting offset.")]
    int SelStart { get; set; }
    /// <summary>
    /// Gets or sets the selection's text.
    /// </summary>
    [Description("Gets or sets the selection's text.")]
    string SelText { get; set; }
    /// <summary>
    /// Gets the sheet count.
    /// </summary>
    [Description("Gets the sheet count.")]
    int SheetCount { get; }
    /// <summary>
    /// Select the sheet for the next operation.
    /// </summary>
    [Description("Select the sheet for the next operation.")]
    bool SelectSheet(int sheet);
    /// <summary>
    /// Gets or sets the status line visibility.
    /// </summary>
    [Description("Gets or sets the status line visibility.")]
    bool StatusVisible { get; set; }
    /// <summary>
    /// Gets the synchronized id.
    /// </summary>
    [Description("Gets the synchronized id.")]
    int SynchronizedId { get; }
    /// <summary>
    /// Gets or sets the synchronizing interval.
    /// </summary>
    [Description("Gets or sets the synchronizing interval.")]
    int SynchronizingInterval { get; set; }
    /// <summary>
    /// Gets or sets the tab as spaces mode.
    /// </summary>
    [Description("Gets or sets the tab as spaces mode.")]
    bool TabAsSpaces { get; set; }
    /// <summary>
    /// Gets or sets the tab width.
    /// </summary>
    [Description("Gets or sets the tab width.")]
    int TabWidth { get; set; }
    /// <summary>
    /// Gets or sets the macro/module text.
    /// </summary>
    [Description("Gets or sets the macro/module text.")]
    string Text { get; set; }
    /// <summary>
    /// Gets the number of lines in the header.
    /// </summary>
    [Description("Gets the number of lines in the header.")]
    int HeaderLineCount { get; }
    /// <summary>
    /// Gets or sets the toolbar visibility.
    /// </summary>
    [Description("Gets or sets the toolbar visibility.")]
    bool ToolbarVisible { get; set; }
}
