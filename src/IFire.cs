namespace FendaLin.Basic
{
    /// <summary>
    /// Raises the host's events for the engine. BasicNoUIObj, BasicIdeObj and BasicIdeCtl
    /// implement it; the callbacks, the bridges and the tracer fire through it.
    /// </summary>
    internal interface IFire
    {
        /// <summary>
        /// Raises the event; handlers write their results back into the returned array.
        /// </summary>
        object[] Fire(EventCode eventCode, params object[] parms);

        /// <summary>
        /// Above 0 while an event is being raised (see FireScope).
        /// </summary>
        int EventDepth { get; set; }

        bool ReportError(System.Exception err);
    }
}
