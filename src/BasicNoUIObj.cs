/*
 * Wraps a script engine connection in properties, methods and events that can be set up before the
 * engine is connected. Before Initialize, property values live in a per-instance hashtable.
 * Initialize connects a CompiledTarget, replays the stored values into it and removes those
 * entries, after which PropGet and PropSet fall through to the engine. Most public methods pass
 * through InvokeMethod, which requires a connected target and wraps each call in a trace scope.
 * The engine calls back through Fire, which builds typed event arguments, runs the handlers kept
 * per event code and copies their outputs back into the parameter array. Windows registered with
 * AttachToWindow are kept per category bit; the Disconnecting one drives a close, shutdown and
 * disconnect sequence with a retry timer that Dispose tears down along with everything else.
 */
namespace FendaLin.Basic
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.ComponentModel;
    using FendaLin.Basic.Internal;
    using FendaLin.Basic.Classic;
    using System.Reflection;
    using System.Windows.Interop;
    using System.Windows;
    using System.Windows.Threading;
    using System.Collections.Generic;
    using System.Linq;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;
    using FendaLin.Basic.Callbacks.Internal;
    using FendaLin.Basic.CU.Internal;
    using System.Windows.Forms;

    /// <summary>
    /// BasicNoUIObj is the no user interface Basic object.
    /// </summary>
    public class BasicNoUIObj : IBasicNoUI, IFire, IOwnerAssemblyProvider, IDisposable
    {
        /// <summary>
        /// Tracer shared by every call. PropGet and PropSet create it on demand, so properties work
        /// before Initialize, and Initialize reuses that instance. It is released and cleared when
        /// Connect fails and again in Dispose. InvokeMethod refuses to run while it is null, and
        /// Disconnect treats a null or detached loader as already disconnected.
        /// </summary>
        internal BasicTracer loader;
        /// <summary>
        /// Engine connection built in Initialize. During property replay it receives values
        /// directly through SetProperty, bypassing PropSet. Disconnect leaves it set, and Dispose
        /// disposes it only while the loader is still present.
        /// </summary>
        internal CompiledTarget compiledTarget;
        /// <summary>
        /// Assigned the compiled target only after Connect succeeds, and cleared in Dispose.
        /// PropGet, PropSet, InvokeMethod, Fire, IsInitialized and the Synchronized getter all use
        /// a non-null value to tell a connected object from one still in its pre-initialization
        /// state.
        /// </summary>
        internal IScriptHost target;
        /// <summary>
        /// Error text fetched from the tracer when Connect fails, kept after the loader and
        /// compiled target have been released.
        /// </summary>
        private string errorMessage;
        /// <summary>
        /// Exists only while a window is registered under the Disconnecting category.
        /// OnWindowClosing enables it when the engine asks for a retry, and each tick tries to
        /// close that window again.
        /// </summary>
        private System.Windows.Forms.Timer closeTimer;
        /// <summary>
        /// Managed id of the thread that completed Initialize. Synchronize and SendAppSyncMessage
        /// compare the current thread against it to choose between the traced InvokeMethod path and
        /// a direct call on the target.
        /// </summary>
        private int ownerThreadId;
        /// <summary>
        /// Pre-initialization value store keyed by PropCode, built in the constructor. While a code
        /// has an entry, that entry is read and written here instead of on the engine. Initialize
        /// removes the entries it replays. Dispose disposes any IDisposable values before dropping
        /// the table.
        /// </summary>
        internal System.Collections.Hashtable properties;
        /// <summary>
        /// Set only at the end of a successful Initialize, and never reset in this class.
        /// Initialize uses it to return early, and Disconnect and Shutdown use it to skip the
        /// engine.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Guards Dispose(bool) so its teardown runs at most once, including when Disconnect calls
        /// back into Dispose.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Handed to CompiledTarget.Connect in Initialize. It must therefore be assigned before
        /// Initialize for the connection to see it.
        /// </summary>
        internal System.Guid secret;
        /// <summary>
        /// Captured on the thread that turns Synchronized on. When present, Synchronize and
        /// SendAppSyncMessage re-post calls from other threads to that thread with BeginInvoke.
        /// </summary>
        private Dispatcher dispatcher;
        private int eventDepth;
        private System.Reflection.Assembly ownerAssembly;

        /// <summary>
        /// Chooses the type used for the property map and the trace log. Any instance implementing
        /// IBasicIde reports BasicIdeObj; every other instance, including a subclass without that
        /// interface, reports BasicNoUIObj.
        /// </summary>
        internal System.Type GetTheRealType()
        {
            if (!(this is IBasicIde))
            {
                return typeof(BasicNoUIObj);
            }
            else
            {
                return typeof(BasicIdeObj);
            }
        }

        /// <summary>
        /// Windows registered through AttachToWindow, at most one per single-bit category.
        /// OnDoEvents and OnOverrideModalWindowOwner look up their own category here. The
        /// Disconnecting entry owns the close handlers and the close timer. Dispose sets the map to
        /// null.
        /// </summary>
        internal Dictionary<ManageConstants, Window> forms_ = new Dictionary<ManageConstants, Window>();
        /// <summary>
        /// Backing store for every event, mapping an EventCode to its combined delegate. A missing
        /// key reads as null, so the first add combines null with the handler and a last remove
        /// stores null again. Dispose clears the table and sets it to null.
        /// </summary>
        internal System.Collections.Hashtable eventHandlers = new System.Collections.Hashtable();

        /// <summary>
        /// Create a new instance of BasicNoUIObj.
        /// </summary>
        public BasicNoUIObj()
        {
            // The map is built for the reported type, so an IDE instance starts with the IDE's
            // property set. Values assigned before Initialize are kept in it until Initialize
            // replays them.
            this.properties = ObjectModelCatalog.BuildPropertyMap(this.GetTheRealType());
        }

        /// <summary>
        /// Disposes every IDisposable value still held in the map, such as an icon assigned through
        /// a setter, and then empties it. A null map is skipped, so a second call does nothing.
        /// </summary>
        internal void DisposeProperties()
        {
            if (this.properties != null)
            {
                foreach (object v in this.properties.Values)
                {
                    IDisposable dp = v as IDisposable;
                    if (dp != null)
                    {
                        dp.Dispose();
                    }
                }
                this.properties.Clear();
            }
        }

        /// <summary>
        /// Returns false unconditionally. As a result, the Secret getter always reaches its error
        /// call, and Initialize passes false to Connect alongside the secret.
        /// </summary>
        private bool IsSecretReadable()
        {
            return false;
        }

        /// <summary>
        /// Occurs when execution is beginning.
        /// </summary>
        [Category("Exec")]
        [Description("Execution is beginning.")]
        public event System.EventHandler<System.EventArgs> Begin
        {
            // Combine appends the new handler after any delegate already stored for this code, so
            // handlers run in the order they were added. Fire raises Begin with empty EventArgs
            // and writes nothing back to the engine.
            add
            {
                eventHandlers[EventCode.Begin] = (EventHandler<System.EventArgs>)System.Delegate.Combine((EventHandler<System.EventArgs>)eventHandlers[EventCode.Begin], value);
            }

            // The null check covers the state after Dispose, which sets the table to null.
            // Removing a handler that was never added returns the stored delegate unchanged, so an
            // unmatched remove is harmless. The other events follow the same add and remove
            // pattern with their own codes.
            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.Begin] = (EventHandler<System.EventArgs>)System.Delegate.Remove((EventHandler<System.EventArgs>)eventHandlers[EventCode.Begin], value);
                }
            }
        }

        /// <summary>
        /// Occurs when the window where Debug.Print prints is to be cleared.
        /// </summary>
        [Category("Exec")]
        [Description("Clear the window where Debug.Print prints.")]
        public event System.EventHandler<System.EventArgs> DebugClear
        {
            // Raised by Fire with empty EventArgs. Handlers have no way to return anything to the
            // engine.
            add
            {
                eventHandlers[EventCode.DebugClear] = (EventHandler<System.EventArgs>)System.Delegate.Combine((EventHandler<System.EventArgs>)eventHandlers[EventCode.DebugClear], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.DebugClear] = (EventHandler<System.EventArgs>)System.Delegate.Remove((EventHandler<System.EventArgs>)eventHandlers[EventCode.DebugClear], value);
                }
            }
        }

        /// <summary>
        /// Occurs when Debug.Print text is to be printed.
        /// </summary>
        [Category("Exec")]
        [Description("Debug.Print instruction text to be printed.")]
        public event EventHandler<TextEventArgs> DebugPrint
        {
            // Fire casts parms[0] to string to build the TextEventArgs, so the engine must pass
            // text or null in that slot. No output is copied back.
            add
            {
                eventHandlers[EventCode.DebugPrint] = (EventHandler<TextEventArgs>)System.Delegate.Combine((EventHandler<TextEventArgs>)eventHandlers[EventCode.DebugPrint], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.DebugPrint] = (EventHandler<TextEventArgs>)System.Delegate.Remove((EventHandler<TextEventArgs>)eventHandlers[EventCode.DebugPrint], value);
                }
            }
        }


        /// <summary>
        /// Occurs when trace text is to be printed.
        /// </summary>
        [Category("Trace")]
        [Description("The trace text to be printed.")]
        public event System.EventHandler<TextEventArgs> DebugTrace
        {
            // Fire delivers this event before it looks up any event definition or opens a trace
            // scope. It then returns null instead of the parameter array.
            add
            {
                eventHandlers[EventCode.DebugTrace] = (EventHandler<TextEventArgs>)System.Delegate.Combine((EventHandler<TextEventArgs>)eventHandlers[EventCode.DebugTrace], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.DebugTrace] = (EventHandler<TextEventArgs>)System.Delegate.Remove((EventHandler<TextEventArgs>)eventHandlers[EventCode.DebugTrace], value);
                }
            }
        }

        /// <summary>
        /// Occurs when dialog idle processing is to be done.
        /// </summary>
        [Category("Exec")]
        [Description("Do dialog idle processing.")]
        public event System.EventHandler<System.EventArgs> DialogIdle
        {
            // Raised with empty EventArgs through the ordinary traced path in Fire. Handlers run
            // synchronously on the thread the engine calls back on.
            add
            {
                eventHandlers[EventCode.DialogIdle] = (EventHandler<System.EventArgs>)System.Delegate.Combine((EventHandler<System.EventArgs>)eventHandlers[EventCode.DialogIdle], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.DialogIdle] = (EventHandler<System.EventArgs>)System.Delegate.Remove((EventHandler<System.EventArgs>)eventHandlers[EventCode.DialogIdle], value);
                }
            }
        }

        /// <summary>
        /// Occurs when the Disconnect method has been successfully run.
        /// </summary>
        [Category("Exec")]
        [Description("Disconnect has been called successfully.")]
        public event System.EventHandler<System.EventArgs> Disconnected
        {
            // Raised with empty EventArgs. Because Fire ignores callbacks once the target is null,
            // handlers never see this after Dispose has cleared the target.
            add
            {
                eventHandlers[EventCode.Disconnected] = (EventHandler<System.EventArgs>)System.Delegate.Combine((EventHandler<System.EventArgs>)eventHandlers[EventCode.Disconnected], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.Disconnected] = (EventHandler<System.EventArgs>)System.Delegate.Remove((EventHandler<System.EventArgs>)eventHandlers[EventCode.Disconnected], value);
                }
            }
        }

        /// <summary>
        /// Occurs when Disconnect is being called.
        /// </summary>
        [Category("Exec")]
        [Description("Disconnect is being called.")]
        public event System.EventHandler<System.EventArgs> Disconnecting
        {
            // Raised with empty EventArgs. Nothing a handler does here is reported back to the
            // engine through the parameter array.
            add
            {
                eventHandlers[EventCode.Disconnecting] = (EventHandler<System.EventArgs>)System.Delegate.Combine((EventHandler<System.EventArgs>)eventHandlers[EventCode.Disconnecting], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.Disconnecting] = (EventHandler<System.EventArgs>)System.Delegate.Remove((EventHandler<System.EventArgs>)eventHandlers[EventCode.Disconnecting], value);
                }
            }
        }

        /// <summary>
        /// Occurs when Application.DoEvents is to be called.
        /// </summary>
        [Category("Exec")]
        [Description("Call Application.DoEvents.")]
        public event System.EventHandler<System.EventArgs> DoEvents
        {
            // After these handlers run, OnDoEvents also pumps messages whenever a window is
            // registered under the OnDoEvents category. Message processing therefore happens even
            // with no handler attached.
            add
            {
                eventHandlers[EventCode.DoEvents] = (EventHandler<System.EventArgs>)System.Delegate.Combine((EventHandler<System.EventArgs>)eventHandlers[EventCode.DoEvents], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.DoEvents] = (EventHandler<System.EventArgs>)System.Delegate.Remove((EventHandler<System.EventArgs>)eventHandlers[EventCode.DoEvents], value);
                }
            }
        }

        /// <summary>
        /// Occurs when execution is ending.
        /// </summary>
        [Category("Exec")]
        [Description("Execution is ending.")]
        public event System.EventHandler<System.EventArgs> End
        {
            // Raised with empty EventArgs through the traced path of Fire.
            add
            {
                eventHandlers[EventCode.End] = (EventHandler<System.EventArgs>)System.Delegate.Combine((EventHandler<System.EventArgs>)eventHandlers[EventCode.End], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.End] = (EventHandler<System.EventArgs>)System.Delegate.Remove((EventHandler<System.EventArgs>)eventHandlers[EventCode.End], value);
                }
            }
        }

        /// <summary>
        /// Occurs when design mode is being entered.
        /// </summary>
        [Category("Design")]
        [Description("Enter design mode.")]
        public event System.EventHandler<DesignModeEventArgs> EnterDesignMode
        {
            // Every handler in the chain shares one DesignModeEventArgs, so the Cancel value left
            // by the last handler wins. Fire copies that value into parms[0] for the engine to
            // read.
            add
            {
                eventHandlers[EventCode.EnterDesignMode] = (EventHandler<DesignModeEventArgs>)System.Delegate.Combine((EventHandler<DesignModeEventArgs>)eventHandlers[EventCode.EnterDesignMode], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.EnterDesignMode] = (EventHandler<DesignModeEventArgs>)System.Delegate.Remove((EventHandler<DesignModeEventArgs>)eventHandlers[EventCode.EnterDesignMode], value);
                }
            }
        }

        /// <summary>
        /// Occurs when a syntax or run-time error has occurred.
        /// </summary>
        [Category("Error")]
        [Description("A syntax or run-time error has occurred.")]
        public event System.EventHandler<System.EventArgs> ErrorAlert
        {
            // Raised with empty EventArgs. Details of the error are not passed in the arguments;
            // handlers can read them from the Error property.
            add
            {
                eventHandlers[EventCode.ErrorAlert] = (EventHandler<System.EventArgs>)System.Delegate.Combine((EventHandler<System.EventArgs>)eventHandlers[EventCode.ErrorAlert], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.ErrorAlert] = (EventHandler<System.EventArgs>)System.Delegate.Remove((EventHandler<System.EventArgs>)eventHandlers[EventCode.ErrorAlert], value);
                }
            }
        }

        /// <summary>
        /// Occurs when a syntax error has occurred.
        /// </summary>
        [Category("Error")]
        [Description("A syntax error has occurred.")]
        public event EventHandler<ErrorLogEventArgs> ErrorLog
        {
            // Fire unboxes parms[0] as an int to build ErrorLogEventArgs. A value of any other
            // type, or null, in that slot fails the cast and is logged and rethrown.
            add
            {
                eventHandlers[EventCode.ErrorLog] = (EventHandler<ErrorLogEventArgs>)System.Delegate.Combine((EventHandler<ErrorLogEventArgs>)eventHandlers[EventCode.ErrorLog], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.ErrorLog] = (EventHandler<ErrorLogEventArgs>)System.Delegate.Remove((EventHandler<ErrorLogEventArgs>)eventHandlers[EventCode.ErrorLog], value);
                }
            }
        }

        /// <summary>
        /// Occurs when additional assembly names are needed for the Edit|References dialog.
        /// </summary>
        [Category("Browser")]
        [Description("Get additional assembly names to show in the Edit|References dialog.")]
        public event EventHandler<GetAssemblyNamesEventArgs> GetAssemblyNames
        {
            // Handlers fill AssemblyNames on a fresh GetAssemblyNamesEventArgs. Fire stores that
            // value in parms[0], replacing whatever the engine passed there.
            add
            {
                eventHandlers[EventCode.GetAssemblyNames] = (EventHandler<GetAssemblyNamesEventArgs>)System.Delegate.Combine((EventHandler<GetAssemblyNamesEventArgs>)eventHandlers[EventCode.GetAssemblyNames], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.GetAssemblyNames] = (EventHandler<GetAssemblyNamesEventArgs>)System.Delegate.Remove((EventHandler<GetAssemblyNamesEventArgs>)eventHandlers[EventCode.GetAssemblyNames], value);
                }
            }
        }

        /// <summary>
        /// Occurs when a macro/module's caption is needed.
        /// </summary>
        [Category("Exec")]
        [Description("Gets a macro/module's caption.")]
        public event EventHandler<GetMacroCaptionEventArgs> GetMacroCaption
        {
            // parms[0] carries the macro name in and the caption out. Fire builds the arguments
            // from it and overwrites it with Caption after the handlers run.
            add
            {
                eventHandlers[EventCode.GetMacroCaption] = (EventHandler<GetMacroCaptionEventArgs>)System.Delegate.Combine((EventHandler<GetMacroCaptionEventArgs>)eventHandlers[EventCode.GetMacroCaption], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.GetMacroCaption] = (EventHandler<GetMacroCaptionEventArgs>)System.Delegate.Remove((EventHandler<GetMacroCaptionEventArgs>)eventHandlers[EventCode.GetMacroCaption], value);
                }
            }
        }

        /// <summary>
        /// Occurs when an unhandled error has occurred.
        /// </summary>
        [Category("Error")]
        [Description("An unhandled error has occurred.")]
        public event System.EventHandler<System.EventArgs> HandleError
        {
            // Raised with empty EventArgs.
            add
            {
                eventHandlers[EventCode.HandleError] = (EventHandler<System.EventArgs>)System.Delegate.Combine((EventHandler<System.EventArgs>)eventHandlers[EventCode.HandleError], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.HandleError] = (EventHandler<System.EventArgs>)System.Delegate.Remove((EventHandler<System.EventArgs>)eventHandlers[EventCode.HandleError], value);
                }
            }
        }

        /// <summary>
        /// Occurs when design mode is being left.
        /// </summary>
        [Category("Design")]
        [Description("Leave design mode.")]
        public event System.EventHandler<DesignModeEventArgs> LeaveDesignMode
        {
            // Same shape as EnterDesignMode: a shared DesignModeEventArgs whose final Cancel value
            // is copied into parms[0].
            add
            {
                eventHandlers[EventCode.LeaveDesignMode] = (EventHandler<DesignModeEventArgs>)System.Delegate.Combine((EventHandler<DesignModeEventArgs>)eventHandlers[EventCode.LeaveDesignMode], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.LeaveDesignMode] = (EventHandler<DesignModeEventArgs>)System.Delegate.Remove((EventHandler<DesignModeEventArgs>)eventHandlers[EventCode.LeaveDesignMode], value);
                }
            }
        }

        /// <summary>
        /// Occurs when a macro has been started or a module has been loaded.
        /// </summary>
        [Category("Exec")]
        [Description("A macro has been started or a module has been loaded.")]
        public event EventHandler<MacroEventArgs> MacroBegin
        {
            // Fire passes parms[0], cast to string, as the macro or module name. No output is
            // copied back.
            add
            {
                eventHandlers[EventCode.MacroBegin] = (EventHandler<MacroEventArgs>)System.Delegate.Combine((EventHandler<MacroEventArgs>)eventHandlers[EventCode.MacroBegin], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.MacroBegin] = (EventHandler<MacroEventArgs>)System.Delegate.Remove((EventHandler<MacroEventArgs>)eventHandlers[EventCode.MacroBegin], value);
                }
            }
        }

        /// <summary>
        /// Occurs when a macro has been ended or a module has been unloaded.
        /// </summary>
        [Category("Exec")]
        [Description("A macro has been ended or a module has been unloaded.")]
        public event EventHandler<MacroEventArgs> MacroEnd
        {
            // Built the same way as MacroBegin from parms[0], under its own event code.
            add
            {
                eventHandlers[EventCode.MacroEnd] = (EventHandler<MacroEventArgs>)System.Delegate.Combine((EventHandler<MacroEventArgs>)eventHandlers[EventCode.MacroEnd], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.MacroEnd] = (EventHandler<MacroEventArgs>)System.Delegate.Remove((EventHandler<MacroEventArgs>)eventHandlers[EventCode.MacroEnd], value);
                }
            }
        }

        /// <summary>
        /// Occurs when a macro/module name is to be mapped.
        /// </summary>
        [Category("Exec")]
        [Description("Map a macro/module name.")]
        public event EventHandler<MapMacroNameEventArgs> MapMacroName
        {
            // Fire passes parms[0] and parms[1] into the arguments and writes FileName back into
            // parms[1]. A handler can therefore redirect the engine to a different file; if no
            // handler changes it, the value built from parms[1] is returned.
            add
            {
                eventHandlers[EventCode.MapMacroName] = (EventHandler<MapMacroNameEventArgs>)System.Delegate.Combine((EventHandler<MapMacroNameEventArgs>)eventHandlers[EventCode.MapMacroName], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.MapMacroName] = (EventHandler<MapMacroNameEventArgs>)System.Delegate.Remove((EventHandler<MapMacroNameEventArgs>)eventHandlers[EventCode.MapMacroName], value);
                }
            }
        }

        /// <summary>
        /// Occurs when a modal dialog is about to be displayed or has been removed.
        /// </summary>
        [Category("Exec")]
        [Description("A modal dialog is about to be displayed or has been removed.")]
        public event EventHandler<ModalDialogEventArgs> ModalDialog
        {
            // Fire unboxes parms[0] as a bool to tell a dialog being shown from one being removed.
            add
            {
                eventHandlers[EventCode.ModalDialog] = (EventHandler<ModalDialogEventArgs>)System.Delegate.Combine((EventHandler<ModalDialogEventArgs>)eventHandlers[EventCode.ModalDialog], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.ModalDialog] = (EventHandler<ModalDialogEventArgs>)System.Delegate.Remove((EventHandler<ModalDialogEventArgs>)eventHandlers[EventCode.ModalDialog], value);
                }
            }
        }

        /// <summary>
        /// Occurs when a new instance from an object or class module is being created.
        /// </summary>
        [Category("Exec")]
        [Description("A new instance from an object or class module is being created.")]
        public event EventHandler<NewInstanceEventArgs> NewInstance
        {
            // When a handler sets Obj, Fire converts it with Marshal.GetIUnknownForObject and
            // stores the pointer in parms[2]. That call adds a COM reference. With no object,
            // parms[2] keeps whatever the engine passed in.
            add
            {
                eventHandlers[EventCode.NewInstance] = (EventHandler<NewInstanceEventArgs>)System.Delegate.Combine((EventHandler<NewInstanceEventArgs>)eventHandlers[EventCode.NewInstance], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.NewInstance] = (EventHandler<NewInstanceEventArgs>)System.Delegate.Remove((EventHandler<NewInstanceEventArgs>)eventHandlers[EventCode.NewInstance], value);
                }
            }
        }

        /// <summary>
        /// Occurs when the owner window handle for a modal dialog may be overridden.
        /// </summary>
        [Category("Exec")]
        [Description("Override the window handle for a modal dialog.")]
        public event EventHandler<OverrideModalWindowOwnerEventArgs> OverrideModalWindowOwner
        {
            // OnOverrideModalWindowOwner first presets OwnerHandle from a window registered under
            // that category, then runs these handlers, which may replace it. Fire returns the
            // final handle in parms[0], which started as the engine's own handle.
            add
            {
                eventHandlers[EventCode.OverrideModalWindowOwner] = (EventHandler<OverrideModalWindowOwnerEventArgs>)System.Delegate.Combine((EventHandler<OverrideModalWindowOwnerEventArgs>)eventHandlers[EventCode.OverrideModalWindowOwner], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.OverrideModalWindowOwner] = (EventHandler<OverrideModalWindowOwnerEventArgs>)System.Delegate.Remove((EventHandler<OverrideModalWindowOwnerEventArgs>)eventHandlers[EventCode.OverrideModalWindowOwner], value);
                }
            }
        }

        /// <summary>
        /// Occurs when an object module's properties need to be parsed.
        /// </summary>
        [Category("Exec")]
        [Description("An object module's properties need to be parsed.")]
        public event EventHandler<ParsePropertiesEventArgs> ParseProperties
        {
            // Fire builds the arguments from parms[0] and parms[1] and returns the Cancel value in
            // parms[2].
            add
            {
                eventHandlers[EventCode.ParseProperties] = (EventHandler<ParsePropertiesEventArgs>)System.Delegate.Combine((EventHandler<ParsePropertiesEventArgs>)eventHandlers[EventCode.ParseProperties], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.ParseProperties] = (EventHandler<ParsePropertiesEventArgs>)System.Delegate.Remove((EventHandler<ParsePropertiesEventArgs>)eventHandlers[EventCode.ParseProperties], value);
                }
            }
        }

        /// <summary>
        /// Occurs when execution is pausing.
        /// </summary>
        [Category("Exec")]
        [Description("Execution is pausing.")]
        public event System.EventHandler<System.EventArgs> Pause_
        {
            // C# does not allow an event and a property in one class to share the name Pause, so
            // this event carries an underscore. It is still stored and raised under
            // EventCode.Pause.
            add
            {
                eventHandlers[EventCode.Pause] = (EventHandler<System.EventArgs>)System.Delegate.Combine((EventHandler<System.EventArgs>)eventHandlers[EventCode.Pause], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.Pause] = (EventHandler<System.EventArgs>)System.Delegate.Remove((EventHandler<System.EventArgs>)eventHandlers[EventCode.Pause], value);
                }
            }
        }

        /// <summary>
        /// Occurs when a pause is pending.
        /// </summary>
        [Category("Exec")]
        [Description("A pause is pending.")]
        public event System.EventHandler<System.EventArgs> Pending
        {
            // Raised with empty EventArgs.
            add
            {
                eventHandlers[EventCode.Pending] = (EventHandler<System.EventArgs>)System.Delegate.Combine((EventHandler<System.EventArgs>)eventHandlers[EventCode.Pending], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.Pending] = (EventHandler<System.EventArgs>)System.Delegate.Remove((EventHandler<System.EventArgs>)eventHandlers[EventCode.Pending], value);
                }
            }
        }

        /// <summary>
        /// Occurs when a macro/module is to be read from storage.
        /// </summary>
        [Category("Exec")]
        [Description("Read a macro/module from storage.")]
        public event EventHandler<ReadMacroEventArgs> ReadMacro
        {
            // A handler supplies the source text. Fire reads the name from parms[0] and returns
            // Code, Changed and Cancel in parms[1], parms[2] and parms[3]. The engine's array
            // therefore needs at least four slots.
            add
            {
                eventHandlers[EventCode.ReadMacro] = (EventHandler<ReadMacroEventArgs>)System.Delegate.Combine((EventHandler<ReadMacroEventArgs>)eventHandlers[EventCode.ReadMacro], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.ReadMacro] = (EventHandler<ReadMacroEventArgs>)System.Delegate.Remove((EventHandler<ReadMacroEventArgs>)eventHandlers[EventCode.ReadMacro], value);
                }
            }
        }

        /// <summary>
        /// Occurs when execution is resuming.
        /// </summary>
        [Category("Exec")]
        [Description("Execution is resuming.")]
        public event System.EventHandler<System.EventArgs> Resume
        {
            // Raised with empty EventArgs.
            add
            {
                eventHandlers[EventCode.Resume] = (EventHandler<System.EventArgs>)System.Delegate.Combine((EventHandler<System.EventArgs>)eventHandlers[EventCode.Resume], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.Resume] = (EventHandler<System.EventArgs>)System.Delegate.Remove((EventHandler<System.EventArgs>)eventHandlers[EventCode.Resume], value);
                }
            }
        }

        /// <summary>
        /// Occurs when special text is to be printed.
        /// </summary>
        [Category("Exec")]
        [Description("Debug.Print instruction text to be printed.")]
        public event EventHandler<TextEventArgs> Special1Print
        {
            // Built like DebugPrint from parms[0], but stored under its own code, so DebugPrint
            // handlers do not receive this text.
            add
            {
                eventHandlers[EventCode.Special1Print] = (EventHandler<TextEventArgs>)System.Delegate.Combine((EventHandler<TextEventArgs>)eventHandlers[EventCode.Special1Print], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.Special1Print] = (EventHandler<TextEventArgs>)System.Delegate.Remove((EventHandler<TextEventArgs>)eventHandlers[EventCode.Special1Print], value);
                }
            }
        }

        /// <summary>
        /// Occurs when the remote Basic Control/Object receives an app synchronizing message.
        /// </summary>
        [Category("Exec")]
        [Description("The remote Basic Control/Object receives an app synchronizing message.")]
        public event System.EventHandler<ReceivedAppSyncMessageEventArgs> ReceivedAppSyncMessage
        {
            // Fire takes the message text from parms[0] and unboxes its id from parms[1] as an
            // int.
            add
            {
                eventHandlers[EventCode.ReceivedAppSyncMessage] = (EventHandler<ReceivedAppSyncMessageEventArgs>)System.Delegate.Combine((EventHandler<ReceivedAppSyncMessageEventArgs>)eventHandlers[EventCode.ReceivedAppSyncMessage], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.ReceivedAppSyncMessage] = (EventHandler<ReceivedAppSyncMessageEventArgs>)System.Delegate.Remove((EventHandler<ReceivedAppSyncMessageEventArgs>)eventHandlers[EventCode.ReceivedAppSyncMessage], value);
                }
            }
        }


        /// <summary>
        /// Occurs when the remote Basic Control/Object needs to synchronize.
        /// </summary>
        [Category("Exec")]
        [Description("The remote Basic Control/Object needs to Synchronize.")]
        public event System.EventHandler<SynchronizingEventArgs> Synchronizing
        {
            // Built like ReceivedAppSyncMessage from a string in parms[0] and an int in parms[1].
            // No output is copied back.
            add
            {
                eventHandlers[EventCode.Synchronizing] = (EventHandler<SynchronizingEventArgs>)System.Delegate.Combine((EventHandler<SynchronizingEventArgs>)eventHandlers[EventCode.Synchronizing], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.Synchronizing] = (EventHandler<SynchronizingEventArgs>)System.Delegate.Remove((EventHandler<SynchronizingEventArgs>)eventHandlers[EventCode.Synchronizing], value);
                }
            }
        }

        /// <summary>
        /// Occurs when a macro/module is to be written to storage.
        /// </summary>
        [Category("Exec")]
        [Description("Write a macro/module to storage.")]
        public event EventHandler<WriteMacroEventArgs> WriteMacro
        {
            // Fire passes the name and code from parms[0] and parms[1], then returns Cancel in
            // parms[2] so a handler can stop the write.
            add
            {
                eventHandlers[EventCode.WriteMacro] = (EventHandler<WriteMacroEventArgs>)System.Delegate.Combine((EventHandler<WriteMacroEventArgs>)eventHandlers[EventCode.WriteMacro], value);
            }

            remove
            {
                if (eventHandlers != null)
                {
                    eventHandlers[EventCode.WriteMacro] = (EventHandler<WriteMacroEventArgs>)System.Delegate.Remove((EventHandler<WriteMacroEventArgs>)eventHandlers[EventCode.WriteMacro], value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the blocked keywords.
        /// </summary>
        [Browsable(true)]
        [Category("Border")]
        [DefaultValue("")]
        [Description("Gets or sets the blocked keywords.")]
        public string BlockedKeywords
        {
            get
            {
                // Every property here goes through PropGet. Before Initialize, it reads the map
                // entry and reaches the error helper if the code has none. Afterwards, replayed
                // codes are read from the engine, while a code that kept its map entry is still
                // served from the map.
                return (string)this.PropGet(PropCode.BlockedKeywords);
            }
            set
            {
                this.PropSet(PropCode.BlockedKeywords, value);
            }
        }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [DefaultValue("FendaLin Basic")]
        [Description("Gets or sets the caption.")]
        public string Caption
        {
            get
            {
                // The DefaultValue attribute only informs designers and serialization; it assigns
                // nothing. The starting value is whatever BuildPropertyMap placed in the map.
                return (string)this.PropGet(PropCode.Caption);
            }
            set
            {
                this.PropSet(PropCode.Caption, value);
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating if the document is changed.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the changed flag.")]
        public bool Changed
        {
            get
            {
                // The getter unboxes the result, so a null coming from the map or the engine
                // throws on the cast instead of reading as false. The same holds for the other
                // bool and int properties.
                return (bool)this.PropGet(PropCode.Changed);
            }
            set
            {
                this.PropSet(PropCode.Changed, value);
            }
        }

        /// <summary>
        /// Gets or sets the macro/module code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the macro/module code.")]
        public string Code
        {
            get
            {
                // Once connected, the text comes straight from the engine, unless this code kept a
                // map entry.
                return (string)this.PropGet(PropCode.Code);
            }
            set
            {
                this.PropSet(PropCode.Code, value);
            }
        }

        /// <summary>
        /// Gets or sets the default name for new macros.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue("")]
        [Description("Gets or sets the default name for new macros.")]
        public string DefaultMacroName
        {
            get
            {
                return (string)this.PropGet(PropCode.DefaultMacroName);
            }
            set
            {
                this.PropSet(PropCode.DefaultMacroName, value);
            }
        }

        /// <summary>
        /// Gets or sets the default name for new object modules.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue("")]
        [Description("Gets or sets the default name for new object modules.")]
        public string DefaultObjectName
        {
            get
            {
                return (string)this.PropGet(PropCode.DefaultObjectName);
            }
            set
            {
                this.PropSet(PropCode.DefaultObjectName, value);
            }
        }

        /// <summary>
        /// Gets or sets the default name for new projects.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue("")]
        [Description("Gets or sets the default name for new projects.")]
        public string DefaultProjectName
        {
            get
            {
                return (string)this.PropGet(PropCode.DefaultProjectName);
            }
            set
            {
                this.PropSet(PropCode.DefaultProjectName, value);
            }
        }

        /// <summary>
        /// Gets or sets the design mode.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the design mode.")]
        public bool DesignMode_
        {
            get
            {
                // Stored under PropCode.DesignMode despite the trailing underscore in the property
                // name.
                return (bool)this.PropGet(PropCode.DesignMode);
            }
            set
            {
                this.PropSet(PropCode.DesignMode, value);
            }
        }


        /// <summary>
        /// Gets or sets the design mode visibility.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Gets or sets the design mode visibility.")]
        public bool DesignModeVisible
        {
            get
            {
                return (bool)this.PropGet(PropCode.DesignModeVisible);
            }
            set
            {
                this.PropSet(PropCode.DesignModeVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets the edit only mode.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Gets or sets the edit only mode.")]
        public bool EditOnly
        {
            get
            {
                return (bool)this.PropGet(PropCode.EditOnly);
            }
            set
            {
                this.PropSet(PropCode.EditOnly, value);
            }
        }

        /// <summary>
        /// Gets the syntax or execution error information object.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets the syntax or execution error information object.")]
        public FendaLin.Basic.Error Error
        {
            get
            {
                // Read-only. CreateInstance reads it to build the ErrorException it throws, and
                // ReportError instead builds or extracts an Error and passes it to the engine.
                return (FendaLin.Basic.Error)this.PropGet(PropCode.Error);
            }
        }

        /// <summary>
        /// Gets or sets the syntax error limit.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(1)]
        [Description("Gets or sets the syntax error limit.")]
        public int ErrorLimit
        {
            get
            {
                // Unboxed as int, so the stored value must be a boxed int. A value of another
                // numeric type fails the cast.
                return (int)this.PropGet(PropCode.ErrorLimit);
            }
            set
            {
                this.PropSet(PropCode.ErrorLimit, value);
            }
        }

        /// <summary>
        /// Gets or sets the execution mode.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Gets or sets the execution mode.")]
        public bool EventMode
        {
            get
            {
                return (bool)this.PropGet(PropCode.EventMode);
            }
            set
            {
                this.PropSet(PropCode.EventMode, value);
            }
        }

        /// <summary>
        /// Gets or sets the file access control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the virtual file system.")]
        public FendaLin.Basic.IFileAccessControl FileAccessControl
        {
            get
            {
                // The interface cast lets null through, so clearing the access control by
                // assigning null reads back as null.
                return (FendaLin.Basic.IFileAccessControl)this.PropGet(PropCode.FileAccessControl);
            }
            set
            {
                this.PropSet(PropCode.FileAccessControl, value);
            }
        }

        /// <summary>
        /// Gets or sets the file type description for open and save.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue("FendaLin Basic")]
        [Description("Gets or sets the file type description for open and save.")]
        public string FileDesc
        {
            get
            {
                return (string)this.PropGet(PropCode.FileDesc);
            }
            set
            {
                this.PropSet(PropCode.FileDesc, value);
            }
        }

        /// <summary>
        /// Gets or sets the file extension for open and save.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue("bas")]
        [Description("Gets or sets the file extension for open and save.")]
        public string FileExt
        {
            get
            {
                return (string)this.PropGet(PropCode.FileExt);
            }
            set
            {
                this.PropSet(PropCode.FileExt, value);
            }
        }

        /// <summary>
        /// Gets or sets the macro/module's file name.  Set loads the file first.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the macro/module's file name.  Set loads the file first.")]
        public string FileName
        {
            get
            {
                return (string)this.PropGet(PropCode.FileName);
            }
            set
            {
                this.PropSet(PropCode.FileName, value);
            }
        }

        /// <summary>
        /// Gets or sets the file tools visibility in the toolbar.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(true)]
        [Description("Gets or sets the file tools visibility in the toolbar.")]
        public bool FileTools
        {
            get
            {
                return (bool)this.PropGet(PropCode.FileTools);
            }
            set
            {
                this.PropSet(PropCode.FileTools, value);
            }
        }

        /// <summary>
        /// Gets or sets the help file path.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the help file path.")]
        public string HelpFilePath
        {
            get
            {
                return (string)this.PropGet(PropCode.HelpFilePath);
            }
            set
            {
                this.PropSet(PropCode.HelpFilePath, value);
            }
        }

        /// <summary>
        /// Gets or sets the hidden code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the hidden code.")]
        public string HiddenCode
        {
            get
            {
                return (string)this.PropGet(PropCode.HiddenCode);
            }
            set
            {
                this.PropSet(PropCode.HiddenCode, value);
            }
        }

        /// <summary>
        /// Returns true if in an event.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Return true if in an event.")]
        public bool InEvent
        {
            get
            {
                // Read-only. OnCloseTimerTick polls it on every tick and retries closing the
                // Disconnecting window only once it reads false.
                return (bool)this.PropGet(PropCode.InEvent);
            }
        }

        /// <summary>
        /// Gets or sets the large icon object.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [DefaultValue(null)]
        [Description("Gets or sets the large icon object.")]
        public System.Drawing.Icon LargeIcon
        {
            get
            {
                return (System.Drawing.Icon)this.PropGet(PropCode.LargeIcon);
            }
            set
            {
                // When this code still has a map entry, PropSet disposes the previous icon before
                // storing the new one. Code that replaces an icon must not keep using the old one.
                // The other icon properties behave the same.
                this.PropSet(PropCode.LargeIcon, value);
            }
        }

        /// <summary>
        /// Gets or sets the paused execution flag.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the paused execution flag.")]
        public bool Pause
        {
            get
            {
                // The flag itself. The Pause_ event is the separate notification raised through
                // Fire when execution pauses.
                return (bool)this.PropGet(PropCode.Pause);
            }
            set
            {
                this.PropSet(PropCode.Pause, value);
            }
        }

        /// <summary>
        /// Gets or sets the project mode.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Gets or sets the project mode.")]
        public bool ProjectMode
        {
            get
            {
                return (bool)this.PropGet(PropCode.ProjectMode);
            }
            set
            {
                this.PropSet(PropCode.ProjectMode, value);
            }
        }

        /// <summary>
        /// Gets or sets the running execution flag.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the running execution flag.")]
        public bool Run
        {
            get
            {
                return (bool)this.PropGet(PropCode.Run);
            }
            set
            {
                this.PropSet(PropCode.Run, value);
            }
        }

        /// <summary>
        /// Gets or sets the sandboxed mode.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Gets or sets the sandboxed mode")]
        public bool Sandboxed
        {
            get
            {
                return (bool)this.PropGet(PropCode.Sandboxed);
            }
            set
            {
                this.PropSet(PropCode.Sandboxed, value);
            }
        }

        /// <summary>
        /// Gets or sets the sandbox rules.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the sandbox rules")]
        public FendaLin.Basic.SandboxRules SandboxRules
        {
            get
            {
                return (FendaLin.Basic.SandboxRules)this.PropGet(PropCode.SandboxRules);
            }
            set
            {
                this.PropSet(PropCode.SandboxRules, value);
            }
        }

        /// <summary>
        /// Gets or sets the secret.
        /// </summary>
        [Browsable(true)]
        [Category("Initialization")]
        [Description("Gets or sets the secret.")]
        public System.Guid Secret
        {
            get
            {
                // IsSecretReadable always returns false, so every read of Secret goes to the error
                // helper and the return below is not reached through this path.
                if (!this.IsSecretReadable())
                {
                    NativeHelpers.ThrowApplicationError("Secret Property get is not supported.");
                }
                return secret;
            }
            set
            {
                // Stored only in the field, never in the map or on the engine. Only Initialize
                // reads it, so changing it after Initialize does not reach the connection.
                this.secret = value;

            }
        }

        /// <summary>
        /// Gets or sets the small icon object.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [DefaultValue(null)]
        [Description("Gets or sets the small icon object.")]
        public System.Drawing.Icon SmallIcon
        {
            get
            {
                return (System.Drawing.Icon)this.PropGet(PropCode.SmallIcon);
            }
            set
            {
                this.PropSet(PropCode.SmallIcon, value);
            }
        }

        /// <summary>
        /// Gets or sets the synchronized mode.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the synchronized mode.")]
        public bool Synchronized
        {
            get
            {
                // Reports false whenever there is no target, without consulting the map. Before
                // Initialize it is therefore false even if the map holds true.
                return this.target != null && (bool)this.PropGet(PropCode.Synchronized);
            }
            set
            {
                // The value is stored first and then re-read through the getter. The dispatcher is
                // captured only when a target exists and the stored value is true. Once captured,
                // it is never replaced or cleared, even if Synchronized is later turned off.
                this.PropSet(PropCode.Synchronized, value);
                if (Synchronized && this.dispatcher == null)
                {
                    // Dispatcher.CurrentDispatcher creates a dispatcher for the calling thread if
                    // it has none. This binds later cross-thread Synchronize and
                    // SendAppSyncMessage calls to whichever thread first enabled the setting.
                    dispatcher = Dispatcher.CurrentDispatcher;
                }
            }
        }

        /// <summary>
        /// Gets or sets the synchronized edit mode.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the synchronized edit mode.")]
        public bool SynchronizedEdit
        {
            get
            {
                return (bool)this.PropGet(PropCode.SynchronizedEdit);
            }
            set
            {
                this.PropSet(PropCode.SynchronizedEdit, value);
            }
        }

        /// <summary>
        /// Gets or sets the taskbar icon object.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [DefaultValue(null)]
        [Description("Gets or sets the taskbar icon object.")]
        public System.Drawing.Icon TaskbarIcon
        {
            get
            {
                return (System.Drawing.Icon)this.PropGet(PropCode.TaskbarIcon);
            }
            set
            {
                this.PropSet(PropCode.TaskbarIcon, value);
            }
        }

        /// <summary>
        /// Gets or sets the taskbar icon mode.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(TaskbarIconModeConstants.IconNoneSysmenuBoth)]
        [Description("Gets or sets the taskbar icon mode.")]
        public TaskbarIconModeConstants TaskbarIconMode
        {
            get
            {
                // Unboxed straight to the enum, so the stored value must be that enum or its exact
                // underlying integer type.
                return (TaskbarIconModeConstants)this.PropGet(PropCode.TaskbarIconMode);
            }
            set
            {
                this.PropSet(PropCode.TaskbarIconMode, value);
            }
        }

        /// <summary>
        /// Gets or sets the virtual file system.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the virtual file system.")]
        public IVirtualFileSystem VirtualFileSystem
        {
            get
            {
                // The interface cast lets null through, like FileAccessControl.
                return (IVirtualFileSystem)this.PropGet(PropCode.VirtualFileSystem);
            }
            set
            {
                this.PropSet(PropCode.VirtualFileSystem, value);
            }
        }

        /// <summary>
        /// Add a COM object as a language extension.
        /// </summary>
        /// <param name="prefix">Prefix in the language to use for the object.</param>
        /// <param name="extObj">Reference to the object extension.</param>
        /// <returns>True if successful, false if not.</returns>
        [System.ComponentModel.Description("Add a COM object as a language extension.")]
        public bool AddExtension(string prefix, object extObj)
        {
            // Each Add method forwards its arguments unchanged to the engine and unboxes the
            // result as bool. Before Initialize they fail inside InvokeMethod instead of returning
            // false.
            return (bool)this.InvokeMethod(MethCode.AddExtension, prefix, extObj);
        }

        /// <summary>
        /// Add a .NET object as a language extension.
        /// </summary>
        /// <param name="name">Name for the object extension.</param>
        /// <param name="extObj">Reference to the object extension.</param>
        /// <returns>True if successful, false if not.</returns>
        [System.ComponentModel.Description("Add a .NET object as a language extension.")]
        public bool AddExtensionObject(string name, object extObj)
        {
            return (bool)this.InvokeMethod(MethCode.AddExtensionObject, name, extObj);
        }

        /// <summary>
        /// Add a .NET object with events as a language extension.
        /// </summary>
        /// <param name="name">Name for the object extension.</param>
        /// <param name="extObj">Reference to the object extension.</param>
        /// <returns>True if successful, false if not.</returns>
        [System.ComponentModel.Description("Add a .NET object with events as a language extension.")]
        public bool AddExtensionObjectWithEvents(string name, object extObj)
        {
            return (bool)this.InvokeMethod(MethCode.AddExtensionObjectWithEvents, name, extObj);
        }

        /// <summary>
        /// Add a COM object with events as a language extension.
        /// </summary>
        /// <param name="name">Name of the object instance in the language.</param>
        /// <param name="extObj">Reference to the extension object.</param>
        /// <returns>True if successful, false if not.</returns>
        [System.ComponentModel.Description("Add a COM object with events as a language extension.")]
        public bool AddExtensionWithEvents(string name, object extObj)
        {
            return (bool)this.InvokeMethod(MethCode.AddExtensionWithEvents, name, extObj);
        }

        /// <summary>
        /// Add automatic imports to the language.
        /// </summary>
        /// <param name="imports">Text specifying the imports to add.</param>
        [System.ComponentModel.Description("Add automatic imports to the language.")]
        public bool AddImports(string imports)
        {
            // The imports text is passed as one string. Splitting and validating it are left to
            // the engine.
            return (bool)this.InvokeMethod(MethCode.AddImports, imports);
        }

        /// <summary>
        /// Adds an assembly reference to the language.
        /// </summary>
        /// <param name="assembly">The assembly you want to add as a reference.</param>
        /// <param name="imports">Optional: Any namespaces you need imported.</param>
        /// <param name="sandboxRules">Optional: The sandbox rules for the assembly.</param>
        /// <returns>True if successful, false if not.</returns>
        [System.ComponentModel.Description("Add a assembly reference as a language extension.")]
        public bool AddReference(System.Reflection.Assembly assembly, string imports = null, FendaLin.Basic.SandboxRules sandboxRules = null)
        {
            // Omitted optional arguments are forwarded as nulls, so the parameter array always has
            // three slots for the engine.
            return (bool)this.InvokeMethod(MethCode.AddReference, assembly, imports, sandboxRules);
        }

        /// <summary>
        /// Adds a scriptable assembly reference to the language.
        /// </summary>
        /// <param name="assembly">The assembly you want to add as a reference.</param>
        /// <param name="imports">Optional: Any namespaces you need imported.</param>
        /// <returns>True if successful, false if not.</returns>
        [System.ComponentModel.Description("Add a scriptable assembly reference as a language extension.")]
        public bool AddSafeReference(System.Reflection.Assembly assembly, string imports = null)
        {
            // Forwards exactly two slots, assembly and imports, with imports possibly null.
            return (bool)this.InvokeMethod(MethCode.AddSafeReference, assembly, imports);
        }

        /// <summary>
        ///  Adds a scriptable type and its namespace to the language.
        /// </summary>
        /// <param name="type">Root object type you want to add as a reference.</param>
        /// <returns>True if successful, false if not.</returns>
        [System.ComponentModel.Description("Add a scriptable type and its namespace as a language extension.")]
        public bool AddScriptableObjectModel(System.Type type)
        {
            // Only the type's assembly and names are used. A null type fails on this first
            // property access, before anything reaches the engine.
            Assembly assembly = type.Assembly;
            // Builds the namespace and full type name separated by a space. For
            // System.Text.StringBuilder this gives "System.Text System.Text.StringBuilder". A type
            // with no namespace concatenates null as empty text, leaving a leading space.
            string imports = type.Namespace + " " + type.FullName;
            // Uses the same engine call as AddScriptableReference; only the imports text is
            // computed here.
            return (bool)this.InvokeMethod(MethCode.AddScriptableReference, assembly, imports);
        }

        /// <summary>
        /// Adds a scriptable assembly reference to the language.
        /// </summary>
        /// <param name="assembly">The assembly you want to add as a reference.</param>
        /// <param name="imports">Optional: Any namespaces you need imported.</param>
        /// <returns>True if successful, false if not.</returns>
        [System.ComponentModel.Description("Add a scriptable assembly reference as a language extension.")]
        public bool AddScriptableReference(System.Reflection.Assembly assembly, string imports = null)
        {
            // The same engine call as AddScriptableObjectModel, but with caller-chosen imports
            // that may be null.
            return (bool)this.InvokeMethod(MethCode.AddScriptableReference, assembly, imports);
        }

        /// <summary>
        /// Splits a category set into single bits and hands each bit to ManageWindowCategory, which
        /// replaces or clears the window stored for it. ManageConstants.None means release every
        /// category.
        /// </summary>
        private void ManageWindow(System.Windows.Window form, ManageConstants category)
        {
            // After Dispose the map is null, so any later call does nothing.
            if (this.forms_ == null)
            {
                return;
            }
            if (category == ManageConstants.None)
            {
                // Release all categories
                category = ManageConstants.All;
                // With the window cleared, each category is only unregistered, never
                // re-registered.
                form = null;
            }
            // Bits outside All are dropped. A request with no bits left does nothing.
            category &= ManageConstants.All;
            if (category == 0)
            {
                return;
            }
            // The loop visits single bits from 1 up to OnShowWindow, the highest category. A category
            // bit above it would be masked in but never handled.
            for (int mask = 1; mask <= (int)ManageConstants.OnShowWindow; mask = mask << 1)
            {
                // Each set bit is handled as its own category. One call with two flags therefore
                // updates two independent entries, both pointing at the same window.
                if ((category & (ManageConstants)mask) != 0)
                {
                    this.ManageWindowCategory(form, (ManageConstants)mask);
                }
            }
        }

        /// <summary>
        /// Replaces the window stored for one category. The old entry is removed first, and for
        /// Disconnecting its close hooks and timer are torn down, so a window that loses its slot
        /// stays subscribed to nothing. A null form just removes the entry.
        /// </summary>
        private void ManageWindowCategory(System.Windows.Window form, ManageConstants category)
        {
            Window foundForm  = null;
            if (forms_.TryGetValue(category, out foundForm))
            {
                if (category == ManageConstants.Disconnecting)
                {
                    // Unhooking both handlers keeps the replaced window from triggering Shutdown
                    // or Disconnect on this object if it closes later.
                    foundForm.Closed -= this.OnWindowClosed;
                    foundForm.Closing -= this.OnWindowClosing;
                    if (this.closeTimer != null)
                    {
                        // The timer belongs to the old Disconnecting window and goes with it. A
                        // new one is created only if a new Disconnecting window is registered
                        // below.
                        this.closeTimer.Dispose();
                        this.closeTimer = null;
                    }
                }
                forms_.Remove(category);
            }
            if (form != null)
            {
                // Indexer assignment instead of Add, so registering a category again never throws
                // on a duplicate key.
                forms_[category] = form;
                if (category == ManageConstants.Disconnecting)
                {
                    form.Closed += this.OnWindowClosed;
                    form.Closing += this.OnWindowClosing;
                    // A new WinForms timer starts disabled. OnWindowClosing enables it only when
                    // the engine asks for a retry, and its default 100 millisecond interval sets
                    // the pace of those retries.
                    this.closeTimer = new System.Windows.Forms.Timer();
                    this.closeTimer.Tick += this.OnCloseTimerTick;
                }
            }
        }

        private void OnWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The engine decides whether the window may close. Shutdown returning -1 cancels this
            // close and arms the retry timer, 1 cancels it without retry, and 0 or any other value
            // lets the close proceed. An uninitialized object returns 0, so its window always
            // closes.
            switch (this.Shutdown())
            {
                default:
                    break;
                case -1:
                    // The timer is enabled before the close is cancelled. Its tick handler closes
                    // the window again, which re-enters this method and asks Shutdown once more.
                    this.closeTimer.Enabled = true;
                    e.Cancel = true;
                    break;
                case 1:
                    e.Cancel = true;
                    break;
                case 0:
                    break;
            }
        }

        private void OnWindowClosed(object sender, System.EventArgs e)
        {
            // Once the Disconnecting window has actually closed, the engine is disconnected. If
            // Disconnect succeeds, that also releases every registered window and disposes this
            // object.
            this.Disconnect();
        }

        private void OnCloseTimerTick(object sender, System.EventArgs e)
        {
            // While the engine is inside an event the timer keeps ticking and nothing else
            // happens. Closing from within a callback is thus postponed until the callback has
            // returned.
            if (!this.InEvent)
            {
                // The timer is stopped before the close, so a close that is cancelled with -1
                // again simply re-arms it from OnWindowClosing.
                this.closeTimer.Enabled = false;
                Window findForm = null;
                // The window is looked up again instead of taken from the sender. If the
                // Disconnecting slot has been emptied in the meantime, nothing is closed.
                if (this.forms_.TryGetValue(ManageConstants.Disconnecting, out findForm))
                {
                    findForm.Close();
                }
            }
        }

        /// <summary>
        /// Attach this object to the containing window.
        /// </summary>
        /// <param name="window">The window to attach to.</param>
        /// <param name="manage">The bitflags to indicate what to manage.</param>
        [System.ComponentModel.Description("Attach this object to the containing window.")]
        public void AttachToWindow(System.Windows.Window window, FendaLin.Basic.ManageConstants manage)
        {
            // InvokeMethod handles this code locally with ManageWindow instead of forwarding it to
            // the engine. The call is traced, but it still needs an initialized object. Passing
            // ManageConstants.None releases every registered window.
            this.InvokeMethod(MethCode.AttachToWindow, window, manage);
        }

        /// <summary>
        /// Assign the expression.
        /// </summary>
        /// <param name="expression">The expression to be assigned.</param>
        /// <param name="newValue">Value to assign.</param>
        [System.ComponentModel.Description("Assign the expression.")]
        public void Assign(string expression, string newValue)
        {
            // Both the expression and the new value travel to the engine as text. Any conversion
            // or error reporting happens there.
            this.InvokeMethod(MethCode.Assign, expression, newValue);
        }

        /// <summary>
        /// Create an object that can invoke a module sub or function.
        /// </summary>
        /// <returns>A reference to the object that invokes the module sub or function.</returns>
        [Description("Create an object that can invoke a module sub or function.")]
        public Handler CreateHandler(string prototype)
        {
            // The as cast yields null, not an exception, when the engine returns something that is
            // not a Handler.
            return this.InvokeMethod(MethCode.CreateHandler, prototype) as Handler;
        }

        /// <summary>
        /// Create a collection of handlers.
        /// </summary>
        /// <returns>A collection of handlers in the module.</returns>
        [Description("Create a collection of handlers.")]
        public Handlers CreateHandlers(string prefix, object eventObj)
        {
            // As with CreateHandler, an unexpected result type becomes null. prefix and eventObj
            // are forwarded unchanged.
            return this.InvokeMethod(MethCode.CreateHandlers, prefix, eventObj) as Handlers;
        }

        /// <summary>
        /// Create an instance of an object implemented by a class module.
        /// </summary>
        /// <param name="fileName">The name of the class module.</param>
        /// <returns>A reference to the instance.  Throws FendaLin.Basic.ErrorException if not created.</returns>
        [Description("Create an instance of an object implemented by a class module.")]
        public FendaLin.Basic.Instance CreateInstance(string fileName)
        {
            FendaLin.Basic.Instance rslt  = this.InvokeMethod(MethCode.CreateInstance, fileName) as FendaLin.Basic.Instance;
            // Unlike CreateHandler, a null or wrongly typed result is turned into an
            // ErrorException built from the engine's current Error property.
            if (rslt == null)
            {
                throw new FendaLin.Basic.ErrorException(this.Error);
            }
            return rslt;
        }

        /// <summary>
        /// Disconnect language extensions.
        /// </summary>
        /// <returns>True if successful, false if not.</returns>
        [Description("Disconnect language extensions.")]
        public bool Disconnect()
        {
            // A missing or detached loader, or an object never initialized, counts as already
            // disconnected, so this returns true without touching the engine.
            if (this.loader == null || !this.initialized || this.loader.IsDetached)
            {
                return true;
            }
            // Only a true engine result tears the object down. On false, the windows, loader and
            // state stay as they are, and the caller may try again.
            bool rslt = (bool)this.InvokeMethod(MethCode.Disconnect);
            if (rslt)
            {
                // Windows are released first. This unhooks the Disconnecting window's close
                // handlers and disposes its timer before the loader is detached.
                this.ManageWindow(null, ManageConstants.None);
                // Dispose, called next, runs Shutdown and Disconnect again. The detach done here
                // is what the early-return check at the top of Disconnect tests for.
                this.loader.Detach();
                this.Dispose();
            }
            return rslt;
        }

        /// <summary>
        /// Evaluate the expression.
        /// </summary>
        /// <param name="expression">The expression to be evaluated.</param>
        /// <returns>The resulting value as a string.</returns>
        [Description("Evaluate the expression.")]
        public string Evaluate(string expression)
        {
            // The engine's result is cast to string, so a non-string result throws here instead of
            // being converted.
            return (string)this.InvokeMethod(MethCode.Evaluate, expression);
        }

        /// <summary>
        /// Evaluate the expression and return an object.
        /// </summary>
        /// <param name="expression">The expression to be evaluated.</param>
        /// <returns>A ComObject reference to the resulting object.</returns>
        [Description("Evaluate the expression and return an object.")]
        public FendaLin.Basic.ComObject EvaluateObject(string expression)
        {
            // The as cast returns null when the result is not a ComObject, for example when the
            // expression yields a plain value.
            return this.InvokeMethod(MethCode.EvaluateObject, expression) as FendaLin.Basic.ComObject;
        }

        /// <summary>
        /// Evaluate the expression and return the resulting value.
        /// </summary>
        /// <param name="expression">The expression to be evaluated.</param>
        /// <returns>The resulting value.</returns>
        [Description("Evaluate the expression and return an object.")]
        public object EvaluateVariant(string expression)
        {
            // Returns the engine's value unconverted, which makes this the only Evaluate form that
            // cannot fail on a cast in this class.
            return this.InvokeMethod(MethCode.EvaluateVariant, expression);
        }


        /// <summary>
        /// Callback for ObjectModelCatalog.ForEachProperty during Initialize. It acts only on
        /// properties that report a default value for BasicNoUIObj: it pushes the stored value to
        /// the engine, logs it and removes the map entry, so later reads and writes reach the
        /// engine. Properties without such a default keep their entries. It returns true every
        /// time.
        /// </summary>
        private bool ApplyProperty(PropertySpec propdef, object[] parms)
        {
            if (propdef.HasDefaultValue(typeof(BasicNoUIObj)))
            {
                // A code missing from the map reads as null from the Hashtable indexer and is sent
                // to the engine as null.
                object val = this.properties[propdef.Code];
                // The value goes to compiledTarget directly, not through PropSet. While the entry
                // still exists, PropSet would only write the value back into the map.
                this.compiledTarget.SetProperty(propdef.Code, val);
                this.loader.LogInfo(propdef.PropertyName, val, true);
                IDisposable disposeVal = val as IDisposable;
                if (disposeVal != null)
                {
                    disposeVal.Dispose();
                }
                this.properties.Remove(propdef.Code);
            }
            return true;
        }

        /// <summary>
        /// Writes identification values to the trace log: the reported type and its assembly, the
        /// engine's DllVersion or "(none)" when there is no compiled target, the current managed
        /// thread and the application domain. Initialize calls it once, and InvokeMethod calls it
        /// again for each Trace request.
        /// </summary>
        private void TraceEnvironment()
        {
            this.loader.LogInfo("*Type", this.GetTheRealType().ToString(), false);
            this.loader.LogInfo("*Assembly", this.GetTheRealType().Assembly.FullName, false);
            this.loader.LogInfo("*DllVersion", this.compiledTarget == null ? "(none)" : this.compiledTarget.DllVersion, false);
            this.loader.LogInfo("*ThreadId", System.Threading.Thread.CurrentThread.ManagedThreadId, false);
            this.loader.LogInfo("*DomainId", System.AppDomain.CurrentDomain.Id, false);
            this.loader.LogInfo("*DomainName", System.AppDomain.CurrentDomain.FriendlyName, false);
        }

        /// <summary>
        /// Initialize the Basic Object.
        /// </summary>
        [System.ComponentModel.Description("Initialize the Basic Object.")]
        public void Initialize()
        {
            // The whole setup runs under the tracer's shared lock. Two objects, or two threads on
            // one object, cannot connect at the same time, and a call after a successful one
            // returns at once.
            lock (BasicTracer.SyncRoot)
            {
                if (this.initialized)
                {
                    return;
                }
                // A loader already created by an early PropGet or PropSet is reused here, keeping
                // its trace flags.
                if (this.loader == null)
                {
                    this.loader = new BasicTracer(this);
                }
                this.loader.CheckFileVersion();
                if (this.compiledTarget == null)
                {
                    // An existing compiled target is likewise reused. After a failed Connect both
                    // were cleared, so a retry builds fresh ones.
                    this.compiledTarget = new CompiledTarget(this.loader, this);
                }
                // The IDE variant is chosen by interface, matching the decision in GetTheRealType.
                bool isIde = (this is IBasicIde);
                // If Connect fails, the error text is kept and the loader and target are released
                // and cleared.
                // The object then stays uninitialized and Initialize can be tried again.
                if (!this.compiledTarget.Connect(isIde, this.IsSecretReadable(), this.secret))
                {
                    this.errorMessage = BasicTracer.GetErrorMessage();
                    this.compiledTarget.Dispose();
                    this.loader.Release();
                    this.loader = null;
                    this.compiledTarget = null;
                    return;
                }
                // target is set before any further engine call, because the Trace call just below
                // goes through InvokeMethod and would fail while it is null.
                this.target = this.compiledTarget;
                // The loader's current flags are saved and tracing is switched to None through
                // Trace, which also sends that setting to the engine. The saved flags are restored
                // once the environment log and the property replay are done.
                TraceConstants traceFlags = this.loader.TraceFlags;
                this.Trace(TraceConstants.None);
                using (new TraceScope(this.loader, true, true))
                {
                    this.loader.TraceEnter("*Initialize");
                    this.TraceEnvironment();
                    // Runs ApplyProperty over the catalog. Only after this do reads and writes of
                    // the replayed properties go to the engine instead of the map.
                    ObjectModelCatalog.ForEachProperty(new ObjectModelCatalog.ForEach(this.ApplyProperty), new object[0]);
                }
                this.Trace(traceFlags);
                // The owner thread is recorded only on success, just before the flag is set.
                // Synchronize and SendAppSyncMessage use it to pick their path.
                this.ownerThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
                this.initialized = true;
            }
        }

        /// <summary>
        /// Return True if the Basic Object is initialized.
        /// </summary>
        [System.ComponentModel.Description("Return True if the Basic Object is initialized.")]
        public bool IsInitialized()
        {
            // target is checked first, so an unconnected object answers false instead of reaching
            // the not-initialized error in InvokeMethod.
            return this.target != null && (bool)this.InvokeMethod(MethCode.IsInitialized);
        }

        /// <summary>
        /// Return True if module is loaded.
        /// </summary>
        [System.ComponentModel.Description("Return True if module is loaded.")]
        public bool IsModuleLoaded(string fileName)
        {
            // Before Initialize this fails inside InvokeMethod instead of returning false.
            return (bool)this.InvokeMethod(MethCode.IsModuleLoaded, fileName);
        }

        /// <summary>
        /// Load a module.
        /// </summary>
        [System.ComponentModel.Description("Load a module.")]
        public bool LoadModule(string fileName)
        {
            // The engine's result is unboxed as bool. A null result would throw on the cast.
            return (bool)this.InvokeMethod(MethCode.LoadModule, fileName);
        }

        /// <summary>
        /// Return a macro/module's caption
        /// </summary>
        /// <param name="fileName">The path and file name of the macro/module.</param>
        [System.ComponentModel.Description("Return a macro/module's caption")]
        public string MacroCaption(string fileName)
        {
            // Goes to the engine, which can itself raise GetMacroCaption through Fire while
            // answering.
            return (string)this.InvokeMethod(MethCode.MacroCaption, fileName);
        }

        /// <summary>
        /// Return a macro/module's code
        /// </summary>
        /// <param name="fileName">The path and file name of the macro/module.</param>
        [System.ComponentModel.Description("Return a macro/module's code")]
        public string MacroCode(string fileName)
        {
            return (string)this.InvokeMethod(MethCode.MacroCode, fileName);
        }

        /// <summary>
        /// Gets or create an instance of an object implemented by a module.
        /// </summary>
        /// <param name="fileName">The name of the module.</param>
        /// <param name="createNew">A flag to tell whether to create a new instance for the module.</param>
        [Description("Gets or create an instance of an object implemented by a module.")]
        public FendaLin.Basic.Module ModuleInstance(string fileName, bool createNew)
        {
            // The as cast returns null when the engine does not produce a Module instance.
            return this.InvokeMethod(MethCode.ModuleInstance, fileName, createNew) as FendaLin.Basic.Module;
        }

        /// <summary>
        /// Query.
        /// </summary>
        /// <returns>A Result object.</returns>
        [Description("Query.")]
        public FendaLin.Basic.Result Query(string command, params object[] args)
        {
            // args is passed as one element, so the engine receives two parameters: command and
            // the whole args array, not the arguments spread out.
            return this.InvokeMethod(MethCode.Query, command, args) as FendaLin.Basic.Result;
        }

        /// <summary>
        /// Remove module specific language extensions.
        /// </summary>
        /// <param name="fileName">Module to remove specific extensions from.</param>
        /// <returns>True if successful, false if not.</returns>
        [System.ComponentModel.Description("Remove module specific language extensions.")]
        public bool RemoveExtensions(string fileName)
        {
            // The result is unboxed as bool, like the Add methods.
            return (bool)this.InvokeMethod(MethCode.RemoveExtensions, fileName);
        }

        /// <summary>
        /// Report an error generated by the Handler object.
        /// </summary>
        [System.ComponentModel.Description("Report an error generated by the Handler object.")]
        public bool ReportError(System.Exception err)
        {
            // An ErrorException already carries an engine Error and is passed on unchanged. Any
            // other exception is wrapped in a new Error with a null second argument.
            ErrorException errorException = err as ErrorException;
            FendaLin.Basic.Error error = errorException != null ? errorException.Error : new FendaLin.Basic.Error(err, null);
            return (bool)this.InvokeMethod(MethCode.ReportError, error);
        }

        /// <summary>
        /// Run a macro by name.
        /// </summary>
        [System.ComponentModel.Description("Run a macro by name.")]
        public void RunFile(string fileName)
        {
            // A void wrapper: the engine's result is discarded. Failures still surface as
            // exceptions that InvokeMethod logs and rethrows.
            this.InvokeMethod(MethCode.RunFile, fileName);
        }

        /// <summary>
        /// Run this macro text.
        /// </summary>
        [System.ComponentModel.Description("Run this macro text.")]
        public void RunThis(string code)
        {
            // The code text is handed to the engine as is, with no syntax check on this side.
            this.InvokeMethod(MethCode.RunThis, code);
        }

        /// <summary>
        /// Send app synchronize message to the remote Basic Control/Object.
        /// </summary>
        /// <param name="data">A text string containing a synchronization message.</param>
        /// <param name="id">The message id.</param>
        [System.ComponentModel.Description("Send app synchronize message to the remote Basic Control/Object.")]
        public void SendAppSyncMessage(string data, int id)
        {
            // With a captured dispatcher, a call from another thread is queued to the dispatcher's
            // thread with BeginInvoke and returns before it runs. The sender never sees errors
            // from the engine in that case.
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                dispatcher.BeginInvoke(new Action<string, int>(SendAppSyncMessage), data, id);
                return;
            }
            // Without a loader the message is dropped silently, not reported as the
            // not-initialized error.
            if (this.loader != null)
            {
                if (System.Threading.Thread.CurrentThread.ManagedThreadId == this.ownerThreadId)
                {
                    // On the thread that ran Initialize, the call is traced and logged through
                    // InvokeMethod.
                    this.InvokeMethod(MethCode.SendAppSyncMessage, data, id);
                    return;
                }
                else if (this.target != null)
                {
                    // On any other thread that reaches this point, the call goes straight to the
                    // target, skipping tracing, exception logging and the initialization check.
                    // With no target it is dropped.
                    this.target.InvokeMethod(MethCode.SendAppSyncMessage, data, id);
                }
            }
        }

        /// <summary>
        /// Set the macro source code in the cache as stale.
        /// </summary>
        [System.ComponentModel.Description("Set the macro source code in the cache as stale.")]
        public void SetMacroStale(string fileName)
        {
            // Forwards only the file name. The engine decides what marking the cached source as
            // stale means.
            this.InvokeMethod(MethCode.SetMacroStale, fileName);
        }

        /// <summary>
        /// Shutdown the basic engine and prepare to disconnect.
        /// </summary>
        /// <returns>0 if the object is not initialized, otherwise the engine's shutdown result.</returns>
        [System.ComponentModel.Description("Shutdown the basic engine and prepare to disconnect.")]
        public int Shutdown()
        {
            // OnWindowClosing and Dispose rely on this early 0. An object that never connected
            // does not block a window from closing or reach the not-initialized error.
            if (this.loader == null || !this.initialized)
            {
                return 0;
            }
            else
            {
                // Unboxed as int. OnWindowClosing treats -1 as a retry request and 1 as a refusal
                // to close.
                return (int)this.InvokeMethod(MethCode.Shutdown);
            }
        }

        /// <summary>
        /// Return the symbol info
        /// </summary>
        [System.ComponentModel.Description("Return the symbol info")]
        public string SymbolInfo(string fileName, string expr, int index, bool publicOnly)
        {
            // All four arguments are forwarded in order, with index and publicOnly boxed.
            return (string)this.InvokeMethod(MethCode.SymbolInfo, fileName, expr, index, publicOnly);
        }

        /// <summary>
        /// Synchronize with the remote Basic Control/Object.
        /// </summary>
        /// <param name="param">A text string containing a synchronization message.</param>
        /// <param name="id">The message id.</param>
        [System.ComponentModel.Description("Synchronize with the remote Basic Control/Object.")]
        public void Synchronize(string param, int id)
        {
            // Uses the same thread routing as SendAppSyncMessage: a BeginInvoke hop to the
            // captured dispatcher, then either the traced path on the owner thread or a direct
            // target call elsewhere.
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                dispatcher.BeginInvoke(new Action<string, int>(Synchronize), param, id);
                return;
            }

            if (this.loader != null)
            {
                if (System.Threading.Thread.CurrentThread.ManagedThreadId == this.ownerThreadId)
                {
                    // A param of "[]" makes InvokeMethod open its trace scope with false as the
                    // second argument, unlike every other call. SynchronizeHeartbeat sends its
                    // empty rounds straight to the target instead.
                    this.InvokeMethod(MethCode.Synchronize, param, id);
                    return;
                }
                else if (this.target != null)
                {
                    this.target.InvokeMethod(MethCode.Synchronize, param, id);
                }
            }
        }

        /// <summary>
        /// Return True if the macro/module text is without syntax errors.
        /// </summary>
        [System.ComponentModel.Description("Return True if the macro/module text is without syntax errors.")]
        public bool SyntaxCheck()
        {
            // Checks the current macro or module text on the engine side; the result is unboxed as
            // bool.
            return (bool)this.InvokeMethod(MethCode.SyntaxCheck);
        }

        /// <summary>
        /// Set the tracing categories.
        /// </summary>
        [System.ComponentModel.Description("Set the tracing categories.")]
        public void Trace(FendaLin.Basic.TraceConstants categories)
        {
            // Only the loader is required here, but the engine call below also needs a target. The
            // flags stored on the loader stay changed even when that call throws, for example
            // before Initialize.
            if (this.loader == null)
            {
                NativeHelpers.ThrowApplicationError("Basic Object has not been initialized.");
            }
            this.loader.TraceFlags = categories;
            // The categories reach the engine wrapped in a TraceCategories object. InvokeMethod
            // logs the environment again before forwarding it.
            this.InvokeMethod(MethCode.Trace, new TraceCategories(categories));
        }

        /// <summary>
        /// Unload a module.
        /// </summary>
        [System.ComponentModel.Description("Unload a module.")]
        public bool UnloadModule(string fileName)
        {
            // The result is unboxed as bool, matching LoadModule.
            return (bool)this.InvokeMethod(MethCode.UnloadModule, fileName);
        }

        /// <summary>
        /// Wait for async method execution.
        /// </summary>
        /// <param name="delay">Wait in seconds.</param>
        public void Wait(double delay)
        {
            // The delay, in seconds, is forwarded as a double.
            this.InvokeMethod(MethCode.Wait, delay);
        }

        protected virtual void OnBegin(System.EventArgs e)
        {
            // Each On method reads the delegate for its code and invokes it with this object as
            // sender. A missing or null entry means nothing runs. Subclasses can override these to
            // act before, after or instead of the handlers.
            EventHandler<EventArgs> evt = this.eventHandlers[EventCode.Begin] as EventHandler<EventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }


        protected virtual void OnDebugClear(System.EventArgs e)
        {
            EventHandler<EventArgs> evt = this.eventHandlers[EventCode.DebugClear] as EventHandler<EventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnDebugPrint(TextEventArgs e)
        {
            EventHandler<TextEventArgs> evt = this.eventHandlers[EventCode.DebugPrint] as EventHandler<TextEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnDebugTrace(TextEventArgs e)
        {
            EventHandler<TextEventArgs> evt = this.eventHandlers[EventCode.DebugTrace] as EventHandler<TextEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnDialogIdle(System.EventArgs e)
        {
            EventHandler<EventArgs> evt = this.eventHandlers[EventCode.DialogIdle] as EventHandler<EventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnDisconnected(System.EventArgs e)
        {
            EventHandler<EventArgs> evt = this.eventHandlers[EventCode.Disconnected] as EventHandler<EventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnDisconnecting(System.EventArgs e)
        {
            EventHandler<EventArgs> evt = this.eventHandlers[EventCode.Disconnecting] as EventHandler<EventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnDoEvents(System.EventArgs e)
        {
            EventHandler<EventArgs> evt = this.eventHandlers[EventCode.DoEvents] as EventHandler<EventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
            // Runs after the handlers. Messages are pumped when a window is registered for
            // OnDoEvents, whether or not any handler exists.
            if (this.forms_.ContainsKey(ManageConstants.OnDoEvents))
            {
                NativeHelpers.PumpMessages();
            }
        }

        protected virtual void OnEnd(System.EventArgs e)
        {
            EventHandler<EventArgs> evt = this.eventHandlers[EventCode.End] as EventHandler<EventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnEnterDesignMode(DesignModeEventArgs e)
        {
            EventHandler<DesignModeEventArgs> evt = this.eventHandlers[EventCode.EnterDesignMode] as EventHandler<DesignModeEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnErrorAlert(System.EventArgs e)
        {
            EventHandler<EventArgs> evt = this.eventHandlers[EventCode.ErrorAlert] as EventHandler<EventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnErrorLog(ErrorLogEventArgs e)
        {
            EventHandler<ErrorLogEventArgs> evt = this.eventHandlers[EventCode.ErrorLog] as EventHandler<ErrorLogEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnGetAssemblyNames(GetAssemblyNamesEventArgs e)
        {
            EventHandler<GetAssemblyNamesEventArgs> evt = this.eventHandlers[EventCode.GetAssemblyNames] as EventHandler<GetAssemblyNamesEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnGetMacroCaption(GetMacroCaptionEventArgs e)
        {
            EventHandler<GetMacroCaptionEventArgs> evt = this.eventHandlers[EventCode.GetMacroCaption] as EventHandler<GetMacroCaptionEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnHandleError(System.EventArgs e)
        {
            EventHandler<EventArgs> evt = this.eventHandlers[EventCode.HandleError] as EventHandler<EventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnLeaveDesignMode(DesignModeEventArgs e)
        {
            EventHandler<DesignModeEventArgs> evt = this.eventHandlers[EventCode.LeaveDesignMode] as EventHandler<DesignModeEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnMacroBegin(MacroEventArgs e)
        {
            EventHandler<MacroEventArgs> evt = this.eventHandlers[EventCode.MacroBegin] as EventHandler<MacroEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnMacroEnd(MacroEventArgs e)
        {
            EventHandler<MacroEventArgs> evt = this.eventHandlers[EventCode.MacroEnd] as EventHandler<MacroEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnMapMacroName(MapMacroNameEventArgs e)
        {
            EventHandler<MapMacroNameEventArgs> evt = this.eventHandlers[EventCode.MapMacroName] as EventHandler<MapMacroNameEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnModalDialog(ModalDialogEventArgs e)
        {
            EventHandler<ModalDialogEventArgs> evt = this.eventHandlers[EventCode.ModalDialog] as EventHandler<ModalDialogEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnNewInstance(NewInstanceEventArgs e)
        {
            EventHandler<NewInstanceEventArgs> evt = this.eventHandlers[EventCode.NewInstance] as EventHandler<NewInstanceEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnOverrideModalWindowOwner(OverrideModalWindowOwnerEventArgs e)
        {
            Window window = null;
            // The handle is preset before the handlers, so a handler sees the registered window's
            // handle and may still replace it.
            if (this.forms_.TryGetValue(ManageConstants.OnOverrideModalWindowOwner, out window))
            {
                // WindowInteropHelper.Handle is zero for a window whose native window has not been
                // created yet. In that case the preset owner handle is zero.
                e.OwnerHandle = new WindowInteropHelper(window).Handle;
            }
            EventHandler<OverrideModalWindowOwnerEventArgs> evt = this.eventHandlers[EventCode.OverrideModalWindowOwner] as EventHandler<OverrideModalWindowOwnerEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnParseProperties(ParsePropertiesEventArgs e)
        {
            EventHandler<ParsePropertiesEventArgs> evt = this.eventHandlers[EventCode.ParseProperties] as EventHandler<ParsePropertiesEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnPause(System.EventArgs e)
        {
            EventHandler<EventArgs> evt = this.eventHandlers[EventCode.Pause] as EventHandler<EventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnPending(System.EventArgs e)
        {
            EventHandler<EventArgs> evt = this.eventHandlers[EventCode.Pending] as EventHandler<EventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnReadMacro(ReadMacroEventArgs e)
        {
            EventHandler<ReadMacroEventArgs> evt = this.eventHandlers[EventCode.ReadMacro] as EventHandler<ReadMacroEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnReceivedAppSyncMessage(ReceivedAppSyncMessageEventArgs e)
        {
            EventHandler<ReceivedAppSyncMessageEventArgs> evt = this.eventHandlers[EventCode.ReceivedAppSyncMessage] as EventHandler<ReceivedAppSyncMessageEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnResume(System.EventArgs e)
        {
            EventHandler<EventArgs> evt = this.eventHandlers[EventCode.Resume] as EventHandler<EventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnSpecial1Print(TextEventArgs e)
        {
            EventHandler<TextEventArgs> evt = this.eventHandlers[EventCode.Special1Print] as EventHandler<TextEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnSynchronizing(SynchronizingEventArgs e)
        {
            EventHandler<SynchronizingEventArgs> evt = this.eventHandlers[EventCode.Synchronizing] as EventHandler<SynchronizingEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }

        protected virtual void OnWriteMacro(WriteMacroEventArgs e)
        {
            EventHandler<WriteMacroEventArgs> evt = this.eventHandlers[EventCode.WriteMacro] as EventHandler<WriteMacroEventArgs>;
            if (evt != null)
            {
                evt(this, e);
            }
        }



        /// <summary>
        /// Common path for engine calls. It requires a loader and a target, looks up the catalog
        /// entry for the code, and opens a trace scope. It traces the arguments, runs the call
        /// (locally for AttachToWindow, otherwise on the target), logs the result when the method
        /// has one, and logs and rethrows any exception.
        /// </summary>
        internal object InvokeMethod(MethCode methCode, params object[] parms)
        {
            if (this.loader == null || this.target == null)
            {
                // The suffixes name each missing piece. Before any property access the message
                // reads "Basic Object has not been initialized. (loader==null) (target==null)".
                string msg  = "Basic Object has not been initialized.";
                if (this.loader == null)
                {
                    msg = msg + " (loader==null)";
                }
                if (this.target == null)
                {
                    msg = msg + " (target==null)";
                }
                NativeHelpers.ThrowApplicationError(msg);
            }
            MethodSpec methdef = ObjectModelCatalog.GetMethodDefinition(methCode);
            // The || short-circuits, so parms[0] is read only for Synchronize. Codes sent with no
            // parameters, such as Disconnect or Shutdown, never index an empty array here. For
            // Synchronize, only a first argument equal to "[]" gives false.
            using (TraceScope scope = this.loader.BeginScope(methdef.Trace, methdef.Code != MethCode.Synchronize || (string)parms[0] != "[]"))
            {
                try
                {
                    if (scope.Tracing)
                    {
                        this.loader.TraceMethodEnter(methdef, parms);
                    }
                    object rslt = null;
                    switch (methCode)
                    {
                        case MethCode.AttachToWindow:
                            // Window registration never reaches the engine, and rslt stays null.
                            this.ManageWindow((System.Windows.Window)parms[0], (FendaLin.Basic.ManageConstants)parms[1]);
                            break;
                        case MethCode.Disconnect:
                            if (scope.Tracing)
                            {
                                // The tracer's running COM object total is logged before the
                                // engine disconnects, while the count still reflects live objects.
                                this.loader.LogValue("ComObjectCount", this.loader.ComObjectTotal, false);
                            }
                            rslt = this.target.InvokeMethod(methCode, parms);
                            break;
                        case MethCode.Trace:
                            // The environment is re-logged on every Trace call so a log started
                            // later still identifies the object.
                            this.TraceEnvironment();
                            rslt = this.target.InvokeMethod(methCode, parms);
                            break;
                        default:
                            rslt = this.target.InvokeMethod(methCode, parms);
                            break;
                    }
                    // Methods whose catalog result type is Empty skip result logging even when
                    // tracing.
                    if (methdef.Result != TypeCode.Empty && scope.Tracing)
                    {
                        this.loader.LogResult(rslt);
                    }
                    return rslt;
                }
                catch (Exception err)
                {
                    this.loader.LogException(err);
                    // A bare throw keeps the original stack trace after the exception has been
                    // logged.
                    throw;
                }
            }
        }


        /// <summary>
        /// Reads a property from the map when its code has an entry, otherwise from the engine.
        /// Before Initialize, codes without an entry reach the error helper. Reads are traced under
        /// the Query category.
        /// </summary>
        internal object PropGet(PropCode propCode)
        {
            if (this.loader == null)
            {
                // Creating the loader here lets properties be read before Initialize, which then
                // reuses this loader.
                this.loader = new BasicTracer(this);
            }
            PropertySpec propdef = ObjectModelCatalog.GetPropertyDefinition(propCode);
            if (this.target == null)
            {
                if (this.properties == null || (!this.properties.ContainsKey(propCode)))
                {
                    // The message is the property's catalog name followed by " Property get is not
                    // supported.".
                    NativeHelpers.ThrowApplicationError(propdef.PropertyName + " Property get is not supported.");
                }
            }
            using (TraceScope scope = this.loader.BeginScope(TraceConstants.Query, true))
            {
                try
                {
                    if (scope.Tracing)
                    {
                        this.loader.TracePropertyEnter(propdef, false);
                    }
                    // The map is checked first. A code that kept an entry after Initialize is
                    // still served from it and never reaches the engine.
                    object rslt  = this.properties != null && this.properties.ContainsKey(propCode) ? this.properties[propCode] : this.target.GetProperty(propCode);
                    if (scope.Tracing)
                    {
                        this.loader.LogResult(rslt);
                    }
                    return rslt;
                }
                catch (Exception err)
                {
                    this.loader.LogException(err);
                    throw;
                }
            }

        }

        /// <summary>
        /// Writes a property to the map when its code has an entry, otherwise to the engine, and
        /// traces the write under the Action category. Before Initialize, codes without an entry
        /// reach the error helper.
        /// </summary>
        internal void PropSet(PropCode propCode, object newValue)
        {
            if (this.loader == null)
            {
                // Lazily created for the same reason as in PropGet, so setters work before
                // Initialize.
                this.loader = new BasicTracer(this);
            }

            PropertySpec propdef = ObjectModelCatalog.GetPropertyDefinition(propCode);

            if (this.target == null)
            {
                if (this.properties == null || (!this.properties.ContainsKey(propCode)))
                {
                    NativeHelpers.ThrowApplicationError(propdef.PropertyName + " Property set is not supported.");
                }
            }
            
            using (TraceScope scope = this.loader.BeginScope(TraceConstants.Action, true))
            {
                try
                {
                    if (scope.Tracing)
                    {
                        this.loader.TracePropertyEnter(propdef, true);
                    }

                    if (scope.Tracing)
                    {
                        this.loader.LogValue("NewValue", newValue, true);
                    }
                    
                    if (this.properties != null && properties.ContainsKey(propCode))
                    {
                        // The old value is disposed before it is replaced. Any IDisposable stored
                        // in the map is owned by this object from then on.
                        IDisposable dp = properties[propCode] as IDisposable;
                        if (dp != null)
                        {
                            dp.Dispose();
                        }
                        this.properties[propCode] = newValue;
                    }
                    else
                    {
                        // With no map entry, the value goes to the engine unchanged, with no
                        // dispose of any previous engine-side value here.
                        target.SetProperty(propCode, newValue);
                    }
                }
                catch (Exception err)
                {
                    this.loader.LogException(err);
                    throw;
                }
            }
        }

        internal void SynchronizeHeartbeat()
        {
            // Polls the engine's own Synchronized value, not the getter here. It sends an empty
            // Synchronize with null and 0 straight to the target, outside InvokeMethod, so it is
            // not traced.
            if (target != null && (bool)this.target.GetProperty(PropCode.Synchronized))
            { 
                this.target.InvokeMethod(MethCode.Synchronize, null, 0);
            }
            // Runs on every call, connected or not, so the heartbeat always processes pending
            // messages.
            Util.DoEvents();
        }

        /// <summary>
        /// Gets or sets the event depth.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int EventDepth
        {
            get
            {
                return this.eventDepth;
            }
            set
            {
                this.eventDepth = value;
            }
        }

        /// <summary>
        /// Method for subclasses and their proxies to fire events.
        /// </summary>
        /// <param name="eventCode">Indicates event to fire.</param>
        /// <param name="parms">Values for parameters.</param>
        public virtual object[] Fire(EventCode eventCode, params object[] parms)
        {
            // When there is no target, the parameters come back untouched and no handler runs.
            // Callbacks that arrive before Initialize or after Dispose are thus ignored.
            if (this.target != null)
            {
                using (new FireScope(this))
                {
                    if (eventCode == EventCode.DebugTrace)
                    {
                        // Delivered without an event definition lookup or trace scope, and the
                        // method returns null instead of the array.
                        FendaLin.Basic.Classic.TextEventArgs ev = new FendaLin.Basic.Classic.TextEventArgs((string)parms[0]);
                        this.OnDebugTrace(ev);
                        return null;
                    }
                    EventSpec eventdef = ObjectModelCatalog.GetEventDefinition(eventCode);
                    using (TraceScope scope = this.loader.BeginScope(eventdef.Trace, true))
                    {
                        try
                        {
                            if (scope.Tracing)
                            {
                                this.loader.TraceEventEnter(eventdef, parms);
                            }
                            // Events with outputs write them back into fixed slots of parms after
                            // their handlers run. The caller reads those slots from the returned
                            // array, which is the same array it passed in. A code with no case
                            // here runs no handler, and the array is still returned.
                            switch (eventCode)
                            {
                                case EventCode.Begin:
                                    this.OnBegin(new System.EventArgs());
                                    break;
                                case EventCode.DebugClear:
                                    this.OnDebugClear(new System.EventArgs());
                                    break;
                                case EventCode.DebugPrint:
                                    this.OnDebugPrint(new FendaLin.Basic.Classic.TextEventArgs((string)parms[0]));
                                    break;
                                case EventCode.DialogIdle:
                                    this.OnDialogIdle(new System.EventArgs());
                                    break;
                                case EventCode.Disconnected:
                                    this.OnDisconnected(new System.EventArgs());
                                    break;
                                case EventCode.Disconnecting:
                                    this.OnDisconnecting(new System.EventArgs());
                                    break;
                                case EventCode.DoEvents:
                                    this.OnDoEvents(new System.EventArgs());
                                    break;
                                case EventCode.End:
                                    this.OnEnd(new System.EventArgs());
                                    break;
                                case EventCode.EnterDesignMode:
                                    FendaLin.Basic.Classic.DesignModeEventArgs enterArgs = new FendaLin.Basic.Classic.DesignModeEventArgs();
                                    this.OnEnterDesignMode(enterArgs);
                                    // Cancel is boxed into parms[0], replacing the input slot,
                                    // which the constructor above does not read.
                                    parms[0] = enterArgs.Cancel;
                                    break;
                                case EventCode.ErrorAlert:
                                    this.OnErrorAlert(new System.EventArgs());
                                    break;
                                case EventCode.ErrorLog:
                                    this.OnErrorLog(new FendaLin.Basic.Classic.ErrorLogEventArgs((int)parms[0]));
                                    break;
                                case EventCode.GetAssemblyNames:
                                    FendaLin.Basic.Classic.GetAssemblyNamesEventArgs namesArgs = new FendaLin.Basic.Classic.GetAssemblyNamesEventArgs();
                                    this.OnGetAssemblyNames(namesArgs);
                                    parms[0] = namesArgs.AssemblyNames;
                                    break;
                                case EventCode.GetMacroCaption:
                                    FendaLin.Basic.Classic.GetMacroCaptionEventArgs captionArgs = new FendaLin.Basic.Classic.GetMacroCaptionEventArgs((string)parms[0]);
                                    this.OnGetMacroCaption(captionArgs);
                                    parms[0] = captionArgs.Caption;
                                    break;
                                case EventCode.HandleError:
                                    this.OnHandleError(new System.EventArgs());
                                    break;
                                case EventCode.LeaveDesignMode:
                                    FendaLin.Basic.Classic.DesignModeEventArgs leaveArgs = new FendaLin.Basic.Classic.DesignModeEventArgs();
                                    this.OnLeaveDesignMode(leaveArgs);
                                    parms[0] = leaveArgs.Cancel;
                                    break;
                                case EventCode.MacroBegin:
                                    this.OnMacroBegin(new FendaLin.Basic.Classic.MacroEventArgs((string)parms[0]));
                                    break;
                                case EventCode.MacroEnd:
                                    this.OnMacroEnd(new FendaLin.Basic.Classic.MacroEventArgs((string)parms[0]));
                                    break;
                                case EventCode.MapMacroName:
                                    FendaLin.Basic.Classic.MapMacroNameEventArgs mapArgs = new FendaLin.Basic.Classic.MapMacroNameEventArgs((string)parms[0], (string)parms[1]);
                                    this.OnMapMacroName(mapArgs);
                                    parms[1] = mapArgs.FileName;
                                    break;
                                case EventCode.ModalDialog:
                                    this.OnModalDialog(new FendaLin.Basic.Classic.ModalDialogEventArgs((bool)parms[0]));
                                    break;
                                case EventCode.NewInstance:
                                    FendaLin.Basic.Classic.NewInstanceEventArgs instanceArgs = new FendaLin.Basic.Classic.NewInstanceEventArgs((string)parms[0], (string)parms[1]);
                                    this.OnNewInstance(instanceArgs);
                                    // With no object supplied, parms[2] is left as the engine
                                    // passed it, and no COM reference is added.
                                    if (instanceArgs.Obj != null)
                                    {
                                        parms[2] = Marshal.GetIUnknownForObject(instanceArgs.Obj);
                                    }
                                    break;
                                case EventCode.OverrideModalWindowOwner:
                                    FendaLin.Basic.Classic.OverrideModalWindowOwnerEventArgs ownerArgs = new FendaLin.Basic.Classic.OverrideModalWindowOwnerEventArgs((IntPtr)parms[0]);
                                    this.OnOverrideModalWindowOwner(ownerArgs);
                                    parms[0] = ownerArgs.OwnerHandle;
                                    break;
                                case EventCode.ParseProperties:
                                    FendaLin.Basic.Classic.ParsePropertiesEventArgs parseArgs = new FendaLin.Basic.Classic.ParsePropertiesEventArgs((string)parms[0], (string)parms[1]);
                                    this.OnParseProperties(parseArgs);
                                    parms[2] = parseArgs.Cancel;
                                    break;
                                case EventCode.Pause:
                                    this.OnPause(new System.EventArgs());
                                    break;
                                case EventCode.Pending:
                                    this.OnPending(new System.EventArgs());
                                    break;
                                case EventCode.ReadMacro:
                                    FendaLin.Basic.Classic.ReadMacroEventArgs readArgs = new FendaLin.Basic.Classic.ReadMacroEventArgs((string)parms[0]);
                                    this.OnReadMacro(readArgs);
                                    parms[1] = readArgs.Code;
                                    parms[2] = readArgs.Changed;
                                    parms[3] = readArgs.Cancel;
                                    break;
                                case EventCode.ReceivedAppSyncMessage:
                                    this.OnReceivedAppSyncMessage(new FendaLin.Basic.Classic.ReceivedAppSyncMessageEventArgs((string)parms[0],
                                        (int)parms[1]));
                                    break;
                                case EventCode.Resume:
                                    this.OnResume(new System.EventArgs());
                                    break;
                                case EventCode.Special1Print:
                                    this.OnSpecial1Print(new FendaLin.Basic.Classic.TextEventArgs((string)parms[0]));
                                    break;
                                case EventCode.Synchronizing:
                                    this.OnSynchronizing(new FendaLin.Basic.Classic.SynchronizingEventArgs((string)parms[0],
                                    (int)parms[1]));
                                    break;
                                case EventCode.WriteMacro:
                                    FendaLin.Basic.Classic.WriteMacroEventArgs writeArgs = new FendaLin.Basic.Classic.WriteMacroEventArgs((string)parms[0], (string)parms[1]);
                                    this.OnWriteMacro(writeArgs);
                                    parms[2] = writeArgs.Cancel;
                                    break;
                            }
                            // Outputs are logged after the switch, so the log shows the values
                            // handlers wrote back.
                            if (scope.Tracing)
                            {
                                this.loader.LogEventOutputs(eventdef, parms);
                            }
                            // The same array instance is returned for every handled event,
                            // including those that write nothing back.
                            return parms;
                        }
                        catch (Exception err)
                        {
                            this.loader.LogException(err);
                            throw;
                        }
                    }
                }
            }
            // Reached only when there is no target; the engine's array comes back exactly as it
            // was passed.
            return parms;
        }

        /// <summary>
        /// Dispose of the resources (other than memory) used by the <see cref="BasicNoUIObj" />.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path does anything. A second call, or one re-entered from
            // Disconnect, finds disposed already set and returns.
            if (disposing && !this.disposed )
            {
                // Must set first to avoid recursion.
                this.disposed = true;
                using (new TraceScope(this.loader, true, true))
                {
                    if (this.loader != null)
                    {
                        this.loader.TraceEnter("Dispose");
                        // Shutdown runs before Disconnect so the engine is asked to stop first.
                        // Disconnect's own call back into Dispose returns at once because disposed
                        // is already true.
                        this.Shutdown();
                        this.Disconnect();
                    }
                    // Windows are released even when there is no loader, which unhooks the
                    // Disconnecting window and disposes the close timer.
                    this.ManageWindow(null, ManageConstants.None);
                    // Event codes are walked as the integers below EventCode.Max, the count of codes.
                    for (int e = 0; e < (int)EventCode.Max; ++e)
                    {
                        EventCode ev = (EventCode)e;
                        System.Delegate da = (System.Delegate)this.eventHandlers[ev];
                        if (da != null)
                        {
                            System.Delegate.Remove(da, da);
                        }
                    }
                    // The handler table, window map and target are dropped before the properties.
                    // Any remove of an event handler after this point is skipped by its null
                    // check.
                    this.eventHandlers.Clear();
                    this.eventHandlers = null;
                    this.forms_ = null;
                    this.target = null;

                    // Any value still held in the map, such as an icon set before Initialize, is
                    // disposed here.
                    this.DisposeProperties();
                    this.properties = null;
                    // Disconnect does not clear compiledTarget, so it is still set here after a
                    // successful disconnect and is disposed in its own trace scope.
                    if (this.loader != null && this.compiledTarget != null)
                    {
                        using (new TraceScope(this.loader, true, true))
                        {
                            this.loader.TraceEnter("*CU.Dispose");
                            this.compiledTarget.Dispose();
                            this.compiledTarget = null;
                        }
                    }
                }
                if (this.loader != null)
                {
                    // The loader is detached and released last, after every step above that logs
                    // through it.
                    this.loader.Detach();
                    this.loader.Release();
                    this.loader = null;
                }
            }
        }

        public System.Reflection.Assembly GetOwnerAssembly()
        {
            return ownerAssembly;
        }

        public void Dispose()
        {
            // Calls the virtual overload with true, so a subclass that overrides Dispose(bool)
            // takes part in teardown.
            this.Dispose(true);
        }
    }
}
