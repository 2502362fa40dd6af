/*
 * Provides descriptor structs for properties, methods and events, reference-counted scope guards
 * around a tracer, trace-category formatting, Win32 constants and imports, and static helpers for
 * architecture detection, install paths, registry lookups, COM pointers and string decoding.
 * PropertySpec resolves defaults by reflecting on a caller-supplied type, finding the property
 * whose name matches its code's enum name. TraceScope and LoadingScope each take a tracer
 * reference in the constructor and give it back only in an explicit Dispose. IsRunningOnArm64
 * fills the shared static Arm64Cache, which BuildInstallPath and GetRuntimeDllName then read to
 * choose an architecture.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics;
using FendaLin.Basic;
using System.Security.Policy;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.IO;
using System.Globalization;
using Microsoft.Win32;
using System.Runtime.CompilerServices;

namespace FendaLin.Basic.Internal
{
    /// <summary>
    /// Immutable property descriptor. Each constructor assigns every field, and the overload used
    /// fixes Kind: Boolean for the style/invert form, Int32 for the color and rect-part forms, and
    /// the caller's TypeCode for the message form.
    /// </summary>
    internal struct PropertySpec
    {
        public readonly PropCode Code;
        public readonly TypeCode Kind;
        /// <summary>
        /// Style and Invert are set only by the style/invert constructor; every other overload
        /// leaves them 0 and false.
        /// </summary>
        public readonly int Style;
        public readonly bool Invert;
        public readonly ColorPropertyCode Color;
        public readonly RectPartCode RectPartValue;
        /// <summary>
        /// GetMessage and SetMessage come only from the TypeCode constructor, where they default to
        /// 0 when omitted.
        /// </summary>
        public readonly int GetMessage;
        public readonly int SetMessage;
        /// <summary>
        /// TryGetDefault and HasDefaultValue use this name to look up a public property, so each
        /// PropCode member must be spelled exactly like the property it describes. A value with no
        /// enum member converts to digits and matches no property.
        /// </summary>
        public string PropertyName
        {
            get
            {
                return Code.ToString();
            }
        }
        public PropertySpec(PropCode code, int style, bool invert)
        {
            this.Code = code;
            this.Kind = TypeCode.Boolean;
            this.Style = style;
            this.Invert = invert;
            this.Color = ColorPropertyCode.None;
            this.RectPartValue = RectPartCode.None;
            this.GetMessage = 0;
            this.SetMessage = 0;
        }
        public PropertySpec(PropCode code, ColorPropertyCode color)
        {
            this.Code = code;
            this.Kind = TypeCode.Int32;
            this.Style = 0;
            this.Invert = false;
            this.Color = color;
            this.RectPartValue = RectPartCode.None;
            this.GetMessage = 0;
            this.SetMessage = 0;
        }
        public PropertySpec(PropCode code, RectPartCode rectpart)
        {
            this.Code = code;
            this.Kind = TypeCode.Int32;
            this.Style = 0;
            this.Invert = false;
            this.Color = ColorPropertyCode.None;
            this.RectPartValue = rectpart;
            this.GetMessage = 0;
            this.SetMessage = 0;
        }
        public PropertySpec(PropCode code, TypeCode kind, int getmsg = 0, int setmsg = 0)
        {
            this.Code = code;
            this.Kind = kind;
            this.Style = 0;
            this.Invert = false;
            this.Color = ColorPropertyCode.None;
            this.RectPartValue = RectPartCode.None;
            this.GetMessage = getmsg;
            this.SetMessage = setmsg;
        }
        /// <summary>
        /// Returns false and leaves value unchanged when the type has no public property named
        /// PropertyName. Color and icon codes get fixed values without reading attributes. Any
        /// other code takes the first DefaultValueAttribute declared directly on the property, and
        /// returns false if there is none.
        /// </summary>
        public bool TryGetDefault(Type type, ref object value)
        {
            PropertyInfo pinfo = type.GetProperty(this.PropertyName);
            if (pinfo != null)
            {
                switch (this.Code)
                {
                    case PropCode.BackColor:
                        value = SystemColors.Window;
                        return true;
                    case PropCode.ForeColor:
                        value = SystemColors.WindowText;
                        return true;
                    case PropCode.SelBackColor:
                        value = SystemColors.Highlight;
                        return true;
                    case PropCode.SelForeColor:
                        value = SystemColors.HighlightText;
                        return true;
                    case PropCode.HighlightBreak:
                        value = System.Drawing.Color.DarkRed;
                        return true;
                    case PropCode.HighlightBuiltin:
                        value = System.Drawing.Color.DarkCyan;
                        return true;
                    case PropCode.HighlightComment:
                        value = System.Drawing.Color.DarkGreen;
                        return true;
                    case PropCode.HighlightError:
                        value = System.Drawing.Color.Red;
                        return true;
                    case PropCode.HighlightExec:
                        value = System.Drawing.Color.Yellow;
                        return true;
                    case PropCode.HighlightExtension:
                        value = System.Drawing.Color.Blue;
                        return true;
                    case PropCode.HighlightReserved:
                        value = System.Drawing.Color.DarkBlue;
                        return true;
                    case PropCode.HighlightString:
                        value = System.Drawing.Color.DarkRed;
                        return true;
                    // Each call builds a new Icon from the embedded resource, so callers receive a
                    // separate instance every time.
                    case PropCode.LargeIcon:
                        value = NativeHelpers.LoadIconResource("FendaLin.Basic.large.ico");
                        return true;
                    case PropCode.SmallIcon:
                        value = NativeHelpers.LoadIconResource("FendaLin.Basic.small.ico");
                        return true;
                    case PropCode.TaskbarIcon:
                        value = NativeHelpers.LoadIconResource("FendaLin.Basic.taskbar.ico");
                        return true;
                    default:
                        // Passing false for inherit means attributes on overridden base properties
                        // are not consulted.
                        foreach (object attribute in pinfo.GetCustomAttributes(typeof(DefaultValueAttribute), false))
                        {
                            DefaultValueAttribute defaultValueAttribute = attribute as DefaultValueAttribute;
                            if (defaultValueAttribute != null)
                            {
                                value = defaultValueAttribute.Value;
                                return true;
                            }
                        }
                        break;
                }
            }
            return false;
        }
        /// <summary>
        /// For the listed color codes this returns true whenever the property exists. The icon
        /// codes that TryGetDefault handles are not listed, so they fall through to the attribute
        /// check.
        /// </summary>
        public bool HasDefaultValue(Type type)
        {
            PropertyInfo pinfo = type.GetProperty(this.PropertyName);
            if (pinfo != null)
            {
                switch (this.Code)
                {
                    case PropCode.BackColor:
                    case PropCode.ForeColor:
                    case PropCode.HighlightBreak:
                    case PropCode.HighlightBuiltin:
                    case PropCode.HighlightComment:
                    case PropCode.HighlightError:
                    case PropCode.HighlightExec:
                    case PropCode.HighlightExtension:
                    case PropCode.HighlightReserved:
                    case PropCode.HighlightString:
                    case PropCode.SelBackColor:
                    case PropCode.SelForeColor:
                        return true;
                    default:
                        foreach (object attribute in pinfo.GetCustomAttributes(typeof(DefaultValueAttribute), false))
                        {
                            if (attribute is DefaultValueAttribute)
                                return true;
                        }
                        break;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Describes a method code together with its trace category, a result TypeCode (Empty when
    /// omitted) and a list of names. When no names are passed, params makes Names an empty array
    /// rather than null.
    /// </summary>
    internal struct MethodSpec
    {
        public readonly MethCode Code;
        public readonly TraceConstants Trace;
        public readonly TypeCode Result;
        public readonly string[] Names;
        public string CodeName
        {
            get
            {
                return this.Code.ToString();
            }
        }
        public MethodSpec(MethCode code, TraceConstants tracekind, TypeCode result = TypeCode.Empty, params string[] names)
        {
            this.Code = code;
            this.Trace = tracekind;
            this.Result = result;
            this.Names = names;
        }
    }

    /// <summary>
    /// Describes an event code together with its trace category, an IoMode string stored exactly as
    /// given, and its names. As in MethodSpec, omitting names yields an empty array.
    /// </summary>
    internal struct EventSpec
    {
        public readonly EventCode Code;
        public readonly TraceConstants Trace;
        public readonly string IoMode;
        public readonly string[] Names;
        public string CodeName
        {
            get
            {
                return this.Code.ToString();
            }
        }
        public EventSpec(EventCode code, TraceConstants tracekind, string io, params string[] names)
        {
            this.Code = code;
            this.Trace = tracekind;
            this.IoMode = io;
            this.Names = names;
        }
    }

    /// <summary>
    /// Holds one tracer reference for the scope's lifetime and, if Tracing is set, emits TraceExit
    /// when disposed. The constructor writes no trace output itself.
    /// </summary>
    internal class TraceScope : IDisposable
    {
        private BasicTracer loader;
        public readonly bool Tracing;
        /// <summary>
        /// Tracing starts as tracing AND enabled. If that is false and the tracer has a pipe
        /// stream, enabled alone decides. For example, tracing=false, enabled=true with a pipe
        /// gives true; enabled=false always gives false.
        /// </summary>
        public TraceScope(BasicTracer loader, bool tracing, bool enabled = true)
        {
            this.loader = loader;
            this.Tracing = tracing & enabled;
            if (!this.Tracing && this.loader != null && this.loader.GetPipeStream() != null)
                this.Tracing = enabled;
            if (this.loader == null)
                return;
            // This AddRef is balanced by the Release in Dispose(true).
            this.loader.AddRef();
        }
        /// <summary>
        /// Dispose(false) returns at once, so a scope that is finalized rather than disposed never
        /// calls TraceExit or Release. Only an explicit Dispose (for example, the end of a using
        /// block) returns the reference.
        /// </summary>
        ~TraceScope()
        {
            try
            {
                this.Dispose(false);
            }
            catch
            {
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Clearing loader makes a second Dispose a no-op, so TraceExit and Release run at most
        /// once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing || this.loader == null)
                return;
            if (this.Tracing)
                this.loader.TraceExit();
            this.loader.Release();
            this.loader = null;
        }
    }

    /// <summary>
    /// Sets the tracer's Suppress flag for the scope's lifetime and holds a tracer reference until
    /// disposed.
    /// </summary>
    internal class LoadingScope : IDisposable
    {
        private BasicTracer loader;
        public LoadingScope(BasicTracer loader)
        {
            this.loader = loader;
            if (this.loader == null)
                return;
            this.loader.AddRef();
            // Suppress is a plain flag, not a counter, so disposing any LoadingScope clears it
            // even if another scope on the same tracer is still open.
            this.loader.Suppress = true;
        }
        ~LoadingScope()
        {
            try
            {
                this.Dispose(false);
            }
            catch
            {
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Suppress is cleared while the reference is still held; Release follows, and loader is
        /// nulled so repeated Dispose does nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposing || this.loader == null)
                return;
            this.loader.Suppress = false;
            this.loader.Release();
            this.loader = null;
        }
    }

    /// <summary>
    /// Wraps a TraceConstants bit set so it can be shown as a hex value followed by the names of
    /// its set flags.
    /// </summary>
    internal class TraceCategories
    {
        private readonly TraceConstants categories;
        public TraceCategories(TraceConstants categories)
        {
            this.categories = categories;
        }
        public int CategoryValue
        {
            get
            {
                return (int)this.categories;
            }
        }
        /// <summary>
        /// Example: categories = 5 gives "(&amp;H5)", then the names of the members equal to 1 and
        /// 4, each appended after a space. Bits with no matching member add nothing. The loop
        /// covers bits 0 through 30, so bit 31 is never named.
        /// </summary>
        public override string ToString()
        {
            string str = string.Format(CultureInfo.InvariantCulture, "(&H{0:x})", new object[1]
            {
        (int) this.categories
            });
            for (int index = 0; index < 31; ++index)
            {
                if (((int)this.categories & 1 << index) != 0)
                {
                    string name = Enum.GetName(typeof(TraceConstants), 1 << index);
                    if (!string.IsNullOrEmpty(name))
                        str = str + " " + name;
                }
            }
            return str;
        }
    }

    /// <summary>
    /// Holds Win32 imports and numeric constants only; the private constructor prevents instances.
    /// Several names share a value, so changing one leaves its twins unchanged.
    /// </summary>
    internal class NativeConstants
    {
        /// <summary>
        /// Both imports take a pointer to unmanaged memory that holds a VARIANT; the caller owns
        /// that memory.
        /// </summary>
        [DllImport("oleaut32.dll", EntryPoint = "VariantClear", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern void VariantClear(IntPtr pvarg);
        [DllImport("oleaut32.dll", EntryPoint = "VariantInit", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern void VariantInit(IntPtr pvarg);
        /// <summary>
        /// The Gwl values are negative window-long indexes, passed as-is to the native API.
        /// </summary>
        public const int GwlExStyle = -20;
        public const int GwlHInstance = -6;
        public const int GwlHwndParent = -8;
        public const int GwlId = -12;
        public const int GwlStyle = -16;
        public const int GwlUserData = -21;
        public const int GwlWndProc = -4;
        /// <summary>
        /// SysCmdMinimize and SysCmdMinimizeAlt share one value, as do SysCmdMaximize and
        /// SysCmdMaximizeAlt.
        /// </summary>
        public const int SysCmdArrange = 61712;
        public const int SysCmdClose = 61536;
        public const int SysCmdHotKey = 61776;
        public const int SysCmdHScroll = 61568;
        public const int SysCmdMinimize = 61472;
        public const int SysCmdKeyMenu = 61696;
        public const int SysCmdMaximize = 61488;
        public const int SysCmdMinimizeAlt = 61472;
        public const int SysCmdMouseMenu = 61584;
        public const int SysCmdMove = 61456;
        public const int SysCmdNextWindow = 61504;
        public const int SysCmdPrevWindow = 61520;
        public const int SysCmdRestore = 61728;
        public const int SysCmdScreenSave = 61760;
        public const int SysCmdSize = 61440;
        public const int SysCmdTaskList = 61744;
        public const int SysCmdVScroll = 61552;
        public const int SysCmdMaximizeAlt = 61488;
        /// <summary>
        /// The letter suffixes (B, C, D) only keep names distinct; for example Opt4, Opt4B and
        /// Opt4C are all 4.
        /// </summary>
        public const int Opt4 = 4;
        public const int Opt0 = 0;
        public const int Opt2 = 2;
        public const int Opt10 = 10;
        public const int Opt3 = 3;
        public const int Opt6 = 6;
        public const int Opt1 = 1;
        public const int Opt4B = 4;
        public const int Opt2B = 2;
        public const int Opt1B = 1;
        public const int Opt3B = 3;
        public const int Opt9 = 9;
        public const int Opt1C = 1;
        public const int Opt5 = 5;
        public const int Opt10B = 10;
        public const int Opt3C = 3;
        public const int Opt2C = 2;
        public const int Opt7 = 7;
        public const int Opt8 = 8;
        public const int Opt4C = 4;
        public const int Opt1D = 1;
        /// <summary>
        /// Message numbers are listed in no particular order; each name is simply its value.
        /// </summary>
        public const int Msg1074 = 1074;
        public const int Msg1109 = 1109;
        public const int Msg198 = 198;
        public const int Msg1063 = 1063;
        public const int Msg1075 = 1075;
        public const int Msg205 = 205;
        public const int Msg1076 = 1076;
        public const int Msg1077 = 1077;
        public const int Msg1078 = 1078;
        public const int Msg1079 = 1079;
        public const int Msg1080 = 1080;
        public const int Msg1103 = 1103;
        public const int Msg1100 = 1100;
        public const int Msg200 = 200;
        public const int Msg1081 = 1081;
        public const int Msg1082 = 1082;
        public const int Msg1083 = 1083;
        public const int Msg206 = 206;
        public const int Msg1061 = 1061;
        public const int Msg196 = 196;
        public const int Msg186 = 186;
        public const int Msg184 = 184;
        public const int Msg1084 = 1084;
        public const int Msg1102 = 1102;
        public const int Msg1085 = 1085;
        public const int Msg210 = 210;
        public const int Msg178 = 178;
        public const int Msg1111 = 1111;
        public const int Msg176 = 176;
        public const int Msg1086 = 1086;
        public const int Msg1114 = 1114;
        public const int Msg1099 = 1099;
        public const int Msg190 = 190;
        public const int Msg1110 = 1110;
        public const int Msg209 = 209;
        public const int Msg1087 = 1087;
        public const int Msg197 = 197;
        public const int Msg201 = 201;
        public const int Msg187 = 187;
        public const int Msg193 = 193;
        public const int Msg182 = 182;
        public const int Msg1088 = 1088;
        public const int Msg1062 = 1062;
        public const int Msg1108 = 1108;
        public const int Msg194 = 194;
        public const int Msg1089 = 1089;
        public const int Msg181 = 181;
        public const int Msg183 = 183;
        public const int Msg1090 = 1090;
        public const int Msg1091 = 1091;
        public const int Msg1092 = 1092;
        public const int Msg1093 = 1093;
        public const int Msg185 = 185;
        public const int Msg1094 = 1094;
        public const int Msg1101 = 1101;
        public const int Msg1095 = 1095;
        public const int Msg204 = 204;
        public const int Msg207 = 207;
        public const int Msg179 = 179;
        public const int Msg180 = 180;
        public const int Msg177 = 177;
        public const int Msg203 = 203;
        public const int Msg1096 = 1096;
        public const int Msg1113 = 1113;
        public const int Msg1106 = 1106;
        public const int Msg208 = 208;
        public const int Msg1112 = 1112;
        public const int Msg1097 = 1097;
        public const int Msg1098 = 1098;
        public const int Msg199 = 199;
        public const int Flag31 = 31;
        public const int Flag16 = 16;
        public const int Flag273 = 273;
        public const int Flag1 = 1;
        public const int Flag2 = 2;
        public const int Flag10 = 10;
        public const int Flag15 = 15;
        public const int Flag20 = 20;
        public const int Flag32 = 32;
        public const int Flag49 = 49;
        public const int Flag48 = 48;
        public const int Flag256 = 256;
        public const int Flag257 = 257;
        public const int Flag258 = 258;
        public const int Flag274 = 274;
        public const int Flag533 = 533;
        public const int Flag1024 = 1024;
        public const int Flag8388608 = 8388608;
        public const int Flag12582912 = 12582912;
        public const int Flag1073741824 = 1073741824;
        public const int Flag1073741824B = 1073741824;
        public const int Flag33554432 = 33554432;
        public const int Flag67108864 = 67108864;
        public const int Flag134217728 = 134217728;
        public const int Flag4194304 = 4194304;
        public const int Flag16B = 16;
        public const int Flag1B = 1;
        public const int Flag4 = 4;
        public const int Flag8 = 8;
        public const int Flag32B = 32;
        public const int Flag256B = 256;
        public const int Flag512 = 512;
        public const int Flag33554432B = 33554432;
        public const int Flag65536 = 65536;
        public const int Flag131072 = 131072;
        public const int Flag1048576 = 1048576;
        public const int Flag536870912 = 536870912;
        public const int Flag16777216 = 16777216;
        public const int Flag65536B = 65536;
        public const int Flag536870912B = 536870912;
        public const int Flag131072B = 131072;
        public const int Flag0 = 0;
        public const int Flag13565952 = 13565952;
        /// <summary>
        /// -2147483648 is int.MinValue, the bit pattern with only bit 31 set. These two values are
        /// written as negatives because they do not fit in a positive int.
        /// </summary>
        public const int Flag2147483648Neg = -2147483648;
        public const int Flag2138570752Neg = -2138570752;
        public const int Flag262144 = 262144;
        public const int Flag524288 = 524288;
        public const int Flag65536C = 65536;
        public const int Flag262144B = 262144;
        public const int Flag0B = 0;
        public const int Flag13565952B = 13565952;
        public const int Flag268435456 = 268435456;
        public const int Flag2097152 = 2097152;
        public const int Flag7 = 7;
        /// <summary>
        /// Msg512 through Msg521 form a consecutive run of ten values.
        /// </summary>
        public const int Msg512 = 512;
        public const int Msg513 = 513;
        public const int Msg514 = 514;
        public const int Msg515 = 515;
        public const int Msg516 = 516;
        public const int Msg517 = 517;
        public const int Msg518 = 518;
        public const int Msg519 = 519;
        public const int Msg520 = 520;
        public const int Msg521 = 521;
        public const int Flag132 = 132;
        public const int Flag9 = 9;
        public const int NoneValue = -1;
        public const int Flag37 = 37;
        public const int Flag38 = 38;
        public const int Flag39 = 39;
        public const int Flag40 = 40;
        private NativeConstants()
        {
        }
    }

    /// <summary>
    /// Static helpers plus product string constants; the private constructor prevents instances.
    /// Architecture detection, install-path building and DLL-name choice all depend on the shared
    /// Arm64Cache.
    /// </summary>
    internal class NativeHelpers
    {
        public const string CompanyName = "Contoso Software";
        public const string ProductKeyName = "*WW_Basic";
        public const string EditorProgId = "FendaLinBasicEditor.10";
        private const string Dll32Name = "ww10_32w.dll";
        private const string Dll64Name = "ww10_64.dll";
        private const string DllArm64Name = "ww10_arm64.dll";
        private const string DllArm64EcName = "ww10_arm64ec.dll";
        public const string VersionString = "10.60.001";
        public const string CopyrightText = "FendaLin Basic - Copyright Contoso Software";
        public const string ProductName = "FendaLin Basic";
        public const string PropertyGetNotSupportedMsg = "Property get is not supported.";
        public const string PropertySetNotSupportedMsg = "Property set is not supported.";
        public const string ObjectNotCreatedMsg = "Basic Object has not been created.";
        public const string ObjectNotInitializedMsg = "Basic Object has not been initialized.";
        public const string ObjectAlreadyInitializedMsg = "Basic Object has already been initialized.";
        public const string IdeWindowNotCreatedMsg = "Basic IDE's internal window has not been created.";
        public const string Decrypt64FailedMsg = "Decrypt64 failed.";
        public const string Encrypt64FailedMsg = "Encrypt64 failed.";
        public const string NoSynchronizeInvokeMsg = "Basic Object does not have any ISynchronizeInvoke interface available. Call AttachForm or BeginBasicThread first.";
        public const string DisconnectNotAllowedMsg = "Operation not allowed during Disconnect.";
        /// <summary>
        /// Null means not yet probed; IsRunningOnArm64 fills it on first use and reuses it
        /// afterward.
        /// </summary>
        public static bool? Arm64Cache;

        /// <summary>
        /// Uses CharSet.Unicode, so the wide-character entry point and UTF-16 class and window
        /// names are used.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "CreateWindowEx", CharSet = CharSet.Unicode)]
        internal static extern IntPtr CreateWindowEx(int dwExStyle, string lpszClassName, string lpszWindowName, int style, int x, int y, int width, int height, IntPtr hwndParent, IntPtr hMenu, IntPtr hInst, IntPtr pvParam);

        [DllImport("user32.dll", EntryPoint = "DestroyWindow", CharSet = CharSet.Unicode)]
        internal static extern bool DestroyWindow(IntPtr hwnd);

        /// <summary>
        /// bRepaint is an int flag; nonzero requests a repaint after the move.
        /// </summary>
        [DllImport("user32", EntryPoint = "MoveWindow")]
        internal static extern int MoveWindow(IntPtr hwnd, int x, int y, int nWidth, int nHeight, int bRepaint);

        private NativeHelpers()
        {
        }

        /// <summary>
        /// Sets the cache to false, not null. Later IsRunningOnArm64 calls that pass its early
        /// checks then return false without probing again.
        /// </summary>
        public static void ResetArm64Cache()
        {
            NativeHelpers.Arm64Cache = new bool?(false);
        }

        /// <summary>
        /// Runs a nested WPF dispatcher frame until a Background-priority callback clears Continue,
        /// so all queued work at higher priorities is processed first. It acts on the current
        /// thread's dispatcher.
        /// </summary>
        public static void PumpMessages()
        {
            global::System.Windows.Threading.DispatcherFrame frame = new global::System.Windows.Threading.DispatcherFrame(true);
            global::System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(global::System.Windows.Threading.DispatcherPriority.Background, new global::System.Action<object>((object arg) =>
            {
                (arg as global::System.Windows.Threading.DispatcherFrame).Continue = false;
            }), frame);
            global::System.Windows.Threading.Dispatcher.PushFrame(frame);
        }

        /// <summary>
        /// Boxes a long in 64-bit processes and an int in 32-bit ones; ToIntPtr accepts either form
        /// back.
        /// </summary>
        public static object BoxIntPtr(global::System.IntPtr ptr)
        {
            if (global::System.IntPtr.Size == 8)
                return ptr.ToInt64();
            else
                return ptr.ToInt32();
        }

        /// <summary>
        /// The resource name must match an embedded manifest resource of this assembly. The stream
        /// is disposed as soon as the Icon has been constructed.
        /// </summary>
        public static global::System.Drawing.Icon LoadIconResource(global::System.String resourceName)
        {
            global::System.Reflection.Assembly assembly = global::System.Reflection.Assembly.GetExecutingAssembly();
            using (global::System.IO.Stream stream = assembly.GetManifestResourceStream(resourceName))
                return new global::System.Drawing.Icon(stream);
        }

        /// <summary>
        /// Returns the executing assembly's folder with a trailing backslash, or an empty string
        /// when Location is empty.
        /// </summary>
        public static string GetAppDirectory()
        {
            string location = System.Reflection.Assembly.GetExecutingAssembly().Location;
            if (!string.IsNullOrEmpty(location))
                return global::System.IO.Path.GetDirectoryName(location) + "\\";
            return "";
        }

        /// <summary>
        /// Shorthand for BuildInstallPath with subdir "all" and x86 false.
        /// </summary>
        public static string GetAllInstallPath(string drive, bool arm64ec)
        {
            return BuildInstallPath(drive, "all", false, arm64ec);
        }

        /// <summary>
        /// Returns false at once when Util.GetPreferArm64 is false or the process is 32-bit;
        /// neither check reads or writes the cache.
        /// </summary>
        public static bool IsRunningOnArm64()
        {
            if (!Util.GetPreferArm64() || (global::System.IntPtr.Size == 4))
                return false;
            if (NativeHelpers.Arm64Cache.HasValue == false)
            {
                // The cache is set to false before probing, so if kernel32 or the IsWow64Process2
                // export is missing, the result stays false and the probe is not retried.
                NativeHelpers.Arm64Cache = new bool?(false);
                global::System.IntPtr lib = NativeMethods.LoadLibrary("kernel32.dll");
                if (lib != global::System.IntPtr.Zero)
                {
                    global::System.IntPtr proc = NativeMethods.GetProcAddress(lib, "IsWow64Process2");
                    if (proc != global::System.IntPtr.Zero)
                    {
                        Wow64Process2Proc del = Marshal.GetDelegateForFunctionPointer<Wow64Process2Proc>(proc);
                        global::System.IntPtr ptr = global::System.Diagnostics.Process.GetCurrentProcess().Handle;
                        ushort processMachine = 0;
                        ushort nativeMachine = 0;
                        // The call's bool return is ignored; only nativeMachine, compared against
                        // 43620, decides the cached value.
                        del(ptr, ref processMachine, ref nativeMachine);
                        NativeHelpers.Arm64Cache = new bool?(nativeMachine == 43620);
                    }
                }
                // The module handle from LoadLibrary is freed after the probe whether or not the
                // export was found.
                NativeMethods.FreeLibrary(lib);
            }
            return NativeHelpers.Arm64Cache.Value;
        }

        /// <summary>
        /// Chooses an architecture string from the pointer size and x86 (x86 matters only in 32-bit
        /// processes), then substitutes drive, subdir, the architecture and one further decoded
        /// string into a decoded format string.
        /// </summary>
        public static string BuildInstallPath(string drive, string subdir, bool x86, bool arm64ec)
        {
            string arch = (global::System.IntPtr.Size == 8 ? DecodeString("LmFg") : x86 ? DecodeString("Lm9i") : DecodeString("Jzg8YGY="));
            // On ARM64 this replaces the pointer-size choice, so arm64ec alone decides the value.
            if (IsRunningOnArm64())
                arch = arm64ec ? "arm64ec" : "arm64";
            return String.Format(DecodeString("B00DRSQlHh4CKSoAB0BCXVpdMjMFGhwIODkdVh09PhhuIAIDI2onBwg="), drive, subdir, arch, DecodeString("IDY8NDckMQ=="));
        }

        /// <summary>
        /// Picks among the four private DLL names: the ARM64 pair by arm64ec when IsRunningOnArm64
        /// is true, otherwise by pointer size.
        /// </summary>
        public static string GetRuntimeDllName(bool arm64ec)
        {
            if (IsRunningOnArm64())
            {
                if (arm64ec == false)
                    return NativeHelpers.DllArm64Name;
                return NativeHelpers.DllArm64EcName;
            }
            return global::System.IntPtr.Size == 8 ? NativeHelpers.Dll64Name : NativeHelpers.Dll32Name;
        }

        /// <summary>
        /// This constant feeds GetProductVersionName and therefore the registry key that
        /// GetRegisteredInstallPath reads.
        /// </summary>
        public static int GetVersionMajor()
        {
            return 8;
        }

        /// <summary>
        /// The key path ends in the value name InstallDirectory, which ReadRegistryPath splits off
        /// at the last backslash.
        /// </summary>
        public static string GetRegisteredInstallPath(string subdir)
        {
            string versionedRegKey = @"Software\Polar Engineering\" + NativeHelpers.GetProductVersionName() + @"\InstallDirectory";
            return ReadRegistryPath(versionedRegKey, subdir);
        }

        /// <summary>
        /// Joins the product text, a space, the major version and ".0"; with major 8 the result
        /// ends in " 8.0".
        /// </summary>
        public static string GetProductVersionName()
        {
            return "FendaLin Basic v10 - For WPF" + " " + NativeHelpers.GetVersionMajor().ToString() + ".0";
        }

        /// <summary>
        /// Splits regpath at its last backslash: "A\B\C" opens key "A\B" and reads value "C". HKCU
        /// is tried first, then HKCR. A regpath with no backslash makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string ReadRegistryPath(string regpath, string subdir)
        {
            string s = null;
            int lastBackslash = regpath.LastIndexOf('\\');
            string keyPath = regpath.Substring(0, lastBackslash);
            string valueName = regpath.Substring(lastBackslash + 1);
            using (Microsoft.Win32.RegistryKey subKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath))
            {
                if (subKey != null)
                    s = (string)subKey.GetValue(valueName);
            }
            if (s == null)
            {
                using (Microsoft.Win32.RegistryKey subKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(keyPath))
                {
                    if (subKey != null)
                        s = (string)subKey.GetValue(valueName);
                }
                // When both hives lack the value, the result is an empty string with no backslash
                // and without subdir.
                if (s == null)
                    return "";
            }
            // A backslash is ensured before subdir is appended: "C:\x" with subdir "bin" gives
            // "C:\x\bin". A null subdir leaves "C:\x\".
            if (!s.EndsWith("\\"))
                s += "\\";
            if (subdir != null)
                s += subdir;
            return s;
        }

        /// <summary>
        /// The separator is added only once the builder has content, so leading empty strings add
        /// nothing. With sep ",": ["", "", "a"] gives "a", while ["a", "", "b"] gives "a,,b".
        /// </summary>
        public static string JoinStrings(string[] vString, string sep)
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (string str in vString)
            {
                if (stringBuilder.Length > 0)
                    stringBuilder.Append(sep);
                stringBuilder.Append(str);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Skips zero pointers; otherwise drops one COM reference, pairing with a
        /// GetInterfacePointer call.
        /// </summary>
        public static void ReleaseUnknown(IntPtr unk)
        {
            if (unk == IntPtr.Zero)
                return;
            Marshal.Release(unk);
        }

        /// <summary>
        /// Null gives IntPtr.Zero. Any other object yields an IUnknown pointer carrying a reference
        /// that the caller must release.
        /// </summary>
        public static IntPtr GetInterfacePointer(object obj)
        {
            if (obj != null)
                return Marshal.GetIUnknownForObject(obj);
            return IntPtr.Zero;
        }

        /// <summary>
        /// Like the single-argument overload, but returns the COM interface for the given type; the
        /// caller must release the result.
        /// </summary>
        public static IntPtr GetInterfacePointer(object obj, Type type)
        {
            if (obj != null)
                return Marshal.GetComInterfaceForObject(obj, type);
            return IntPtr.Zero;
        }

        /// <summary>
        /// Uses invariant casing, so the result does not depend on the thread's culture.
        /// </summary>
        public static string ToUpperCase(string s)
        {
            return s.ToUpperInvariant();
        }

        /// <summary>
        /// Appends the tracer's last error text after a space when one exists, then throws an
        /// ApplicationException through Rethrow.
        /// </summary>
        public static void ThrowApplicationError(string text)
        {
            string str = BasicTracer.GetErrorMessage();
            if (str != null)
                text = text + " " + str;
            NativeHelpers.Rethrow(new ApplicationException(text));
        }

        /// <summary>
        /// Because this throws the given object, the stack trace starts here.
        /// </summary>
        public static void Rethrow(Exception e)
        {
            throw e;
        }

        /// <summary>
        /// Accepts a boxed int or a boxed long, such as values from BoxIntPtr. Any other boxed type
        /// throws InvalidCastException on the unboxing cast, and null throws as well.
        /// </summary>
        public static IntPtr ToIntPtr(object obj)
        {
            int? intValue = obj as int?;
            if (intValue != null)
                return new IntPtr(intValue.Value);
            return new IntPtr((long)obj);
        }

        public static string DecodeString(string s)
        {
            return DecodeBase64Xor(s);
        }

        /// <summary>
        /// Base64-decodes the input, then XORs each byte with (85 XOR length) XOR index, truncated
        /// to a byte. For 3 bytes the key is 86, so bytes 0, 1 and 2 are XORed with 86, 87 and 84.
        /// The bytes are then read as UTF-8. Applying the same XOR to the UTF-8 bytes before Base64
        /// encoding produces valid input.
        /// </summary>
        public static string DecodeBase64Xor(string s)
        {
            byte[] bytes = Convert.FromBase64String(s);
            int length = bytes.Length;
            byte num1 = (byte)(85 ^ length);
            for (int index = 0; index < length; ++index)
            {
                byte num2 = (byte)((uint)num1 ^ (uint)(byte)index);
                bytes[index] = (byte)((uint)bytes[index] ^ (uint)num2);
            }
            return UTF8Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Matches the signature of the IsWow64Process2 export so that
        /// GetDelegateForFunctionPointer can call it.
        /// </summary>
        private delegate bool Wow64Process2Proc(IntPtr process, ref ushort processMachine, ref ushort nativeMachine);
        private delegate void VoidCallback();
    }

    /// <summary>
    /// Holds the COM pointer obtained from GetInterfacePointer for the handle's lifetime; a null
    /// object gives IntPtr.Zero.
    /// </summary>
    internal class ComHandle : IDisposable
    {
        private IntPtr pointer;
        public IntPtr IntPtr
        {
            get
            {
                return this.pointer;
            }
        }
        public ComHandle(object obj)
        {
            this.pointer = NativeHelpers.GetInterfacePointer(obj);
        }
        public ComHandle(object obj, Type type)
        {
            this.pointer = NativeHelpers.GetInterfacePointer(obj, type);
        }
        /// <summary>
        /// Releases the reference the constructor took; a zero pointer is skipped.
        /// </summary>
        public void Dispose()
        {
            NativeHelpers.ReleaseUnknown(this.pointer);
        }
    }
}
