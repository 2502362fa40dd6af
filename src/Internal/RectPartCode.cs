/*
 * Rectangle part codes by position: Left 0, Top 1, Width 2, Height 3, None 4.
 */
using System.Windows;
using System.Windows.Interop;
using System.IO.Pipes;
using System.Reflection.Emit;


#pragma warning disable CS0169, CS0649
namespace  FendaLin.Basic.Internal
{

	enum RectPartCode
	{ Left=0,
	Top,
	Width,
	Height,
	None,
	}
}
