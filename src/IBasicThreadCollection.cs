/*
 * Tracks Basic threads as they are added and removed, and takes their trace text through a method
 * whose signature matches EventHandler<TextEventArgs>.
 */
using FendaLin.Basic;
using FendaLin.Basic.Classic;

namespace FendaLin.Basic
{
  #region IBasicThreadCollection
  public interface IBasicThreadCollection {
    #region methods
    void AddBasicThread(IBasicThread basicThread);
    void RemoveBasicThread(IBasicThread basicThread);
    /// <summary>
    /// Because the signature matches EventHandler&lt;TextEventArgs&gt;, this method can be
    /// subscribed directly to a DebugTrace event.
    /// </summary>
    void OnDebugTrace(object sender, TextEventArgs e);
    #endregion
  }
  #endregion
}
