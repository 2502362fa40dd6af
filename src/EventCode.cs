/*
 * Names the Basic events as an enum whose members take implicit, consecutive values, so each
 * code's number comes from its position in the list.
 */
namespace FendaLin.Basic;

/// <summary>
/// Basic event code.
/// </summary>
public enum EventCode {
    /// <summary>
    /// Values start at 0 here and rise by one per member, so inserting a name mid-list renumbers
    /// every later code.
    /// </summary>
    ActiveSheetChange,
    AdjustReturnType,
    Begin,
    CaptionChange,
    Change,
    CloseSheet,
    CloseWindow,
    DebugClear,
    DebugPrint,
    DebugTrace,
    DialogIdle,
    Disconnected,
    Disconnecting,
    DoEvents,
    End,
    EnterDesignMode,
    ErrorAlert,
    ErrorLog,
    FileMRUChange,
    FileExit,
    FontChanged,
    GetAssemblyNames,
    GetMacroCaption,
    GetMacroName,
    HandleError,
    Help,
    IdeUpdate,
    LeaveDesignMode,
    MacroBegin,
    MacroEnd,
    MapMacroName,
    MenuCommandsEnableChanged,
    ModalDialog,
    ModalIdeDialog,
    NewInstance,
    OpenSheet,
    OverrideMenuCommand,
    OverrideModalWindowOwner,
    OverrideTypeLibHelp,
    ParseProperties,
    Pause,
    Pending,
    ReadMacro,
    ReceivedAppSyncMessage,
    Resume,
    SelChange,
    ShowWindow,
    Special1Print,
    StatusBar,
    Synchronizing,
    UpdateProperties,
    WriteMacro,
    /// <summary>
    /// Gets 52, the count of members above it.
    /// </summary>
    Max
}
