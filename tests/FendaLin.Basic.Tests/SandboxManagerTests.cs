/*
 * Checks that SandboxManager holds its sandbox flag, rules and references until RefreshExtensions
 * runs. Only then does it write them into the Hashtable given to SetInstances. ClearExtensions
 * drops the references, while the scriptable mark on an assembly stays, because that mark is
 * checked through a static method.
 */
using System.Collections;
using System.Reflection;
using FendaLin.Basic.Internal;
using Xunit;

namespace FendaLin.Basic.Tests
{
    public class SandboxManagerTests
    {
        [Fact]
        public void RefreshExtensions_WritesFlagRulesAndEachReferenceIntoTheEnginesTable()
        {
            var manager = new SandboxManager();
            var table = new Hashtable();
            manager.SetInstances(table);
            var rules = new SandboxRules();
            // Three different assemblies give each kind of reference its own key in the References
            // table.
            Assembly plain = typeof(Uri).Assembly, safe = typeof(Enumerable).Assembly, scriptable = typeof(SandboxManagerTests).Assembly;

            manager.Sandboxed = true;
            manager.AddReference(plain, rules);
            manager.AddSafeReference(safe);
            manager.AddScriptableReference(scriptable);
            // Setting the flag and adding references writes nothing into the table before a
            // refresh.
            Assert.Empty(table);

            manager.RefreshExtensions();

            Assert.Equal(true, table["Sandboxed"]);
            Assert.Same(manager.Rules, table["SandboxRules"]);
            var references = (Hashtable)table["References"];
            Assert.Equal(3, references.Count);
            // Each entry is a two-element array holding the kind name and its rules, and safe and
            // scriptable references carry null rules.
            Assert.Equal(new object[] { "Reference", rules }, (object[])references[plain]);
            Assert.Equal(new object[] { "Safe", null }, (object[])references[safe]);
            Assert.Equal(new object[] { "Scriptable", null }, (object[])references[scriptable]);
        }

        [Fact]
        public void ClearExtensions_ForgetsReferencesButNotThatAnAssemblyIsScriptable()
        {
            var manager = new SandboxManager();
            var table = new Hashtable();
            manager.SetInstances(table);
            Assembly assembly = typeof(FactAttribute).Assembly;
            // Precondition: the xunit assembly is not marked yet, since the static check keeps its
            // state beyond any one manager.
            Assert.False(SandboxManager.IsScriptableAssembly(assembly));

            manager.AddScriptableReference(assembly);
            manager.ClearExtensions();
            manager.RefreshExtensions();

            // After a clear, a refresh still writes a References table, but it is empty.
            Assert.Empty((Hashtable)table["References"]);
            Assert.True(SandboxManager.IsScriptableAssembly(assembly));
            // The mark applies only to the assembly that was added, not to others.
            Assert.False(SandboxManager.IsScriptableAssembly(typeof(Hashtable).Assembly));
        }
    }
}
