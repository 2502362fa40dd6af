/*
 * Declares the editor's colour-slot codes and five COM interfaces bound by IID through IUnknown,
 * whose methods are laid out in declaration order. Each interface opens with the same six members,
 * Kind, Exists, IgnoreErrors, IsUnwrapped, CallPA and EvaluatePA, so a pointer to any of them can
 * be used through that shared prefix. The ICaller interfaces then add one Call method after it,
 * taking zero to three ref arguments.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.IO.Pipes;
using System.Reflection.Emit;


#pragma warning disable CS0169, CS0649
namespace  FendaLin.Basic.Internal
{

	/// <summary>
	/// The editor's colour slots; the value is the wParam of its get and set colour messages.
	/// None (12) marks a property that is not a colour. Values run from 0 by position, so adding a
	/// member anywhere but the end renumbers the rest.
	/// </summary>
	enum ColorPropertyCode
	{
		/// <summary>
		/// Only the first member has an explicit value and the rest count on from it, so ForeColor
		/// is 7, BackColor 8, SelForeColor 9, SelBackColor 10 and HighlightString 11.
		/// </summary>
		HighlightReserved = 0,
		HighlightExtension,
		HighlightBuiltin,
		HighlightComment,
		HighlightError,
		HighlightExec,
		HighlightBreak,
		ForeColor,
		BackColor,
		SelForeColor,
		SelBackColor,
		HighlightString,
		None,
	}

	#region INTERFACES

	/// <summary>
	/// With InterfaceIsIUnknown only the three IUnknown slots come before these members, which
	/// follow in declaration order; moving or inserting a member shifts every later slot, and calls
	/// then reach the wrong native method.
	/// </summary>
	[ComImport,
	Guid("B20ABC50-3858-1110-8F7F-0000861EF01D"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface IParamArrayInvoker
	{
		int Kind { get; }
		/// <summary>
		/// VariantBool marshals the result as a 16-bit VARIANT_BOOL, where true is -1, rather than
		/// as a 4-byte Win32 BOOL.
		/// </summary>
		bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
		bool IsUnwrapped { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		/// <summary>
		/// The argument list goes across as one SAFEARRAY of VARIANTs; [In, Out] with ref lets
		/// changes the callee makes to the array come back to the caller's variable.
		/// </summary>
		void CallPA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);
		object EvaluatePA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);
	}

	[ComImport,
	Guid("B20ABC51-3858-1110-8F7F-0000861EF01D"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface ICaller0
	{
		int Kind { get; }
		bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
		bool IsUnwrapped { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		void CallPA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);
		object EvaluatePA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);

		/// <summary>
		/// Sits after the six shared members, so it takes the seventh slot past IUnknown, the same
		/// slot where the other ICaller interfaces put their Call.
		/// </summary>
		void Call(); // a procedure with 0 arg
	}

	[ComImport,
	Guid("B20ABC52-3858-1110-8F7F-0000861EF01D"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface ICaller1
	{
		int Kind { get; }
		bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
		bool IsUnwrapped { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		void CallPA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);
		object EvaluatePA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);

		/// <summary>
		/// Call a procedure passing it one argument
		/// </summary>
		/// <param name="P1"></param>
		void Call(ref object P1);
	}

	[ComImport,
	Guid("B20ABC53-3858-1110-8F7F-0000861EF01D"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface ICaller2
	{
		int Kind { get; }
		bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
		bool IsUnwrapped { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		void CallPA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);
		object EvaluatePA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);

		/// <summary>
		/// Each ref object parameter is marshalled as a VARIANT pointer, so the callee can write a
		/// new value back into P1 or P2.
		/// </summary>
		void Call(
			ref object P1, ref object P2);
	}
	[ComImport,
	Guid("B20ABC54-3858-1110-8F7F-0000861EF01D"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface ICaller3
	{
		int Kind { get; }
		bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
		bool IsUnwrapped { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		void CallPA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);
		object EvaluatePA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);

		void Call(
			ref object P1, ref object P2, ref object P3);
	}

	#endregion
}
