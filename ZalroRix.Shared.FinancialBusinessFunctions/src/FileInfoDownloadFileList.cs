using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.FinancialBusinessFunctions
{
  /// <summary>
  /// Represents a info about downloaded file
  /// </summary>
  public class FileInfoDownloadFile
  {
    /// <summary>
    /// Set only by the parameterised ctor; the default ctor leaves every readonly field null.
    /// </summary>
    public readonly byte[] FileContent;
    public readonly string FileName;
    public readonly string FileNameWithoutExtension;
    public readonly string FileType;
    public readonly string ContractType;
    public DateTime CreatedAt;

    /// <summary>
    /// Default ctor
    /// </summary>
    public FileInfoDownloadFile()
    {
      // set default value
      CreatedAt = DateTime.Now;
    }

    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="fileContent">File content as byte array</param>
    /// <param name="fileName">File name without path, but with file extension (e.g. camt053.xml)</param>
    /// <param name="contractType">Contract type</param>
    public FileInfoDownloadFile(byte[] fileContent, string fileName, string contractType = null)
    {
      this.FileContent = fileContent;
      // Any path part is dropped, so FileName holds only the name with its extension.
      FileName = Path.GetFileName(fileName);
      ContractType = string.IsNullOrEmpty(contractType) ? string.Empty : contractType;
      if (!string.IsNullOrEmpty(FileName))
        FileNameWithoutExtension = Path.GetFileNameWithoutExtension(FileName);
      // hardcoded solution (for additionally string null-check in GetExtension())
      if (fileName.ToUpper().EndsWith(".TAR.GZ"))
        FileType = "TAR.GZ";
      else
        FileType = Path.GetExtension(fileName).TrimStart('.').ToUpper();
      // set CreatedAt
      try
      {
        // Uses the original fileName argument, so a bare name is resolved against the current
        // directory. For a file that does not exist, the current time is used, and the catch
        // covers invalid paths.
        this.CreatedAt = File.Exists(fileName) ? File.GetCreationTime(fileName) : DateTime.Now;
      }
      catch
      {
        // if any error occurred set the default value
        CreatedAt = DateTime.Now;
      }
    }

    /// <summary>
    /// Returns string representation of the object
    /// </summary>
    /// <returns>String representation of the object</returns>
    public override string ToString()
    {
      // The logged content is cut to 100 characters to keep log lines short.
      return FileName + ": " + FileFormat.GetFileContentForLogging(FileContent).Left(100);
    }

  }

  /// <summary>
  /// Represents a list of FileInfoDownloadFile
  /// </summary>
  public class FileInfoDownloadFileList : List<FileInfoDownloadFile>
  {
    #region Ctor
    public FileInfoDownloadFileList()
      : base()
    { 
    }
    public FileInfoDownloadFileList(string name)
      : base()
    {
      Name = name;
    }
    #endregion
    /// <summary>
    /// Used as the prefix of every ToString line; it is null when the parameterless ctor is used.
    /// </summary>
    public string Name { get; private set; }

    #region Overriden methods
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(string.Format("{0} Count = {1}\r\n", Name, Count));
      for (int i = 0; i < Count; i++)
      {
        FileInfoDownloadFile fileInfoDownloadFile = this[i];
        // Logs the byte length, or "[null]" when there is no content.
        string fileSize = fileInfoDownloadFile.FileContent != null ? fileInfoDownloadFile.FileContent.Length.ToString() : "[null]";
        sb.Append(string.Format("{0} index {1}: FileName = \"{2}\", FileType = \"{3}\", FileSize = \"{4}\", FileContent = \"{5}\"\r\n",
          new object[] { Name, i, fileInfoDownloadFile.FileName, fileInfoDownloadFile.FileType, fileSize, FileFormat.GetFileContentForLogging(fileInfoDownloadFile.FileContent) }));
      }
      return sb.ToString();
    }
    #endregion
  }
}
