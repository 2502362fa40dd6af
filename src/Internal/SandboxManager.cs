using System.Collections;
using System.Reflection;

namespace FendaLin.Basic.Internal
{
    /// <summary>
    /// Keeps the sandbox state of one Basic object: the Sandboxed flag, the rules, and each
    /// reference added with its kind and rules. RefreshExtensions writes them into the table the
    /// engine handed over (SetInstances), where the engine reads them.
    /// </summary>
    internal class SandboxManager
    {
        /// <summary>
        /// Assemblies once added as scriptable, by any object in the process.
        /// </summary>
        private static readonly Hashtable scriptableAssemblies = Hashtable.Synchronized(new Hashtable());
        private readonly Hashtable references = new Hashtable();
        private Hashtable instances;

        public SandboxRules Rules { get; set; } = new SandboxRules();

        public bool Sandboxed { get; set; }

        public void SetInstances(Hashtable instances)
        {
            this.instances = instances;
        }

        public void RefreshExtensions()
        {
            if (instances == null)
                return;
            instances["Sandboxed"] = Sandboxed;
            instances["SandboxRules"] = Rules;
            instances["References"] = references.Clone();
        }

        public void ClearExtensions()
        {
            references.Clear();
        }

        public static bool IsScriptableAssembly(Assembly assembly)
        {
            return scriptableAssemblies.ContainsKey(assembly);
        }

        public void AddReference(Assembly assembly, SandboxRules rules)
        {
            references[assembly] = new object[] { "Reference", rules };
        }

        public void AddSafeReference(Assembly assembly)
        {
            references[assembly] = new object[] { "Safe", null };
        }

        public void AddScriptableReference(Assembly assembly)
        {
            scriptableAssemblies[assembly] = true;
            references[assembly] = new object[] { "Scriptable", null };
        }
    }
}
