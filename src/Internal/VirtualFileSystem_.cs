using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Runtime.InteropServices;

namespace FendaLin.Basic.Internal
{
  /// <summary>
  /// Represents a virtualized file system available for storing files.
  /// </summary>
  [ComVisible(true)]
  public class VirtualFileSystem_ : VirtualFile_
  {
    [DispId( 1)]
    public string GetCaption(string name)
    {
      return VirtualFileSystem.GetCaption(name);
    }

    [DispId( 2)]
    public DateTime GetTimestamp(string name)
    {
      return VirtualFileSystem.GetTimeStamp(name);
    }

    [DispId( 3)]
    public string Combine(string basename, string name)
    {
      return VirtualFileSystem.Combine(basename, name);
    }

    [DispId( 4)]
    public bool Exists(string name)
    {
      return VirtualFileSystem.Exists(name);
    }

    [DispId( 5)]
    public string Read(string name)
    {
      return VirtualFileSystem.Read(name);
    }

    [DispId( 6)]
    public void Write(string name, string text)
    {
      VirtualFileSystem.Write(name, text);
    }

    [DispId( 7)]
    public void Delete(string name)
    {
      VirtualFileSystem.Delete(name);
    }

    /// <summary>
    /// Gets or sets the virtual file system object that this instance is bound to.
    /// </summary>
    internal IVirtualFileSystem VirtualFileSystem { get; set; }
  }
}
