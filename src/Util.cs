/*
 * Holds process-wide static settings and helpers called from Basic: the DLL directory, an Arm64
 * preference, the current service identity, string encode and encrypt wrappers over
 * BasicTracer.CallSecure, message pumping and JSON parsing. The public setters and
 * SetCurrentServiceType write the static fields, and the internal getters read them without
 * locking. The class cannot be instantiated.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
using FendaLin;
using FendaLin.Basic.Internal;

namespace FendaLin.Basic
{
  /// <summary>
  /// Represents the .NET Utils object.
  /// </summary>
  /// <remarks>
  /// This class implements the .NET Utils object. You call the methods and
  /// properties, and manage the events, defined on this class from Basic
  /// to implement all the behavior you need in your specific application.
  /// </remarks>
  public sealed class Util
  {
    private static string _directory_;
    private static string _serviceTypeFullName_;
    private static bool _preferArm64_;
    static Util()
    {
    }

    // No creating this class.
    private Util()
    {
    }

    #region WCF

    internal static string GetCurrentServiceTypeFullName_()
    {
      return _serviceTypeFullName_;
    }

    #endregion

    #region .NET helper

    /// <summary>
    /// Normalizes the stored directory on every call. Null stays null; a value starting with '@'
    /// has the rest passed to NativeHelpers.ReadRegistryPath; any other value gets a trailing
    /// backslash, so C:\bin becomes C:\bin\.
    /// </summary>
    internal static string GetDllDir_()
    {
      string dir = _directory_;
      if(dir != null)
      {
        if(dir.Length > 0 && dir[0] == '@')
          dir = NativeHelpers.ReadRegistryPath(dir.Substring(1), null);
        else
          if(!dir.EndsWith("\\")) dir += "\\";
      }
      return dir;
    }

    internal static bool GetPreferArm64()
    {
      return _preferArm64_;
    }

    /// <summary>
    /// Exposes the directory value.
    /// </summary>
    /// <remarks>
    ///  Directory paths that start with @ are evaluated relative to the
    ///  component that loaded the current AppDomain. Other paths get a
    ///  trailing "\\" when one is missing.
    /// </remarks>
    public static string DllDir
    {
      // Returns the raw stored value; normalization happens only in GetDllDir_.
      get { return _directory_; }
      set { _directory_ = value; }
    }

    [Description("Decode base 64 string.")]
    public static string Decode64(string data)
    {
      string output = null;
      // Returns whatever CallSecure leaves in output, which starts as null.
      BasicTracer.CallSecure(0, null, data, ref output);
      return output;
    }

    [Description("Decrypt base 64 string using RC4 stream decryption.")]
    public static string Decrypt64(string password, string data)
    {
      string output = null;
      // A false result from CallSecure raises an application error instead of returning null.
      if(!BasicTracer.CallSecure(1, password, data, ref output))
        NativeHelpers.ThrowApplicationError("Decrypt64 failed.");
      return output;
    }

    [Description("DoEvents.")]
    public static void DoEvents()
    {
      BasicTracer.ShutdownNative();
      NativeHelpers.PumpMessages();
    }

    [Description("Encode base 64 string.")]
    public static string Encode64(string data)
    {
      string output = null;
      BasicTracer.CallSecure(2, null, data, ref output);
      return output;
    }

    [Description("Encrypt base 64 string using RC4 stream encryption.")]
    public static string Encrypt64(string password, string data)
    {
      string output = null;
      if(!BasicTracer.CallSecure(3, password, data, ref output))
        NativeHelpers.ThrowApplicationError("Encrypt64 failed.");
      return output;
    }

    [Description("Gets or sets the ignore dialogs mode.")]
    public static bool IgnoreDialogs
    {
      get { return BasicTracer.KeepLoaded; }
      set { BasicTracer.KeepLoaded = value; }
    }

    [Description("Initialize the .NET help dll.")]
    public static void InitializeNetHelper()
    {
      throw new NotSupportedException();
    }

    [Description("Parse JSON text and return a dynamic object.")]
    public static object ParseJson(string text)
    {
      // A new parser is created for each call because the parser keeps its stream and pushed-back
      // char in fields. The text must be a JSON object at the top level.
      JsonParser parser = new JsonParser();
      return parser.Parse(text);
    }

    public static void PreferArm64()
    {
      // A one-way switch; nothing in this class clears it.
      _preferArm64_ = true;
    }

    public static void SetCurrentServiceType()
    {
      // Computed only once. After a non-null value is stored, later calls return at once; a null
      // result lets the next call try again.
      if(_serviceTypeFullName_ == null)
      {
        Type type = null;
        foreach(Assembly assy in System.AppDomain.CurrentDomain.GetAssemblies())
        {
          if(assy.GetName().Name == "CoreWCF.Primitives")
          {
            type = assy.GetType("CoreWCF.OperationContext");
            break;
          }
        }
        if(type != null)
        {
          try
          {
            BindingFlags bindingFlags = BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public
              | BindingFlags.InvokeMethod | BindingFlags.GetProperty;
            // Reads the static OperationContext.Current through reflection. If there is no current
            // context, the dynamic chain below throws, and the catch falls back to the entry
            // assembly.
            dynamic operationContext = type.InvokeMember("Current", bindingFlags, null, null, null);
            type = operationContext.Host.Description.ServiceType;
            // Stores '@' followed by the full name of the service type's assembly, not the type's
            // own name.
            _serviceTypeFullName_ = "@" + type.Assembly.FullName;
          }
          catch
          {
            type = null;
          }
        }
        if(type == null)
        {
          Assembly entryAssembly = Assembly.GetEntryAssembly();
          // Only an entry assembly that is a .dll is used. GetEntryAssembly returns null when the
          // process was started from unmanaged code.
          if(entryAssembly != null && entryAssembly.Location.EndsWith(".dll", StringComparison.InvariantCultureIgnoreCase))
            _serviceTypeFullName_ = "@" + entryAssembly.FullName;
        }
      }
    }

    #endregion
  }
}
