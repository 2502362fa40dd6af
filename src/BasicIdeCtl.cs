/*
 * Hosts a native editor window inside a WPF element tree and exposes it as a control.
 * BuildWindowCore creates a plain host window with an editor child, hands the editor handle to the
 * ControlBridge, and runs Initialize once; DestroyWindowCore, Disconnect and Dispose take it apart
 * again. Public properties go through PropGet and PropSet and public methods through InvokeMethod,
 * each of which traces the call and forwards it to the bridge. Until the editor handle exists,
 * property values live in _propertyCache, which Initialize pushes to the bridge and then empties.
 * Fire works the other way round: it turns an EventCode and a parameter array into event-args
 * objects, runs the matching On method and the host handlers kept in _handlers, and writes handler
 * results back into the same array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using forms = System.Windows.Forms;
using csi = FendaLin.Basic.Internal;
using cs = FendaLin.Basic;
using csc = FendaLin.Basic.Classic;
using cstm = FendaLin.Basic.Codes.Internal;

namespace FendaLin.Basic
	{
	/// <summary>
	/// <para>Class BasicIdeCtl.</para>
	/// </summary>
	public class BasicIdeCtl : HwndHost, IBasicNoUI, IBasicIde, IFire, csi.IOwnerAssemblyProvider
		{
		//	Member Variables

			internal static Type GetTheRealType ()
				{
				// Returns this exact class even when called for a subclass, so the property map,
				// the default-value checks and the trace output all describe BasicIdeCtl itself.
				return typeof (BasicIdeCtl);
				}

			/// <summary>
			/// Tracing and logging helper created first in the constructor. Nearly every method
			/// goes through it, Disconnect checks whether it is detached, and Dispose releases it
			/// last and sets it to null.
			/// </summary>
			private csi.BasicTracer _tracer;
			/// <summary>
			/// Bridge to the native editor. It carries property reads and writes, method calls and
			/// raw messages. Dispose destroys its handle, disposes it and sets the field to null.
			/// </summary>
			private cstm.ControlBridge _bridge;
			/// <summary>
			/// Host windows registered by ManageWindow, keyed by one ManageConstants bit each. The
			/// On methods look here to retitle, close, restore or pump messages for the window
			/// stored under their category. Dispose sets the field to null.
			/// </summary>
			internal Dictionary<ManageConstants, Window> forms_ = new Dictionary<ManageConstants, Window> ();
			/// <summary>
			/// Retry timer that exists only while a window is registered under
			/// ManageConstants.Disconnecting. Form_Closing starts it when Shutdown asks for a
			/// retry, and Timer_Tick stops it again.
			/// </summary>
			private System.Windows.Forms.Timer? _closeTimer;
			/// <summary>
			/// Maps property codes to values while there is no editor handle. The constructor fills
			/// it, ApplyPropertyCache empties it, and SavePropertyCache can fill it again. PropGet
			/// and PropSet use an entry whenever one exists, and the cache owns disposable values:
			/// it disposes a value when replacing it or clearing the table.
			/// </summary>
			private Hashtable? _propertyCache;
			/// <summary>
			/// Set only in design mode, by Initialize. It tells OnHandleDestroyed to copy the
			/// current property values back into the cache once before the window goes away.
			/// </summary>
			private bool _savePropertyCache;
			/// <summary>
			/// Makes Initialize run only once per instance, however often WPF rebuilds the window.
			/// </summary>
			private bool _initialized;
			/// <summary>
			/// Gate for Fire. It becomes true only outside design mode, once Initialize has
			/// connected the bridge, and Dispose clears it. While it is true, losing the window
			/// handle makes OnHandleDestroyed show a usage error.
			/// </summary>
			private bool _active;
			/// <summary>
			/// Guards Dispose(bool) so that its teardown runs only the first time it is called with
			/// disposing true.
			/// </summary>
			private bool _disposed;
			/// <summary>
			/// Maps each EventCode to the combined delegate for that event. Every add and remove
			/// accessor writes here, and every On method reads from here.
			/// </summary>
			private Hashtable _handlers = new Hashtable ();
			/// <summary>
			/// Value passed to the tracer when window icons are prepared outside design mode. It is
			/// set only through the Secret property.
			/// </summary>
			private Guid _secret;
			/// <summary>
			/// The host window is the handle returned to WPF. The editor window is its child, and
			/// whether the editor handle is non-zero decides the Created state that PropGet,
			/// PropSet and Trace check.
			/// </summary>
			private IntPtr _hostHandle;
			private IntPtr _editorHandle;
			/// <summary>
			/// Plain storage behind the EventDepth property. Nothing else in this class reads or
			/// writes it.
			/// </summary>
			private int _eventDepth;

		//	Constructor

			/// <summary>
			/// <para>Method BasicIdeCtl.</para>
			/// </summary>
			public BasicIdeCtl ()
				{
				// The tracer is created before the bridge because the bridge constructor takes it.
				_tracer = new csi.BasicTracer (this);

				_bridge = new cstm.ControlBridge (_tracer, this);

				// Property values start out in this map. Until the editor window exists, only
				// properties with an entry here can be read or written through PropGet and
				// PropSet.
				_propertyCache = csi.ObjectModelCatalog.BuildPropertyMap (GetTheRealType ());
				}

		//	Methods

			//	Method BuildWindowCore

			/// <summary>
			/// <para>Method BasicIdeCtl.BuildWindowCore.</para>
			/// </summary>
			/// <param name="hwndParent"></param>
			/// <returns></returns>
			protected override HandleRef BuildWindowCore (HandleRef hwndParent)
				{
				// The file version check runs only at run time, never inside a designer.
				if (!InDesignMode)
					{
					_tracer.CheckFileVersion ();
					}

				// Creates the plain host window as a child of the WPF parent, with control id 2
				// and the element's current actual size. The editor is created inside it, and WPF
				// receives this host handle as the hosted window.
				_hostHandle = csi.NativeHelpers.CreateWindowEx
					(
						0,
						"static",
						"",
						0x40000000,
						0,
						0,
						(int) ActualWidth,
						(int) ActualHeight,
						hwndParent.Handle,
						new IntPtr (2),
						IntPtr.Zero,
						IntPtr.Zero
					);

				// Base style bits for the editor window. The checks below add one more bit each
				// for Visible, for any border style other than None, and for design mode.
				int style = 0x40002000;

				// Visible and BorderStyle are read through PropGet before _editorHandle is set. At
				// this point they can only be answered from _propertyCache, and without a cache
				// entry PropGet rejects the read.
				if (Visible)
					{
					style |= 0x10000000;
					}

				if (BorderStyle != forms.BorderStyle.None)
					{
					style |= 0x00800000;
					}

				if (InDesignMode)
					{
					style |= 0x00008000;
					}

				// The icon preparation, the editor creation and the icon reset all happen while
				// the tracer's shared SyncRoot is held, so no other holder of that lock runs in
				// between.
				lock (csi.BasicTracer.SyncRoot)
					{
					// Hands the icon mode and key to the tracer before CreateWindowEx runs.
					// FinishWindowCreation resets them to mode 0 right afterwards.
					PrepareWindowIcons ();

					// Creates the editor window class as a child of the host, with control id 1.
					// It uses the element's Width and Height, while the host used ActualWidth and
					// ActualHeight. OnWindowPositionChanged later sizes both to the layout box.
					_editorHandle = csi.NativeHelpers.CreateWindowEx
						(
							0,
							"FendaLinBasicEditor.10",
							"",
							style,
							0,
							0,
							(int) Width,
							(int) Height,
							_hostHandle,
							new IntPtr (1),
							IntPtr.Zero,
							IntPtr.Zero
							);

					// Receives the host handle, not the editor handle. The message it posts is
					// therefore handled by this control's WndProc.
					FinishWindowCreation (_hostHandle);
					}

				// The bridge receives the editor handle only after the lock is released. It also
				// learns whether it runs in a designer.
				_bridge.SetHandle (_editorHandle, InDesignMode);

				// On the first build this connects the bridge, moves cached properties over and,
				// at run time, activates events. On later rebuilds it does nothing because
				// _initialized is already set.
				Initialize ();

				// This handler is attached after initialization, once however often the window
				// is rebuilt.
				GotKeyboardFocus -= OnGotKeyboardFocus;
				GotKeyboardFocus += OnGotKeyboardFocus;

				// WPF positions the host window. The editor follows through
				// OnWindowPositionChanged.
				return new HandleRef (this, _hostHandle);
				}

			//	Method OnGotFocus

			/// <summary>
			/// <para>Method BasicIdeCtl.OnGotFocus.</para>
			/// </summary>
			/// <param name="e">The value.</param>
			protected override void OnGotFocus (RoutedEventArgs e)
				{
				base.OnGotFocus (e);

				// Focus is moved after the current input processing finishes: first WPF keyboard
				// focus to this element, then native focus to the editor window, so both agree on
				// where keys go.
				Dispatcher.BeginInvoke (() =>
					{
					System.Windows.Input.Keyboard.Focus (this);
					NativeMethods.SetFocus (_editorHandle);
					}
				);
				}

			//	Method OnGotKeyboardFocus

			/// <summary>
			/// <para>Method BasicIdeCtl.OnGotKeyboardFocus.</para>
			/// </summary>
			/// <param name="sender">The value.</param>
			/// <param name="e">The event parameters.</param>
			private void OnGotKeyboardFocus (object? sender, RoutedEventArgs e)
				{
				// Runs on every keyboard-focus arrival once BuildWindowCore has attached it. It
				// moves native focus into the editor so typed keys reach the native window instead
				// of stopping at the host.
				System.Windows.Input.Keyboard.Focus (this);
				NativeMethods.SetFocus (_editorHandle);
				}

			//	Method WndProc

			/// <summary>
			/// <para>Method BasicIdeCtl.WndProc.</para>
			/// </summary>
			/// <param name="hwnd">The value.</param>
			/// <param name="msg">The value.</param>
			/// <param name="wParam">The value.</param>
			/// <param name="lParam">The value.</param>
			/// <param name="handled">The value.</param>
			/// <returns></returns>
			protected override IntPtr WndProc (IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
				{
				// Messages not listed here leave handled false and return zero, so HwndHost
				// processes them normally. The design-mode cases hand input to the designer
				// instead of the editor.
				switch (msg)
					{
					// Message 10 is marked handled and forwarded to the bridge as message 1445
					// with the same wParam. The lParam is not passed on, and the result is zero.
					case 10:
						handled = true;
						_bridge.SendMessage (1445, wParam);
						break;

					// In a designer the host reports HTTRANSPARENT for hit tests, so mouse clicks
					// fall through to the design surface beneath it.
					case NativeMethods.WM_NCHITTEST:
						if (InDesignMode)
							{
							handled = true;
							return new IntPtr (NativeMethods.HTTRANSPARENT);
							}

						break;

					// In a designer these mouse messages are swallowed so the editor never reacts
					// to them. At run time they pass on unhandled.
					case NativeMethods.WM_MOUSEMOVE:
					case NativeMethods.WM_LBUTTONDOWN:
					case NativeMethods.WM_LBUTTONUP:
					case NativeMethods.WM_LBUTTONDBLCLK:
					case NativeMethods.WM_RBUTTONDOWN:
					case NativeMethods.WM_RBUTTONUP:
					case NativeMethods.WM_RBUTTONDBLCLK:
					case NativeMethods.WM_MBUTTONDOWN:
					case NativeMethods.WM_MBUTTONUP:
						if (InDesignMode)
							{
							handled = true;
							}

						break;

					case NativeMethods.WM_KEYDOWN:
					case NativeMethods.WM_KEYUP:
						// Only the low byte of wParam is compared. For example, a wParam of 0x0109
						// is treated as key code 0x09.
						int vk = wParam.ToInt32 () & 0xff;

						switch (vk)
							{
							// Tab and the four arrow keys go straight to the editor, and the
							// editor's result is returned as the message result. All other keys
							// fall through unhandled.
							case NativeMethods.VK_TAB:
							case NativeMethods.VK_LEFT:
							case NativeMethods.VK_UP:
							case NativeMethods.VK_RIGHT:
							case NativeMethods.VK_DOWN:
								handled = true;
								return _bridge.SendMessage (msg, wParam, lParam);
							}

						break;

					// WM_SETFOCUS is always handled here. If WPF focus is not already inside this
					// element it is claimed first, and then keyboard and native focus are pointed
					// at the editor.
					case NativeMethods.WM_SETFOCUS:
						handled = true;

						if (!HasFocusWithinCore ())
							{
							base.Focus ();
							}

						System.Windows.Input.Keyboard.Focus (this);
						NativeMethods.SetFocus (_editorHandle);
						break;

					// This is the message FinishWindowCreation posts to the host after creation.
					// It arrives once the message loop runs, and then the host menu is merged.
					case 1513:
						NegotiateMenu (true);
						break;
					}

				return IntPtr.Zero;
				}

			//	Method HitTestCore

			/// <summary>
			/// <para>Method BasicIdeCtl.HitTestCore.</para>
			/// </summary>
			/// <param name="hitTestParameters">The value.</param>
			/// <returns></returns>
			protected override System.Windows.Media.GeometryHitTestResult? HitTestCore (System.Windows.Media.GeometryHitTestParameters hitTestParameters)
				{
				// In a designer the hit test result is discarded, so WPF treats the control as not
				// hit and the designer gets the point instead.
				System.Windows.Media.GeometryHitTestResult? result = base.HitTestCore (hitTestParameters);

				if (InDesignMode)
					{
					result = null;
					}

				return result;
				}

			//	Method DestroyWindowCore

			/// <summary>
			/// <para>Method BasicIdeCtl.DestroyWindowCore.</para>
			/// </summary>
			/// <param name="hwnd">The value.</param>
			protected override void DestroyWindowCore (HandleRef hwnd)
				{
				// OnHandleDestroyed runs before the native window goes away, so SavePropertyCache
				// can still read values through the bridge.
				OnHandleDestroyed ();

				csi.NativeHelpers.DestroyWindow (hwnd.Handle);

				// Only destroying the host clears both handles. Created then reports false, and
				// PropGet and PropSet go back to requiring a cache entry.
				if (hwnd.Handle == _hostHandle)
					{
					_editorHandle = IntPtr.Zero;
					_hostHandle = IntPtr.Zero;
					}
				}

			//	Method TabIntoCore

			/// <summary>
			/// <para>Method BasicIdeCtl.TabIntoCore.</para>
			/// </summary>
			/// <param name="request">The value.</param>
			/// <returns></returns>
			protected override bool TabIntoCore (System.Windows.Input.TraversalRequest request)
				{
				// Tabbing into the control always succeeds. It just focuses the element, and
				// WndProc and the focus handlers then pass native focus to the editor.
				Focus ();
				return true;
				}

			//	Method TranslateCharCore

			/// <summary>
			/// <para>Method BasicIdeCtl.TranslateCharCore.</para>
			/// </summary>
			/// <param name="msg">The value.</param>
			/// <param name="modifiers">The value.</param>
			/// <returns></returns>
			protected override bool TranslateCharCore (ref MSG msg, System.Windows.Input.ModifierKeys modifiers)
				{
				const System.Windows.Input.ModifierKeys allowedModifiers = System.Windows.Input.ModifierKeys.Shift;

				// Only an unmodified character or one with Shift is forwarded. With Ctrl+Shift,
				// for example, the Control bit survives the mask and the base class handles the
				// character instead.
				if ((modifiers & ~allowedModifiers) != 0)
					{
					return base.TranslateCharCore (ref msg, modifiers);
					}

				// The character message is sent to the editor unchanged, and returning true stops
				// WPF from processing it further.
				_bridge.SendMessage (msg.message, msg.wParam, msg.lParam);

				return true;
				}

			//	Method TranslateAcceleratorCore

			/// <summary>
			/// <para>Method BasicIdeCtl.TranslateAcceleratorCore.</para>
			/// </summary>
			/// <param name="msg">The value.</param>
			/// <param name="modifiers">The value.</param>
			/// <returns></returns>
			protected override bool TranslateAcceleratorCore (ref MSG msg, System.Windows.Input.ModifierKeys modifiers)
				{
				// Handles Tab and the arrow keys ahead of WPF's own focus navigation, which would
				// otherwise take those keys away from the editor.
				bool translated = false;

				switch (msg.message)
					{
					case NativeMethods.WM_KEYDOWN:
					case NativeMethods.WM_KEYUP:
						// Here the whole wParam is compared, not just its low byte as in WndProc.
						int keyCode = msg.wParam.ToInt32 ();

						switch (keyCode)
							{
							case NativeMethods.VK_TAB:

								// Tab is always claimed. The key message itself goes to the editor
								// first, and key-down also gets a matching character message.
								translated = true;

								_bridge.SendMessage (msg.message, msg.wParam, msg.lParam);


								// Tab and Shift-Tab have to be passed through with a follow up WM_CHAR.
								if (msg.message == NativeMethods.WM_KEYDOWN)
									{
									int lParam = msg.lParam.ToInt32 ();

									// The mask keeps bits 0 to 24 of the key message's lParam, and
									// the next line puts the low three ModifierKeys bits into bits
									// 29 to 31. For example, lParam 0x000F0001 with Shift (value
									// 4) becomes 0x000F0001 | (4 << 29) = 0x800F0001.
									lParam &= 0x1ffffff;
									lParam |= ((int) modifiers & 0x7) << 29;

									// The synthesized character carries the Tab key code as its
									// character, so the editor receives both the key event and the
									// typed tab.
									_bridge.SendMessage (NativeMethods.WM_CHAR, msg.wParam, new IntPtr (lParam));
									}

								break;

							// Arrow keys are forwarded as they are, with no character message.
							case NativeMethods.VK_LEFT:
							case NativeMethods.VK_UP:
							case NativeMethods.VK_RIGHT:
							case NativeMethods.VK_DOWN:
								translated = true;
								_bridge.SendMessage (msg.message, msg.wParam, msg.lParam);
								break;
							}

						break;
					}

				// Keys that were not claimed, and every message that is not a key message, go to
				// the base class.
				if (translated)
					{
					return true;
					}

				return base.TranslateAcceleratorCore (ref msg, modifiers);
				}

			//	Method OnWindowPositionChanged

			/// <summary>
			/// <para>Method BasicIdeCtl.OnWindowPositionChanged.</para>
			/// </summary>
			/// <param name="rcBoundingBox">The value.</param>
			protected override void OnWindowPositionChanged (Rect rcBoundingBox)
				{
				// The WPF layout box is in double coordinates and is rounded to the nearest whole
				// value before the native windows are moved.
				base.OnWindowPositionChanged (rcBoundingBox);

				// Adding 0.5 before the truncating cast rounds positive values. For example, 10.6
				// becomes 11 and 10.4 becomes 10.
				int x = (int) (rcBoundingBox.Left + 0.5);
				int y = (int) (rcBoundingBox.Top + 0.5);
				int cx = (int) (rcBoundingBox.Width + 0.5);
				int cy = (int) (rcBoundingBox.Height + 0.5);
				// The host takes the layout position inside its parent. The editor fills the host
				// from its top-left corner at the same width and height.
				csi.NativeHelpers.MoveWindow (_hostHandle, x, y, cx, cy, 0);
				csi.NativeHelpers.MoveWindow (_editorHandle, 0, 0, cx, cy, 1);
				}

			//	Method ClearPropertyCache

			/// <summary>
			/// <para>Method BasicIdeCtl.ClearPropertyCache.</para>
			/// </summary>
			private void ClearPropertyCache ()
				{
				// Values that implement IDisposable are disposed before the table is emptied,
				// because the cache owns them. Nothing happens if the cache is null.
				if (_propertyCache != null)
					{
					foreach (Object value in _propertyCache.Values)
						{
						IDisposable? disposable = value as IDisposable;

						if (disposable != null)
							{
							disposable.Dispose ();
							}
						}

					_propertyCache.Clear ();
					}
				}

			//	Method CachePropertyValue

			/// <summary>
			/// <para>Method BasicIdeCtl.CachePropertyValue.</para>
			/// </summary>
			/// <param name="propdef">The value.</param>
			/// <param name="parms">The value.</param>
			/// <returns></returns>
			private bool CachePropertyValue (csi.PropertySpec propdef, object[] parms)
				{
				// Callback for ObjectModelCatalog.ForEachProperty. It copies the bridge's current
				// value for each property that has a default value for this class.
				if (propdef.HasDefaultValue (GetTheRealType ()))
					{
					object value = _bridge.GetProperty (propdef.Code);

					// Hashtable.Add throws if the code is already present, so this relies on
					// ApplyPropertyCache having emptied the cache first.
					_propertyCache!.Add (propdef.Code, value);
					}

				// Returns true for every property, whether or not it was cached.
				return true;
				}

			//	Method SavePropertyCache

			/// <summary>
			/// <para>Method BasicIdeCtl.SavePropertyCache.</para>
			/// </summary>
			private void SavePropertyCache ()
				{
				// Takes a snapshot of the properties that have defaults so they survive while
				// there is no window. OnHandleDestroyed calls it in design mode while the bridge
				// can still answer.
				if (_tracer != null && _propertyCache != null)
					{
					csi.ObjectModelCatalog.ForEachProperty (CachePropertyValue, Array.Empty<object> ());
					}
				}

			//	Method ApplyCachedProperty

			/// <summary>
			/// <para>Method BasicIdeCtl.ApplyCachedProperty.</para>
			/// </summary>
			/// <param name="propdef">The value.</param>
			/// <param name="parms">The value.</param>
			/// <returns></returns>
			private bool ApplyCachedProperty (csi.PropertySpec propdef, object[] parms)
				{
				// Callback for ForEachProperty that pushes one cached value to the bridge and logs
				// it. It takes the same default-value filter that CachePropertyValue uses.
				if (propdef.HasDefaultValue (GetTheRealType ()))
					{
					// A Hashtable lookup for a missing key gives null, so a property with no cache
					// entry is set to null on the bridge.
					object? value = _propertyCache![propdef.Code];

					_bridge.SetProperty (propdef.Code, value);
					_tracer.LogInfo (propdef.PropertyName, value!, true);
					}

				return true;
				}

			//	Method ApplyPropertyCache

			/// <summary>
			/// <para>Method BasicIdeCtl.ApplyPropertyCache.</para>
			/// </summary>
			private void ApplyPropertyCache ()
				{
				// Runs once, from Initialize. It moves every cached value into the bridge, then
				// empties the cache so later reads and writes go to the bridge.
				if (_tracer != null && _propertyCache != null)
					{
					// Message 1441 is sent with lParam 1 before the updates and again with no
					// arguments afterwards. Initialize uses the same pair around
					// AttachToParentWindow.
					_bridge.SendMessage (1441, IntPtr.Zero, new IntPtr (1));

					csi.ObjectModelCatalog.ForEachProperty (ApplyCachedProperty, Array.Empty<object> ());

					_bridge.SendMessage (1441);

					// Emptying the cache is what routes later PropGet and PropSet calls to the
					// bridge. Any entry still present would keep answering from the cache instead.
					ClearPropertyCache ();
					}
				}

			//	Method TraceEnvironment

			/// <summary>
			/// <para>Method BasicIdeCtl.TraceEnvironment.</para>
			/// </summary>
			private void TraceEnvironment ()
				{
				// Writes the type, assembly, native library version string, thread and AppDomain
				// details to the trace. Initialize calls it, and so does every Trace method call.
				_tracer.LogInfo ("*Type", GetTheRealType ().ToString (), false);
				_tracer.LogInfo ("*Assembly", GetTheRealType ().Assembly.FullName!, false);

				string? version = _bridge.GetString (1368);

				_tracer.LogInfo ("*DllVersion", version, false);
				_tracer.LogInfo ("*ThreadId", Thread.CurrentThread.ManagedThreadId, false);
				_tracer.LogInfo ("*DomainId", AppDomain.CurrentDomain.Id, false);
				_tracer.LogInfo ("*DomainName", AppDomain.CurrentDomain.FriendlyName!, false);
				}

			//	Method FindLogicalChild

			/// <summary>
			/// <para>Method BasicIdeCtl.FindLogicalChild.</para>
			/// </summary>
			/// <param name="parent">The value.</param>
			/// <param name="type">The value.</param>
			/// <returns></returns>
			private object? FindLogicalChild (FrameworkElement parent, Type type)
				{
				// Searches only the direct logical children and returns the first one whose
				// runtime type is exactly the given type. A subclass of Grid or Menu is not
				// matched, and null means no match.
				foreach (var child in LogicalTreeHelper.GetChildren (parent))
					{
					var childType = child.GetType ();

					if (childType == type)
						{
						return child;
						}
					}

				return null;
				}

			//	Method AttachToParentWindow

			/// <summary>
			/// <para>Method BasicIdeCtl.AttachToParentWindow.</para>
			/// </summary>
			private void AttachToParentWindow ()
				{
				// Registers the containing WPF Window for every managed category, going through
				// AttachToWindow and therefore InvokeMethod. Nothing happens if the control is not
				// inside a Window yet.
				var win = Window.GetWindow (this);

				if (win != null)
					{
					AttachToWindow (win, ManageConstants.All);
					}
				}

			//	Method Initialize

			/// <summary>
			/// <para>Method BasicIdeCtl.Initialize.</para>
			/// </summary>
			private void Initialize ()
				{
				// Whatever the outcome, the flag is set first, so a later BuildWindowCore never
				// runs this body again.
				if (!_initialized)
					{
					_initialized = true;

					if (InDesignMode)
						{
						// In a designer the license status is read and passed to the tracer
						// together with a zero handle.
						uint status = csi.FendaLinLicense.GetLicenseStatus ();

						_tracer.HandleOwnerResult (IntPtr.Zero, status);
						}

					_tracer.ConnectPipe ();

					// The environment trace and the cached-property transfer run inside one trace
					// scope.
					using (new csi.TraceScope (_tracer, true, true))
						{
						_tracer.TraceEnter ("*Initialize");

						TraceEnvironment ();

						ApplyPropertyCache ();
						}

					// Events and the bridge connection are switched on only at run time. In a
					// designer the control stays inactive, so Fire ignores every event.
					if (!InDesignMode)
						{
						// Set before the bridge connects, so events the bridge raises during
						// connection already reach the handlers.
						_active = true;

						// Menu negotiation is deferred here. The posted creation message later
						// triggers the actual merge through NegotiateMenu.
						_bridge.DeferNegotiateMenus ();

						_bridge.EnsureHandle ();
						_bridge.Connect (true);
						_bridge.UpdateFileMenu ();

						// If no font was set by cache or by the host, the editor gets a default
						// 10-point Courier New.
						if (_bridge.GetFont () == null)
							{
							_bridge.SetFont (new Font ("Courier New", 10f));
							}

						_bridge.SendMessage (1441, IntPtr.Zero, new IntPtr (1));

						// Attaching the parent window happens between the same 1441 message pair
						// used by ApplyPropertyCache.
						AttachToParentWindow ();

						_bridge.SendMessage (1441);
						}
					else
						{
						// In a designer the values read while designing are kept for the next
						// build. OnHandleDestroyed copies them back into the cache.
						_savePropertyCache = true;
						}
					}
				}

			//	Method PrepareWindowIcons

			/// <summary>
			/// <para>Method BasicIdeCtl.PrepareWindowIcons.</para>
			/// </summary>
			private void PrepareWindowIcons ()
				{
				// Icon mode 1 with an empty Guid in a designer, or mode 3 with the Secret value at
				// run time. FinishWindowCreation puts mode 0 back after the editor exists.
				_tracer.SetWindowIcons (InDesignMode ? 1 : 3, InDesignMode ? new Guid () : _secret);
				}

			//	Method FinishWindowCreation

			/// <summary>
			/// <para>Method BasicIdeCtl.FinishWindowCreation.</para>
			/// </summary>
			/// <param name="hwnd">The value.</param>
			private void FinishWindowCreation (IntPtr hwnd)
				{
				// Resets the icon settings chosen by PrepareWindowIcons. At run time it also
				// connects the bridge and posts the creation message to the host handle passed in.
				_tracer.SetWindowIcons (0, new Guid ());

				if (!InDesignMode)
					{
					_bridge.Connect (true);
					// With false, NegotiateMenu does nothing. Only the posted message's true call
					// merges menus.
					NegotiateMenu (false);
					// PostMessageW queues the message instead of running it now, so the merge
					// happens after BuildWindowCore returns and WPF has placed the host in its
					// window.
					NativeMethods.PostMessageW (hwnd, 1513, IntPtr.Zero, IntPtr.Zero);
					}
				}

			//	Method OnHandleDestroyed

			/// <summary>
			/// <para>Method BasicIdeCtl.OnHandleDestroyed.</para>
			/// </summary>
			private void OnHandleDestroyed ()
				{
				// The control is still active when its handle goes away if neither Disconnect nor
				// Dispose has run, because Dispose clears _active. When tracing is enabled the
				// host then sees a modal usage error.
				if (_active && _tracer != null && _tracer.IsEnabled ())
					{
					System.Windows.Forms.MessageBox.Show
						 (
						 "Handle destroyed before Disconnect has been called.",
						 "BasicIdeCtl: Application Usage Error",
						 MessageBoxButtons.OK,
						 forms.MessageBoxIcon.Error
						 );
					}

				// Runs the design-mode snapshot at most once per Initialize, because the flag is
				// cleared right afterwards.
				if (_savePropertyCache)
					{
					SavePropertyCache ();
					_savePropertyCache = false;
					}

				// The bridge is told its window is going away. The false argument is the same one
				// Dispose passes.
				if (_bridge != null)
					{
					_bridge.DestroyHandle (false);
					}
				}

			//	Method InDesignMode

			/// <summary>
			/// <para>Method BasicIdeCtl.InDesignMode.</para>
			/// </summary>
			/// <returns></returns>
			private bool InDesignMode => System.ComponentModel.DesignerProperties.GetIsInDesignMode (this);

			//	Method Created

			/// <summary>
			/// <para>Method BasicIdeCtl.Created.</para>
			/// </summary>
			/// <returns></returns>
			private bool Created => _editorHandle != IntPtr.Zero;

			//	Method NegotiateMenu

			/// <summary>
			/// <para>Method BasicIdeCtl.NegotiateMenu.</para>
			/// </summary>
			/// <param name="merge">The value.</param>
			private void NegotiateMenu (bool merge)
				{
				// A merge happens only when the hosting Window is top-level (it has no parent),
				// when the bridge's NegotiateMenus property is true, and when the Window's first
				// direct Grid child holds a Menu marked IsMainMenu.
				if (merge)
					{
					var win = Window.GetWindow (this);

					if ((win is not null)
						&& (win.Parent is null)
						&& ((bool) _bridge.GetProperty (PropCode.NegotiateMenus)))
						{
						// Only the direct Grid child of the Window and its direct Menu child are
						// searched. A menu nested deeper is not found.
						var root = FindLogicalChild (win!, typeof (System.Windows.Controls.Grid));

						if (root is System.Windows.Controls.Grid grid)
							{
							var menu = FindLogicalChild (grid, typeof (System.Windows.Controls.Menu));

							if (menu is System.Windows.Controls.Menu hostMenu)
								{
								if (hostMenu.IsMainMenu)
									{
									// The merged menu always shows File Exit. MergeMenu also
									// attaches the click, popup and select handlers to the merged
									// items.
									MergeMenu (hostMenu, true);
									}
								}
							}
						}
					}
				}

			#region "Events"

			/// <summary>
			/// <para>Event BasicIdeCtl.ActiveSheetChange.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Sheet")]
			[System.ComponentModel.DescriptionAttribute ("The active sheet changed.")]
			public event EventHandler<System.EventArgs>? ActiveSheetChange
				{
				add
					{
					// A missing key reads as null, and Delegate.Combine with null returns the
					// added handler, so the first subscription just stores it. The same pattern is
					// repeated for every event below.
					_handlers [EventCode.ActiveSheetChange] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.ActiveSheetChange] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					// Dispose sets _handlers to null, so removal after disposal is silently
					// skipped.
					if (_handlers is not null)
						{
						_handlers [EventCode.ActiveSheetChange] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.ActiveSheetChange] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.AdjustReturnType.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Browser")]
			[System.ComponentModel.DescriptionAttribute ("Adjust the return type text for a method.")]
			public event EventHandler<csc.AdjustReturnTypeEventArgs>? AdjustReturnType
				{
				add
					{
					_handlers [EventCode.AdjustReturnType] = (EventHandler<csc.AdjustReturnTypeEventArgs>)Delegate.Combine (_handlers [EventCode.AdjustReturnType] as EventHandler<csc.AdjustReturnTypeEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.AdjustReturnType] = (EventHandler<csc.AdjustReturnTypeEventArgs>)Delegate.Remove (_handlers [EventCode.AdjustReturnType] as EventHandler<csc.AdjustReturnTypeEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.Begin.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("Execution is beginning.")]
			public event EventHandler<System.EventArgs>? Begin
				{
				add
					{
					_handlers [EventCode.Begin] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.Begin] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.Begin] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.Begin] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.CaptionChange.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("IDE")]
			[System.ComponentModel.DescriptionAttribute ("Macro/module text or caption has changed.")]
			public event EventHandler<System.EventArgs>? CaptionChange
				{
				add
					{
					_handlers [EventCode.CaptionChange] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.CaptionChange] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.CaptionChange] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.CaptionChange] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.Change.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("IDE")]
			[System.ComponentModel.DescriptionAttribute ("Macro/module text or caption has changed.")]
			public event EventHandler<System.EventArgs>? Change
				{
				add
					{
					_handlers [EventCode.Change] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.Change] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.Change] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.Change] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.CloseSheet_.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Sheet")]
			[System.ComponentModel.DescriptionAttribute ("A sheet is being closed.")]
			public event EventHandler<csc.CloseSheetEventArgs>? CloseSheet_
				{
				add
					{
					// This event is stored under EventCode.CloseSheet, the same code Fire and
					// OnCloseSheet use. The trailing underscore keeps its name apart from the
					// CloseSheet method.
					_handlers [EventCode.CloseSheet] = (EventHandler<csc.CloseSheetEventArgs>)Delegate.Combine (_handlers [EventCode.CloseSheet] as EventHandler<csc.CloseSheetEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.CloseSheet] = (EventHandler<csc.CloseSheetEventArgs>)Delegate.Remove (_handlers [EventCode.CloseSheet] as EventHandler<csc.CloseSheetEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.DebugClear.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("Clear the window where Debug.Print prints.")]
			public event EventHandler<System.EventArgs>? DebugClear
				{
				add
					{
					_handlers [EventCode.DebugClear] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.DebugClear] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.DebugClear] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.DebugClear] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.DebugPrint.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("Debug.Print instruction text to be printed.")]
			public event EventHandler<csc.TextEventArgs>? DebugPrint
				{
				add
					{
					_handlers [EventCode.DebugPrint] = (EventHandler<csc.TextEventArgs>)Delegate.Combine (_handlers [EventCode.DebugPrint] as EventHandler<csc.TextEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.DebugPrint] = (EventHandler<csc.TextEventArgs>)Delegate.Remove (_handlers [EventCode.DebugPrint] as EventHandler<csc.TextEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.DebugTrace.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Trace")]
			[System.ComponentModel.DescriptionAttribute ("The trace text to be printed.")]
			public event EventHandler<csc.TextEventArgs>? DebugTrace
				{
				add
					{
					_handlers [EventCode.DebugTrace] = (EventHandler<csc.TextEventArgs>)Delegate.Combine (_handlers [EventCode.DebugTrace] as EventHandler<csc.TextEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.DebugTrace] = (EventHandler<csc.TextEventArgs>)Delegate.Remove (_handlers [EventCode.DebugTrace] as EventHandler<csc.TextEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.DialogIdle.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("Do dialog idle processing.")]
			public event EventHandler<System.EventArgs>? DialogIdle
				{
				add
					{
					_handlers [EventCode.DialogIdle] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.DialogIdle] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.DialogIdle] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.DialogIdle] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.Disconnected.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("Disconnect has been called successfully.")]
			public event EventHandler<System.EventArgs>? Disconnected
				{
				add
					{
					_handlers [EventCode.Disconnected] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.Disconnected] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.Disconnected] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.Disconnected] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.Disconnecting.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("Disconnect is being called.")]
			public event EventHandler<System.EventArgs>? Disconnecting
				{
				add
					{
					_handlers [EventCode.Disconnecting] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.Disconnecting] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.Disconnecting] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.Disconnecting] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.DoEvents.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("Call Application.DoEvents.")]
			public event EventHandler<System.EventArgs>? DoEvents
				{
				add
					{
					_handlers [EventCode.DoEvents] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.DoEvents] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.DoEvents] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.DoEvents] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.End.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("Execution is ending.")]
			public event EventHandler<System.EventArgs>? End
				{
				add
					{
					_handlers [EventCode.End] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.End] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.End] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.End] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.EnterDesignMode.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Design")]
			[System.ComponentModel.DescriptionAttribute ("Enter design mode.")]
			public event EventHandler<csc.DesignModeEventArgs>? EnterDesignMode
				{
				add
					{
					_handlers [EventCode.EnterDesignMode] = (EventHandler<csc.DesignModeEventArgs>)Delegate.Combine (_handlers [EventCode.EnterDesignMode] as EventHandler<csc.DesignModeEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.EnterDesignMode] = (EventHandler<csc.DesignModeEventArgs>)Delegate.Remove (_handlers [EventCode.EnterDesignMode] as EventHandler<csc.DesignModeEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.ErrorAlert.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Error")]
			[System.ComponentModel.DescriptionAttribute ("A syntax or run-time error has occurred.")]
			public event EventHandler<System.EventArgs>? ErrorAlert
				{
				add
					{
					_handlers [EventCode.ErrorAlert] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.ErrorAlert] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.ErrorAlert] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.ErrorAlert] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.ErrorLog.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Error")]
			[System.ComponentModel.DescriptionAttribute ("A syntax error has occurred.")]
			public event EventHandler<csc.ErrorLogEventArgs>? ErrorLog
				{
				add
					{
					_handlers [EventCode.ErrorLog] = (EventHandler<csc.ErrorLogEventArgs>)Delegate.Combine (_handlers [EventCode.ErrorLog] as EventHandler<csc.ErrorLogEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.ErrorLog] = (EventHandler<csc.ErrorLogEventArgs>)Delegate.Remove (_handlers [EventCode.ErrorLog] as EventHandler<csc.ErrorLogEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.FileExit.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("IDE")]
			[System.ComponentModel.DescriptionAttribute ("The Exit item in the File menu was selected.")]
			public event EventHandler<System.EventArgs>? FileExit
				{
				add
					{
					_handlers [EventCode.FileExit] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.FileExit] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.FileExit] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.FileExit] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.FileMRUChange.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("IDE")]
			[System.ComponentModel.DescriptionAttribute ("File menu's MRU list has changed.")]
			public event EventHandler<System.EventArgs>? FileMRUChange
				{
				add
					{
					_handlers [EventCode.FileMRUChange] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.FileMRUChange] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.FileMRUChange] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.FileMRUChange] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.FontChanged.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("IDE")]
			[System.ComponentModel.DescriptionAttribute ("Font changed.")]
			public event EventHandler<System.EventArgs>? FontChanged
				{
				add
					{
					_handlers [EventCode.FontChanged] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.FontChanged] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.FontChanged] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.FontChanged] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.GetAssemblyNames.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Browser")]
			[System.ComponentModel.DescriptionAttribute ("Get additional assembly names to show in the Edit|References dialog.")]
			public event EventHandler<csc.GetAssemblyNamesEventArgs>? GetAssemblyNames
				{
				add
					{
					_handlers [EventCode.GetAssemblyNames] = (EventHandler<csc.GetAssemblyNamesEventArgs>)Delegate.Combine (_handlers [EventCode.GetAssemblyNames] as EventHandler<csc.GetAssemblyNamesEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.GetAssemblyNames] = (EventHandler<csc.GetAssemblyNamesEventArgs>)Delegate.Remove (_handlers [EventCode.GetAssemblyNames] as EventHandler<csc.GetAssemblyNamesEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.GetMacroCaption.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("Gets a macro/module's caption.")]
			public event EventHandler<csc.GetMacroCaptionEventArgs>? GetMacroCaption
				{
				add
					{
					_handlers [EventCode.GetMacroCaption] = (EventHandler<csc.GetMacroCaptionEventArgs>)Delegate.Combine (_handlers [EventCode.GetMacroCaption] as EventHandler<csc.GetMacroCaptionEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.GetMacroCaption] = (EventHandler<csc.GetMacroCaptionEventArgs>)Delegate.Remove (_handlers [EventCode.GetMacroCaption] as EventHandler<csc.GetMacroCaptionEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.GetMacroName.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("IDE")]
			[System.ComponentModel.DescriptionAttribute ("Gets a macro/module name to open or save.")]
			public event EventHandler<csc.GetMacroNameEventArgs>? GetMacroName
				{
				add
					{
					_handlers [EventCode.GetMacroName] = (EventHandler<csc.GetMacroNameEventArgs>)Delegate.Combine (_handlers [EventCode.GetMacroName] as EventHandler<csc.GetMacroNameEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.GetMacroName] = (EventHandler<csc.GetMacroNameEventArgs>)Delegate.Remove (_handlers [EventCode.GetMacroName] as EventHandler<csc.GetMacroNameEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.HandleError.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Error")]
			[System.ComponentModel.DescriptionAttribute ("An unhandled error has occurred.")]
			public event EventHandler<System.EventArgs>? HandleError
				{
				add
					{
					_handlers [EventCode.HandleError] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.HandleError] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.HandleError] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.HandleError] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.Help.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("IDE")]
			[System.ComponentModel.DescriptionAttribute ("Show help for text (if it is a language extension).")]
			public event EventHandler<csc.HelpEventArgs>? Help
				{
				add
					{
					_handlers [EventCode.Help] = (EventHandler<csc.HelpEventArgs>)Delegate.Combine (_handlers [EventCode.Help] as EventHandler<csc.HelpEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.Help] = (EventHandler<csc.HelpEventArgs>)Delegate.Remove (_handlers [EventCode.Help] as EventHandler<csc.HelpEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.IdeUpdate.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("IDE")]
			[System.ComponentModel.DescriptionAttribute ("Debug text changed by an evaluation.")]
			public event EventHandler<csc.IdeUpdateEventArgs>? IdeUpdate
				{
				add
					{
					_handlers [EventCode.IdeUpdate] = (EventHandler<csc.IdeUpdateEventArgs>)Delegate.Combine (_handlers [EventCode.IdeUpdate] as EventHandler<csc.IdeUpdateEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.IdeUpdate] = (EventHandler<csc.IdeUpdateEventArgs>)Delegate.Remove (_handlers [EventCode.IdeUpdate] as EventHandler<csc.IdeUpdateEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.LeaveDesignMode.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Design")]
			[System.ComponentModel.DescriptionAttribute ("Leave design mode.")]
			public event EventHandler<csc.DesignModeEventArgs>? LeaveDesignMode
				{
				add
					{
					_handlers [EventCode.LeaveDesignMode] = (EventHandler<csc.DesignModeEventArgs>)Delegate.Combine (_handlers [EventCode.LeaveDesignMode] as EventHandler<csc.DesignModeEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.LeaveDesignMode] = (EventHandler<csc.DesignModeEventArgs>)Delegate.Remove (_handlers [EventCode.LeaveDesignMode] as EventHandler<csc.DesignModeEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.MacroBegin.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("A macro has been started or a module has been loaded.")]
			public event EventHandler<csc.MacroEventArgs>? MacroBegin
				{
				add
					{
					_handlers [EventCode.MacroBegin] = (EventHandler<csc.MacroEventArgs>)Delegate.Combine (_handlers [EventCode.MacroBegin] as EventHandler<csc.MacroEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.MacroBegin] = (EventHandler<csc.MacroEventArgs>)Delegate.Remove (_handlers [EventCode.MacroBegin] as EventHandler<csc.MacroEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.MacroEnd.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("A macro has been ended or a module has been unloaded.")]
			public event EventHandler<csc.MacroEventArgs>? MacroEnd
				{
				add
					{
					_handlers [EventCode.MacroEnd] = (EventHandler<csc.MacroEventArgs>)Delegate.Combine (_handlers [EventCode.MacroEnd] as EventHandler<csc.MacroEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.MacroEnd] = (EventHandler<csc.MacroEventArgs>)Delegate.Remove (_handlers [EventCode.MacroEnd] as EventHandler<csc.MacroEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.MapMacroName.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("Map a macro/module name.")]
			public event EventHandler<csc.MapMacroNameEventArgs>? MapMacroName
				{
				add
					{
					_handlers [EventCode.MapMacroName] = (EventHandler<csc.MapMacroNameEventArgs>)Delegate.Combine (_handlers [EventCode.MapMacroName] as EventHandler<csc.MapMacroNameEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.MapMacroName] = (EventHandler<csc.MapMacroNameEventArgs>)Delegate.Remove (_handlers [EventCode.MapMacroName] as EventHandler<csc.MapMacroNameEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.MenuCommandsEnableChanged.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("IDE")]
			[System.ComponentModel.DescriptionAttribute ("One or more menu item's enabled state changed.")]
			public event EventHandler<System.EventArgs>? MenuCommandsEnableChanged
				{
				add
					{
					_handlers [EventCode.MenuCommandsEnableChanged] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.MenuCommandsEnableChanged] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.MenuCommandsEnableChanged] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.MenuCommandsEnableChanged] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.ModalDialog.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("A modal dialog is about to be displayed or has been removed.")]
			public event EventHandler<csc.ModalDialogEventArgs>? ModalDialog
				{
				add
					{
					_handlers [EventCode.ModalDialog] = (EventHandler<csc.ModalDialogEventArgs>)Delegate.Combine (_handlers [EventCode.ModalDialog] as EventHandler<csc.ModalDialogEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.ModalDialog] = (EventHandler<csc.ModalDialogEventArgs>)Delegate.Remove (_handlers [EventCode.ModalDialog] as EventHandler<csc.ModalDialogEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.ModalIdeDialog.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("IDE")]
			[System.ComponentModel.DescriptionAttribute ("A modal Ide dialog is about to be displayed or has been removed.")]
			public event EventHandler<csc.ModalDialogEventArgs>? ModalIdeDialog
				{
				add
					{
					_handlers [EventCode.ModalIdeDialog] = (EventHandler<csc.ModalDialogEventArgs>)Delegate.Combine (_handlers [EventCode.ModalIdeDialog] as EventHandler<csc.ModalDialogEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.ModalIdeDialog] = (EventHandler<csc.ModalDialogEventArgs>)Delegate.Remove (_handlers [EventCode.ModalIdeDialog] as EventHandler<csc.ModalDialogEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.NewInstance.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("A new instance from an object or class module is being created.")]
			public event EventHandler<csc.NewInstanceEventArgs>? NewInstance
				{
				add
					{
					_handlers [EventCode.NewInstance] = (EventHandler<csc.NewInstanceEventArgs>)Delegate.Combine (_handlers [EventCode.NewInstance] as EventHandler<csc.NewInstanceEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.NewInstance] = (EventHandler<csc.NewInstanceEventArgs>)Delegate.Remove (_handlers [EventCode.NewInstance] as EventHandler<csc.NewInstanceEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.OpenSheet.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Sheet")]
			[System.ComponentModel.DescriptionAttribute ("A sheet has been opened.")]
			public event EventHandler<csc.OpenSheetEventArgs>? OpenSheet
				{
				add
					{
					_handlers [EventCode.OpenSheet] = (EventHandler<csc.OpenSheetEventArgs>)Delegate.Combine (_handlers [EventCode.OpenSheet] as EventHandler<csc.OpenSheetEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.OpenSheet] = (EventHandler<csc.OpenSheetEventArgs>)Delegate.Remove (_handlers [EventCode.OpenSheet] as EventHandler<csc.OpenSheetEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.OverrideMenuCommand.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("IDE")]
			[System.ComponentModel.DescriptionAttribute ("Override a menu command issued by the control.")]
			public event EventHandler<csc.OverrideMenuCommandEventArgs>? OverrideMenuCommand
				{
				add
					{
					_handlers [EventCode.OverrideMenuCommand] = (EventHandler<csc.OverrideMenuCommandEventArgs>)Delegate.Combine (_handlers [EventCode.OverrideMenuCommand] as EventHandler<csc.OverrideMenuCommandEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.OverrideMenuCommand] = (EventHandler<csc.OverrideMenuCommandEventArgs>)Delegate.Remove (_handlers [EventCode.OverrideMenuCommand] as EventHandler<csc.OverrideMenuCommandEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.OverrideModalWindowOwner.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("Override the window handle for a modal dialog.")]
			public event EventHandler<csc.OverrideModalWindowOwnerEventArgs>? OverrideModalWindowOwner
				{
				add
					{
					_handlers [EventCode.OverrideModalWindowOwner] = (EventHandler<csc.OverrideModalWindowOwnerEventArgs>)Delegate.Combine (_handlers [EventCode.OverrideModalWindowOwner] as EventHandler<csc.OverrideModalWindowOwnerEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.OverrideModalWindowOwner] = (EventHandler<csc.OverrideModalWindowOwnerEventArgs>)Delegate.Remove (_handlers [EventCode.OverrideModalWindowOwner] as EventHandler<csc.OverrideModalWindowOwnerEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.OverrideTypeLibHelp.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("IDE")]
			[System.ComponentModel.DescriptionAttribute ("Override how type lib help is shown.")]
			public event EventHandler<csc.OverrideTypeLibHelpEventArgs>? OverrideTypeLibHelp
				{
				add
					{
					_handlers [EventCode.OverrideTypeLibHelp] = (EventHandler<csc.OverrideTypeLibHelpEventArgs>)Delegate.Combine (_handlers [EventCode.OverrideTypeLibHelp] as EventHandler<csc.OverrideTypeLibHelpEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.OverrideTypeLibHelp] = (EventHandler<csc.OverrideTypeLibHelpEventArgs>)Delegate.Remove (_handlers [EventCode.OverrideTypeLibHelp] as EventHandler<csc.OverrideTypeLibHelpEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.ParseProperties.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("An object module's properties need to be parsed.")]
			public event EventHandler<csc.ParsePropertiesEventArgs>? ParseProperties
				{
				add
					{
					_handlers [EventCode.ParseProperties] = (EventHandler<csc.ParsePropertiesEventArgs>)Delegate.Combine (_handlers [EventCode.ParseProperties] as EventHandler<csc.ParsePropertiesEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.ParseProperties] = (EventHandler<csc.ParsePropertiesEventArgs>)Delegate.Remove (_handlers [EventCode.ParseProperties] as EventHandler<csc.ParsePropertiesEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.Pause_.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("Execution is pausing.")]
			public event EventHandler<System.EventArgs>? Pause_
				{
				add
					{
					// Stored under EventCode.Pause. The event is named Pause_ because the class
					// also has a Pause property.
					_handlers [EventCode.Pause] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.Pause] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.Pause] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.Pause] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.Pending.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("A pause is pending.")]
			public event EventHandler<System.EventArgs>? Pending
				{
				add
					{
					_handlers [EventCode.Pending] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.Pending] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.Pending] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.Pending] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.ReadMacro.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("Read a macro/module from storage.")]
			public event EventHandler<csc.ReadMacroEventArgs>? ReadMacro
				{
				add
					{
					_handlers [EventCode.ReadMacro] = (EventHandler<csc.ReadMacroEventArgs>)Delegate.Combine (_handlers [EventCode.ReadMacro] as EventHandler<csc.ReadMacroEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.ReadMacro] = (EventHandler<csc.ReadMacroEventArgs>)Delegate.Remove (_handlers [EventCode.ReadMacro] as EventHandler<csc.ReadMacroEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.ReceivedAppSyncMessage.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("The remote Basic Control/Object receives an app synchronizing message.")]
			public event EventHandler<csc.ReceivedAppSyncMessageEventArgs>? ReceivedAppSyncMessage
				{
				add
					{
					_handlers [EventCode.ReceivedAppSyncMessage] = (EventHandler<csc.ReceivedAppSyncMessageEventArgs>)Delegate.Combine (_handlers [EventCode.ReceivedAppSyncMessage] as EventHandler<csc.ReceivedAppSyncMessageEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.ReceivedAppSyncMessage] = (EventHandler<csc.ReceivedAppSyncMessageEventArgs>)Delegate.Remove (_handlers [EventCode.ReceivedAppSyncMessage] as EventHandler<csc.ReceivedAppSyncMessageEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.Resume.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("Execution is resuming.")]
			public event EventHandler<System.EventArgs>? Resume
				{
				add
					{
					_handlers [EventCode.Resume] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.Resume] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.Resume] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.Resume] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.SelChange.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("IDE")]
			[System.ComponentModel.DescriptionAttribute ("Selection changed.")]
			public event EventHandler<System.EventArgs>? SelChange
				{
				add
					{
					_handlers [EventCode.SelChange] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.SelChange] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.SelChange] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.SelChange] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.ShowWindow.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("IDE")]
			[System.ComponentModel.DescriptionAttribute ("The window needs to be displayed.")]
			public event EventHandler<System.EventArgs>? ShowWindow
				{
				add
					{
					_handlers [EventCode.ShowWindow] = (EventHandler<System.EventArgs>)Delegate.Combine (_handlers [EventCode.ShowWindow] as EventHandler<System.EventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.ShowWindow] = (EventHandler<System.EventArgs>)Delegate.Remove (_handlers [EventCode.ShowWindow] as EventHandler<System.EventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.Special1Print.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("(Special1)Print instruction text to be printed.")]
			public event EventHandler<csc.TextEventArgs>? Special1Print
				{
				add
					{
					_handlers [EventCode.Special1Print] = (EventHandler<csc.TextEventArgs>)Delegate.Combine (_handlers [EventCode.Special1Print] as EventHandler<csc.TextEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.Special1Print] = (EventHandler<csc.TextEventArgs>)Delegate.Remove (_handlers [EventCode.Special1Print] as EventHandler<csc.TextEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.StatusBar.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("IDE")]
			[System.ComponentModel.DescriptionAttribute ("Show status bar text.")]
			public event EventHandler<csc.StatusBarEventArgs>? StatusBar
				{
				add
					{
					_handlers [EventCode.StatusBar] = (EventHandler<csc.StatusBarEventArgs>)Delegate.Combine (_handlers [EventCode.StatusBar] as EventHandler<csc.StatusBarEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.StatusBar] = (EventHandler<csc.StatusBarEventArgs>)Delegate.Remove (_handlers [EventCode.StatusBar] as EventHandler<csc.StatusBarEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.Synchronizing.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("The remote Basic Control/Object needs to Synchronize.")]
			public event EventHandler<csc.SynchronizingEventArgs>? Synchronizing
				{
				add
					{
					_handlers [EventCode.Synchronizing] = (EventHandler<csc.SynchronizingEventArgs>)Delegate.Combine (_handlers [EventCode.Synchronizing] as EventHandler<csc.SynchronizingEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.Synchronizing] = (EventHandler<csc.SynchronizingEventArgs>)Delegate.Remove (_handlers [EventCode.Synchronizing] as EventHandler<csc.SynchronizingEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.UpdateProperties.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("IDE")]
			[System.ComponentModel.DescriptionAttribute ("An object module's properties need to be updated.")]
			public event EventHandler<csc.UpdatePropertiesEventArgs>? UpdateProperties
				{
				add
					{
					_handlers [EventCode.UpdateProperties] = (EventHandler<csc.UpdatePropertiesEventArgs>)Delegate.Combine (_handlers [EventCode.UpdateProperties] as EventHandler<csc.UpdatePropertiesEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.UpdateProperties] = (EventHandler<csc.UpdatePropertiesEventArgs>)Delegate.Remove (_handlers [EventCode.UpdateProperties] as EventHandler<csc.UpdatePropertiesEventArgs>, value)!;
						}
					}
				}


			/// <summary>
			/// <para>Event BasicIdeCtl.WriteMacro.</para>
			/// </summary>

			[System.ComponentModel.CategoryAttribute ("Exec")]
			[System.ComponentModel.DescriptionAttribute ("Write a macro/module to storage.")]
			public event EventHandler<csc.WriteMacroEventArgs>? WriteMacro
				{
				add
					{
					_handlers [EventCode.WriteMacro] = (EventHandler<csc.WriteMacroEventArgs>)Delegate.Combine (_handlers [EventCode.WriteMacro] as EventHandler<csc.WriteMacroEventArgs>, value)!;
					}
				remove
					{
					if (_handlers is not null)
						{
						_handlers [EventCode.WriteMacro] = (EventHandler<csc.WriteMacroEventArgs>)Delegate.Remove (_handlers [EventCode.WriteMacro] as EventHandler<csc.WriteMacroEventArgs>, value)!;
						}
					}
				}

			#endregion //Events

			#region "Properties"

			/// <summary>
			/// <para>Property BasicIdeCtl.ActiveSheet.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the active macro/module sheet.")]
		public int ActiveSheet
			{
			get
				{
				// Every property below reads the same way: the object from PropGet is cast to the
				// property type. An unboxing cast needs exactly the boxed type, so a null or
				// differently typed value throws.
				return (int) PropGet (PropCode.ActiveSheet);
				}
			set
				{
				// Every setter hands the boxed value to PropSet. Before the window exists it lands
				// in _propertyCache if a slot exists, and otherwise it goes straight to the
				// bridge.
				PropSet (PropCode.ActiveSheet, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.AlwaysSplit.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (false)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the split mode.")]
		public bool AlwaysSplit
			{
			get
				{
				return (bool) PropGet (PropCode.AlwaysSplit);
				}
			set
				{
				PropSet (PropCode.AlwaysSplit, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.AttributeInstancing.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the module's attribute instancing.")]
		public cs.InstancingConstants AttributeInstancing
			{
			get
				{
				return (cs.InstancingConstants) PropGet (PropCode.AttributeInstancing);
				}
			set
				{
				PropSet (PropCode.AttributeInstancing, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.AttributeName.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the module's attribute name.")]
		public System.String AttributeName
			{
			get
				{
				return (System.String) PropGet (PropCode.AttributeName);
				}
			set
				{
				PropSet (PropCode.AttributeName, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.BackColor.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (typeof (System.Windows.SystemColors), "SystemColors.Window")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the background color of the normal text.")]
		public Color BackColor
			{
			get
				{
				return (Color) PropGet (PropCode.BackColor);
				}
			set
				{
				PropSet (PropCode.BackColor, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.BlockedKeywords.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Border")]
		[System.ComponentModel.DefaultValue ("")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the blocked keywords.")]
		public System.String BlockedKeywords
			{
			get
				{
				return (System.String) PropGet (PropCode.BlockedKeywords);
				}
			set
				{
				PropSet (PropCode.BlockedKeywords, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.BorderStyle.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (forms.BorderStyle.None)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the border style.")]
		public forms.BorderStyle BorderStyle
			{
			get
				{
				return (forms.BorderStyle) PropGet (PropCode.BorderStyle);
				}
			set
				{
				PropSet (PropCode.BorderStyle, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.BreakPoints.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the break point line numbers.")]
		public int[] BreakPoints
			{
			get
				{
				return (int[]) PropGet (PropCode.BreakPoints);
				}
			set
				{
				PropSet (PropCode.BreakPoints, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.Caption.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue ("FendaLin Basic")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the caption.")]
		public System.String Caption
			{
			get
				{
				return (System.String) PropGet (PropCode.Caption);
				}
			set
				{
				PropSet (PropCode.Caption, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.Changed.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the changed flag.")]
		public bool Changed
			{
			get
				{
				return (bool) PropGet (PropCode.Changed);
				}
			set
				{
				PropSet (PropCode.Changed, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.Code.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the macro/module code.")]
		public System.String Code
			{
			get
				{
				return (System.String) PropGet (PropCode.Code);
				}
			set
				{
				PropSet (PropCode.Code, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.DebugHeight.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (0)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the debug window height.")]
		public System.Int32 DebugHeight
			{
			get
				{
				return (int) PropGet (PropCode.DebugHeight);
				}
			set
				{
				PropSet (PropCode.DebugHeight, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.DefaultDataType.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue ("")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the default data type for the browser.")]
		public System.String DefaultDataType
			{
			get
				{
				return (System.String) PropGet (PropCode.DefaultDataType);
				}
			set
				{
				PropSet (PropCode.DefaultDataType, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.DefaultMacroName.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue ("")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the default name for new macros.")]
		public System.String DefaultMacroName
			{
			get
				{
				return (System.String) PropGet (PropCode.DefaultMacroName);
				}
			set
				{
				PropSet (PropCode.DefaultMacroName, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.DefaultObjectName.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue ("")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the default name for new object modules.")]
		public System.String DefaultObjectName
			{
			get
				{
				return (System.String) PropGet (PropCode.DefaultObjectName);
				}
			set
				{
				PropSet (PropCode.DefaultObjectName, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.DefaultProjectName.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue ("")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the default name for new projects.")]
		public System.String DefaultProjectName
			{
			get
				{
				return (System.String) PropGet (PropCode.DefaultProjectName);
				}
			set
				{
				PropSet (PropCode.DefaultProjectName, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.DesignMode_.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the design mode.")]
		public bool DesignMode_
			{
			get
				{
				// The underscored name maps to PropCode.DesignMode. It is separate from
				// InDesignMode, which asks WPF whether a designer hosts the control.
				return (bool) PropGet (PropCode.DesignMode);
				}
			set
				{
				PropSet (PropCode.DesignMode, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.DesignModeVisible.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (false)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the design mode visibility.")]
		public System.Boolean DesignModeVisible
			{
			get
				{
				return (System.Boolean) PropGet (PropCode.DesignModeVisible);
				}
			set
				{
				PropSet (PropCode.DesignModeVisible, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.EditOnly.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (false)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the edit only mode.")]
		public bool EditOnly
			{
			get
				{
				return (bool) PropGet (PropCode.EditOnly);
				}
			set
				{
				PropSet (PropCode.EditOnly, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.EditTools.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (true)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the edit tool visibility in the toolbar.")]
		public bool EditTools
			{
			get
				{
				return (bool) PropGet (PropCode.EditTools);
				}
			set
				{
				PropSet (PropCode.EditTools, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.Enabled.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (true)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the enabled flag.")]
		public bool Enabled
			{
			get
				{
				return (bool) PropGet (PropCode.Enabled);
				}
			set
				{
				PropSet (PropCode.Enabled, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.Error.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets the syntax or execution error information object.")]
		public cs.Error Error
			{
			get
				{
				// Read-only. CreateInstance also reads it when building the exception it throws.
				return (cs.Error) PropGet (PropCode.Error);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.ErrorLimit.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (1)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the syntax error limit.")]
		public int ErrorLimit
			{
			get
				{
				return (int) PropGet (PropCode.ErrorLimit);
				}
			set
				{
				PropSet (PropCode.ErrorLimit, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.EventMode.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (false)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the execution mode.")]
		public bool EventMode
			{
			get
				{
				return (bool) PropGet (PropCode.EventMode);
				}
			set
				{
				PropSet (PropCode.EventMode, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.FileAccessControl.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the file access control.")]
		public IFileAccessControl FileAccessControl
			{
			get
				{
				return (IFileAccessControl) PropGet (PropCode.FileAccessControl);
				}
			set
				{
				PropSet (PropCode.FileAccessControl, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.FileChangeDir.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (true)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the file change directory mode for open and save.")]
		public bool FileChangeDir
			{
			get
				{
				return (bool) PropGet (PropCode.FileChangeDir);
				}
			set
				{
				PropSet (PropCode.FileChangeDir, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.FileDesc.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue ("FendaLin Basic")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the file type description for open and save.")]
		public System.String FileDesc
			{
			get
				{
				return (System.String) PropGet (PropCode.FileDesc);
				}
			set
				{
				PropSet (PropCode.FileDesc, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.FileDir.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the file directory for open and save.")]
		public System.String FileDir
			{
			get
				{
				return (System.String) PropGet (PropCode.FileDir);
				}
			set
				{
				PropSet (PropCode.FileDir, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.FileExt.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue ("bas")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the file extension for open and save.")]
		public System.String FileExt
			{
			get
				{
				return (System.String) PropGet (PropCode.FileExt);
				}
			set
				{
				PropSet (PropCode.FileExt, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.FileMenuVisible.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (true)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the file menu visibility.")]
		public bool FileMenuVisible
			{
			get
				{
				return (bool) PropGet (PropCode.FileMenuVisible);
				}
			set
				{
				PropSet (PropCode.FileMenuVisible, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.FileMRU.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the file MRU list.")]
		public string[] FileMRU
			{
			get
				{
				return (string[]) PropGet (PropCode.FileMRU);
				}
			set
				{
				PropSet (PropCode.FileMRU, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.FileMRULimit.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (4)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the MRU limit.")]
		public System.Int32 FileMRULimit
			{
			get
				{
				return (int) PropGet (PropCode.FileMRULimit);
				}
			set
				{
				PropSet (PropCode.FileMRULimit, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.FileName.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the macro/module's file name.  Set loads the file first.")]
		public System.String FileName
			{
			get
				{
				return (System.String) PropGet (PropCode.FileName);
				}
			set
				{
				PropSet (PropCode.FileName, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.FileTools.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (true)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the file tools visibility in the toolbar.")]
		public bool FileTools
			{
			get
				{
				return (bool) PropGet (PropCode.FileTools);
				}
			set
				{
				PropSet (PropCode.FileTools, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.FixKeywords.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (true)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the fix keywords mode.")]
		public bool FixKeywords
			{
			get
				{
				return (bool) PropGet (PropCode.FixKeywords);
				}
			set
				{
				PropSet (PropCode.FixKeywords, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.ForeColor.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (typeof (System.Windows.SystemColors), "SystemColors.WindowText")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the foreground color of the normal text.")]
		public Color ForeColor
			{
			get
				{
				return (Color) PropGet (PropCode.ForeColor);
				}
			set
				{
				PropSet (PropCode.ForeColor, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.Font.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue ((string) null)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the display font object.")]
		public System.Drawing.Font? Font
			{
			get
				{
				// Uses a nullable cast, so a null font passes through, unlike the value-type
				// properties. Initialize relies on the bridge's GetFont returning null when no
				// font is set.
				return (System.Drawing.Font?) PropGet (PropCode.Font);
				}
			set
				{
				PropSet (PropCode.Font, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.FullPopupMenu.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (false)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the popup menu full/small.")]
		public bool FullPopupMenu
			{
			get
				{
				return (bool) PropGet (PropCode.FullPopupMenu);
				}
			set
				{
				PropSet (PropCode.FullPopupMenu, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.HeaderLineCount.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets the number of lines in the header.")]
		public int HeaderLineCount
			{
			get
				{
				return (int) PropGet (PropCode.HeaderLineCount);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.HelpFilePath.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the help file path.")]
		public System.String HelpFilePath
			{
			get
				{
				return (System.String) PropGet (PropCode.HelpFilePath);
				}
			set
				{
				PropSet (PropCode.HelpFilePath, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.HelpMenuVisible.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (true)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the help menu visibility.")]
		public System.Boolean HelpMenuVisible
			{
			get
				{
				return (System.Boolean) PropGet (PropCode.HelpMenuVisible);
				}
			set
				{
				PropSet (PropCode.HelpMenuVisible, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.HiddenCode.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the hidden code.")]
		public System.String HiddenCode
			{
			get
				{
				return (System.String) PropGet (PropCode.HiddenCode);
				}
			set
				{
				PropSet (PropCode.HiddenCode, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.HideSelection.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (false)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the hide selection flag.")]
		public bool HideSelection
			{
			get
				{
				return (bool) PropGet (PropCode.HideSelection);
				}
			set
				{
				PropSet (PropCode.HideSelection, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.HighlightBreak.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (typeof (System.Drawing.Color), "DarkRed")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the color of the break point lines.")]
		public Color HighlightBreak
			{
			get
				{
				return (Color) PropGet (PropCode.HighlightBreak);
				}
			set
				{
				PropSet (PropCode.HighlightBreak, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.HighlightBuiltin.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (typeof (System.Drawing.Color), "DarkCyan")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the color of the built-in keywords.")]
		public Color HighlightBuiltin
			{
			get
				{
				return (Color) PropGet (PropCode.HighlightBuiltin);
				}
			set
				{
				PropSet (PropCode.HighlightBuiltin, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.HighlightComment.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (typeof (System.Drawing.Color), "DarkGreen")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the color of the comment text.")]
		public Color HighlightComment
			{
			get
				{
				return (Color) PropGet (PropCode.HighlightComment);
				}
			set
				{
				PropSet (PropCode.HighlightComment, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.HighlightError.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (typeof (System.Drawing.Color), "Red")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the color of the error line.")]
		public Color HighlightError
			{
			get
				{
				return (Color) PropGet (PropCode.HighlightError);
				}
			set
				{
				PropSet (PropCode.HighlightError, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.HighlightExec.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (typeof (System.Drawing.Color), "Yellow")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the color of the exec line.")]
		public Color HighlightExec
			{
			get
				{
				return (Color) PropGet (PropCode.HighlightExec);
				}
			set
				{
				PropSet (PropCode.HighlightExec, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.HighlightExtension.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (typeof (System.Drawing.Color), "Blue")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the color of the language extensions.")]
		public Color HighlightExtension
			{
			get
				{
				return (Color) PropGet (PropCode.HighlightExtension);
				}
			set
				{
				PropSet (PropCode.HighlightExtension, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.HighlightReserved.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (typeof (System.Drawing.Color), "DarkBlue")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the color of the reserved keywords.")]
		public Color HighlightReserved
			{
			get
				{
				return (Color) PropGet (PropCode.HighlightReserved);
				}
			set
				{
				PropSet (PropCode.HighlightReserved, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.HighlightString.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (typeof (System.Drawing.Color), "DarkRed")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the literal strings.")]
		public Color HighlightString
			{
			get
				{
				return (Color) PropGet (PropCode.HighlightString);
				}
			set
				{
				PropSet (PropCode.HighlightString, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.InEvent.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Return true if in an event.")]
		public System.Boolean InEvent
			{
			get
				{
				return (System.Boolean) PropGet (PropCode.InEvent);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.LargeIcon.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue ((string) null)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the large icon object.")]
		public System.Drawing.Icon? LargeIcon
			{
			get
				{
				return (System.Drawing.Icon?) PropGet (PropCode.LargeIcon);
				}
			set
				{
				PropSet (PropCode.LargeIcon, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.LineNumbers.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (true)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the line number mode.")]
		public bool LineNumbers
			{
			get
				{
				return (bool) PropGet (PropCode.LineNumbers);
				}
			set
				{
				PropSet (PropCode.LineNumbers, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.Locked.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (false)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the locked flag.")]
		public bool Locked
			{
			get
				{
				return (bool) PropGet (PropCode.Locked);
				}
			set
				{
				PropSet (PropCode.Locked, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.ModuleKind.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets the module kind.")]
		public cs.ModuleKindConstants ModuleKind
			{
			get
				{
				return (cs.ModuleKindConstants) PropGet (PropCode.ModuleKind);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.MultiSheet.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (true)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the multiple sheet mode.")]
		public bool MultiSheet
			{
			get
				{
				return (bool) PropGet (PropCode.MultiSheet);
				}
			set
				{
				PropSet (PropCode.MultiSheet, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.NegotiateMenus.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (true)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the menu negotiation mode.")]
		public bool NegotiateMenus
			{
			get
				{
				return (bool) PropGet (PropCode.NegotiateMenus);
				}
			set
				{
				PropSet (PropCode.NegotiateMenus, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.Outlining.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (true)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the outlining mode.")]
		public bool Outlining
			{
			get
				{
				return (bool) PropGet (PropCode.Outlining);
				}
			set
				{
				PropSet (PropCode.Outlining, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.Pause.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the paused execution flag.")]
		public bool Pause
			{
			get
				{
				return (bool) PropGet (PropCode.Pause);
				}
			set
				{
				PropSet (PropCode.Pause, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.ProcDisplayMode.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (cs.ProcDisplayModeConstants.ProcBoth)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the object/proc list display mode.")]
		public cs.ProcDisplayModeConstants ProcDisplayMode
			{
			get
				{
				return (cs.ProcDisplayModeConstants) PropGet (PropCode.ProcDisplayMode);
				}
			set
				{
				PropSet (PropCode.ProcDisplayMode, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.ProjectMode.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (false)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the project mode.")]
		public bool ProjectMode
			{
			get
				{
				return (bool) PropGet (PropCode.ProjectMode);
				}
			set
				{
				PropSet (PropCode.ProjectMode, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.ProjectSheetCount.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets the project's sheet count.")]
		public int ProjectSheetCount
			{
			get
				{
				return (int) PropGet (PropCode.ProjectSheetCount);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.ProjectWidth.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (0)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the project window width.")]
		public int ProjectWidth
			{
			get
				{
				return (int) PropGet (PropCode.ProjectWidth);
				}
			set
				{
				PropSet (PropCode.ProjectWidth, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.Run.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the running execution flag")]
		public bool Run
			{
			get
				{
				return (bool) PropGet (PropCode.Run);
				}
			set
				{
				PropSet (PropCode.Run, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.Sandboxed.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (false)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the sandboxed mode")]
		public bool Sandboxed
			{
			get
				{
				return (bool) PropGet (PropCode.Sandboxed);
				}
			set
				{
				PropSet (PropCode.Sandboxed, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.SandboxRules.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the sandbox rules")]
		public SandboxRules SandboxRules
			{
			get
				{
				return (SandboxRules) PropGet (PropCode.SandboxRules);
				}
			set
				{
				PropSet (PropCode.SandboxRules, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.Secret.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the secret.")]
		public System.Guid Secret
			{
			get
				{
				// Reading the value is allowed only in a designer. At run time
				// ThrowApplicationError is called, and control reaches the return only if that
				// call does not throw.
				if (!InDesignMode)
					{
					csi.NativeHelpers.ThrowApplicationError ("Secret Property get is not supported.");
					}

				return _secret;
				}
			set
				{
				// The setter only stores the value locally. PrepareWindowIcons uses it the next
				// time the window is built outside design mode.
				_secret = value;
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.SelBackColor.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (typeof (System.Drawing.Color), "SystemColors.Highlight")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the background color of the selected text.")]
		public Color SelBackColor
			{
			get
				{
				return (Color) PropGet (PropCode.SelBackColor);
				}
			set
				{
				PropSet (PropCode.SelBackColor, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.SelForeColor.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (typeof (System.Windows.SystemColors), "SystemColors.HighlightText")]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the foreground color of the selected text.")]
		public Color SelForeColor
			{
			get
				{
				return (Color) PropGet (PropCode.SelForeColor);
				}
			set
				{
				PropSet (PropCode.SelForeColor, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.SelLength.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the selection's length.")]
		public int SelLength
			{
			get
				{
				return (int) PropGet (PropCode.SelLength);
				}
			set
				{
				PropSet (PropCode.SelLength, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.SelStart.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the selection's starting offset.")]
		public int SelStart
			{
			get
				{
				return (int) PropGet (PropCode.SelStart);
				}
			set
				{
				PropSet (PropCode.SelStart, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.SelText.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the selection's text.")]
		public System.String SelText
			{
			get
				{
				return (System.String) PropGet (PropCode.SelText);
				}
			set
				{
				PropSet (PropCode.SelText, value);
				}
			}


			/// <summary>
			/// <para>Method BasicIdeCtl.SetMacroStale.</para>
			/// </summary>

			[System.ComponentModel.DescriptionAttribute("Set the macro source code in the cache as stale.")]
			public void SetMacroStale(string fileName)
				{
				// The bridge's result is discarded, so this call has no return value.
				InvokeMethod(MethCode.SetMacroStale, fileName);
				}
			/// <summary>
			/// <para>Property BasicIdeCtl.SheetCount.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets the sheet count.")]
		public int SheetCount
			{
			get
				{
				return (int) PropGet (PropCode.SheetCount);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.SmallIcon.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue ((string) null)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the small icon object.")]
		public System.Drawing.Icon? SmallIcon
			{
			get
				{
				return (System.Drawing.Icon?) PropGet (PropCode.SmallIcon);
				}
			set
				{
				PropSet (PropCode.SmallIcon, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.SortSheets.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (true)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the sort macro names mode.")]
		public bool SortSheets
			{
			get
				{
				return (bool) PropGet (PropCode.SortSheets);
				}
			set
				{
				PropSet (PropCode.SortSheets, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.StatusVisible.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (true)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the status line visibility.")]
		public bool StatusVisible
			{
			get
				{
				return (bool) PropGet (PropCode.StatusVisible);
				}
			set
				{
				PropSet (PropCode.StatusVisible, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.Synchronized.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the synchronized mode.")]
		public bool Synchronized
			{
			get
				{
				return (bool) PropGet (PropCode.Synchronized);
				}
			set
				{
				PropSet (PropCode.Synchronized, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.SynchronizedEdit.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or set the synchronized edit mode.")]
		public bool SynchronizedEdit
			{
			get
				{
				return (bool) PropGet (PropCode.SynchronizedEdit);
				}
			set
				{
				PropSet (PropCode.SynchronizedEdit, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.SynchronizedId.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets the synchronized id.")]
		public int SynchronizedId
			{
			get
				{
				return (int) PropGet (PropCode.SynchronizedId);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.SynchronizingInterval.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("IDE")]
		[System.ComponentModel.DefaultValue (50)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the synchronizing interval.")]
		public int SynchronizingInterval
			{
			get
				{
				return (int) PropGet (PropCode.SynchronizingInterval);
				}
			set
				{
				PropSet (PropCode.SynchronizingInterval, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.TabAsSpaces.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (true)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the tab as spaces mode.")]
		public bool TabAsSpaces
			{
			get
				{
				return (bool) PropGet (PropCode.TabAsSpaces);
				}
			set
				{
				PropSet (PropCode.TabAsSpaces, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.TabWidth.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (4)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the tab width.")]
		public int TabWidth
			{
			get
				{
				return (int) PropGet (PropCode.TabWidth);
				}
			set
				{
				PropSet (PropCode.TabWidth, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.TaskbarIcon.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue ((string) null)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the taskbar icon object.")]
		public System.Drawing.Icon? TaskbarIcon
			{
			get
				{
				return (System.Drawing.Icon?) PropGet (PropCode.TaskbarIcon);
				}
			set
				{
				PropSet (PropCode.TaskbarIcon, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.TaskbarIconMode.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (TaskbarIconModeConstants.IconNoneSysmenuBoth)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the taskbar icon mode.")]
		public TaskbarIconModeConstants TaskbarIconMode
			{
			get
				{
				return (TaskbarIconModeConstants) PropGet (PropCode.TaskbarIconMode);
				}
			set
				{
				PropSet (PropCode.TaskbarIconMode, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.Text.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the macro/module text.")]
		public System.String Text
			{
			get
				{
				return (System.String) PropGet (PropCode.Text);
				}
			set
				{
				PropSet (PropCode.Text, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.ToolbarVisible.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Behavior")]
		[System.ComponentModel.DefaultValue (true)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the toolbar visibility.")]
		public System.Boolean ToolbarVisible
			{
			get
				{
				return (System.Boolean) PropGet (PropCode.ToolbarVisible);
				}
			set
				{
				PropSet (PropCode.ToolbarVisible, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.VirtualFileSystem.</para>
			/// </summary>

		[System.ComponentModel.Browsable (false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the virtual file system.")]
		public IVirtualFileSystem VirtualFileSystem
			{
			get
				{
				return (IVirtualFileSystem) PropGet (PropCode.VirtualFileSystem);
				}
			set
				{
				PropSet (PropCode.VirtualFileSystem, value);
				}
			}


			/// <summary>
			/// <para>Property BasicIdeCtl.Visible.</para>
			/// </summary>

		[System.ComponentModel.Browsable (true)]
		[System.ComponentModel.Category ("Appearance")]
		[System.ComponentModel.DefaultValue (true)]
		[System.ComponentModel.DescriptionAttribute ("Gets or sets the window visibility.")]
		public System.Boolean Visible
			{
			get
				{
				return (System.Boolean) PropGet (PropCode.Visible);
				}
			set
				{
				PropSet (PropCode.Visible, value);
				}
			}


			#endregion //Properties

			#region "Methods"

			/// <summary>
			/// <para>Method BasicIdeCtl.AddExtension</para>
			/// </summary>

			[System.ComponentModel.DescriptionAttribute("Add a COM object as a language extension.")]
			public bool AddExtension(string prefix, object extObj)
				{
				// The public methods below forward to InvokeMethod with their arguments in order.
				// Methods returning a value type unbox the result directly, so a null result from
				// the bridge throws.
				return (bool) InvokeMethod(MethCode.AddExtension, prefix, extObj);
				}

			/// <summary>
			/// <para>Method BasicIdeCtl.AddExtensionObject</para>
			/// </summary>

			[System.ComponentModel.DescriptionAttribute("Add a .NET object as a language extension.")]
			public bool AddExtensionObject(string name, object extObj)
				{
				return (bool) InvokeMethod(MethCode.AddExtensionObject, name, extObj);
				}

			/// <summary>
			/// <para>Method BasicIdeCtl.AddExtensionObjectWithEvents</para>
			/// </summary>

			[System.ComponentModel.DescriptionAttribute("Add a .NET object with events as a language extension.")]
			public bool AddExtensionObjectWithEvents(string name, object extObj)
				{
				return (bool) InvokeMethod(MethCode.AddExtensionObjectWithEvents, name, extObj);
				}

			/// <summary>
			/// <para>Method BasicIdeCtl.AddExtensionWithEvents</para>
			/// </summary>

			[System.ComponentModel.DescriptionAttribute("Add a COM object with events as a language extension.")]
			public bool AddExtensionWithEvents(string name, object extObj)
				{
				return (bool) InvokeMethod(MethCode.AddExtensionWithEvents, name, extObj);
				}

			/// <summary>
			/// <para>Method BasicIdeCtl.AddImports</para>
			/// </summary>

			[System.ComponentModel.DescriptionAttribute("Add automatic imports to the language.")]
			public bool AddImports(string imports)
				{
				return (bool) InvokeMethod(MethCode.AddImports, imports);
				}

			/// <summary>
			/// <para>Method BasicIdeCtl.AddReference</para>
			/// </summary>

			[System.ComponentModel.DescriptionAttribute("Add an assembly reference as a language extension.")]
			public bool AddReference(System.Reflection.Assembly assembly
				, string? imports = null
				, SandboxRules? sandboxRules = null)
				{
				// Omitted optional arguments are passed on as null values.
				return (bool) InvokeMethod(MethCode.AddReference, assembly, imports, sandboxRules);
				}

			/// <summary>
			/// <para>Method BasicIdeCtl.AddSafeReference</para>
			/// </summary>

			[System.ComponentModel.DescriptionAttribute("Add a scriptable assembly reference as a language extension.")]
			public bool AddSafeReference(System.Reflection.Assembly assembly, string? imports = null)
				{
				return (bool) InvokeMethod(MethCode.AddSafeReference, assembly, imports);
				}

			/// <summary>
			/// <para>Method BasicIdeCtl.AddScriptableObjectModel</para>
			/// </summary>

			[System.ComponentModel.DescriptionAttribute("Add a scriptable type and its namespace as a language extension.")]
			public bool AddScriptableObjectModel(System.Type type)
				{
				// Builds the imports text from the type's namespace and full name. A type
				// Demo.Tools.Runner, for example, gives "Demo.Tools Demo.Tools.Runner", and a type
				// with no namespace gives a leading space before its name.
				var assembly = type.Assembly;

				var imports = $"{type.Namespace} {type.FullName}";

				// Uses the same method code as AddScriptableReference, with the imports text built
				// above.
				return (bool) InvokeMethod(MethCode.AddScriptableReference, assembly, imports);
				}

			/// <summary>
			/// <para>Method BasicIdeCtl.AddScriptableReference</para>
			/// </summary>

			[System.ComponentModel.DescriptionAttribute("Add a scriptable assembly reference as a language extension.")]
			public bool AddScriptableReference(System.Reflection.Assembly assembly, string? imports = null)
				{
				return (bool) InvokeMethod(MethCode.AddScriptableReference, assembly, imports);
				}

			/// <summary>
			/// <para>Method BasicIdeCtl.Assign</para>
			/// </summary>

			[System.ComponentModel.DescriptionAttribute("Assign the expression.")]
			public void Assign(string expression, string newValue)
				{
				InvokeMethod(MethCode.Assign, expression, newValue);
				}


		private void ManageWindow (Window? form, ManageConstants category)
			{
			// Returns at once once Dispose has cleared forms_.
			if (forms_ is null)
				{
				return;
				}

		// If there is no category , all are assumed.

			if (category == 0)
				{
				// A zero category means all categories with no window, which removes every
				// registration.
				category = ManageConstants.All;
				form = null;
				}

			// Bits above 0x1000 are dropped. If nothing is left after masking, the call does
			// nothing.
			category &= (ManageConstants) 0x1fff;

			if (category == 0)
				{
				return;
				}

			// Visits the 13 single-bit categories from 1 to 0x1000. Each set bit is updated on its
			// own, so a category of 0x5 registers the window under bits 1 and 4.
			for (int i = 1; i <= 0x1000; i <<= 1)
				{
				if (0 != (category & (ManageConstants) i))
					{
					ManageWindowCategory (form, (ManageConstants) i);
					}
				}

			// After the registrations change, the bridge is asked to reset its caption.
			if (_bridge is not null)
				{
				_bridge.ResetCaption ();
				}
			}

		private void ManageWindowCategory (Window? win, ManageConstants category)
			{
			// Any existing entry is removed first. For the Disconnecting category the old window
			// also loses its close hooks and the retry timer is disposed, so two windows never
			// hold hooks at once.
			if (forms_.TryGetValue (category, out var form))
				{
				if (category == ManageConstants.Disconnecting)
					{
					form.Closed -= Form_Closed;
					form.Closing -= Form_Closing;

					if (_closeTimer is not null)
						{
						_closeTimer.Dispose ();
						_closeTimer = null;
						}
					}

				forms_.Remove (category);
				}

			// A null window just leaves the category empty. A real window replaces whatever was
			// there.
			if (win is not null)
				{
				forms_ [category] = win;

				if (category == ManageConstants.Disconnecting)
					{
					win.Closed += Form_Closed;
					win.Closing += Form_Closing;


					// A new retry timer is created disabled and at its default interval. Only
					// Form_Closing turns it on.
					_closeTimer = new System.Windows.Forms.Timer ();
					_closeTimer.Tick += Timer_Tick;
					}
				}
			}

		private void Form_Closing (object? sender, System.ComponentModel.CancelEventArgs e)
			{
			// The result of Shutdown decides the close. -1 cancels now and starts the retry timer,
			// 0 lets the window close, and 1 cancels outright. There is no default case, so any
			// other value also lets the close proceed.
			switch (Shutdown ())
				{
			case -1:
				_closeTimer!.Enabled = true;
				e.Cancel = true;
				break;

			case 0:
				return;

			case 1:
				e.Cancel = true;
				break;
				}
			}

		private void Form_Closed (object? sender, System.EventArgs e)
			{
			// Once the registered window has really closed, the language extensions are
			// disconnected. On success that also disposes the control.
			Disconnect ();
			}

		private void Timer_Tick (object? sender, System.EventArgs e)
			{
			// While the bridge still reports it is inside an event, the timer keeps running and
			// tries again on the next tick. Otherwise it stops and closes the window again, which
			// runs Form_Closing and Shutdown once more.
			if (!InEvent)
				{
				_closeTimer!.Enabled = false;

				if (forms_.TryGetValue (ManageConstants.Disconnecting, out var form))
					{
					form.Close ();
					}
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.AttachToWindow</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Attach this object to the containing window.")]
		public void AttachToWindow(Window window, ManageConstants manage)
			{
			// InvokeMethod handles this method code itself by calling ManageWindow. The bridge
			// never sees it.
			InvokeMethod(MethCode.AttachToWindow, window, manage);
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.CloseSheet</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Close a sheet.")]
		public bool CloseSheet(int sheet)
			{
			return (bool) InvokeMethod(MethCode.CloseSheet, sheet);
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.CreateHandler</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Create an object that can invoke a module sub or function.")]
		public Handler? CreateHandler(string prototype)
			{
			// The methods that return a class use "as", so a result of the wrong type becomes null
			// instead of throwing.
			return InvokeMethod(MethCode.CreateHandler, prototype) as Handler;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.CreateHandlers</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Create a collection of handlers.")]
		public Handlers? CreateHandlers(string prefix, object eventObj)
			{
			return InvokeMethod(MethCode.CreateHandlers, prefix, eventObj) as Handlers;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.CreateInstance</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Create an instance of an object implemented by a class module.")]
		public Instance CreateInstance(string fileName)
			{
			// A missing instance is turned into an ErrorException built from the current Error
			// property, so callers never receive null.
			Instance? r = InvokeMethod(MethCode.CreateInstance, fileName) as Instance;

			if (r is null)
				{
				throw new ErrorException(Error);
				}

			return r;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.Disconnect</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Disconnect language extensions.")]
		public bool Disconnect()
			{
			// Calling this again after a successful disconnect, or after disposal, returns true
			// without calling the bridge.
			if (_tracer is null || _tracer.IsDetached)
				{
				return true;
				}

			// The bridge is always asked to disconnect. Local teardown below happens only when it
			// reports success.
			var r = (bool) InvokeMethod(MethCode.Disconnect)!;

			if (r)
				{
				// ManageWindow is called with no window, which clears the registrations it covers
				// and unhooks the Disconnecting window and its timer.
				ManageWindow (null, ManageConstants.None);

				_tracer?.Detach ();

				// The base Dispose() leads to the Dispose(bool) override below, which clears
				// handlers, windows and cache and destroys the bridge.
				base.Dispose ();
				}

			return r;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.Evaluate</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Evaluate the expression.")]
		public string Evaluate(string expression)
			{
			// The result is cast to string with the null-forgiving operator, so a null from the
			// bridge comes back as null.
			return (string) InvokeMethod(MethCode.Evaluate, expression)!;
			}



		/// <summary>
		/// <para>Method BasicIdeCtl.EvaluateObject</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Evaluate the expression and return an object.")]
		public ComObject? EvaluateObject(string expression)
			{
			return InvokeMethod(MethCode.EvaluateObject, expression) as ComObject;
			}


		/// <summary>
		/// <para>Method BasicIdeCtl.EvaluateVariant</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Evaluate the expression and return an object.")]
		public object? EvaluateVariant(string expression)
			{
			return InvokeMethod(MethCode.EvaluateVariant, expression);
			}


		/// <summary>
		/// <para>Method BasicIdeCtl.ExecuteMenuCommand</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Execute the menu command (if it is enabled).")]
		public bool ExecuteMenuCommand(CommandConstants cmdId)
			{
			return (bool) InvokeMethod(MethCode.ExecuteMenuCommand, cmdId)!;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.FindOrCreateProc</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Find or create a procedure.")]
		public void FindOrCreateProc(string procName)
			{
			InvokeMethod(MethCode.FindOrCreateProc, procName);
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.FindSheet</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Return a macro/module's sheet number.")]
		public int FindSheet(string fileName)
			{
			return (int) InvokeMethod(MethCode.FindSheet, fileName)!;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.IndexFromLine</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Return the index for the first char in a line.")]
		public int IndexFromLine(int line)
			{
			return (int) InvokeMethod(MethCode.IndexFromLine, line)!;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.IndexFromPoint</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Return the index for the point.")]
		public int IndexFromPoint(int x, int y)
			{
			return (int) InvokeMethod(MethCode.IndexFromPoint, x, y)!;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.IsMenuCommandChecked</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Return True if the menu command is checked.")]
		public bool IsMenuCommandChecked(CommandConstants cmdId)
			{
			return (bool) InvokeMethod(MethCode.IsMenuCommandChecked, cmdId)!;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.IsMenuCommandEnabled</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Return True if the menu command is enabled.")]
		public bool IsMenuCommandEnabled(CommandConstants cmdId)
			{
			return (bool) InvokeMethod(MethCode.IsMenuCommandEnabled, cmdId)!;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.IsModuleLoaded</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Return True if module is loaded.")]
		public bool IsModuleLoaded(string fileName)
			{
			return (bool) InvokeMethod(MethCode.IsModuleLoaded, fileName)!;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.LineFromIndex</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Return the line number of the line containing the char at the index.")]
		public int LineFromIndex(int index)
			{
			return (int) InvokeMethod(MethCode.LineFromIndex, index)!;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.LoadModule</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Load a module.")]
		public bool LoadModule(string fileName)
			{
			return (bool) InvokeMethod(MethCode.LoadModule, fileName)!;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.MacroCaption</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Return a macro/module's caption")]
		public string MacroCaption(string fileName)
			{
			return (string) InvokeMethod(MethCode.MacroCaption, fileName)!;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.MacroCode</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Return a macro/module's code")]
		public string MacroCode(string fileName)
			{
			return (string) InvokeMethod(MethCode.MacroCode, fileName)!;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.MergeMenu</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Merge in IDE menu.")]
		public void MergeMenu(System.Windows.Controls.Menu menu, bool fileExitVisible)
			{
			// Passes the Menu together with this control's click, popup and select handlers, so
			// the merged items report back through MenuItem_Click, MenuItem_Popup and
			// MenuItem_Select.
			InvokeMethod(MethCode.MergeMenu, menu, fileExitVisible, new EventHandler (MenuItem_Click), new EventHandler (MenuItem_Popup), new EventHandler (MenuItem_Select), this);
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.ModuleInstance</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Gets or create an instance of an object implemented by a module.")]
		public Module? ModuleInstance(string fileName, bool createNew)
			{
			return InvokeMethod(MethCode.ModuleInstance, fileName, createNew) as Module;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.Query</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Query.")]
		public Result? Query(string command, params object[] args)
			{
			// The params array is passed as a single argument, so the bridge receives the command
			// and the array as two parameters.
			return InvokeMethod(MethCode.Query, command, args) as Result;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.RemoveExtensions</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Remove module specific language extensions.")]
		public bool RemoveExtensions(string fileName)
			{
			return (bool) InvokeMethod(MethCode.RemoveExtensions, fileName)!;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.ReportError</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Report an error generated by the Handler object.")]
		public bool ReportError(System.Exception err)
			{
			var errorException = err as ErrorException;

			// Any exception other than ErrorException is wrapped in a new Error before it is
			// reported. An ErrorException contributes the Error it already carries.
			cs.Error error = errorException is not null ? errorException.Error : new cs.Error (err, null);

			return (bool) InvokeMethod(MethCode.ReportError, error)!;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.RunFile</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Run a macro by name.")]
		public void RunFile(string fileName)
			{
			InvokeMethod(MethCode.RunFile, fileName);
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.RunThis</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Run this macro text.")]
		public void RunThis(string code)
			{
			InvokeMethod(MethCode.RunThis, code);
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.SelectSheet</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Select the sheet for the next operation.")]
		public bool SelectSheet(int sheet)
			{
			return (bool) InvokeMethod(MethCode.SelectSheet, sheet)!;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.SendAppSyncMessage</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Send app synchronize message to the remote Basic Control/Object.")]
		public void SendAppSyncMessage(string data, int id)
			{
			// A call from another thread is queued to the control's dispatcher and returns at
			// once. The message itself is sent later on the UI thread.
			if (!Dispatcher.CheckAccess ())
				{
				Dispatcher.BeginInvoke (new Action<string, int> (SendAppSyncMessage), data, id);
				return;
				}

			// After Dispose has set the tracer to null, queued calls are dropped instead of
			// reaching a destroyed bridge.
			if (_tracer is not null)
				{
				InvokeMethod(MethCode.SendAppSyncMessage, data, id);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.Shutdown</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Shutdown the basic engine and prepare to disconnect.")]
		public int Shutdown()
			{
			// Its result drives Form_Closing: -1, 0 or 1.
			return (int) InvokeMethod(MethCode.Shutdown)!;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.SymbolInfo</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Return the symbol info")]
		public string SymbolInfo(string fileName, string expr, int index, bool publicOnly)
			{
			return (string) InvokeMethod(MethCode.SymbolInfo, fileName, expr, index, publicOnly)!;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.Synchronize</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Synchronize with the remote Basic Control/Object.")]
		public void Synchronize(string param, int id)
			{
			// Marshals to the UI thread just like SendAppSyncMessage, and also stops once the
			// tracer is gone.
			if (!Dispatcher.CheckAccess ())
				{
				Dispatcher.BeginInvoke (new Action<string, int> (Synchronize), param, id);
				return;
				}

			if (_tracer is not null)
				{
				InvokeMethod(MethCode.Synchronize, param, id);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.SyntaxCheck</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Return True if the macro/module text is without syntax errors.")]
		public bool SyntaxCheck()
			{
			return (bool) InvokeMethod(MethCode.SyntaxCheck)!;
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.Trace</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Set the tracing categories.")]
		public void Trace(TraceConstants categories)
			{
			// The trace flags are stored locally at once. The bridge is told only while the editor
			// window exists, so flags set earlier take effect only in the tracer.
			_tracer.TraceFlags = categories;

			if (Created)
				{
				InvokeMethod(MethCode.Trace, new csi.TraceCategories (categories));
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.UnloadModule</para>
		/// </summary>

		[System.ComponentModel.DescriptionAttribute("Unload a module.")]
		public bool UnloadModule(string fileName)
			{
			return (bool) InvokeMethod(MethCode.UnloadModule, fileName)!;
			}

		void MenuItem_Click (object? sender, System.EventArgs e)
			{
			// Every click clears status text 1424 with an empty string before the command runs.
			_bridge.SetString (1424, "");

			var item = sender as csc.BasicIdeMenuItem;

			// File Exit raises the FileExit event directly. Every other item goes through
			// OverrideMenuCommand, which executes the command unless the event result is Cancel.
			if (item!.CmdId == CommandConstants.FileExit)
				{
				Fire (EventCode.FileExit);
				}
			else
				{
				Fire (EventCode.OverrideMenuCommand, item!.CmdId, false);
				}
			}

		void MenuItem_Popup (object? sender, System.EventArgs e)
			{
			var item = sender as csc.BasicIdeMenuItem;

			// The item is fixed up against this control while a LoadingScope on the tracer is
			// open.
			using (new csi.LoadingScope (_tracer!))
				{
				csc.BasicIdeMenuItem.Fixup (item!, this);
				}
			}

		void MenuItem_Select (object? sender, System.EventArgs e)
			{
			// A null sender means no item is selected, and the status text is set to null. An item
			// with an empty description leaves the previous text in place.
			if (sender is null)
				{
				_bridge.SetString (1424, null);
				return;
				}

			var item = sender as csc.BasicIdeMenuItem;

			if (!string.IsNullOrEmpty (item!.Description))
				{
				_bridge.SetString (1424, item!.Description);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.InvokeMethod</para>
		/// </summary>

		private object? InvokeMethod(MethCode methCode, params object?[] parms)
			{
			// Every public method call passes through here. The method definition supplies the
			// trace category and tells whether a result should be logged.
			var methdef = csi.ObjectModelCatalog.GetMethodDefinition (methCode);

			// The scope decides whether this call is traced. The method entry, the result and any
			// exception are logged only when it says so, except for exceptions, which are always
			// logged.
			using (var scope = _tracer!.BeginScope(methdef.Trace, true))
				{
				try
					{
					if (scope.Tracing)
						{
						_tracer.TraceMethodEnter(methdef, parms);
						}

					object? r = null;

					// Control Specific

					switch (methCode)
						{
						// AttachToWindow is handled without the bridge and returns null.
						// ManageWindow unboxes parameter 1 to ManageConstants, so it must be
						// passed as that enum type.
						case MethCode.AttachToWindow:
							ManageWindow ((Window) parms[0]!, (ManageConstants) parms[1]!);
							break;

						// Disconnect logs the tracer's COM object total before the bridge call,
						// but only while tracing.
						case MethCode.Disconnect:
							if (scope.Tracing)
								{
								_tracer.LogValue("ComObjectCount", _tracer!.ComObjectTotal, false);
								}

							r = _bridge.InvokeMethod(methCode, parms);
							break;

						// A Trace call writes the environment details again before the bridge
						// applies the new categories.
						case MethCode.Trace:
							TraceEnvironment();
							r = _bridge.InvokeMethod(methCode, parms);
							break;

						// All Else

						default:
							r = _bridge.InvokeMethod(methCode, parms);
							break;
						}

					// The result is logged only for methods whose definition declares a
					// non-default result, and only while tracing.
					if (methdef.Result != default && scope.Tracing)
						{
						_tracer.LogResult(r);
						}

					return r;
					}
				catch (System.Exception er)
					{
					// The exception is logged and rethrown with its original stack, so callers
					// still see the bridge's failure.
					_tracer.LogException(er);
					throw;
					}
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.PropGet</para>
		/// </summary>

		private object? PropGet(PropCode propCode)
			{
			// Without an editor window, a property can be read only if it has a cache entry.
			// Otherwise ThrowApplicationError is called with the property's name.
			var propdef = csi.ObjectModelCatalog.GetPropertyDefinition (propCode);

			if (!Created)
				{
				if (_propertyCache is null || !_propertyCache.ContainsKey (propCode))
					{
					csi.NativeHelpers.ThrowApplicationError (propdef.PropertyName + " Property get is not supported.");
					}
				}

			using (var scope = _tracer!.BeginScope(TraceConstants.Query, true))
				{
				try
					{
					if (scope.Tracing)
						{
						_tracer.TracePropertyEnter (propdef, false);
						}

					// A cache entry always wins, even after the window exists. That matters
					// between editor creation and ApplyPropertyCache, and after SavePropertyCache
					// has refilled the cache.
					object? r = _propertyCache!.ContainsKey(propCode) ? _propertyCache[propCode] : _bridge.GetProperty (propCode);

					if (scope.Tracing)
						{
						_tracer.LogResult (r);
						}

					return r;
					}
				catch (System.Exception er)
					{
					_tracer.LogException (er);
					throw;
					}
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.PropSet</para>
		/// </summary>

		private void PropSet(PropCode propCode, object? newValue)
			{
			// Applies the same Created rule as PropGet. Without an editor window, only properties
			// with a cache slot can be set.
			var propdef = csi.ObjectModelCatalog.GetPropertyDefinition (propCode);

			if (!Created)
				{
				if (_propertyCache is null || !_propertyCache.ContainsKey (propCode))
					{
					csi.NativeHelpers.ThrowApplicationError (propdef.PropertyName + " Property set is not supported.");
					}
				}

			using (var scope = _tracer!.BeginScope(TraceConstants.Action, true))
				{
				try
					{
					if (scope.Tracing)
						{
						_tracer.TracePropertyEnter (propdef, true);
						}

					if (scope.Tracing)
						{
						_tracer.LogValue ("newValue", newValue, true);
						}

					// A cached property is replaced in the cache and never reaches the bridge
					// here. The old value is disposed first if it is IDisposable, so the cache
					// never holds two owners of one resource.
					if (_propertyCache!.ContainsKey (propCode))
						{
						(_propertyCache[propCode] as IDisposable)?.Dispose ();

						_propertyCache[propCode] = newValue;
						}
					else
						{
						// Properties without a cache slot go straight to the bridge.
						_bridge.SetProperty (propCode, newValue);
						}
					}
				catch (System.Exception er)
					{
					_tracer.LogException (er);
					throw;
					}
				}
			}

		#endregion //Methods

		/// <summary>
		/// <para>Property BasicIdeCtl.EventDepth.</para>
		/// </summary>

		[System.ComponentModel.BrowsableAttribute(false)]
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public int EventDepth
			{
			get
				{
				// Plain getter and setter with no range checks. Nothing else in this class touches
				// the value.
				return _eventDepth;
				}
			set
				{
				_eventDepth = value;
				}
			}


		#region "Fire"

		/// <summary>
		/// <para>Method BasicIdeCtl.Fire</para>
		/// </summary>

		public virtual object[] Fire (EventCode eventCode, params object[] parms)
			{
			// Nothing runs while the control is inactive, that is in a designer, before
			// Initialize, or after Dispose. The parameter array then comes back unchanged.
			if (_active)
				{
				using (new csi.FireScope (this))
					{
					// Debug trace text goes straight to its handlers without a definition lookup
					// or a tracing scope, so trace output is not itself traced.
					if (eventCode == EventCode.DebugTrace)
						{
						var args = new csc.TextEventArgs ((string) parms[0]);

						OnDebugTrace (args);

						// For DebugTrace the caller receives null, not the parameter array.
						return null!;
						}

					var eventdef = csi.ObjectModelCatalog.GetEventDefinition(eventCode);

					// For Synchronizing with the text "[]" as first parameter, the scope's second
					// argument is false. Every other event passes true.
					using (var scope = _tracer!.BeginScope(eventdef.Trace, eventdef.Code != EventCode.Synchronizing || (string) parms[0] != "[]"))
						{
						try
							{
							if (scope.Tracing)
								{
								_tracer.TraceEventEnter(eventdef, parms);
								}

							switch (eventCode)
								{
								// Handlers may change ReturnType, which is copied back into
								// parameter 2. The caller must therefore supply at least three
								// entries.
								case EventCode.AdjustReturnType:
									var aargs = new csc.AdjustReturnTypeEventArgs ((string) parms[0], (string) parms[1], (string) parms[2]);

									OnAdjustReturnType (aargs);
									parms[2] = aargs!.ReturnType;
									break;

								case EventCode.ActiveSheetChange:
									OnActiveSheetChange (new System.EventArgs ());
									break;

								case EventCode.Begin:
									OnBegin (new System.EventArgs ());
									break;

								case EventCode.CaptionChange:
									OnCaptionChange (new System.EventArgs ());
									break;

								case EventCode.Change:
									OnChange (new System.EventArgs ());
									break;

								case EventCode.CloseSheet:
									// The sheet number must be a boxed short, because an int box
									// fails the unboxing cast. The handler's Cancel is written
									// into parameter 1.
									var cargs = new csc.CloseSheetEventArgs ((short) parms[0]);

									OnCloseSheet (cargs);
									parms[1] = cargs!.Cancel;
									break;

								case EventCode.DebugClear:
									OnDebugClear (new System.EventArgs ());
									break;

								case EventCode.DebugPrint:
									OnDebugPrint (new csc.TextEventArgs ((string) parms[0]));
									break;

								case EventCode.DialogIdle:
									OnDialogIdle (new System.EventArgs ());
									break;

								case EventCode.Disconnected:
									OnDisconnected (new System.EventArgs ());
									break;

								case EventCode.Disconnecting:
									OnDisconnecting (new System.EventArgs ());
									break;

								case EventCode.DoEvents:
									OnDoEvents (new System.EventArgs ());
									break;

								case EventCode.End:
									OnEnd (new System.EventArgs ());
									break;

								case EventCode.EnterDesignMode:
									// No inputs are read. The handler's Cancel replaces parameter
									// 0, and LeaveDesignMode below works the same way.
									var dmargs = new csc.DesignModeEventArgs ();

									OnEnterDesignMode (dmargs);
									parms[0] = dmargs!.Cancel;
									break;

								case EventCode.ErrorAlert:
									OnErrorAlert (new System.EventArgs ());
									break;

								case EventCode.ErrorLog:
									OnErrorLog (new csc.ErrorLogEventArgs ((int) parms[0]));
									break;

								case EventCode.FileExit:
									OnFileExit (new System.EventArgs ());
									break;

								case EventCode.FileMRUChange:
									OnFileMRUChange (new System.EventArgs ());
									break;

								case EventCode.FontChanged:
									OnFontChanged (new System.EventArgs ());
									break;

								// The handler's AssemblyNames replaces parameter 0.
								case EventCode.GetAssemblyNames:
									var gaargs = new csc.GetAssemblyNamesEventArgs ();

									OnGetAssemblyNames (gaargs);
									parms[0] = gaargs!.AssemblyNames;
									break;

								// Parameter 0 is both input and output: the macro name goes in and
								// the handler's caption comes back in the same slot.
								case EventCode.GetMacroCaption:
									var gcargs = new csc.GetMacroCaptionEventArgs ((string) parms[0]);

									OnGetMacroCaption (gcargs);
									parms[0] = gcargs!.Caption;
									break;

								case EventCode.GetMacroName:
									// Reads four inputs and writes FileName to parameter 3 and
									// Handled to parameter 4, so the array needs at least five
									// entries.
									var gnargs = new csc.GetMacroNameEventArgs
										((bool) parms[0],
										(string) parms[1],
										(string) parms[2],
										(string) parms[3]);

									OnGetMacroName (gnargs);
									parms[3] = gnargs!.FileName;
									parms[4] = gnargs!.Handled;
									break;

								case EventCode.HandleError:
									OnHandleError (new System.EventArgs ());
									break;

								// The help text comes from parameter 0, and the handler's Cancel
								// goes to parameter 1.
								case EventCode.Help:
									var hargs = new csc.HelpEventArgs ((string) parms[0]);

									OnHelp (hargs);
									parms[1] = hargs!.Cancel;
									break;

								case EventCode.IdeUpdate:
									var iargs = new csc.IdeUpdateEventArgs ((IdeElementConstants) parms[0]);

									OnIdeUpdate (iargs);
									break;

								case EventCode.LeaveDesignMode:
									var ldmargs = new csc.DesignModeEventArgs ();

									OnLeaveDesignMode (ldmargs);
									parms[0] = ldmargs!.Cancel;
									break;

								case EventCode.MacroBegin:
									OnMacroBegin (new csc.MacroEventArgs ((string) parms[0]));
									break;

								case EventCode.MacroEnd:
									OnMacroEnd (new csc.MacroEventArgs ((string) parms[0]));
									break;

								// The mapped FileName overwrites the second input, parameter 1.
								case EventCode.MapMacroName:
									var mnargs = new csc.MapMacroNameEventArgs ((string) parms[0], (string) parms[1]);

									OnMapMacroName (mnargs);
									parms[1] = mnargs!.FileName;
									break;

								case EventCode.MenuCommandsEnableChanged:
									OnMenuCommandsEnableChanged (new System.EventArgs ());
									break;

								case EventCode.ModalDialog:
									OnModalDialog (new csc.ModalDialogEventArgs ((bool) parms[0]));
									break;

								case EventCode.ModalIdeDialog:
									OnModalIdeDialog (new csc.ModalDialogEventArgs ((bool) parms[0]));
									break;

								// Parameter 2 receives a COM IUnknown pointer for the object a
								// handler created. Marshal.GetIUnknownForObject adds a reference
								// that the receiver owns. Without an object, parameter 2 is left
								// as it was.
								case EventCode.NewInstance:
									var niargs = new csc.NewInstanceEventArgs ((string) parms[0], (string) parms[1]);

									OnNewInstance (niargs);

									if (niargs!.Obj is not null)
										{
										parms[2] = Marshal.GetIUnknownForObject (niargs!.Obj);
										}

									break;

								case EventCode.OpenSheet:
									OnOpenSheet (new csc.OpenSheetEventArgs ((short) parms[0]));
									break;

								case EventCode.OverrideMenuCommand:
									// The command id must be boxed as CommandConstants. Parameter
									// 1 receives Cancel, and the check after the tracing scope
									// uses it to decide whether the command runs.
									var ovargs = new csc.OverrideMenuCommandEventArgs ((CommandConstants) parms[0]);

									// Host handlers are consulted unless the bridge is
									// disconnecting. Then Cancel keeps its initial value.
									if (!_bridge.IsDisconnecting())
										{
										OnOverrideMenuCommand(ovargs);
										}

									// When handlers were skipped, Cancel still holds the value set
									// when the args were constructed.
									parms[1] = ovargs!.Cancel;
									break;

								case EventCode.OverrideModalWindowOwner:
									// The owner handle must be boxed as nint. A handler may
									// replace it in parameter 0.
									var owargs = new csc.OverrideModalWindowOwnerEventArgs ((nint) parms[0]);

									OnOverrideModalWindowOwner (owargs);
									parms[0] = owargs!.OwnerHandle;
									break;

								// Inputs come from parameters 0 and 1, and Cancel goes to
								// parameter 2. ParseProperties and WriteMacro below use the same
								// layout.
								case EventCode.OverrideTypeLibHelp:
									var tlargs = new csc.OverrideTypeLibHelpEventArgs ((string) parms[0], (int) parms[1]);

									OnOverrideTypeLibHelp (tlargs);
									parms[2] = tlargs!.Cancel;
									break;

								case EventCode.ParseProperties:
									var ppargs = new csc.ParsePropertiesEventArgs ((string) parms[0], (string) parms[1]);

									OnParseProperties (ppargs);
									parms[2] = ppargs!.Cancel;
									break;

								case EventCode.Pause:
									OnPause (new System.EventArgs ());
									break;

								case EventCode.Pending:
									OnPending (new System.EventArgs ());
									break;

								// A handler that reads the macro supplies Code, Changed and
								// Cancel. These go to parameters 1, 2 and 3, after the file name
								// in parameter 0.
								case EventCode.ReadMacro:
									var rargs = new csc.ReadMacroEventArgs ((string) parms[0]);

									OnReadMacro (rargs);
									parms[1] = rargs!.Code;
									parms[2] = rargs!.Changed;
									parms[3] = rargs!.Cancel;
									break;

								case EventCode.ReceivedAppSyncMessage:
									OnReceivedAppSyncMessage
										(new csc.ReceivedAppSyncMessageEventArgs((string) parms[0], (int) parms[1]));
									break;

								case EventCode.Resume:
									OnResume (new System.EventArgs ());
									break;

								case EventCode.SelChange:
									OnSelChange (new System.EventArgs ());
									break;

								case EventCode.ShowWindow:
									OnShowWindow (new System.EventArgs ());
									break;

								case EventCode.Special1Print:
									OnSpecial1Print (new csc.TextEventArgs ((string) parms[0]));
									break;

								// Handled goes to parameter 2 after the text and flag inputs.
								case EventCode.StatusBar:
									var sargs = new csc.StatusBarEventArgs ((string) parms[0], (bool) parms[1]);

									OnStatusBar (sargs);
									parms[2] = sargs!.Handled;
									break;

								case EventCode.Synchronizing:
									OnSynchronizing (new csc.SynchronizingEventArgs ((string) parms[0], (int) parms[1]));
									break;

								// The handler's Properties text replaces the input in parameter 1.
								case EventCode.UpdateProperties:
									var upargs = new csc.UpdatePropertiesEventArgs ((string) parms[0], (string) parms[1]);

									OnUpdateProperties (upargs);
									parms[1] = upargs!.Properties;
									break;

								case EventCode.WriteMacro:
									var wargs = new csc.WriteMacroEventArgs ((string) parms[0], (string) parms[1]);

									OnWriteMacro (wargs);
									parms[2] = wargs!.Cancel;
									break;
								}

							// The output parameters are logged only after the handlers have filled
							// them in, and only while tracing.
							if (scope.Tracing)
								{
								_tracer.LogEventOutputs(eventdef, parms);
								}
							}
						catch (System.Exception er)
							{
							_tracer.LogException(er);
							throw;
							}
						}

					// This step runs after the tracing scope has closed. If OverrideMenuCommand
					// was not cancelled, the command is executed and parameter 1 becomes true. For
					// example, a menu click sending [cmd, false] with no canceling handler ends as
					// [cmd, true] after the command ran.
					if (eventCode == EventCode.OverrideMenuCommand && !(bool) parms[1])
						{
						InvokeMethod(MethCode.ExecuteMenuCommand, parms[0]);

						parms[1] = true;
						}
					}
				}

			// The same array comes back with the handler outputs written in. An inactive control
			// returns it untouched.
			return parms;
			}

		#endregion

		#region "On"

		/// <summary>
		/// <para>Method BasicIdeCtl.OnActiveSheetChange</para>
		/// </summary>

		protected virtual void OnActiveSheetChange(System.EventArgs e)
			{
			// Each On method runs the stored delegate only if the table holds one of exactly the
			// right delegate type. Only a few On methods add behaviour of their own before or
			// after the handlers.
			if (_handlers [EventCode.ActiveSheetChange] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnAdjustReturnType</para>
		/// </summary>

		protected virtual void OnAdjustReturnType(csc.AdjustReturnTypeEventArgs e)
			{
			if (_handlers [EventCode.AdjustReturnType] is EventHandler<csc.AdjustReturnTypeEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnBegin</para>
		/// </summary>

		protected virtual void OnBegin(System.EventArgs e)
			{
			if (_handlers [EventCode.Begin] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnCaptionChange</para>
		/// </summary>

		protected virtual void OnCaptionChange(System.EventArgs e)
			{
			// A window registered for caption changes gets its title from the bridge's Caption
			// before the host handlers run. This read bypasses PropGet, so it is not traced and
			// does not consult the cache.
			if (forms_.TryGetValue (ManageConstants.OnCaptionChange, out var form))
				{
				form.Title = (string?) _bridge.GetProperty (PropCode.Caption);
				}

			if (_handlers [EventCode.CaptionChange] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnChange</para>
		/// </summary>

		protected virtual void OnChange(System.EventArgs e)
			{
			if (_handlers [EventCode.Change] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnCloseSheet</para>
		/// </summary>

		protected virtual void OnCloseSheet(csc.CloseSheetEventArgs e)
			{
			if (_handlers [EventCode.CloseSheet] is EventHandler<csc.CloseSheetEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnDebugClear</para>
		/// </summary>

		protected virtual void OnDebugClear(System.EventArgs e)
			{
			if (_handlers [EventCode.DebugClear] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnDebugPrint</para>
		/// </summary>

		protected virtual void OnDebugPrint(csc.TextEventArgs e)
			{
			if (_handlers [EventCode.DebugPrint] is EventHandler<csc.TextEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnDebugTrace</para>
		/// </summary>

		protected virtual void OnDebugTrace(csc.TextEventArgs e)
			{
			// Fire calls this outside any tracing scope and outside the main event switch.
			if (_handlers [EventCode.DebugTrace] is EventHandler<csc.TextEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnDialogIdle</para>
		/// </summary>

		protected virtual void OnDialogIdle(System.EventArgs e)
			{
			if (_handlers [EventCode.DialogIdle] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnDisconnected</para>
		/// </summary>

		protected virtual void OnDisconnected(System.EventArgs e)
			{
			if (_handlers [EventCode.Disconnected] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnDisconnecting</para>
		/// </summary>

		protected virtual void OnDisconnecting(System.EventArgs e)
			{
			if (_handlers [EventCode.Disconnecting] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnDoEvents</para>
		/// </summary>

		protected virtual void OnDoEvents(System.EventArgs e)
			{
			if (_handlers [EventCode.DoEvents] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}

			// Once the handlers have run, pending messages are pumped, but only if a window is
			// registered for DoEvents.
			if (forms_.ContainsKey(ManageConstants.OnDoEvents))
				{
				csi.NativeHelpers.PumpMessages ();
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnEnd</para>
		/// </summary>

		protected virtual void OnEnd(System.EventArgs e)
			{
			if (_handlers [EventCode.End] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnEnterDesignMode</para>
		/// </summary>

		protected virtual void OnEnterDesignMode(csc.DesignModeEventArgs e)
			{
			if (_handlers [EventCode.EnterDesignMode] is EventHandler<csc.DesignModeEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnErrorAlert</para>
		/// </summary>

		protected virtual void OnErrorAlert(System.EventArgs e)
			{
			if (_handlers [EventCode.ErrorAlert] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnErrorLog</para>
		/// </summary>

		protected virtual void OnErrorLog(csc.ErrorLogEventArgs e)
			{
			if (_handlers [EventCode.ErrorLog] is EventHandler<csc.ErrorLogEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnFileExit</para>
		/// </summary>

		protected virtual void OnFileExit(System.EventArgs e)
			{
			// If a window is registered for File Exit it is closed and the FileExit handlers are
			// skipped. Closing a window registered as Disconnecting also starts the Shutdown path
			// in Form_Closing.
			if (forms_.TryGetValue(ManageConstants.OnFileExit, out var form))
				{
				form.Close ();
				return;
				}

			if (_handlers [EventCode.FileExit] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnFileMRUChange</para>
		/// </summary>

		protected virtual void OnFileMRUChange(System.EventArgs e)
			{
			if (_handlers [EventCode.FileMRUChange] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnFontChanged</para>
		/// </summary>

		protected virtual void OnFontChanged(System.EventArgs e)
			{
			if (_handlers [EventCode.FontChanged] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnGetAssemblyNames</para>
		/// </summary>

		protected virtual void OnGetAssemblyNames(csc.GetAssemblyNamesEventArgs e)
			{
			if (_handlers [EventCode.GetAssemblyNames] is EventHandler<csc.GetAssemblyNamesEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnGetMacroCaption</para>
		/// </summary>

		protected virtual void OnGetMacroCaption(csc.GetMacroCaptionEventArgs e)
			{
			if (_handlers [EventCode.GetMacroCaption] is EventHandler<csc.GetMacroCaptionEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnGetMacroName</para>
		/// </summary>

		protected virtual void OnGetMacroName(csc.GetMacroNameEventArgs e)
			{
			if (_handlers [EventCode.GetMacroName] is EventHandler<csc.GetMacroNameEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnHandleError</para>
		/// </summary>

		protected virtual void OnHandleError(System.EventArgs e)
			{
			if (_handlers [EventCode.HandleError] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnHelp</para>
		/// </summary>

		protected virtual void OnHelp(csc.HelpEventArgs e)
			{
			if (_handlers [EventCode.Help] is EventHandler<csc.HelpEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnIdeUpdate</para>
		/// </summary>

		protected virtual void OnIdeUpdate(csc.IdeUpdateEventArgs e)
			{
			if (_handlers [EventCode.IdeUpdate] is EventHandler<csc.IdeUpdateEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnLeaveDesignMode</para>
		/// </summary>

		protected virtual void OnLeaveDesignMode(csc.DesignModeEventArgs e)
			{
			if (_handlers [EventCode.LeaveDesignMode] is EventHandler<csc.DesignModeEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnMacroBegin</para>
		/// </summary>

		protected virtual void OnMacroBegin(csc.MacroEventArgs e)
			{
			if (_handlers [EventCode.MacroBegin] is EventHandler<csc.MacroEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnMacroEnd</para>
		/// </summary>

		protected virtual void OnMacroEnd(csc.MacroEventArgs e)
			{
			if (_handlers [EventCode.MacroEnd] is EventHandler<csc.MacroEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnMapMacroName</para>
		/// </summary>

		protected virtual void OnMapMacroName(csc.MapMacroNameEventArgs e)
			{
			if (_handlers [EventCode.MapMacroName] is EventHandler<csc.MapMacroNameEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnMenuCommandsEnableChanged</para>
		/// </summary>

		protected virtual void OnMenuCommandsEnableChanged(System.EventArgs e)
			{
			if (_handlers [EventCode.MenuCommandsEnableChanged] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnModalDialog</para>
		/// </summary>

		protected virtual void OnModalDialog(csc.ModalDialogEventArgs e)
			{
			if (_handlers [EventCode.ModalDialog] is EventHandler<csc.ModalDialogEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnModalIdeDialog</para>
		/// </summary>

		protected virtual void OnModalIdeDialog(csc.ModalDialogEventArgs e)
			{
			if (_handlers [EventCode.ModalIdeDialog] is EventHandler<csc.ModalDialogEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnNewInstance</para>
		/// </summary>

		protected virtual void OnNewInstance(csc.NewInstanceEventArgs e)
			{
			if (_handlers [EventCode.NewInstance] is EventHandler<csc.NewInstanceEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnOpenSheet</para>
		/// </summary>

		protected virtual void OnOpenSheet(csc.OpenSheetEventArgs e)
			{
			if (_handlers [EventCode.OpenSheet] is EventHandler<csc.OpenSheetEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnOverrideMenuCommand</para>
		/// </summary>

		protected virtual void OnOverrideMenuCommand(csc.OverrideMenuCommandEventArgs e)
			{
			if (_handlers [EventCode.OverrideMenuCommand] is EventHandler<csc.OverrideMenuCommandEventArgs> eh)
				{
				eh (this, e!);
				}

			// For the popup command, and only if no handler cancelled it, the WPF ContextMenu
			// opens at this control. Cancel is then set, so Fire does not also execute the native
			// popup command.
			if (!e.Cancel && e.CmdId == CommandConstants.Popup && ContextMenu is not null)
				{
				ContextMenu.PlacementTarget = this;

				ContextMenu.IsOpen = true;

				e.Cancel = true;
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnOverrideModalWindowOwner</para>
		/// </summary>

		protected virtual void OnOverrideModalWindowOwner(csc.OverrideModalWindowOwnerEventArgs e)
			{
			if (_handlers [EventCode.OverrideModalWindowOwner] is EventHandler<csc.OverrideModalWindowOwnerEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnOverrideTypeLibHelp</para>
		/// </summary>

		protected virtual void OnOverrideTypeLibHelp(csc.OverrideTypeLibHelpEventArgs e)
			{
			if (_handlers [EventCode.OverrideTypeLibHelp] is EventHandler<csc.OverrideTypeLibHelpEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnParseProperties</para>
		/// </summary>

		protected virtual void OnParseProperties(csc.ParsePropertiesEventArgs e)
			{
			if (_handlers [EventCode.ParseProperties] is EventHandler<csc.ParsePropertiesEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnPause</para>
		/// </summary>

		protected virtual void OnPause(System.EventArgs e)
			{
			if (_handlers [EventCode.Pause] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnPending</para>
		/// </summary>

		protected virtual void OnPending(System.EventArgs e)
			{
			if (_handlers [EventCode.Pending] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnReadMacro</para>
		/// </summary>

		protected virtual void OnReadMacro(csc.ReadMacroEventArgs e)
			{
			if (_handlers [EventCode.ReadMacro] is EventHandler<csc.ReadMacroEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnReceivedAppSyncMessage</para>
		/// </summary>

		protected virtual void OnReceivedAppSyncMessage(csc.ReceivedAppSyncMessageEventArgs e)
			{
			if (_handlers [EventCode.ReceivedAppSyncMessage] is EventHandler<csc.ReceivedAppSyncMessageEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnResume</para>
		/// </summary>

		protected virtual void OnResume(System.EventArgs e)
			{
			if (_handlers [EventCode.Resume] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnSelChange</para>
		/// </summary>

		protected virtual void OnSelChange(System.EventArgs e)
			{
			if (_handlers [EventCode.SelChange] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnShowWindow</para>
		/// </summary>

		protected virtual void OnShowWindow(System.EventArgs e)
			{
			// A registered window is restored from minimized, activated and given focus on this
			// control before the handlers run.
			if (forms_.TryGetValue (ManageConstants.OnShowWindow, out var form))
				{
				if (form.WindowState == WindowState.Minimized)
					{
					form.WindowState = WindowState.Normal;
					}

				form.Activate ();
				Focus ();
				}

			if (_handlers [EventCode.ShowWindow] is EventHandler<System.EventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnSpecial1Print</para>
		/// </summary>

		protected virtual void OnSpecial1Print(csc.TextEventArgs e)
			{
			if (_handlers [EventCode.Special1Print] is EventHandler<csc.TextEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnStatusBar</para>
		/// </summary>

		protected virtual void OnStatusBar(csc.StatusBarEventArgs e)
			{
			if (_handlers [EventCode.StatusBar] is EventHandler<csc.StatusBarEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnSynchronizing</para>
		/// </summary>

		protected virtual void OnSynchronizing(csc.SynchronizingEventArgs e)
			{
			if (_handlers [EventCode.Synchronizing] is EventHandler<csc.SynchronizingEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnUpdateProperties</para>
		/// </summary>

		protected virtual void OnUpdateProperties(csc.UpdatePropertiesEventArgs e)
			{
			if (_handlers [EventCode.UpdateProperties] is EventHandler<csc.UpdatePropertiesEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.OnWriteMacro</para>
		/// </summary>

		protected virtual void OnWriteMacro(csc.WriteMacroEventArgs e)
			{
			if (_handlers [EventCode.WriteMacro] is EventHandler<csc.WriteMacroEventArgs> eh)
				{
				eh (this, e!);
				}
			}

		#endregion

		//	Protected Methods

			//	Method OnKeyDown

			/// <summary>
			/// <para>Method BasicIdeCtl.OnKeyDown.</para>
			/// </summary>
			/// <param name="e">The event parameters.</param>
			protected override void OnKeyDown (System.Windows.Input.KeyEventArgs e)
				{
				// Home, End and Delete are turned into virtual-key codes for the editor. All other
				// keys go to the base class unchanged.
				int vk = 0;

				switch (e.Key)
					{
					case System.Windows.Input.Key.Home:
						vk = NativeMethods.VK_HOME;
						break;

					case System.Windows.Input.Key.End:
						vk = NativeMethods.VK_END;
						break;

					case System.Windows.Input.Key.Delete:
						vk = NativeMethods.VK_DELETE;
						break;
					}

				if (vk == 0)
					{
					base.OnKeyDown (e);
					return;
					}

				// The key code travels as message 1437's wParam, and the key is marked handled so
				// WPF takes no further action.
				_bridge.SendMessage (1437, new IntPtr (vk));

				e.Handled = true;
				}

			//	Method OnMouseLeftButtonDown

			/// <summary>
			/// <para>Method BasicIdeCtl.OnMouseLeftButtonDown.</para>
			/// </summary>
			/// <param name="e">The event parameters.</param>
			protected override void OnMouseLeftButtonDown (System.Windows.Input.MouseButtonEventArgs e)
				{
				// Any WPF mouse capture is released before the base handler runs. If no element
				// holds capture afterwards, the click position is passed to the editor.
				System.Windows.Input.Mouse.Capture (null);

				base.OnMouseLeftButtonDown (e);

				if (System.Windows.Input.Mouse.Captured is null)
					{
					var pt = e.GetPosition(this);

					pt = PointToScreen(pt);

					int x = (int) pt.X;
					int y = (int) pt.Y;

					// The click point is converted to screen coordinates, truncated to whole
					// values (12.7 becomes 12), and sent as wParam and lParam of message 1436.
					_bridge.SendMessage (1436, new IntPtr (x), new IntPtr (y));
					}
				}

		protected override void Dispose (bool disposing)
			{
			// Teardown runs once. It starts by clearing _active, so Fire ignores events raised
			// while the control is being taken apart.
			if (disposing && !_disposed)
				{
				_disposed = true;
				_active = false;

				// The tracer is detached at the start of the scope. From then on Disconnect
				// returns early without calling the bridge.
				using (new csi.TraceScope (_tracer, true, true))
					{
					if (_tracer is not null)
						{
						_tracer.TraceEnter ("Dispose");

						_tracer.Detach ();
						}

					// The window registrations are cleared before forms_ is set to null, which
					// also unhooks the Disconnecting window and its retry timer.
					ManageWindow (null, ManageConstants.None);

					// Every event code from 0 to 51 is looked up in the handler table before the
					// table is cleared.
					for (int i = 0; i < 52; ++i)
						{
						var eventCode = (EventCode) i;

						if (_handlers[eventCode] is Delegate del)
							{
							Delegate.Remove (del, del);
							}
						}

					// Once _handlers is null, event remove accessors skip their work because of
					// their null check.
					_handlers.Clear ();
					_handlers = null!;

					forms_ = null!;

					ClearPropertyCache ();
					_propertyCache = null!;

					// The bridge's handle is destroyed before the bridge is disposed, inside its
					// own trace scope while the tracer still exists.
					if (_bridge is not null)
						{
						using (new csi.TraceScope (_tracer, true, true))
							{
							_tracer!.TraceEnter ("*MC.Dispose");

							_bridge.DestroyHandle (false);

							_bridge.Dispose ();

							_bridge = null!;
							}
						}
					}

				// The tracer is released last and the field is cleared before Release runs, so the
				// members that check _tracer for null see it gone.
				if (_tracer is not null)
					{
					var tracer = _tracer;

					_tracer = null!;

					tracer.Release ();
					}
				}

			// The base class always gets its Dispose call, even on a repeated call or when
			// disposing is false.
			base.Dispose (disposing);
			}

		/// <summary>
		/// <para>Method BasicIdeCtl.GetOwnerAssembly</para>
		/// </summary>

		public System.Reflection.Assembly? GetOwnerAssembly ()
			{
			// Always returns null. No owner assembly is reported for this control.
			return null;
			}
		}
	}
