namespace FendaLin.Basic.Internal
{
  /// <summary>
  /// Dispatch ids of the virtual file system members.
  /// </summary>
  class DispIdConstants
  {
    /// <summary>
    /// GetCaption
    /// </summary>
    public const int CaptionDispId = 1;
    /// <summary>
    /// GetTimestamp
    /// </summary>
    public const int TimestampDispId = 2;
    /// <summary>
    /// Combine
    /// </summary>
    public const int CombineDispId = 3;
    /// <summary>
    /// Exists
    /// </summary>
    public const int ExistsDispId = 4;
    /// <summary>
    /// Read
    /// </summary>
    public const int ReadDispId = 5;
    /// <summary>
    /// Write
    /// </summary>
    public const int WriteDispId = 6;
    /// <summary>
    /// Delete
    /// </summary>
    public const int DeleteDispId = 7;
  }
}
