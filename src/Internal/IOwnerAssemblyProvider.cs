/*
 * Declares two plain .NET interfaces with no COM attributes: one that hands back an Assembly, and
 * a script host contract grouping macro string operations, connection-state queries, event firing,
 * and method and property access selected by code values.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Interop;
using System.IO.Pipes;
using System.Reflection.Emit;

using FendaLin.Basic;
#pragma warning disable CS0169, CS0649,  CA1416
namespace  FendaLin.Basic.Internal
{

	interface IOwnerAssemblyProvider
	{
		Assembly GetOwnerAssembly();
	}

	interface IScriptHost
	{
		void FireEvent(IFire fire, int kind);

		string GetMacro(string macro);
		string ResolveMacro(string macro);
		string ApplyMacro(string macro, string code);
		string GetLabel();
		bool IsDisconnecting();
		bool IsConnected();

		/// <summary>
		/// With params, callers list arguments directly; they arrive as one Object array, empty
		/// when none are listed.
		/// </summary>
		object InvokeMethod(MethCode methCode, params Object[] parms);

		object GetProperty(PropCode propCode);
		void SetProperty(PropCode propCode, object newvalue);
	}
}
