using FendaLin.Basic.Internal;

namespace FendaLin.Basic
{
    /// <summary>
    /// Sandbox rules for a Basic object, or for one assembly reference.
    /// </summary>
    public class SandboxRules
    {
        private SandboxManager? _manager_;

        /// <summary>
        /// Initializes a new instance of the <see cref="SandboxRules"/> class.
        /// </summary>
        public SandboxRules()
        {
        }

        /// <summary>
        /// Links the rules to the sandbox manager of the object that uses them.
        /// </summary>
        internal void Connect(SandboxManager manager)
        {
            _manager_ = manager;
        }
    }
}
