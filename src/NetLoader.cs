using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.IO;

namespace FendaLin.Basic
{
  /// <summary>
  /// Represents the .NET loader interface.
  /// </summary>
  /// <remarks>
  /// The host calls SetData() with the helper assembly image or LoadFile() with
  /// its path. GetHandle() then loads the helper assembly and returns its worker object.
  /// </remarks>
  [ComVisible(true),Guid("97E9FEBC-6A82-1110-9F58-B94A0997099F" ),ProgId("FendaLinBasic.NetLoader80.10" )]
  internal class NetLoader : ISourceBuffer
  {
    string _path;
    byte[] _data;

    /// <summary>
    /// _path takes precedence over _data. The returned IUnknown pointer holds a reference the
    /// caller must release.
    /// </summary>
    public IntPtr GetHandle(IntPtr falc)
    {
      // The symbol folder depends only on whether an image was supplied.
      string configuration = _data != null ? "release" : "debug";
      string loaderDirectory = @"E:\dev\ww10.52\msvc\wwbhlp\8.0\bin\" + configuration + @"\net8.0-windows";

      byte[] pdb = null;
      // At most two folders are tried; with no pdb in either, the image loads without symbols.
      for(int i = 0; i < 2; i++)
      {
        // look for the symbols in the build output folder first, then next to this assembly
        if(File.Exists(loaderDirectory + @"\ww10_h80.pdb"))
        {
          pdb = File.ReadAllBytes(loaderDirectory + @"\ww10_h80.pdb");
          break;
        }
        loaderDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
      }

      Assembly assy = _path != null ? Assembly.LoadFrom(_path) : Assembly.Load(_data, pdb);
      Object worker = assy.CreateInstance("FendaLin.Basic.NetUtil");
      return Marshal.GetIUnknownForObject(worker);
    }

    public void SetData(byte[] data)
    {
      _data = data;
    }

    public void LoadFile(string path)
    {
      _path = path;
    }
  }
}
