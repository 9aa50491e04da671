using System;
using System.Xml;
using ZalroRix.Utilities.EsrStatements;

namespace ZalroRix.Shared.FinancialBusinessFunctions
{
  /// <summary>
  /// One downloaded ESR/ISR statement file: the file as received, the data handed to the ESR
  /// converter and its XML, or for QR statements the id of the stored file.
  /// </summary>
  public class StatementFiles
  {
    public RawFileInfo OriginalData { get; set; }
    /// <summary>
    /// Null when the file gave no data for the ESR converter
    /// </summary>
    public EsrStatements.InputData ConvertedFile { get; set; }
    public XmlDocument XmlConverted { get; set; }
    public bool IsQRFile { get; set; }
    /// <summary>
    /// Id of the stored ESR file of a QR statement
    /// </summary>
    public Guid? FileId { get; set; }
  }
}
