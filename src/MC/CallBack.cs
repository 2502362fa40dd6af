using System;
using FendaLin.Basic.Internal;

namespace FendaLin.Basic.MC
{
    /// <summary>
    /// A callback object through which the script engine asks the host application
    /// to handle its requests at run-time.  Each call is passed on to the host
    /// as an event; the results are read back from the event's arguments.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class CallBack : IDisposable
    {
        private BasicLoader _loader;
        private IIdeHost _host;
        private IFire _fire;

        /// <summary>
        /// Construct a CallBack object
        /// </summary>
        internal CallBack(BasicLoader loader, IIdeHost target, IFire fire)
        {
            // The three references are stored as given, without null checks. A null argument only
            // shows up when a callback uses it.
            _loader = loader;
            _host = target;
            _fire = fire;
        }



        /// <summary>
        /// The finalizer swallows every exception, so a failure during finalization cannot end the
        /// process.
        /// </summary>
        ~CallBack()
        {
            try { Dispose(false); }
            catch {}
        }


        /// <summary>
        /// Callback to allow platform to override the method return type
        /// </summary>
        /// <param name="fullTypeName">full typename in the form Namespace.className</param>
        /// <param name="method">method name</param>
        /// <param name="returnType">current return type</param>
        /// <returns>return type, as set by the handler</returns>
        [System.Runtime.InteropServices.DispId(1)]
        public string AdjustReturnType(
              string fullTypeName
            , string method
            , string returnType
            )
        {
            // The argument array comes back from the handler, and only the last slot is read. Slot
            // 2 starts as the incoming returnType, so if the handler leaves it alone, the type
            // passes through unchanged.
            object[] args = _fire.Fire(EventCode.AdjustReturnType,
                fullTypeName
                , method
                , returnType
                );

            // This cast throws InvalidCastException if the handler stores anything but a string or
            // null in slot 2.
            return (string)args[2];
        }
        

        /// <summary>
        /// Callback requesting that a sheet be closed.
        /// </summary>
        /// <param name="sheet">Sheet to close</param>
        /// <returns>Result set by the handler, -1 if none</returns>
        [System.Runtime.InteropServices.DispId(2)]
        public int CloseSheet(int sheet)
        {
            // The -1 in slot 1 is the default result. A handler that ignores the request makes
            // this method return -1.
            object[] args = _fire.Fire(EventCode.CloseSheet, sheet, -1);
            return (int)args[1];
        }



        /// <summary>
        /// Callback requesting that a form be closed.
        /// </summary>
        /// <returns>True if the form should actually close</returns>
        [System.Runtime.InteropServices.DispId(22)]
        public bool CloseWindow()
        {
            // The slot starts as false, so with no handler setting it, the form is reported as not
            // closing.
            object[] args = _fire.Fire(EventCode.CloseWindow, false);
            return (bool)args[0];
        }
        



        /// <summary>
        /// Callback to log a debug message to the platform.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        public void DebugPrint(
            string text     // debug message
            )
        {
            // This is a plain pass-through to the event. Nothing is returned to the engine.
            _fire.Fire(EventCode.DebugPrint, text);
        }



        /// <summary>
        /// Callback to pass trace information on to the loader.
        /// </summary>
        [System.Runtime.InteropServices.DispId(4)]
        public void DebugTrace(
              int kind          // trace kind
            , string text       // debug message
            )
        {
            // An int that matches no TraceKind member falls through the switch and is dropped
            // silently. It does not throw.
            switch ((TraceKind)kind)
            {
                case TraceKind.Error:
                    // A null first argument means no source object is attached. Only the text
                    // reaches the loader.
                    _loader.TraceError(null, text);
                    break;

                case TraceKind.Warning:
                    // The cast to object selects the TraceWarning overload that takes an object.
                    // Without it, overload resolution could choose a different signature.
                    _loader.TraceWarning(null, (object)text);
                    break;

                case TraceKind.Output:
                    _loader.TraceOutput(text);
                    break;

                case TraceKind.Message:
                    _loader.TraceMessage(text);
                    break;

                case TraceKind.Break:
                    // Break carries no text, so the incoming message is not forwarded.
                    _loader.TraceBreak();
                    break;
            }
        }



        /// <summary>
        /// Callback to notify the platform that is code will be going into/out of design mode.
        /// </summary>
        /// <param name="designMode">True when will be in design mode</param>
        /// <returns>Return false to prevent change</returns>
        [System.Runtime.InteropServices.DispId(5)]
        public bool DesignModeChanging(
            bool designMode
            )
        {
            // One boolean becomes one of two separate events. Handlers subscribe to entering or
            // leaving design mode, not to a single changing event.
            EventCode ec = (designMode ? EventCode.EnterDesignMode : EventCode.LeaveDesignMode);
            // The slot acts as a cancel flag and starts as false.
            object[] args = _fire.Fire(ec, false);
            // This inverts the flag. A handler that sets true returns false to the engine and
            // blocks the change. An untouched slot allows it.
            return !(bool)args[0];
        }
        



        /// <summary>
        /// Callback to allow the platform to process pending window events.
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        public void DoEvents()
        {
            // No arguments are passed and no result is read. Any pumping of messages is up to the
            // handler.
            _fire.Fire(EventCode.DoEvents);
        }


        /// <summary>
        /// Callback to retrieve the macro caption for a file.
        /// </summary>
        /// <param name="fileName">File to retrieve caption for</param>
        /// <returns>Caption set by the handler</returns>
        [System.Runtime.InteropServices.DispId(7)]
        public string GetMacroCaption(string fileName)
        {
            // There is only one slot. The handler replaces the file name with the caption, so an
            // unhandled call echoes the file name back.
            object[] args = _fire.Fire(EventCode.GetMacroCaption, fileName);
            return (string)args[0];
        }



        /// <summary>
        /// Callback to prompt through a UI for the macro name
        /// </summary>
        /// <param name="openDialog">Show a macro 'open' dialog, otherwise a 'save' dialog.</param>
        /// <param name="handled">Set to 1 if the handler dealt with the request</param>
        /// <returns>Return new macro name or empty string</returns>
        [System.Runtime.InteropServices.DispId(8)]
        public string GetMacroName(bool openDialog, ref short handled)
        {
            // This fires the same event as GetMacroName2, with the ext, filter and name slots left
            // null. Handlers must accept null in slots 1 to 3.
            object[] args = _fire.Fire(EventCode.GetMacroName, openDialog, null, null, null, false);
            // The bool in slot 4 is narrowed to the short 0 or 1 that the COM signature expects.
            // The incoming value of handled is never read.
            handled = (short)((bool)args[4] ? 1 : 0);
            // Slot 3 starts as null here, so an unhandled call returns null rather than an empty
            // string.
            return (string)args[3];
        }




        /// <summary>
        /// Callback to prompt through a UI for the macro name
        /// </summary>
        /// <param name="openDialog">Show a macro dlg to open; false for save</param>
        /// <param name="defaultExt">The default macro extension</param>
        /// <param name="filter">A file filter suitable for use by the ui</param>
        /// <param name="fileName">Hint as to the fileName to suggest</param>
        /// <param name="handled">Set to 1 if the handler dealt with the request</param>
        /// <returns>Return new macro name or empty string</returns>
        [System.Runtime.InteropServices.DispId(25)]
        public string GetMacroName2(bool openDialog, string defaultExt, string filter, string fileName, ref short handled)
        {
            // This has the same slot layout as GetMacroName. Slot 3 carries the suggested file
            // name in and the chosen name out.
            object[] args = _fire.Fire(EventCode.GetMacroName, openDialog, defaultExt, filter, fileName, false);
            handled = (short)((bool)args[4] ? 1 : 0);
            // An unhandled call returns the fileName hint unchanged.
            return (string)args[3];
        }



        /// <summary>
        /// Callback to launch help
        /// </summary>
        /// <param name="text">Text to show help for</param>
        /// <returns>Success = true/failure = false</returns>
        [System.Runtime.InteropServices.DispId(9)]
        public bool Help(string text)
        {
            // Slot 1 starts as false, so help counts as failed unless a handler sets it.
            object[] args = _fire.Fire(EventCode.Help, text, false);
            return (bool)args[1];
        }



        /// <summary>
        /// Callback to allow UI driven mapping of a macro name
        /// </summary>
        /// <param name="baseName">The mainfile's path.</param>
        /// <param name="fileName">The file name to map.</param>
        /// <returns>Return new macro name or empty string or null string</returns>
        [System.Runtime.InteropServices.DispId(10)]
        public string MapMacroName(string baseName, string fileName)
        {
            // Slot 1 holds the name both ways. If the handler does nothing, the input fileName
            // comes back.
            object[] args = _fire.Fire(EventCode.MapMacroName, baseName, fileName);
            return (string)args[1];
        }




        /// <summary>
        /// Callback to ask the macro host platform to create a new object instance.
        /// </summary>
        /// <param name="fileName">name of the object to create</param>
        /// <param name="param">platform specific parameter.</param>
        /// <returns>The new instance as set by the handler, or null.</returns>
        [System.Runtime.InteropServices.DispId(11)]
        public object NewInstance(string fileName, string param)
        {
            // Slot 2 is the output and starts as null. Any object the handler stores is returned
            // to the engine as is.
            object[] args = _fire.Fire(EventCode.NewInstance, fileName, param, null);
            return args[2];
        }




        /// <summary>
        /// Callback to pass a notification on to the host.
        /// </summary>
        [System.Runtime.InteropServices.DispId(12)]
        public void Notify(
              int kind 
            )
        {
            // The fire object goes to the host, which raises any events itself. The kind is passed
            // on without interpretation.
            _host.FireEvent(_fire, kind);
        }


        /// <summary>
        /// Callback to notify the platform that a sheet was opened.
        /// </summary>
        /// <param name="sheet">Sheet index that was opened, or zero for 'change'</param>
        [System.Runtime.InteropServices.DispId(13)]
        public void OpenSheet(int sheet)
        {
            // Zero is not a sheet index here. It signals that the active sheet changed, which is a
            // different event.
            if (sheet == 0)
            {
                _fire.Fire(EventCode.ActiveSheetChange);
                // This return prevents a second OpenSheet event from firing with sheet 0.
                return;
            }

            _fire.Fire(EventCode.OpenSheet, sheet);
        }


        /// <summary>
        /// Callback telling the platform that a menu item was selected.
        /// </summary>
        /// <param name="cmdId">command id</param>
        /// <returns>False when the host is busy, otherwise true.</returns>
        [System.Runtime.InteropServices.DispId(14)]
        public bool OverrideMenuCommand(
            int cmdId
            )
        {
            // A busy host refuses the command without raising the event. The false tells the
            // engine the override did not run.
            if (_host.IsBusy())
            {
                return false;
            }

            // The cast to CommandConstants does not check the value, so undefined ids reach the
            // handler as they are. The false slot is never read back. Once the event fires, the
            // result is always true.
            _fire.Fire(EventCode.OverrideMenuCommand, (CommandConstants)cmdId, false);
            return true;
        }
    
    

        /// <summary>
        /// Callback to allow the platform to change the owner of modal windows
        /// </summary>
        /// <param name="hWndOwner">current owner window handle</param>
        /// <returns>Changed value for actual owner of modal windows to retain z-ordering</returns>
        [System.Runtime.InteropServices.DispId(15)]
        public long OverrideModalWindowOwner(long hWndOwner)
        {
            // The handle crosses COM as a 64-bit value and is wrapped as IntPtr for handlers. On a
            // 32-bit process, a value outside Int32 makes this constructor throw
            // OverflowException.
            IntPtr h = new IntPtr(hWndOwner);
            object[] args = _fire.Fire(EventCode.OverrideModalWindowOwner, h);
            // Slot 0 must still hold an IntPtr. Replacing it with another type makes this unboxing
            // cast throw.
            return ((IntPtr)args[0]).ToInt64();
        }


        /// <summary>
        /// Callback to override native handling of type library help
        /// </summary>
        /// <param name="typeLibGUID">Is a string form of the type lib guid</param>
        /// <param name="helpContext">The help context from the type library, or zero</param>
        /// <returns>True if the platform handled the help request</returns>
        [System.Runtime.InteropServices.DispId(23)]
        public bool OverrideTypeLibHelp(string typeLibGUID, int helpContext)
        {
            // Slot 2 starts as false, so the native type library help runs unless a handler claims
            // it.
            object[] args = _fire.Fire(EventCode.OverrideTypeLibHelp, typeLibGUID, helpContext, false);
            return (bool)args[2];
        }



        /// <summary>
        /// Callback to allow UI driven update of a macros human readable properties.
        /// </summary>
        /// <param name="fileName">Name of file that contains the properties</param>
        /// <param name="properties">The properties of the macro to be parsed. </param>
        /// <returns>true if the update was successfully done</returns>
        [System.Runtime.InteropServices.DispId(16)]
        public bool ParseMacroProperties(string fileName, string properties)
        {
            // Slot 2 is a failure flag, not a success flag. The result is inverted, so an
            // untouched false reports success.
            object[] args = _fire.Fire(EventCode.ParseProperties, fileName, properties, false);
            return !(bool)args[2];
        }


        /// <summary>
        /// Callback to read the code of a macro
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="changed">1 if the code was revised by the callback. 0 if there was no revision. </param>
        /// <returns>The code of the file requested, or null if the handler did not read it</returns>
        [System.Runtime.InteropServices.DispId(17)]
        public string ReadMacro(string fileName, ref int changed)
        {
            // The slots are: 1 code out (starting empty), 2 changed flag, 3 "not handled" flag
            // (starting true). A handler must clear slot 3 for the code to be used.
            object[] args = _fire.Fire(EventCode.ReadMacro, fileName, "", false, true);
            // While slot 3 is still true, null is returned and changed keeps its incoming value.
            if ((bool)args[3])
            {
                return null;
            }

            string code = (string)args[1];

            // This is written only on the handled path. Example: the handler sets slot 2 to true,
            // so changed becomes 1.
            changed = (bool)args[2] ? 1 : 0;
            return code;
        }



        /// <summary>
        /// Callback started when the app receives an app sync message.
        /// </summary>
        /// <param name="data">Optional custom data sent with the message.</param>
        /// <param name="id">Optional message id.</param>
        [System.Runtime.InteropServices.DispId(28)]
        public void ReceiveAppSyncMessage(string data, int id)
        {
            // The data and id go to the handler unchanged, and nothing flows back.
            _fire.Fire(EventCode.ReceivedAppSyncMessage, data, id);
        }


        


        /// <summary>
        /// Callback to set text to the platform's status bar
        /// </summary>
        /// <param name="text">Text to show</param>
        /// <param name="alert">Used to make the message stand out</param>
        /// <returns>Value set by the handler</returns>
        [System.Runtime.InteropServices.DispId(18)]
        public bool StatusBar(string text, bool alert)
        {
            // Slot 2 starts as false. Whatever bool the handler leaves there is returned as it
            // stands.
            object[] args = _fire.Fire(EventCode.StatusBar, text, alert, false);
            return (bool)args[2];
        }


        /// <summary>
        /// Callback started when the user performs a synchronize
        /// </summary>
        /// <param name="param">Synchronize parameter string</param>
        /// <param name="id">App sync message id.</param>
        [System.Runtime.InteropServices.DispId(24)]
        public void Synchronizing(string param, int id)
        {
            // This is a one-way notification. The handler cannot return a result to the engine.
            _fire.Fire(EventCode.Synchronizing, param, id);
        }



        /// <summary>
        /// Callback to activate a user-dialog box for updating the human readable properties
        /// </summary>
        /// <param name="fileName">Name of file to obtain properties for</param>
        /// <param name="properties">Current string representation of a macro properties object.</param>
        /// <returns>An updated string representation of a macro properties object</returns>
        [System.Runtime.InteropServices.DispId(19)]
        public string UpdateMacroProperties(string fileName, string properties)
        {
            // With no handler change, the incoming properties string comes back unchanged.
            object[] args = _fire.Fire(EventCode.UpdateProperties, fileName, properties);
            return (string)args[1];
        }
        
        
        
        /// <summary>
        /// Callback for window handling: the handle is returned unchanged.
        /// </summary>
        /// <param name="hWnd">the window to handle</param>
        /// <returns>the same window handle</returns>
        [System.Runtime.InteropServices.DispId(20)]
        public long WindowHandle(long hWnd)
        {
            // No event fires here. The engine always gets back exactly the handle it passed in.
            return hWnd;
        }




        /// <summary>
        /// Callback to write the macro code
        /// </summary>
        /// <param name="fileName">the file name or null</param>
        /// <param name="code">the macro code to write</param>
        /// <returns>true if successful.</returns>
        [System.Runtime.InteropServices.DispId(21)]
        public bool WriteMacro(string fileName, string code)
        {
            // Slot 2 starts as true and is inverted on return. The write reports failure unless a
            // handler clears the flag.
            object[] args = _fire.Fire(EventCode.WriteMacro, fileName, code, true);
            return !(bool)args[2];
        }




        /// <summary>
        /// Callback for Special1 print support.  Passes the text on to the platform.
        /// </summary>
        [System.Runtime.InteropServices.DispId(26)]
        public void Special1Print(string text)
        {
            _fire.Fire(EventCode.Special1Print, text);
        }



        /// <summary>
        /// Callback to obtain the assembly names, one per line
        /// </summary>
        [System.Runtime.InteropServices.DispId(27)]
        public string GetAssemblyNames()
        {
            // Slot 0 goes in as an empty string, but the handler must replace it with a string
            // array or null. Any other type makes the later cast throw.
            object[] args = _fire.Fire(EventCode.GetAssemblyNames, "");
            // A null here, as opposed to an empty array, returns null rather than an empty string.
            if (args[0] == null)
            {
                return null;
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string name in (string[])args[0])
            {
                // Null and empty entries are skipped, which also guards the name[0] index below.
                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }

                // Every line must begin with '#' or '@'. Names without one get '#' added, and
                // names with either prefix keep it. Example: "Foo" becomes "#Foo", and "@Bar"
                // stays "@Bar".
                if (name[0] != '#' && name[0] != '@')
                {
                    sb.Append('#');
                }

                // AppendLine uses Environment.NewLine, so the result ends with a line break after
                // the last name.
                sb.AppendLine(name);
            }

            return sb.ToString();
        }



        #region IDisposable Members

        /// <summary>
        /// This is the standard dispose pattern. Dispose(true) drops the references, then
        /// finalization is suppressed because nothing is left to do.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            System.GC.SuppressFinalize(this);
        }



        protected virtual void Dispose(bool disposing)
        {
            // The null check on _loader makes repeated Dispose calls harmless. After disposal, any
            // callback that dereferences these fields throws NullReferenceException.
            if (_loader != null)
            {
                _loader = null;
                _host = null;
                _fire = null;
            }
        }
        #endregion
    }
}
