/*
 * Turns callbacks from a scripting engine, which arrive through IBasicEventSink, into calls on
 * three collaborators given to the constructor: a BasicTracer for trace and log output, an
 * IScriptHost for macro lookups, and an IFire that raises host events. Most handlers pass their
 * arguments to Fire. They then read each answer back from the returned array at the same position
 * as the argument that carried it. The constructor takes a reference on the tracer, and Dispose
 * releases it and clears all three fields, so the handlers must run before Dispose.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

using FendaLin.Basic.Internal;

namespace FendaLin.Basic.Callbacks
{
    [ComVisible(true)]
    internal class CallBack : IDisposable, IBasicEventSink
    {
        private BasicTracer _bkOwner;
        private IScriptHost _bkTarget;
        private IFire _bkFire;

        #region [internal: Unmanaged interface]

        /// <summary>
        /// AddRef is paired with the single Release in Dispose(true); the target and fire objects
        /// are only stored, not reference-counted.
        /// </summary>
        internal CallBack(BasicTracer loader, IScriptHost target, IFire fire) {
            _bkOwner = loader;
            _bkOwner.AddRef();
            _bkTarget = target;
            _bkFire = fire;
        }

        #region [IBasicEventSink Members]

        void IBasicEventSink.OnText(ref string Text) {
            _bkFire.Fire(EventCode.DebugPrint, Text);
        }

        /// <summary>
        /// Type values that match none of the five cases are silently ignored. Input and Output
        /// pass null first and false last, with the text in the middle.
        /// </summary>
        void IBasicEventSink.OnTypedText(short Type, ref string Text) {
            switch ((TraceTextCode)Type) {
                case TraceTextCode.Enter:
                    _bkOwner.TraceEnter(Text);
                    break;
                case TraceTextCode.Exit:
                    _bkOwner.TraceExit();
                    break;
                case TraceTextCode.Input:
                    _bkOwner.LogValue(null, Text, false);
                    break;
                case TraceTextCode.Output:
                    _bkOwner.LogOutput(null, Text, false);
                    break;
                case TraceTextCode.Escaped:
                    _bkOwner.LogEscaped(Text);
                    break;
            }
        }

        void IBasicEventSink.OnDesignModeChange(bool DesignMode, ref bool Cancel) {
            // The false passed after the event code fills slot 0, so Cancel stays false unless a
            // handler replaces that slot with true.
            object[] fireResult = _bkFire.Fire((DesignMode ? EventCode.EnterDesignMode : EventCode.LeaveDesignMode), false);
            Cancel = (bool)fireResult[0];
        }

        void IBasicEventSink.OnStartup() {
            _bkFire.Fire(EventCode.DoEvents);
        }

        void IBasicEventSink.RegisterHandler(ref string Handler, bool Any) {
        }

        void IBasicEventSink.OnAssemblyLoad(ref string AssemblyNames) {
            // The single null slot is where a handler is expected to put a string array; if it
            // stays null, AssemblyNames becomes an empty string.
            object[] fireResult = _bkFire.Fire(EventCode.GetAssemblyNames, new object[] { null });

            System.Text.StringBuilder names = new System.Text.StringBuilder();
            if (fireResult[0] != null) {
                foreach (string name in (string[])fireResult[0]) {
                    if (!string.IsNullOrEmpty(name)) {
                        // Each line is prefixed with '@' unless it already starts with '#' or '@';
                        // for example "Core" becomes "@Core" plus a newline, while "#Core" is kept
                        // as is, and empty entries are skipped.
                        if ((name[0] != '#') && (name[0] != '@')) {
                            names.Append('@');
                        }
                        names.AppendLine(name);
                    }
                }
            }
            AssemblyNames = names.ToString();
        }

        void IBasicEventSink.OnMacroStart(ref string MacroName) {
            MacroName = _bkTarget.GetMacro(MacroName);
        }

        void IBasicEventSink.OnMacroStop(ref string MacroName) {
            MacroName = _bkTarget.GetLabel();
        }

        void IBasicEventSink.OnMacroRename(ref string MacroName, ref string BaseName) {
            // BaseName fills slot 0 and MacroName slot 1, so only the value in slot 1 comes back
            // as the new MacroName.
            object[] fireResult = _bkFire.Fire(EventCode.MapMacroName, BaseName, MacroName);
            MacroName = (string)fireResult[1];
        }

        void IBasicEventSink.OnMacroCall(ref string MacroName, ref string Param, ref IntPtr Instance) {
            // IntPtr.Zero fills slot 2 and is what Instance receives if no handler supplies a
            // pointer.
            object[] fireResult = _bkFire.Fire(EventCode.NewInstance, MacroName, Param, IntPtr.Zero);
            Instance = (IntPtr)fireResult[2];
        }

        void IBasicEventSink.OnNotify(short NotifyCode) {
            _bkTarget.FireEvent(_bkFire, NotifyCode);
        }

        void IBasicEventSink.OnDataChanged(ref string Data, int Id) {
            _bkFire.Fire(EventCode.ReceivedAppSyncMessage, Data, Id);
        }

        void IBasicEventSink.OnOwnerWindow(ref IntPtr hWndOwner) {
            object[] fireResult = _bkFire.Fire(EventCode.OverrideModalWindowOwner, (hWndOwner));
            hWndOwner = (IntPtr)fireResult[0];
        }

        void IBasicEventSink.OnMacroProperties(ref string MacroName, ref string Properties, ref bool Cancel) {
            // Only Cancel is read back from slot 2; changes a handler makes to Properties are not
            // returned to the engine.
            object[] fireResult = _bkFire.Fire(EventCode.ParseProperties, MacroName, Properties, false);
            Cancel = (bool)fireResult[2];
        }

        void IBasicEventSink.OnIdle() {
        }

        void IBasicEventSink.OnMacroLoad(ref string MacroName, ref short Decrypt, ref int Revision, ref bool Changed, ref string Code) {
            // Only Code is written; Decrypt, Revision and Changed keep the engine's values.
            Code = _bkTarget.ResolveMacro(MacroName);
        }

        void IBasicEventSink.OnSearchText(ref string Text) {
            _bkFire.Fire(EventCode.Special1Print, Text);
        }

        void IBasicEventSink.OnParamEvent(ref string Param, int Id) {
            _bkFire.Fire(EventCode.Synchronizing, Param, Id);
        }

        void IBasicEventSink.OnWindowActivate(ref IntPtr hWnd) {
        }

        void IBasicEventSink.OnMacroError(ref string MacroName, ref string Code, ref string Error) {
            Error = _bkTarget.ApplyMacro(MacroName, Code);
        }

        void IBasicEventSink.ResolveMethod(ref string fullTypeName, ref string method, ref string returnType) {
            object[] fireResult = _bkFire.Fire(EventCode.AdjustReturnType, fullTypeName, method, returnType);
            returnType = (string)fireResult[2];
        }

        void IBasicEventSink.OnSheetClosing(short sheet, ref bool Cancel, ref bool Handled) {
            // -2 in slot 1 is the result when no handler answers. Traced: -2 gives Cancel false
            // and Handled false; -1 gives Cancel true and Handled false; 0 gives Cancel false and
            // Handled true; 3 gives both true.
            object[] fireResult = _bkFire.Fire(EventCode.CloseSheet, sheet,-2);
            Cancel = ((int)fireResult[1] > 0) || ((int)fireResult[1] == -1);
            Handled = ((int)fireResult[1] >= 0);
        }

        void IBasicEventSink.OnFileDialog(bool openDialog, ref string defaultExt, ref string filter, ref string fileName, ref bool Cancel, ref bool Handled) {
            // The result reads fileName from slot 3 and Handled from slot 4. Cancel depends only
            // on whether fileName came back null or empty, and defaultExt and filter are not
            // written back.
            object[] fireResult = _bkFire.Fire(EventCode.GetMacroName, openDialog, defaultExt, filter, fileName, false);
            fileName = (string)fireResult[3];
            Handled = (bool)fireResult[4];
            Cancel = string.IsNullOrEmpty(fileName);
        }

        void IBasicEventSink.OnHelp(ref string text, ref bool Handled) {
            object[] fireResult = _bkFire.Fire(EventCode.Help, text, false);
            Handled = (bool)fireResult[1];
        }

        void IBasicEventSink.OnSheetActivate(short sheet) {
            // Sheet 0 raises a sheet-change event without an argument, and any other number opens
            // that sheet.
            if (sheet == 0) {
                _bkFire.Fire(EventCode.ActiveSheetChange);
            }
            else {
                _bkFire.Fire(EventCode.OpenSheet, sheet);
            }
        }

        void IBasicEventSink.OnCommand(short cmdId, ref bool Handled) {
            // While the target is disconnecting, the command is not offered to the host and Handled
            // keeps the value the engine passed in.
            if (_bkTarget.IsDisconnecting()) {
                return;
            }

            // cmdId is cast to CommandConstants without a range check, so unknown ids pass through
            // as raw numbers.
            object[] fireResult = _bkFire.Fire(EventCode.OverrideMenuCommand, (CommandConstants)cmdId, false);
            Handled = (bool)fireResult[1];
        }

        void IBasicEventSink.OnTypeLibHelp(ref string typeLibGUID, int helpContext, ref bool Handled) {
            object[] fireResult = _bkFire.Fire(EventCode.OverrideTypeLibHelp, typeLibGUID, helpContext, false);
            Handled = (bool)fireResult[2];
        }

        void IBasicEventSink.OnAlert(ref string text, bool alert, ref bool Handled) {
            // Here true, not false, fills the slot read into Handled, so the alert counts as
            // handled unless a handler sets it to false.
            object[] fireResult = _bkFire.Fire(EventCode.StatusBar, text, alert, true);
            Handled = (bool)fireResult[2];
        }

        void IBasicEventSink.OnFileOpen(ref string fileName, ref string properties) {
            object[] fireResult = _bkFire.Fire(EventCode.UpdateProperties, fileName, properties);
            properties = (string)fireResult[1];
        }

        void IBasicEventSink.OnMinimize(ref bool Minimize) {
            // Minimize comes from slot 0, which is false unless a handler changes it.
            object[] fireResult = _bkFire.Fire(EventCode.CloseWindow, false);
            Minimize = (bool)fireResult[0];
        }
        #endregion

        #endregion

        #region [IDisposable Members]

        public void Dispose() {
            Dispose(true /*disposing*/);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clearing _bkOwner before Release, together with the null check, makes a repeat Dispose
        /// do nothing, so the tracer is released only once.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                if (_bkOwner != null) {
                    BasicTracer tmpOwner = _bkOwner;
                    _bkOwner = null;
                    tmpOwner.Release();
                    _bkTarget = null;
                    _bkFire = null;
                }
            }
        }
        /// <summary>
        /// The finalizer passes false, so it releases nothing, and any exception it throws is
        /// swallowed.
        /// </summary>
        ~CallBack() {
            try { Dispose(false); } catch {}
        }
        #endregion

    }
}
