/*
 * Maps a format name or FileFormat value to a writer instance for payments, direct debits, payment
 * reports and statements. Type names are upper-cased before matching, and several aliases, often
 * with an OUT prefix, select the same writer. For pain formats, a missing schema is replaced by
 * the SchemaHelper default, and an unsupported schema throws before any writer is created. Unknown
 * payment or direct-debit types throw, while unknown report formats and statement types return
 * null, so callers must check for null.
 */
using System.IO;

using Cuc = Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.Converter;
using Sellaza.Welletro.DocumentHandler.DirectDebits;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.Statements;
using Sellaza.Welletro.DocumentHandler.Schemas;
using Sellaza.Welletro.DocumentHandler.DocWriterImpl.Protocols;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    public static class WriterFactory
    {
        /// <summary>
        /// Being static, this flag is shared by every caller in the process; it starts as true.
        /// </summary>
        private static bool writwelleTroRoute = true;
        public static bool WritwelleTroRoute { get { return writwelleTroRoute; } set { writwelleTroRoute = value; } }

        /// <summary>
        /// The single member, Payment, is used in error messages and by GetSupportetFormats.
        /// </summary>
        public enum Implementation
        {
            Payment
        };

        #region Payments
        public static IWriter GetWriterPayment(string type, Stream output, PaymentProtocol protocol, IPaymentInfo cb, 
            Cuc.SchemaPayment? schema = null)
        {
            // Upper-casing makes matching case-insensitive; for example, "outdta" selects
            // DtaWriter. A null type throws here.
            switch (type.ToUpper())
            {
                case "OUTDTA":
                case "OUTDTAEIL":
                case "OUTDTAOHNE":
                case "OUTDTADISPO":
                case "OUTDTAEINZEL":
                case "OUTDTAEINZELEIL":
                case "OUTDTATEST":
                case "DTA":
                    return new DtaWriter(output, protocol, cb);

                case "OUTDTAZV":
                case "DTAZV":
                    return new DtAzvWriter(output, protocol, cb);

                case "OUTP001":
                case "PAIN001":
                    // The default is used only when no schema is passed. An explicit schema goes
                    // through the same support check below.
                    if (schema == null)
                        schema = SchemaHelper.GetDefaultPain001();

                    if (!SchemaHelper.IsSchemaSupportedForPain001(schema.Value))
                        throw new System.Exception(string.Format("The selected format '{0}' is not supported!", schema.Value.ToString()));

                    return new Pain001Writer(output, protocol, cb, schema.Value);

                case "OUTP001DE":
                case "PAIN001DE":
                    if (schema == null)
                        schema = SchemaHelper.GetDefaultPain001De();

                    if (!SchemaHelper.IsSchemaSupportedForPain001De(schema.Value))
                        throw new System.Exception(string.Format("The selected format '{0}' is not supported!", schema.Value.ToString()));

                    return new Pain001Writer_DE(output, protocol, cb, schema.Value);

                case "OUTP001AT":
                case "PAIN001AT":
                    if (schema == null)
                        schema = SchemaHelper.GetDefaultPain001At();

                    if (!SchemaHelper.IsSchemaSupportedForPain001At(schema.Value))
                        throw new System.Exception(string.Format("The selected format '{0}' is not supported!", schema.Value.ToString()));

                    return new Pain001Writer_AT(output, protocol, cb, schema.Value);

                case "GT836":
                case "OUTGT836":
                    // GT836 takes no schema.
                    return new Gt836Writer(output, protocol, cb);
            }

            // else
            throw new System.Exception(string.Format("Can't find writer for export type '{0}' in implementaion '{1}'!",
                type, Implementation.Payment.ToString()));
        }
        #endregion

        #region DirectDebit
        public static IWriter GetWriterDirectDebit(string type, Stream output, IDirectDebitInfo cb, 
            Cuc.SchemaDirectDebit? schema = null)
        {
            switch (type.ToUpper())
            {
                // The MTD10 variants take neither schema nor protocol.
                case "MTD10SINGLE":
                    return new Mtd10WriterSingle(output, cb);

                case "MTD10WEBMAX":
                    return new Mtd10WriterWebMax(output, cb);

                case "MTD10SIC":
                    return new Mtd10WriterSIC(output, cb);


                case "OUTP008":
                case "PAIN008":
                    if (schema == null)
                        schema = SchemaHelper.GetDefaultPain008();

                    if (!SchemaHelper.IsSchmaSupportedForPain008(schema.Value))
                        throw new System.Exception(string.Format("The selected format '{0}' is not supported!", schema.Value.ToString()));

                    return new Pain008Writer(output, cb, schema.Value);

                case "OUTP008DE":
                case "PAIN008DE":
                    if (schema == null)
                        schema = SchemaHelper.GetDefaultPain008De();

                    if (!SchemaHelper.IsSchmaSupportedForPain008De(schema.Value))
                        throw new System.Exception(string.Format("The selected format '{0}' is not supported!", schema.Value.ToString()));

                    return new Pain008Writer_DE(output, cb, schema.Value);

                case "OUTP008AT":
                case "PAIN008AT":
                    if (schema == null)
                        schema = SchemaHelper.GetDefaultPain008At();

                    if (!SchemaHelper.IsSchmaSupportedForPain008At(schema.Value))
                        throw new System.Exception(string.Format("The selected format '{0}' is not supported!", schema.Value.ToString()));

                    return new Pain008Writer_AT(output, cb, schema.Value);
            }


            throw new System.Exception(string.Format("Can't find writer for export type '{0}' in implementaion 'DirectDebit'!",
                 type));
        }
        #endregion

        #region Protocols
        /// <summary>
        /// Protocol and cb are passed only to Pain002Writer, and may be null there because of the
        /// defaults; filename and culture go only to the other three writers. Unlike the payment
        /// and direct-debit methods, the PAIN002 schema is not checked for support. Any other
        /// format returns null.
        /// </summary>
        public static IWriter GetWriterPaymentReport(Cuc.FileFormat format, Stream output, string filename, string culture,
            PaymentProtocol protocol = null, IPaymentReportInfo cb = null, Cuc.SchemaPaymentReport? schema = null)
        {
            switch (format)
            {
                case Cuc.FileFormat.BriritorAck:
                    return new BriritorAckWriter(output, filename, culture);

                case Cuc.FileFormat.APtkSellaza:
                    return new AutoPtkSellazaWriter(output, filename, culture);

                case Cuc.FileFormat.APtkFin:
                    return new AutoPtkFinWriter(output, filename, culture);

                case Cuc.FileFormat.PAIN002:
                    if (schema == null)
                        schema = SchemaHelper.GetDefaultPain002();

                    return new Pain002Writer(output, protocol, cb, schema.Value);
            }
            return null;
        }
        #endregion

        #region Statements
        /// <summary>
        /// cbConverter is passed only to the DD writers and may be null.
        /// </summary>
        public static IWriter GetWriterStatement(string type, Stream output, IStatementInfo cb, IConverterCallbacks cbConverter = null)
        {
            switch (type.ToUpper())
            {
                case "CAMT053":
                    return new Camt05xWriter(output, cb);

                case "ISR":
                    return new IsrWriter(output, cb);

                case "DD2":
                    return new Dd2Writer(output, cb, cbConverter);

                case "DD2ISR":
                    return new Dd2WriterIsr(output, cb, cbConverter);

                case "DD1":
                    return new Dd1Writer(output, cb, cbConverter);

                case "DD1ISR":
                    return new Dd1WriterIsr(output, cb, cbConverter);

                case "VRSGISR":
                    // Selects the writer that produces the 126-character ISR records from
                    // collected movements.
                    return new DalderioIsrWriter(output, cb);
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Only Payment has a list. It names just PAIN001 and DTA, not all the aliases
        /// GetWriterPayment accepts. Any other enum value, which only a cast can produce, throws.
        /// </summary>
        public static System.Collections.Generic.List<string> GetSupportetFormats(Implementation implementation)
        {
            switch (implementation)
            {
                case Implementation.Payment: return new System.Collections.Generic.List<string> { "PAIN001", "DTA" };
                default: break;
            }
            throw new System.Exception(string.Format("Can't find supportet formats for implementaion '{0}'!", implementation.ToString()));
        }
    }
}
