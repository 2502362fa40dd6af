using System;
using FendaLin.Basic.Internal;

namespace FendaLin.Basic
{
    /// <summary>
    /// A collection of handlers created for a module's event subs.
    /// </summary>
    public class Handlers : ComObject
    {
        private Handlers(BasicTracer loader, IntPtr pDisp, IFire fire)
            : base(loader, pDisp, "Handlers.", fire, null)
        {
        }

        internal static Handlers? ConvertToHandlers(BasicTracer loader, IntPtr pDisp, IFire fire)
        {
            return pDisp == IntPtr.Zero ? null : new Handlers(loader, pDisp, fire);
        }
    }
}
