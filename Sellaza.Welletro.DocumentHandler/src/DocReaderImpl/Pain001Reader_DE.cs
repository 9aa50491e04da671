/*
 * Reader for German pain.001.001.03 payment files, reusing all parsing from Pain001Reader_XX and
 * validating the input only against the German schema variant.
 */
namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl {
  using System.IO;
  using Sellaza.Welletro.Common.Constants;
  using Sellaza.Welletro.DocumentHandler.Payments;
  using Sellaza.Welletro.DocumentHandler.Schemas;

  internal class Pain001Reader_DE : Pain001Reader_XX {
    public Pain001Reader_DE(IPaymentCallbacks cb) : base(cb) { }

    protected override SchemaHelper.NamespaceAndVersion ValidateSchema(Stream input) {
      return SchemaHelper.Validate(input, FileFormat.PAIN001_001_03_DE, false);
    }
  }
}
