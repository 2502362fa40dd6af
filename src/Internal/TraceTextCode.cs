/*
 * Trace text codes numbered from 0 by position, Enter 0 through Sixth 5.
 */
using System.Windows;
using System.Windows.Interop;
using System.IO.Pipes;
using System.Reflection.Emit;


#pragma warning disable CS0169, CS0649
namespace  FendaLin.Basic.Internal
{

	enum TraceTextCode
	{
Enter = 0,
Exit,
Input,
Output,
Escaped,
Sixth,
	}
}
