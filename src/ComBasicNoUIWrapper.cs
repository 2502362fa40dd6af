using System;
using System.Runtime.InteropServices;
using FendaLin.Basic.Classic;

namespace FendaLin.Basic
{
    /// <summary>
    /// Provides a COM wrapper API to the FendaLin Basic Integration Facility engine.
    /// </summary>
    public class ComBasicNoUIWrapper : IComBasicNoUI, IDisposable
    {
        private IBasicNoUI _basicNoUI_;

        /// <summary>
        /// Initializes a new instance of <see cref="ComBasicNoUIWrapper"/>.
        /// </summary>
        public ComBasicNoUIWrapper(IBasicNoUI basicNoUI)
        {
            _basicNoUI_ = basicNoUI;
            // The wrapper drops its engine reference when the engine disconnects; afterwards every
            // member that uses the engine will throw.
            _basicNoUI_.Disconnected += basicNoUI_Disconnected;
        }

        private void basicNoUI_Disconnected(object? sender, EventArgs e)
        {
            DetachEngine();
        }

        private void DetachEngine()
        {
            if (_basicNoUI_ != null)
            {
                _basicNoUI_.Disconnected -= basicNoUI_Disconnected;
                _basicNoUI_ = null;
            }
        }

        private static object? COMObject(IntPtr punk)
        {
            // A zero pointer maps to null. A non-zero pointer yields a runtime callable wrapper,
            // and the caller keeps its own reference count.
            return punk == IntPtr.Zero ? null : Marshal.GetObjectForIUnknown(punk);
        }

        private static void NotImplemented()
        {
            throw new Exception("Not supported by FendaLin Basic for COM.");
        }

        private static void InteropNotImplemented()
        {
            throw new Exception("Not supported by interop to FendaLin Basic for COM.");
        }

        /// <summary>
        /// Gets or sets statement(s) or keyword(s) that should not be allowed to execute.
        /// </summary>
        public string? BlockedKeywords { get { return _basicNoUI_.BlockedKeywords; } set { _basicNoUI_.BlockedKeywords = value; } }

        /// <summary>
        /// Gets or sets the caption (title).
        /// </summary>
        public string Caption { get { return _basicNoUI_.Caption; } set { _basicNoUI_.Caption = value; } }

        /// <summary>
        /// Same as <see cref="Caption"/> property.
        /// </summary>
        public string _Caption { get { return Caption; } set { Caption = value; } }

        /// <summary>
        /// Sets the text of a sheet.
        /// </summary>
        /// <param name="Sheet">The sheet number.</param>
        /// <param name="Code">The text.</param>
        public void SetCode(short Sheet, string Code)
        {
            // Only sheet 0 is supported; any other sheet number throws.
            if (Sheet != 0)
                NotImplemented();
            _basicNoUI_.Code = Code;
        }

        /// <summary>
        /// Gets the text of a sheet.
        /// </summary>
        /// <param name="Sheet">The sheet number.</param>
        /// <returns>The text.</returns>
        public string Code(short Sheet)
        {
            if (Sheet != 0)
                NotImplemented();
            return _basicNoUI_.Code;
        }

        public bool DesignMode_
        {
            // These pass straight through to the engine like the other properties.
            get { return _basicNoUI_.DesignMode_; }
            set { _basicNoUI_.DesignMode_ = value; }
        }

        public bool DesignModeVisible
        {
            get { return _basicNoUI_.DesignModeVisible; }
            set { _basicNoUI_.DesignModeVisible = value; }
        }

        /// <summary>
        /// Gets the source of the last compile (parse) or runtime error.
        /// </summary>
        public string ErrorFile { get { return _basicNoUI_.Error == null ? "" : _basicNoUI_.Error.File; } }
        /// <summary>
        /// Gets the help context ID of the last compile (parse) or runtime error.
        /// </summary>
        public int ErrorHelpContext { get { return _basicNoUI_.Error == null ? 0 : _basicNoUI_.Error.HelpContext; } }
        /// <summary>
        /// Gets the help file of the last compile (parse) or runtime error.
        /// </summary>
        public string ErrorHelpFile { get { return _basicNoUI_.Error == null ? "" : _basicNoUI_.Error.HelpFile; } }
        /// <summary>
        /// Gets or sets the maximum number of errors that <see cref="BasicNoUI"/> should try to report before terminating
        /// the parse (compile).
        /// </summary>
        public short ErrorLimit { get { return (short)_basicNoUI_.ErrorLimit; } set { _basicNoUI_.ErrorLimit = value; } }
        /// <summary>
        /// Gets the error line number of the last compile (parse) or runtime error.
        /// </summary>
        public int ErrorLine { get { return _basicNoUI_.Error == null ? 0 : _basicNoUI_.Error.Line; } }
        /// <summary>
        /// Gets the error code number of the last compile (parse) or runtime error.
        /// </summary>
        public int ErrorNumber { get { return _basicNoUI_.Error == null ? 0 : _basicNoUI_.Error.Number; } }
        /// <summary>
        /// Gets the error character offset from beginning of line of the last compile (parse) error.
        /// </summary>
        public short ErrorOffset { get { return _basicNoUI_.Error == null ? (short)0 : (short)_basicNoUI_.Error.Offset; } }
        /// <summary>
        /// Gets the process, object or application that generated the compiler (parser) or runtime error.
        /// </summary>
        public string ErrorSource { get { return _basicNoUI_.Error == null ? "" : _basicNoUI_.Error.Source; } }
        /// <summary>
        /// Gets the error text of the last compile (parse) or runtime error.
        /// </summary>
        public string ErrorText { get { return _basicNoUI_.Error == null ? "" : _basicNoUI_.Error.Text; } }

        /// <summary>
        /// Executes an assignment expression.
        /// </summary>
        /// <param name="expression">Assignment expression.</param>
        /// <param name="newValue">New value to be assigned.</param>
        public void Assign(string expression, string newValue)
        {
            _basicNoUI_.Assign(expression, newValue);
        }

        /// <summary>
        /// Evaluates an expression that has no COM object output.
        /// </summary>
        /// <param name="expression">Expression to evaluate.</param>
        /// <returns>Output of evaluation.</returns>
        public string Evaluate(string expression)
        {
            return _basicNoUI_.Evaluate(expression);
        }

        /// <summary>
        /// Evaluates an expression that has a COM object output.
        /// </summary>
        /// <param name="expression">Expression to evaluate.</param>
        /// <returns>The COM object pointer pDisp.</returns>
        public IntPtr EvaluateObject(string expression)
        {
            // ReleasePointer detaches the raw pointer before disposal, so ownership of that
            // reference passes to the COM caller instead of being released here.
            using (ComObject obj = _basicNoUI_.EvaluateObject(expression))
                return obj.ReleasePointer();
        }

        /// <summary>
        /// Gets or sets a value indicating if standalone Sub or Function calls should be processed.
        /// </summary>
        public bool EventMode { get { return _basicNoUI_.EventMode; } set { _basicNoUI_.EventMode = value; } }

        /// <summary>
        /// Gets or sets the file or directory that help is found in.
        /// </summary>
        public string? HelpFilePath { get { return _basicNoUI_.HelpFilePath; } set { _basicNoUI_.HelpFilePath = value; } }

        /// <summary>
        /// Gets or sets hidden code.
        /// </summary>
        public string? HiddenCode { get { return _basicNoUI_.HiddenCode; } set { _basicNoUI_.HiddenCode = value; } }

        /// <summary>
        /// This is an alias for the <see cref="Util.IgnoreDialogs"/> property.
        /// </summary>
        public bool IgnoreDialogs { get { return Util.IgnoreDialogs; } set { Util.IgnoreDialogs = value; } }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="handle">An icon handle (HICON) or (HANDLE).</param>
        public void LargeIcon_putref(IntPtr handle)
        {
            InteropNotImplemented();
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        public IntPtr LargeIcon
        {
            get
            {
                InteropNotImplemented();
                return IntPtr.Zero;
            }

            set
            {
                InteropNotImplemented();
            }
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        public bool MultiThreadingSupport
        {
            get
            {
                InteropNotImplemented();
                return false;
            }

            set
            {
                InteropNotImplemented();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if compiled event processing is paused.
        /// </summary>
        public bool Pause { get { return _basicNoUI_.Pause; } set { _basicNoUI_.Pause = value; } }

        /// <summary>
        /// Gets or sets a value indicating if the engine should be running.
        /// </summary>
        public bool Run { get { return _basicNoUI_.Run; } set { _basicNoUI_.Run = value; } }

        /// <summary>
        /// Not supported.
        /// </summary>
        public string Secret
        {
            get
            {
                InteropNotImplemented();
                return null!;
            }

            set
            {
                InteropNotImplemented();
            }
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="handle">An icon handle (HICON) or (HANDLE).</param>
        public void SmallIcon_putref(IntPtr handle)
        {
            InteropNotImplemented();
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        public IntPtr SmallIcon
        {
            get
            {
                InteropNotImplemented();
                return IntPtr.Zero;
            }

            set
            {
                InteropNotImplemented();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if the engine is synchronized.
        /// </summary>
        public bool Synchronized { get { return _basicNoUI_.Synchronized; } set { _basicNoUI_.Synchronized = value; } }

        /// <summary>
        /// Gets a value indicating if the code is syntax error free.
        /// </summary>
        public bool SyntaxCheck { get { return _basicNoUI_.SyntaxCheck(); } }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="handle">An icon handle (HICON) or (HANDLE).</param>
        public void TaskbarIcon_putref(IntPtr handle)
        {
            InteropNotImplemented();
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        public IntPtr TaskbarIcon
        {
            get
            {
                InteropNotImplemented();
                return IntPtr.Zero;
            }

            set
            {
                InteropNotImplemented();
            }
        }

        /// <summary>
        /// Gets or sets the taskbar icon mode.
        /// </summary>
        public TaskbarIconModeConstants TaskbarIconMode { get { return _basicNoUI_.TaskbarIconMode; } set { _basicNoUI_.TaskbarIconMode = value; } }

        /// <summary>
        /// Loads a component object as an extension of the calling object.
        /// </summary>
        /// <param name="prefix">The prefix used to access the component object's members and events.</param>
        /// <param name="extObj">The COM object pointer of the component object (to load).</param>
        /// <returns>True if the component object was loaded.</returns>
        public bool AddExtension(string prefix, IntPtr extObj)
        {
            return _basicNoUI_.AddExtension(prefix, COMObject(extObj));
        }

        /// <summary>
        /// Loads a component object with its events as an extension of the calling object.
        /// </summary>
        /// <param name="name">The prefix used to access the component object's members and events.</param>
        /// <param name="extObj">The COM object pointer of the component object (to load).</param>
        /// <returns>True if the component object was loaded.</returns>
        public bool AddExtensionWithEvents(string name, IntPtr extObj)
        {
            return _basicNoUI_.AddExtensionWithEvents(name, COMObject(extObj));
        }

        /// <summary>
        /// Evaluates a prototype expression to create a handler object.
        /// </summary>
        /// <param name="prototype">Handler prototype expression.</param>
        /// <returns>The handler COM object pointer.</returns>
        public IntPtr CreateHandler(string prototype)
        {
            // This follows the same ownership hand-off: the returned pointer belongs to the
            // caller.
            using (ComObject obj = _basicNoUI_.CreateHandler(prototype))
                return obj.ReleasePointer();
        }

        /// <summary>
        /// Creates handler objects for an event object.
        /// </summary>
        /// <param name="prefix">The prefix of constructor Subs and Functions in the code.</param>
        /// <param name="eventObj">The event object.</param>
        /// <returns>The handler COM object pointer.</returns>
        public IntPtr CreateHandlers(string prefix, IntPtr eventObj)
        {
            using (ComObject obj = _basicNoUI_.CreateHandlers(prefix, COMObject(eventObj)))
                return obj.ReleasePointer();
        }

        /// <summary>
        /// Decodes a Base64 <see cref="string"/> to a <see cref="string"/>.
        /// </summary>
        /// <param name="data">A Base64 <see cref="string"/>.</param>
        /// <returns>The decoded <see cref="string"/>.</returns>
        public string Decode64(string data)
        {
            return Util.Decode64(data);
        }

        /// <summary>
        /// Decrypts an encrypted <see cref="string"/>.
        /// </summary>
        /// <param name="password">The secret password used by <see cref="Encrypt64"/>.</param>
        /// <param name="data">The encrypted <see cref="string"/> from <see cref="Encrypt64"/>.</param>
        /// <returns>The decrypted <see cref="string"/> version of <paramref name="data"/>.</returns>
        public string Decrypt64(string password, string data)
        {
            return Util.Decrypt64(password, data);
        }

        /// <summary>
        /// Disconnects the core object.
        /// </summary>
        /// <returns>True if the object was disconnected.</returns>
        public bool Disconnect()
        {
            return _basicNoUI_.Disconnect();
        }

        /// <summary>
        /// Encodes a <see cref="string"/> to a Base64 <see cref="string"/>.
        /// </summary>
        /// <param name="data">A normal <see cref="string"/>.</param>
        /// <returns>A Base64 <see cref="string"/>.</returns>
        public string Encode64(string data)
        {
            return Util.Encode64(data);
        }

        /// <summary>
        /// Encrypts a <see cref="string"/> to an encrypted <see cref="string"/> with a secret
        /// password.
        /// </summary>
        /// <param name="password">A secret password to use for encryption.</param>
        /// <param name="data">The normal <see cref="string"/> to encrypt.</param>
        /// <returns>The encrypted <see cref="string"/> version of <paramref name="data"/>.</returns>
        public string Encrypt64(string password, string data)
        {
            return Util.Encrypt64(password, data);
        }

        /// <summary>
        /// Gets a value indicating if in an event.
        /// </summary>
        public bool InEvent { get { return _basicNoUI_.InEvent; } }

        /// <summary>
        /// No longer used.
        /// </summary>
        public bool FreezeEvents(bool freeze)
        {
            InteropNotImplemented();
            return false;
        }

        /// <summary>
        /// Gets a <see cref="bool"/> value indicating whether a component module is alreay loaded.
        /// </summary>
        /// <param name="fileName">The file of the component module.</param>
        /// <returns>A <see cref="bool"/> value indicating whether the component module is loaded.</returns>
        public bool IsModuleLoaded(string fileName)
        {
            return _basicNoUI_.IsModuleLoaded(fileName);
        }

        /// <summary>
        /// Loads a component module as an extension of the core object.
        /// </summary>
        /// <param name="fileName">The file of the component module.</param>
        /// <returns>True if the module was loaded.</returns>
        public bool LoadModule(string fileName)
        {
            return _basicNoUI_.LoadModule(fileName);
        }

        /// <summary>
        /// Gets the caption of a macro.
        /// </summary>
        /// <param name="fileName">The file of the macro.</param>
        /// <returns>The caption text of the macro.</returns>
        public string MacroCaption(string fileName)
        {
            return _basicNoUI_.MacroCaption(fileName);
        }

        /// <summary>
        /// Gets a module object.
        /// </summary>
        /// <param name="fileName">The file of the component module.</param>
        /// <param name="createNew">A value indicating if a new instance (object) should be created.</param>
        public IntPtr ModuleInstance(string fileName, bool createNew)
        {
            using (ComObject obj = _basicNoUI_.ModuleInstance(fileName, createNew))
                return obj.ReleasePointer();
        }

        /// <summary>
        /// Runs a query command.
        /// </summary>
        /// <param name="command">Command to run.</param>
        /// <param name="args">The arguments.</param>
        /// <returns>The result COM object pointer.</returns>
        public IntPtr Query(string command, ref object[] args)
        {
            // The args array is passed through by value; changes the engine makes to elements show
            // up in the caller's array only because arrays are references.
            using (ComObject obj = _basicNoUI_.Query(command, args))
                return obj.ReleasePointer();
        }

        /// <summary>
        /// Unloads the component objects for a component module.
        /// </summary>
        /// <param name="fileName">The file of the component module.</param>
        /// <returns>True if the function was successful.</returns>
        public bool RemoveExtensions(string fileName)
        {
            return _basicNoUI_.RemoveExtensions(fileName);
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="err">The Err object.</param>
        public bool ReportError(IntPtr err)
        {
            InteropNotImplemented();
            return false;
        }

        /// <summary>
        /// Runs a file containing Sub/Function code.
        /// </summary>
        /// <param name="fileName">The file to run.</param>
        public void RunFile(string fileName)
        {
            _basicNoUI_.RunFile(fileName);
        }

        /// <summary>
        /// Runs code given as a string.
        /// </summary>
        /// <param name="code">Code to run.</param>
        public void RunThis(string code)
        {
            _basicNoUI_.RunThis(code);
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        public void SetCallback(IntPtr callbackObject)
        {
            InteropNotImplemented();
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        public void SetDialogIdle(IntPtr idleObject)
        {
            InteropNotImplemented();
        }

        /// <summary>
        /// Shuts down the core object.
        /// </summary>
        public short Shutdown()
        {
            // The engine result is narrowed to short for the COM signature.
            return (short)_basicNoUI_.Shutdown();
        }

        /// <summary>
        /// Synchronizes with the engine.
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <param name="id">Synchronization ID number.</param>
        public void Synchronize(ref string param, int id)
        {
            // The parameter is passed by value, so values the engine assigns do not come back
            // through the ref argument.
            _basicNoUI_.Synchronize(param, id);
        }

        /// <summary>
        ///  Traces statements from the specified categories.
        /// </summary>
        /// <param name="categories">Categories of statements to trace.</param>
        public void Trace(short categories)
        {
            // The short value is reinterpreted as trace category flags without any validation.
            _basicNoUI_.Trace((TraceConstants)categories);
        }

        /// <summary>
        /// Unloads a component module.
        /// </summary>
        /// <param name="fileName">The file of the component module.</param>
        /// <returns>True if the module was unloaded.</returns>
        public bool UnloadModule(string fileName)
        {
            return _basicNoUI_.UnloadModule(fileName);
        }

        public void Dispose()
        {
            // Dispose only unhooks the engine event; the engine itself is not shut down or
            // disposed here.
            DetachEngine();
        }

    } // public class ComBasicNoUIWrapper : IComBasicNoUI, IDisposable
} // namespace FendaLin.Basic
