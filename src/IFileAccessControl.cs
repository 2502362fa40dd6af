using System.Runtime.InteropServices;

namespace FendaLin.Basic
{
    /// <summary>
    /// File access control that the host hands to the engine.
    /// </summary>
    [ComVisible(true)]
    public interface IFileAccessControl
    {
    }
}
