using System;

namespace FendaLin.Basic.Classic
{
    #region Event arguments

    /// <summary>Carries the return type of a method of an instantiated .NET object, which the handler may adjust.</summary>
    public class AdjustReturnTypeEventArgs : EventArgs
    {
        /// <summary>The current name of the instantiated .NET object used in the macro, including its namespace.</summary>
        public readonly string FullDataTypeName;
        /// <summary>The method that is about to be invoked of the instantiated .NET object.</summary>
        public readonly string Method;
        /// <summary>The return type of the method.</summary>
        public string ReturnType;
        
        /// <summary>Initialize new instance.</summary>
        public AdjustReturnTypeEventArgs(string fullDataTypeName, string method, string returnType) : base()
        {
            FullDataTypeName = fullDataTypeName;
            Method = method;
            ReturnType = returnType;
        }
    }

    /// <summary>Occurs when the user asks to close the current sheet. Gives the option to prevent closing.</summary>
    public class CloseSheetEventArgs : EventArgs
    {
        /// <summary>The code of the sheet the user requested to be closed (-1 current code sheet, ordinal 0-based otherwise).</summary>
        public readonly int Sheet;
        /// <summary>Whether to cancel the closing of the code window. -1 if yes, -2 if no (default).</summary>
        public int Cancel;
        /// <summary>Forced initialization of her class.</summary>
        public CloseSheetEventArgs(int sheet) : base()
        {
            Sheet = sheet;
            Cancel = -2;
        }
    }

    /// <summary>Occurs when the last open sheet is closing.</summary>
    public class CloseWindowEventArgs : EventArgs
    {
        /// <summary>Whether to minimize the window rather than closing down the application completely, defaultly true</summary>
        public bool MinimizeWindow;
        /// <summary>Forced initialization of her class.</summary>
        public CloseWindowEventArgs()
        {
            MinimizeWindow = true;
        }
    }

    /// <summary>Event arguments carrying a text.</summary>
    public class TextEventArgs : EventArgs
    {
        /// <summary>The text that is included in the event arguments.</summary>
        public readonly string Text;
        /// <summary>Initialize new instance.</summary>
        public TextEventArgs(string text)
        {
            Text = text;
        }
    }

    /// <summary>Event arguments for a design mode change.</summary>
    public class DesignModeEventArgs : EventArgs
    {
        /// <summary>Cancel.</summary>
        public bool Cancel;
        /// <summary>Forced initialization of her class.</summary>
        public DesignModeEventArgs()
        {
        }
    }

    /// <summary>Occurs when the IDE received a syncthread button click message.</summary>
    public class ErrorLogEventArgs : EventArgs
    {
        /// <summary>The index in the error log that the button that is clicked was added on.</summary>
        public readonly int Index;
        /// <summary>Forced initialization of her class.</summary>
        public ErrorLogEventArgs(int index)
        {
            Index = index;
        }
    }

    /// <summary>Occurs when a sheet is opened and the caption of the sheet might not be known yet by the IDE.
    /// The actual caption of the macro can be queried in this event.</summary>
    public class GetMacroCaptionEventArgs : EventArgs
    {
        /// <summary>The filename of the macro file, including path. Initially the same than the value of Caption. 
        /// Not necessarily fully qualified.</summary>
        public string Caption;
        /// <summary>Forced initialization of her class. Caption defaulted to the provided filename, to be overridden by the handler.</summary>
        public GetMacroCaptionEventArgs(string fileName) { Caption = fileName; }
    }

    /// <summary>Occurs when the user clicks the New or Open button on standard toolbar, 
    /// or when File menu is clicked, or when the Open or Save As dialogs are requested.
    /// Also occurs for other commands and occasions that require the user to specify a macro file name.</summary>
    public class GetMacroNameEventArgs : EventArgs
    {
        /// <summary><c>true</c> when the Open dialog is requested (command is macro File Open), otherwise
        /// <c>false</c> (command is macro File SaveAs).</summary>
        public readonly bool OpenDialog;
        /// <summary>Specifies the default file extension to be applied to the file name.</summary>
        public readonly string DefaultExt;
        /// <summary>Specifies the file-type filter options, for example "Text files (*.txt)|*.txt|All files (*.*)|*.*".</summary>
        public readonly string Filter;
        /// <summary>The file name of the selected file name, only when the dialog finished successfully.</summary>
        public string FileName;
        /// <summary>Whether the dialog was actually presented or DIP alternative is used. Set Handled to <c>true</c>, and 
        /// FileName to the selected filename, when the dialog box was presented and was finished successfully.</summary>
        public bool Handled;

        /// <summary>Forced initialization of her class</summary>
        /// <param name="openDialog"><c>true</c> when the Open dialog is requested (command is macro File Open), otherwise
        /// <c>false</c> (command is macro File SaveAs).</param>
        /// <param name="defaultExt">The default file extension to be applied to the file name.</param>
        /// <param name="filter">The file-type filter options, for example "Text files (*.txt)|*.txt|All files (*.*)|*.*".</param>
        /// <param name="fileName">The file name of the macro if any, otherwise "".</param>
        public GetMacroNameEventArgs(bool openDialog, string defaultExt, string filter, string fileName)
        {
            OpenDialog = openDialog;
            DefaultExt = defaultExt;
            Filter = filter;
            FileName = fileName;
        }
    }

    /// <summary>Occurs when a Help button is clicked or F1 key is pressed. Cancel to override the default behaviour of the IDE.</summary>
    public class HelpEventArgs : EventArgs
    {
        /// <summary>The selected text in a sheet or field (may be empty).</summary>
        public readonly string Text;
        /// <summary>Whether to show the default HTML help file, defaultly false, meaning to show it afterwards.</summary>
        public bool Cancel;
        /// <summary>Forced initialization of her class.</summary>
        public HelpEventArgs(string text)
        {
            Text = text;
        }
    }

    /// <summary>Occurs when a UI element (accelerator, code object or menu) is to be updated.</summary>
    public class IdeUpdateEventArgs : EventArgs
    {
        /// <summary>The IDE UI element that needs an update.</summary>
        public readonly IdeElementConstants IdeElement;
        /// <summary>Forced initialization of her class.</summary>
        public IdeUpdateEventArgs(IdeElementConstants ideElement)
        {
            IdeElement = ideElement;
        }
    }

    /// <summary>Event arguments naming a macro file.</summary>
    public class MacroEventArgs : EventArgs
    {
        /// <summary>The file that was loaded, switched to (present in the MRU file menu list), or closed.</summary>
        public readonly string FileName;
        /// <summary>Forced initialization of her class.</summary>
        public MacroEventArgs(string fileName)
        {
            FileName = fileName;
        }
    }

    /// <summary>Event arguments for mapping a macro base name to a file name.</summary>
    public class MapMacroNameEventArgs : EventArgs
    {
        /// <summary>The base name.</summary>
        public readonly string BaseName;
        /// <summary>The file name.</summary>
        public string FileName;
        /// <summary>Forced initialization of her class.</summary>
        public MapMacroNameEventArgs(string baseName, string fileName)
        {
            BaseName = baseName;
            FileName = fileName;
        }
    }

    /// <summary>Occurs when an modal dialog is displayed or finished. When a modal dialog is displayed it might have the IDE as its
    /// owner so no other form of the IDE or main window can be made active. For some modal dialogs in the IDE it is possible 
    /// to change the owner and thus allow usage of other parts of the IDE's main window or subwindow while the modal dialog is still
    /// displayed. Not all dialogs are designed for that. However, it may be useful to temporarily change this behaviour
    /// in this ModalDialog event, and to change it back when the ModalDialogFinished event occurs. Because IsDialogMessage
    /// returns <c>true</c> for all keystrokes while the modal dialog is active, HTML help will not be displayed for
    /// the strokes either.</summary>
    public class ModalDialogEventArgs : EventArgs
    {
        /// <summary><c>true</c> when the modal dialog is being displayed, otherwise <c>false</c> when it was finished.</summary>
        public readonly bool Displayed;
        /// <summary>Forced initialization of her class.</summary>
        public ModalDialogEventArgs(bool displayed)
        {
            Displayed = displayed;
        }
    }

    /// <summary>Event arguments for creating a new instance.</summary>
    public class NewInstanceEventArgs : EventArgs
    {
        /// <summary>The file name.</summary>
        public readonly string FileName;
        /// <summary>The param.</summary>
        public readonly string Param;
        /// <summary>Obj.</summary>
        public object Obj;
        /// <summary>Forced initialization of her class.</summary>
        public NewInstanceEventArgs(string fileName, string param)
        {
            FileName = fileName;
            Param = param;
        }
    }

    /// <summary>Occurs when the user opens a new sheet via an Add Module or Add Text-File menu.</summary>
    public class OpenSheetEventArgs : EventArgs
    {
        /// <summary>The ordinal, 0-based number of the sheet that was opened (the code or textfile).</summary>
        public readonly int Sheet;
        /// <summary>Forced initialization of her class.</summary>
        public OpenSheetEventArgs(int sheet)
        {
            Sheet = sheet;
        }
    }

    /// <summary>Occurs when a command selected from the menu, or via an accellerator key, just prior to execution.</summary>
    public class OverrideMenuCommandEventArgs : EventArgs
    {
        /// <summary>The command identifier of the menu item that was selected.</summary>
        public readonly CommandConstants CmdId;
        /// <summary>Includes cancel, normally false.</summary>
        public bool Cancel;
        /// <summary>Forced initialization of her class.</summary>
        public OverrideMenuCommandEventArgs(CommandConstants cmdId)
        {
            CmdId = cmdId;
        }
    }

    /// <summary>Event arguments for overriding the owner window of modal dialogs.</summary>
    public class OverrideModalWindowOwnerEventArgs : EventArgs
    {
        /// <summary>By default the owner window handle is MainWindowHandle (0 the IDE is no owner of modal dialogs).
        /// Not all dialogs can have another modal dialog shown as their child because they specify the mannerism
        /// "Always on top, never modal" in their *.mfcfrm file. However, to temporarily change this, update the 
        /// OwnerHandle in a ModalDialog event and change it back when the ModalDialogFinished event occurs.</summary>
        public nint OwnerHandle;

        /// <summary>Forced initialization of her class.</summary>
        public OverrideModalWindowOwnerEventArgs(nint ownerHandle)
        {
            OwnerHandle = ownerHandle;
        }
    }

    /// <summary>When the HtmlHelpIde->HtmlHelp method is called while the user has some code selected
    /// in the macro editor the GUID and helpcontext of any assumed or inferred type library that can
    /// offer help to the macro editor are available unless the method call cancels the help request.
    /// The TypeLibGUID is an empty string and the HelpContext zero when no assumed library is known.</summary>
    public class OverrideTypeLibHelpEventArgs : EventArgs
    {
        /// <summary>The GUID of the type library.</summary>
        public readonly string TypeLibGUID;
        /// <summary>The help context.</summary>
        public readonly int HelpContext;
        /// <summary>Whether to cancel the help request normally false.</summary>
        public bool Cancel;
        /// <summary>Initialize new instance.</summary>
        public OverrideTypeLibHelpEventArgs(string typeLibGUID, int helpContext)
        {
            TypeLibGUID = typeLibGUID;
            HelpContext = helpContext;
        }
    }

    /// <summary>Occurs when the IDE considers to parse the code, to detect a macro type.
    /// This allows to prevent ParseMacroType from running its code.</summary>
    public class ParsePropertiesEventArgs : EventArgs
    {
        /// <summary>The file name of the macro.</summary>
        public readonly string FileName;
        /// <summary>The Properties of the macro.</summary>
        public readonly string Properties;
        /// <summary>Cancel.</summary>
        public bool Cancel;

        /// <summary>Forced initialization of her class.</summary>
        public ParsePropertiesEventArgs(string fileName, string properties)
        {
            FileName = fileName;
            Properties = properties;
        }
    }

    /// <summary>Occurs when the IDE is about to read the code of a macro from its stored Basic file,
    /// or an .Hab=filename Physical file that was passed as argument to the IDE. The default reader
    /// will be overridden by the provided Code property, and Changed sets to <c>true</c>.</summary>
    public class ReadMacroEventArgs : EventArgs
    {
        /// <summary>The file name of the macro.</summary>
        public readonly string FileName;
        /// <summary>The read code.</summary>
        public string Code;
        /// <summary>Whether Code has been set. Set to <c>false</c> to have the IDE read the file in its normal way.</summary>
        public bool Changed;
        /// <summary>Cancel.</summary>
        public bool Cancel;

        /// <summary>Forced initialization of her class.</summary>
        public ReadMacroEventArgs(string fileName)
        {
            FileName = fileName;
            Changed = false;
            Cancel = true;
        }
    }

    /// <summary>Event arguments for a received application sync message.</summary>
    public class ReceivedAppSyncMessageEventArgs : EventArgs
    {
        /// <summary>The data.</summary>
        public readonly string Data;
        /// <summary>The id.</summary>
        public readonly int Id;
        /// <summary>Forced initialization of her class.</summary>
        public ReceivedAppSyncMessageEventArgs(string data, int id)
        {
            Data = data;
            Id = id;
        }
    }

    /// <summary>Occurs when there is something to write in the status line.</summary>
    public class StatusBarEventArgs : EventArgs
    {
        /// <summary>Text to appear in the left pane of the status line, when Alert false.</summary>
        public readonly string Text;
        /// <summary><c>true</c> to bring the window to front, showing the status request had no place in the IDE.</summary>
        public readonly bool Alert;
        /// <summary>Whether the status text was handled, defaultly true.</summary>
        public bool Handled;

        /// <summary>Forced initialization of her class.</summary>
        public StatusBarEventArgs(string text, bool alert)
        {
            Text = text;
            Alert = alert;
            Handled = true;
        }
    }

    /// <summary>Occurs when a synchronous thread message received from the application (Appms&gt;.</summary>
    public class SynchronizingEventArgs : EventArgs
    {
        /// <summary>The param.</summary>
        public readonly string Param;
        /// <summary>The id.</summary>
        public readonly int Id;
        /// <summary>Forced initialization of her class.</summary>
        public SynchronizingEventArgs(string param, int id)
        {
            Param = param;
            Id = id;
        }
    }

    /// <summary>Occurs when the IDE considers to update the Properties definition
    /// for an opened macro in case Basic code or menu had changed.</summary>
    public class UpdatePropertiesEventArgs : EventArgs
    {
        /// <summary>The file name of the macro, may be empty.</summary>
        public readonly string FileName;
        /// <summary>The updated Properties text.</summary>
        public string Properties;
        /// <summary>Forced initialization of her class.</summary>
        public UpdatePropertiesEventArgs(string fileName, string properties)
        {
            FileName = fileName;
            Properties = properties;
        }
    }

    /// <summary>Occurs when the IDE is about to write the macro code to its stored Basic file;
    /// to override the default save action or extend it.</summary>
    public class WriteMacroEventArgs : EventArgs
    {
        /// <summary>The file name of the macro.</summary>
        public readonly string FileName;
        /// <summary>The code of the macro.</summary>
        public readonly string Code;
        /// <summary>Whether Cancel is normally true, to cancel storing the file.</summary>
        public bool Cancel;

        /// <summary>Forced initialization of her class.</summary>
        public WriteMacroEventArgs(string fileName, string code)
        {
            FileName = fileName;
            Code = code;
            Cancel = true;
        }
    }

    /// <summary>
    /// Holds the list of assembly names for a handler to fill in; it starts as null.
    /// </summary>
    public class GetAssemblyNamesEventArgs : EventArgs
    {
        public string[] AssemblyNames;

        public GetAssemblyNamesEventArgs()
        {
        }
    }

    #endregion
    #region Empty class used by Doc-o-matic to insert a default namespace description

    /// <summary>This class dummy and undocumented. It is used by the Doc-o-matic tool to insert a dummy
    /// class file that contains the documentation from the Doc-o-matic insert file template details.
    /// As long as the class is tagged as internal the documentation class can be deleted to make space
    /// in the projects as needed.</summary>
    public class NamespaceDoc
    {
        /// <summary>
        /// The constructor is internal, so this class cannot be created from outside the assembly.
        /// </summary>
        internal NamespaceDoc()
        {
        }
    }
    #endregion
}
