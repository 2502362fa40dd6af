using System.Runtime.InteropServices;

namespace FendaLin.Basic
{
    /// <summary>
    /// Error information as the engine receives it (see ControlBridge.ReportError).
    /// </summary>
    [ComVisible(true)]
    public interface IError
    {
    }
}
