/*
 * Declares VirtualFile_, a COM-visible managed interface for reading, writing and describing
 * script files. Also imports a family of IUnknown call interfaces. IDispatchCall4 through
 * IDispatchCall9 each end with a Call that takes that many by-ref arguments. IDispatchEvaluator
 * ends instead with a parameterless Evaluate. All seven imported interfaces open with the same six
 * members in the same order, so those members sit in the same vtable slots in each, and only the
 * final method differs.
 */
using System;
using System.Runtime.InteropServices;

namespace FendaLin.Basic.Internal
{
  /// <summary>
  /// Exposed to COM from managed code as an IUnknown interface, so callers reach members by slot
  /// order. The DispId values take effect only when a member is looked up through IDispatch.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("B20ABC95-3858-1110-8F7F-0000861EF01D")]
  public interface VirtualFile_
  {
    [DispId(DispIdConstants.CaptionDispId)]
    string GetCaption(string path);

    /// <summary>
    /// Strings marshal as BSTRs by default here, and this DateTime marshals as an OLE Automation
    /// DATE.
    /// </summary>
    [DispId(DispIdConstants.TimestampDispId)]
    DateTime GetTimestamp(string path);

    [DispId(DispIdConstants.CombineDispId)]
    string Combine(string basepath, string name);

    [DispId(DispIdConstants.ExistsDispId)]
    bool Exists(string path);

    [DispId(DispIdConstants.ReadDispId)]
    string Read(string path);

    [DispId(DispIdConstants.WriteDispId)]
    void Write(string path, string text);

    [DispId(DispIdConstants.DeleteDispId)]
    void Delete(string path);
  }

  /// <summary>
  /// Kind, Exists and IsActive are read-only. IgnoreErrors is read-write and is marshaled as
  /// VARIANT_BOOL in both directions.
  /// </summary>
  [ComImport]
  [Guid("B20ABC55-3858-1110-8F7F-0000861EF01D")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  internal interface IDispatchCall4
  {
    int Kind { get; }

    bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

    bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; [param: MarshalAs(UnmanagedType.VariantBool)] set; }

    bool IsActive { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

    /// <summary>
    /// Arguments travel as a SAFEARRAY of VARIANTs, marshaled in and out by ref. The callee may
    /// write values into the array or replace it, and the caller sees the result after the call.
    /// </summary>
    void CallPA([In][Out][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref object[] args);

    /// <summary>
    /// Passes arguments the same way as CallPA, but also returns a result, marshaled from a VARIANT
    /// to object.
    /// </summary>
    object EvaluatePA([In][Out][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref object[] args);

    /// <summary>
    /// Fixed arity of four. Each argument is a by-ref object marshaled as a VARIANT, so outputs
    /// come back through P1 to P4; CallPA handles any other argument count.
    /// </summary>
    void Call(ref object P1, ref object P2, ref object P3, ref object P4);
  }

  [ComImport]
  [Guid("B20ABC56-3858-1110-8F7F-0000861EF01D")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  internal interface IDispatchCall5
  {
    int Kind { get; }

    bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

    bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; [param: MarshalAs(UnmanagedType.VariantBool)] set; }

    bool IsActive { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

    void CallPA([In][Out][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref object[] args);

    object EvaluatePA([In][Out][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref object[] args);

    /// <summary>
    /// Like IDispatchCall4.Call with a fifth by-ref argument; the six members above keep the same
    /// slots.
    /// </summary>
    void Call(ref object P1, ref object P2, ref object P3, ref object P4, ref object P5);
  }

  [ComImport]
  [Guid("B20ABC57-3858-1110-8F7F-0000861EF01D")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  internal interface IDispatchCall6
  {
    int Kind { get; }

    bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

    bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; [param: MarshalAs(UnmanagedType.VariantBool)] set; }

    bool IsActive { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

    void CallPA([In][Out][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref object[] args);

    object EvaluatePA([In][Out][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref object[] args);

    /// <summary>
    /// Six by-ref VARIANT arguments, each of which may be rewritten by the callee.
    /// </summary>
    void Call(ref object P1, ref object P2, ref object P3, ref object P4, ref object P5, ref object P6);
  }

  [ComImport]
  [Guid("B20ABC58-3858-1110-8F7F-0000861EF01D")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  internal interface IDispatchCall7
  {
    int Kind { get; }

    bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

    bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; [param: MarshalAs(UnmanagedType.VariantBool)] set; }

    bool IsActive { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

    void CallPA([In][Out][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref object[] args);

    object EvaluatePA([In][Out][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref object[] args);

    /// <summary>
    /// Seven by-ref VARIANT arguments.
    /// </summary>
    void Call(ref object P1, ref object P2, ref object P3, ref object P4, ref object P5, ref object P6, ref object P7);
  }

  [ComImport]
  [Guid("B20ABC59-3858-1110-8F7F-0000861EF01D")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  internal interface IDispatchCall8
  {
    int Kind { get; }

    bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

    bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; [param: MarshalAs(UnmanagedType.VariantBool)] set; }

    bool IsActive { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

    void CallPA([In][Out][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref object[] args);

    object EvaluatePA([In][Out][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref object[] args);

    /// <summary>
    /// Eight by-ref VARIANT arguments.
    /// </summary>
    void Call(ref object P1, ref object P2, ref object P3, ref object P4, ref object P5, ref object P6, ref object P7, ref object P8);
  }

  [ComImport]
  [Guid("B20ABC5A-3858-1110-8F7F-0000861EF01D")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  internal interface IDispatchCall9
  {
    int Kind { get; }

    bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

    bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; [param: MarshalAs(UnmanagedType.VariantBool)] set; }

    bool IsActive { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

    void CallPA([In][Out][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref object[] args);

    object EvaluatePA([In][Out][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref object[] args);

    /// <summary>
    /// Nine by-ref VARIANT arguments, the widest fixed arity among these interfaces.
    /// </summary>
    void Call(ref object P1, ref object P2, ref object P3, ref object P4, ref object P5, ref object P6, ref object P7, ref object P8, ref object P9);
  }

  /// <summary>
  /// Shares the six leading members of the IDispatchCall interfaces, but its last slot is Evaluate
  /// instead of a Call.
  /// </summary>
  [ComImport]
  [Guid("B20ABC61-3858-1110-8F7F-0000861EF01D")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  internal interface IDispatchEvaluator
  {
    int Kind { get; }

    bool Exists { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

    bool IgnoreErrors { [return: MarshalAs(UnmanagedType.VariantBool)] get; [param: MarshalAs(UnmanagedType.VariantBool)] set; }

    bool IsActive { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

    void CallPA([In][Out][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref object[] args);

    object EvaluatePA([In][Out][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref object[] args);

    /// <summary>
    /// Takes no arguments and returns its result as an object marshaled from a VARIANT.
    /// </summary>
    object Evaluate();
  }
}
