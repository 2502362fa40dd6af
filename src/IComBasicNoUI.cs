namespace FendaLin.Basic
{
    /// <summary>
    /// The COM-facing Basic object (see <see cref="ComBasicNoUIWrapper"/>).
    /// </summary>
    public interface IComBasicNoUI
    {
    }
}
