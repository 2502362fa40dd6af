/*
 * Describes a Basic thread that belongs to a collection, reports whether it is alive or being
 * killed, and can be killed.
 */
namespace FendaLin.Basic
{
  #region IBasicThread
  public interface IBasicThread {
    #region properties
    IBasicThreadCollection BasicThreadCollection {
      get;
    }
    bool InKill {
      get;
    }
    bool IsAlive {
      get;
    }
    #endregion
    #region methods
    bool Kill();
    #endregion
  }
  #endregion
}
