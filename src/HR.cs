namespace FendaLin.Basic;

using System.ComponentModel;

/// <summary>
/// Status code constants for the methods of the API.
/// </summary>
public enum HR {
    /// <summary>
    /// Successful.
    /// </summary>
    [Description("Successful.")]
    S_OK = 0,
    /// <summary>
    /// Ran out of memory.
    /// </summary>
    [Description("Ran out of memory.")]
    E_OUTOFMEMORY = -2147024882,
    /// <summary>
    /// One or more arguments are invalid
    /// </summary>
    [Description("One or more arguments are invalid")]
    E_INVALIDARG = -2147024809,
    /// <summary>
    /// Invalid pointer.
    /// </summary>
    [Description("Invalid pointer.")]
    E_POINTER = -2147467261,
    /// <summary>
    /// Unknown name.
    /// </summary>
    [Description("Unknown name.")]
    DISP_E_UNKNOWNNAME = -2147352570,
    /// <summary>
    /// Unknown language.
    /// </summary>
    [Description("Unknown language.")]
    DISP_E_UNKNOWNLCID = -2147352564,
    /// <summary>
    /// Invalid number of parameters.
    /// </summary>
    [Description("Invalid number of parameters.")]
    DISP_E_BADPARAMCOUNT = -2147352562,
    /// <summary>
    /// Bad variable type.
    /// </summary>
    [Description("Bad variable type.")]
    DISP_E_BADVARTYPE = -2147352568,
    /// <summary>
    /// Exception occurred.
    /// </summary>
    [Description("Exception occurred.")]
    DISP_E_EXCEPTION = -2147352567,
    /// <summary>
    /// Member not found.
    /// </summary>
    [Description("Member not found.")]
    DISP_E_MEMBERNOTFOUND = -2147352573,
    /// <summary>
    /// No named arguments.
    /// </summary>
    [Description("No named arguments.")]
    DISP_E_NONAMEDARGS = -2147352569,
    /// <summary>
    /// Out of present range.
    /// </summary>
    [Description("Out of present range.")]
    DISP_E_OVERFLOW = -2147352566,
    /// <summary>
    /// Parameter not found.
    /// </summary>
    [Description("Parameter not found.")]
    DISP_E_PARAMNOTFOUND = -2147352572,
    /// <summary>
    /// Type mismatch.
    /// </summary>
    [Description("Type mismatch.")]
    DISP_E_TYPEMISMATCH = -2147352571,
    /// <summary>
    /// Unknown interface.
    /// </summary>
    [Description("Unknown interface.")]
    DISP_E_UNKNOWNINTERFACE = -2147352575,
    /// <summary>
    /// Parameter not optional.
    /// </summary>
    [Description("Parameter not optional.")]
    DISP_E_PARAMNOTOPTIONAL = -2147352561,
    /// <summary>
    /// Invalid index.
    /// </summary>
    [Description("Invalid index.")]
    DISP_E_BADINDEX = -2147352565,
    /// <summary>
    /// Element not found.
    /// </summary>
    [Description("Element not found.")]
    TYPE_E_ELEMENTNOTFOUND = -2147319765
}
