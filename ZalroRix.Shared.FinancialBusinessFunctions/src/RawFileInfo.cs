using System;
using System.IO;

namespace ZalroRix.Shared.FinancialBusinessFunctions
{
  /// <summary>
  /// A file as it came from the bank (or was loaded by hand): its content, where it was stored,
  /// when it was written and the VALNEREL session type it was received with.
  /// </summary>
  public class RawFileInfo
  {
    public RawFileInfo(byte[] fileContent, string pathFileName)
      : this(fileContent, pathFileName, DateTime.Now, null)
    {
    }

    public RawFileInfo(byte[] fileContent, string pathFileName, DateTime fileLastWriteTime, uint? valnerelSessionType)
    {
      FileContent = fileContent;
      PathFileName = pathFileName;
      FileLastWriteTime = fileLastWriteTime;
      ValnerelSessionType = valnerelSessionType;
    }

    public byte[] FileContent { get; private set; }
    /// <summary>
    /// Path and name of the file
    /// </summary>
    public string PathFileName { get; private set; }
    /// <summary>
    /// Name of the file without its path
    /// </summary>
    public string FileName
    {
      get { return string.IsNullOrEmpty(PathFileName) ? PathFileName : Path.GetFileName(PathFileName); }
    }
    /// <summary>
    /// Path of the file without its name
    /// </summary>
    public string PathName
    {
      get { return string.IsNullOrEmpty(PathFileName) ? PathFileName : Path.GetDirectoryName(PathFileName); }
    }
    public DateTime FileLastWriteTime { get; private set; }
    /// <summary>
    /// Null when the file did not come through a VALNEREL session
    /// </summary>
    public uint? ValnerelSessionType { get; private set; }
    /// <summary>
    /// Set once the user has looked at the file (protocol list)
    /// </summary>
    public bool DataEvaluated { get; set; }
  }
}
