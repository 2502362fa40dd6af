using System;
using FendaLin.Basic.Internal;

namespace FendaLin.Basic
{
    /// <summary>
    /// The instance of an object implemented by a module.
    /// </summary>
    public class Module : ComObject
    {
        private Module(BasicTracer loader, IntPtr pDisp, IFire fire)
            : base(loader, pDisp, "Module.", fire, null)
        {
        }

        internal static Module? ConvertToModule(BasicTracer loader, IntPtr pDisp, IFire fire)
        {
            return pDisp == IntPtr.Zero ? null : new Module(loader, pDisp, fire);
        }
    }
}
