using System;
using System.Runtime.InteropServices;

namespace FendaLin.Basic
{
    /// <summary>
    /// <see cref="TerminatedException"/> is thrown when a call ends because the script was
    /// terminated.
    /// </summary>
    public class TerminatedException : Exception
    {
        internal TerminatedException(COMException e) : base(e.Message, e)
        {
        }
    }
}
