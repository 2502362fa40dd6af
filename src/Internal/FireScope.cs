/*
 * Raises an IFire's EventDepth by one for the life of the scope, for use in a using block. Dispose
 * lowers it exactly once; a null IFire is ignored, and disposing again changes nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using FendaLin;

namespace FendaLin.Basic.Internal
{
  class FireScope : IDisposable
  {
    private IFire _fire;

    public FireScope (IFire fire)
    {
      _fire = fire;
      if (_fire != null)
      {
        _fire.EventDepth++;
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (_fire != null)
        {
          _fire.EventDepth--;
          _fire = null;
        }
      }
    }
  }
}
