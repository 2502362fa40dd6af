/*
 * Exposes the virtual file system to COM. Each public method has a fixed dispatch id from
 * DispIdConstants, passes its arguments unchanged to the IVirtualFileSystem in the
 * VirtualFileSystem property, and returns that call's result. The property must be set before any
 * call, or the call throws NullReferenceException.
 */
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
    /// <summary>
    /// These dispatch ids fix the members' COM identities, so changing a constant changes which
    /// member late-bound callers reach.
    /// </summary>
    [DispId(DispIdConstants.CaptionDispId)]
    public string GetCaption(string name)
    {
      return VirtualFileSystem.GetCaption(name);
    }

    [DispId(DispIdConstants.TimestampDispId)]
    public DateTime GetTimestamp(string name)
    {
      return VirtualFileSystem.GetTimeStamp(name);
    }

    [DispId(DispIdConstants.CombineDispId)]
    public string Combine(string basename, string name)
    {
      return VirtualFileSystem.Combine(basename, name);
    }

    [DispId(DispIdConstants.ExistsDispId)]
    public bool Exists(string name)
    {
      return VirtualFileSystem.Exists(name);
    }

    [DispId(DispIdConstants.ReadDispId)]
    public string Read(string name)
    {
      return VirtualFileSystem.Read(name);
    }

    [DispId(DispIdConstants.WriteDispId)]
    public void Write(string name, string text)
    {
      VirtualFileSystem.Write(name, text);
    }

    [DispId(DispIdConstants.DeleteDispId)]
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
