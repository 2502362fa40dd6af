/*
 * Declares nine COM interfaces, IEvaluator1 to IEvaluator9, each bound to its own IID through
 * IUnknown with methods in declaration order. Every one starts with the same six members as the
 * caller interfaces, Kind, Exists, IgnoreErrors, IsUnwrapped, CallPA and EvaluatePA. Each then
 * adds one Evaluate method that returns a value and takes the number of ref arguments given by the
 * digit in its name. A caller can pick the interface that matches its argument count, or use
 * EvaluatePA on any of them to pass the arguments as one array.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.IO.Pipes;
using System.Reflection.Emit;


#pragma warning disable CS0169, CS0649
namespace  FendaLin.Basic.Internal
{
	#region INTERFACES_VIEW

	//-------------------------------------------------
	// INTERFACES
	//-------------------------------------------------

    [ComImport,
	Guid("B20ABC62-3858-1110-8F7F-0000861EF01D"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface IEvaluator1
	{
		/// <summary>
		/// Only IgnoreErrors has a setter; Kind, Exists and IsUnwrapped are read-only, and the
		/// three bool members travel as VARIANT_BOOL.
		/// </summary>
		int Kind { get; }
		bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
		bool IsUnwrapped { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		/// <summary>
		/// CallPA returns nothing while EvaluatePA returns its result as a VARIANT mapped to
		/// object; both take the arguments as a ref SAFEARRAY of VARIANTs that the callee may
		/// change.
		/// </summary>
		void CallPA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);
		object EvaluatePA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);

		/// <summary>
		/// The single argument is passed by ref as a VARIANT pointer, so a value the callee writes
		/// to it replaces P1 after the call.
		/// </summary>
		object Evaluate(ref Object P1);
	}

    /// <summary>
    /// Each IID must match the one the native object answers to in QueryInterface, or casting a COM
    /// object to this interface throws InvalidCastException.
    /// </summary>
    [ComImport,
	Guid("B20ABC63-3858-1110-8F7F-0000861EF01D"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface IEvaluator2
	{
		int Kind { get; }
		bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
		bool IsUnwrapped { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		void CallPA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);
		object EvaluatePA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);

		/// <summary>
		/// Arguments are positional: P1 fills the first slot of the call and P2 the second, each
		/// passed as a VARIANT by reference.
		/// </summary>
		object Evaluate(ref Object P1, ref Object P2);
	}
	
	[ComImport,
	Guid("B20ABC64-3858-1110-8F7F-0000861EF01D"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface IEvaluator3
	{
		int Kind { get; }
		bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
		bool IsUnwrapped { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		void CallPA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);
		object EvaluatePA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);

		/// <summary>
		/// The shared prefix keeps Evaluate at the same slot, the seventh after IUnknown's three,
		/// in every IEvaluator interface, whatever its argument count.
		/// </summary>
		object Evaluate(ref Object P1, ref Object P2, ref Object P3);
	}
	
	[ComImport,
	Guid("B20ABC65-3858-1110-8F7F-0000861EF01D"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface IEvaluator4
	{
		int Kind { get; }
		bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
		bool IsUnwrapped { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		void CallPA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);
		object EvaluatePA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);

		/// <summary>
		/// Because every parameter is ref, callers must hold each argument in an object variable,
		/// boxing value types first, before making the call.
		/// </summary>
		object Evaluate(ref Object P1, ref Object P2, ref Object P3, ref Object P4);
	}

	[ComImport,
	Guid("B20ABC66-3858-1110-8F7F-0000861EF01D"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface IEvaluator5
	{
		int Kind { get; }
		bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
		bool IsUnwrapped { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		void CallPA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);
		object EvaluatePA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);

		/// <summary>
		/// Reordering these parameters would change which VARIANT the native method sees in each
		/// position, with no compile error to flag it.
		/// </summary>
		object Evaluate(ref Object P1, ref Object P2, ref Object P3,
			ref Object P4, ref Object P5);
	}
	
	[ComImport,
	Guid("B20ABC67-3858-1110-8F7F-0000861EF01D"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface IEvaluator6
	{
		int Kind { get; }
		bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
		bool IsUnwrapped { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		void CallPA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);
		object EvaluatePA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);

		object Evaluate(ref Object P1, ref Object P2, ref Object P3,
			ref Object P4, ref Object P5, ref Object P6);
	}
	
	[ComImport,
	Guid("B20ABC68-3858-1110-8F7F-0000861EF01D"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface IEvaluator7
	{
		int Kind { get; }
		bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
		bool IsUnwrapped { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		void CallPA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);
		object EvaluatePA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);

		object Evaluate(ref Object P1, ref Object P2, ref Object P3,
			ref Object P4, ref Object P5, ref Object P6, ref Object P7);
	}
	
	[ComImport,
	Guid("B20ABC69-3858-1110-8F7F-0000861EF01D"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface IEvaluator8
	{
		int Kind { get; }
		bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
		bool IsUnwrapped { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		void CallPA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);
		object EvaluatePA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);

		object Evaluate(ref Object P1, ref Object P2, ref Object P3,
			ref Object P4, ref Object P5, ref Object P6, ref Object P7,
			ref Object P8);
	}

	[ComImport,
	Guid("B20ABC6A-3858-1110-8F7F-0000861EF01D"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface IEvaluator9
	{
		int Kind { get; }
		bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; set; }
		bool IsUnwrapped { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
		void CallPA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);
		object EvaluatePA([In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Object[] args);

		/// <summary>
		/// Nine is the largest fixed argument count declared; for more arguments, EvaluatePA with
		/// an array is the only route declared here.
		/// </summary>
		object Evaluate(ref Object P1, ref Object P2, ref Object P3,
			ref Object P4, ref Object P5, ref Object P6, ref Object P7,
			ref Object P8, ref Object P9);
	}
	
	#endregion
}
