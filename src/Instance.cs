using System;
using FendaLin.Basic.Internal;

namespace FendaLin.Basic
{
    /// <summary>
    /// An instance of an object implemented by a class module.
    /// </summary>
    public class Instance : ComObject
    {
        private Instance(BasicTracer loader, IntPtr pDisp, IFire fire)
            : base(loader, pDisp, "Instance.", fire, null)
        {
        }

        internal static Instance? ConvertToInstance(BasicTracer loader, IntPtr pDisp, IFire fire)
        {
            return pDisp == IntPtr.Zero ? null : new Instance(loader, pDisp, fire);
        }
    }
}
