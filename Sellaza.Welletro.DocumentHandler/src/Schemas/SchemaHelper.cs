/*
 * Validates payment and statement XML documents against XSD files embedded as resources in this
 * assembly, and maps the detected root namespace and schema step to the SchemaPayment,
 * SchemaPaymentReport, SchemaDirectDebit and SchemaContainer enums. Validate decides which XSD
 * dictionaries to use, and CreateReaderSettings loads them into schema sets, optionally wiring
 * imports and includes to an already loaded codelist or inner-schema set. ValidateDocument then
 * parses and validates the stream. ValidationHandler collects errors into a thread-static
 * NamespaceAndVersion, which is the object Validate returns. The Get*SchemaEnum methods take that
 * result, and the GetSchemaInfo overloads supply namespace and schemaLocation strings for the enum
 * values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.DocumentHandler.Schemas
{
    public static class SchemaHelper
    {
        /// <summary>
        /// Shared prefix of every manifest resource name; UpdateDictionaryPath appends the folder
        /// part and the file name to it.
        /// </summary>
        private const string XsdPath = "Sellaza.Welletro.DocumentHandler.Schemas.";

        #region PAIN.001

        /// <summary>
        /// Gets the default export pain001 with schema version 3.
        /// </summary>
        /// <returns></returns>
        public static SchemaPayment GetDefaultPain001()
        {
            // Each default returned here is a member that the matching IsSchemaSupported check
            // accepts, so a default always passes its own check.
            return SchemaPayment.Pain001SixSID;
        }

        /// <summary>
        /// Gets the default export pain001 with schema version 3.
        /// </summary>
        /// <returns></returns>
        public static SchemaPayment GetDefaultPain001De()
        {
            // Accepted by IsSchemaSupportedForPain001De, one of the two members that check allows.
            return SchemaPayment.Pain001Version03_01;
        }

        /// <summary>
        /// Gets the default export pain001 with schema version 3.
        /// </summary>
        /// <returns></returns>
        public static SchemaPayment GetDefaultPain001At()
        {
            // Accepted by IsSchemaSupportedForPain001At, the only member that check allows.
            return SchemaPayment.Pain001SestpalV004;
        }

        /// <summary>
        /// Determines whether xsd for given schema is supported for pain001.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <returns></returns>
        internal static bool IsSchemaSupportedForPain001(SchemaPayment schema)
        {
            // Only Pain001SixSID is accepted; every other member, including Unknown, falls through
            // to false.
            switch (schema)
            {
                case SchemaPayment.Pain001SixSID:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether xsd for given schema is supported for pain001.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <returns></returns>
        internal static bool IsSchemaSupportedForPain001De(SchemaPayment schema)
        {
            // Version08 and Version03_01 are the only members accepted for this variant; any other
            // value returns false.
            switch (schema)
            {
                case SchemaPayment.Pain001Version08:
                case SchemaPayment.Pain001Version03_01:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether xsd for given schema is supported for pain001.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <returns></returns>
        internal static bool IsSchemaSupportedForPain001At(SchemaPayment schema)
        {
            // Only Pain001SestpalV004 is accepted here.
            switch (schema)
            {
                case SchemaPayment.Pain001SestpalV004:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the schema information.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <returns></returns>
        /// <exception cref="System.Exception">$"No schema information found for type '{schema.ToString()}'!"</exception>
        internal static SchemaInfo GetSchemaInfo(SchemaPayment schema)
        {
            // Returns a new SchemaInfo on each call. Unlike the pain.002 and pain.008 overloads,
            // an unmapped member throws instead of returning null.
            switch (schema)
            {
                case SchemaPayment.Pain001SixSID:
                    // The third argument is in xsi:schemaLocation form: a namespace URI followed
                    // by whitespace and a file name.
                    return new SchemaInfo("http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd", "http://www.w3.org/2001/XMLSchema-instance", "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd  pain.001.001.03.ch.02.xsd");

                case SchemaPayment.Pain001ISO:
                case SchemaPayment.Pain001Version03:
                case SchemaPayment.Pain001Version03_02:
                case SchemaPayment.Pain001Version03_01:
                    // These four members share one namespace and location, so the SchemaInfo
                    // cannot tell them apart.
                    return new SchemaInfo("urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", "http://www.w3.org/2001/XMLSchema-instance", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03 pain.001.001.03.xsd");

                case SchemaPayment.Pain001Version08:
                    return new SchemaInfo("urn:iso:std:iso:20022:tech:xsd:pain.001.001.08", "http://www.w3.org/2001/XMLSchema-instance", "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03 pain.001.001.08.xsd");

                case SchemaPayment.Pain001Version03_002:
                    return new SchemaInfo("urn:iso:std:iso:20022:tech:xsd:pain.001.003.03", "http://www.w3.org/2001/XMLSchema-instance", "urn:iso:std:iso:20022:tech:xsd:pain.001.003.03 pain.001.003.03.xsd");

                case SchemaPayment.Pain001DfueSepa:
                    return new SchemaInfo("urn:iso:std:iso:20022:tech:xsd:BK01.sepade.pain.001.003.03.01", "http://www.w3.org/2001/XMLSchema-instance", "urn:iso:std:iso:20022:tech:xsd:BK01.sepade.pain.001.003.03.01 BK01.sepade.pain.001.003.03.01.xsd");

                case SchemaPayment.Pain001SestpalV004:
                    // Same namespace as the ISO pain.001.001.03 group above, but a different
                    // schemaLocation pair.
                    return new SchemaInfo("urn:iso:std:iso:20022:tech:xsd:pain.001.001.03", "http://www.w3.org/2001/XMLSchema-instance", "ISO:pain.001.001.03:APC:STUZZA:payments:004 ISO.pain.001.001.03.austrian.004.xsd");
            }

            // Reached for any member not listed above, for example Unknown or Pain001Container.
            throw new Exception($"No schema information found for type '{schema.ToString()}'!");
        }

        #endregion

        #region PAIN.002

        /// <summary>
        /// Gets the default export pain002 with schema version 3.
        /// </summary>
        /// <returns></returns>
        public static SchemaPaymentReport GetDefaultPain002()
        {
            // Only this member has an entry in the GetSchemaInfo overload for SchemaPaymentReport.
            return SchemaPaymentReport.Pain002SixSID;
        }

        /// <summary>
        /// Gets the schema information.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <returns></returns>
        internal static SchemaInfo GetSchemaInfo(SchemaPaymentReport schema)
        {
            // Only one report schema is mapped; callers must handle the null returned for every
            // other member.
            switch (schema)
            {
                case SchemaPaymentReport.Pain002SixSID:
                    return new SchemaInfo("http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd", "http://www.w3.org/2001/XMLSchema-instance", "http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd  pain.002.001.03.ch.02.xsd");
            }

            // Null rather than an exception, unlike the SchemaPayment overload.
            return null;
        }

        #endregion

        #region PAIN.008

        /// <summary>
        /// Gets the default export pain008 with schema version 2.
        /// </summary>
        /// <returns></returns>
        public static SchemaDirectDebit GetDefaultPain008()
        {
            // Accepted by IsSchmaSupportedForPain008, the only member that check allows.
            return SchemaDirectDebit.Pain008SixSID;
        }

        /// <summary>
        /// Gets the default export pain008 with schema version 2.
        /// </summary>
        /// <returns></returns>
        public static SchemaDirectDebit GetDefaultPain008De()
        {
            // Accepted by IsSchmaSupportedForPain008De.
            return SchemaDirectDebit.Pain008Version02_01;
        }

        /// <summary>
        /// Gets the default export pain008 with schema version 2.
        /// </summary>
        /// <returns></returns>
        public static SchemaDirectDebit GetDefaultPain008At()
        {
            // Accepted by IsSchmaSupportedForPain008At.
            return SchemaDirectDebit.Pain008Sestpal_V003;
        }

        /// <summary>
        /// Determines whether xsd for given schema is supported for pain008.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <returns></returns>
        internal static bool IsSchmaSupportedForPain008(SchemaDirectDebit schema)
        {
            // Only Pain008SixSID returns true; any other member returns false.
            switch (schema)
            {
                case SchemaDirectDebit.Pain008SixSID:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether xsd for given schema is supported for pain008.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <returns></returns>
        internal static bool IsSchmaSupportedForPain008De(SchemaDirectDebit schema)
        {
            // Only Version02_01 is accepted for this variant.
            switch (schema)
            {
                case SchemaDirectDebit.Pain008Version02_01:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether xsd for given schema is supported for pain008.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <returns></returns>
        internal static bool IsSchmaSupportedForPain008At(SchemaDirectDebit schema)
        {
            // Only Pain008Sestpal_V003 is accepted for this variant.
            switch (schema)
            {
                case SchemaDirectDebit.Pain008Sestpal_V003:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the schema information.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <returns></returns>
        internal static SchemaInfo GetSchemaInfo(SchemaDirectDebit schema)
        {
            // Pain008 counterpart of the SchemaPayment overload. Unmapped members give null
            // instead of an exception.
            switch (schema)
            {
                case SchemaDirectDebit.Pain008SixSID:
                    return new SchemaInfo("http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.03.xsd", "http://www.w3.org/2001/XMLSchema-instance", "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.03.xsd pain.008.001.02.ch.03.xsd");

                case SchemaDirectDebit.Pain008ISO:
                case SchemaDirectDebit.Pain008Version02:
                case SchemaDirectDebit.Pain008Version02_02:
                case SchemaDirectDebit.Pain008Version02_01:
                    // All four members share the ISO pain.008.001.02 namespace and location.
                    return new SchemaInfo("urn:iso:std:iso:20022:tech:xsd:pain.008.001.02", "http://www.w3.org/2001/XMLSchema-instance", "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02 pain.008.001.02.xsd");

                case SchemaDirectDebit.Pain008Version02_002:
                    return new SchemaInfo("urn:iso:std:iso:20022:tech:xsd:pain.008.003.02", "http://www.w3.org/2001/XMLSchema-instance", "urn:iso:std:iso:20022:tech:xsd:pain.008.003.02 pain.008.003.02.xsd");

                case SchemaDirectDebit.Pain008DfueSepa:
                    return new SchemaInfo("urn:iso:std:iso:20022:tech:xsd:BK01.sepade.pain.008.003.02.01", "http://www.w3.org/2001/XMLSchema-instance", "urn:iso:std:iso:20022:tech:xsd:BK01.sepade.pain.008.003.02.01 BK01.sepade.pain.008.003.02.01.xsd");

                case SchemaDirectDebit.Pain008Sestpal_V003:
                    // Shares the namespace of the ISO group above but points its schemaLocation at
                    // a different file.
                    return new SchemaInfo("urn:iso:std:iso:20022:tech:xsd:pain.008.001.02", "http://www.w3.org/2001/XMLSchema-instance", "ISO:pain.008.001.02:APC:STUZZA:payments:004 ISO.pain.008.001.02.austrian.004.xsd");
            }

            // For example, Pain008Container and Unknown end up here.
            return null;
        }

        #endregion

        #region .Net Event

        /// <summary>
        /// Gets or sets the return object.
        /// </summary>
        /// <value>
        /// The return object.
        /// </value>
        private static NamespaceAndVersion ReturnObject
        {
            // Accessor over the thread-static field. Validate, ValidateDocument and
            // ValidationHandler all read or write the current thread's result through it.
            get { return returnObject; }
            set { returnObject = value; }
        }

        /// <summary>
        /// Each thread gets its own result object, so concurrent validations on different threads
        /// do not mix their error lists. On one thread, Validate must set the object before the
        /// handler runs, and the handler appends to whatever object is current.
        /// </summary>
        [ThreadStatic]
        private static NamespaceAndVersion returnObject;

        /// <summary>
        /// Validates the specified input with specific schema.
        /// </summary>
        /// <param name="input">The input.</param>
        public static NamespaceAndVersion Validate(Stream input, bool checkOnlyLatestVersion = false)
        {
            // Detects the file format from the stream content and then runs the format-specific
            // overload with that format.
            var fileChecker = new FileChecker();
            FileChecker.FileType checkType = fileChecker.GetFileType(input, null);
            // The detected Format decides which XSD set is used. A format outside the validated
            // range returns an E9001 error instead of throwing.
            return Validate(input, checkType.Format, checkOnlyLatestVersion);
        }

        /// <summary>
        /// Validates the specified input with specific schema.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="format">The format.</param>
        /// <exception cref="System.Exception">Schema cannot be validated.;errorListMess.ErrorText</exception>
        /// <exception cref="System.Exception">Schema cannot be validated.;ExceptionMess</exception>
        /// <exception cref="Exception">Schema cannot be validated.</exception>
        public static NamespaceAndVersion Validate(Stream input, FileFormat format, bool checkOnlyLatestVersion = false)
        {
            // A fresh object per call, so a result returned earlier on this thread is not changed
            // by this validation.
            ReturnObject = new NamespaceAndVersion();

            // Relies on the declared order of FileFormat. Because && binds tighter than ||, this
            // reads as: below Pain001SixSID, or above CamtAChV001_054 and not ContainerOHV019. So
            // every format in that range, plus the container format, proceeds.
            if (format < FileFormat.Pain001SixSID
                || format > FileFormat.CamtAChV001_054
                && format != FileFormat.ContainerOHV019)
            {
                // Unsupported formats are reported in the returned object, not thrown, and
                // Namespace stays unset.
                ReturnObject.ErrorList.Add(new Error("E9001", $"The format '{format.ToString()}' does not have schema validation!", null, format.ToString()));
                return ReturnObject;
            }

            XmlReaderSettings rSet;
            // Formats with a single fixed schema set return at once. Their errors stay in
            // ReturnObject.ErrorList instead of causing an exception, and the version reported is
            // fixed at 2.
            switch (format)
            {
                case FileFormat.CamtAChV001_052:
                    // The codelist schemas are loaded first, and only their XmlSchemaSet is passed
                    // on, so imports and includes in the camt schemas can be bound to those
                    // already read schemas.
                    XmlReaderSettings codelist1 = CreateReaderSettings(GetXsdCodelistAt(), null);
                    return ValidateDocument(input, CreateReaderSettings(GetXsdCamt052(), codelist1.Schemas), 2);

                case FileFormat.CamtAChV001_053:
                    XmlReaderSettings codelist2 = CreateReaderSettings(GetXsdCodelistAt(), null);
                    return ValidateDocument(input, CreateReaderSettings(GetXsdCamt053(), codelist2.Schemas), 2);

                case FileFormat.CamtAChV001_054:
                    XmlReaderSettings codelist3 = CreateReaderSettings(GetXsdCodelistAt(), null);
                    return ValidateDocument(input, CreateReaderSettings(GetXsdCamt054(), codelist3.Schemas), 2);

                // only one schema PAIN.001
                case FileFormat.Pain001SixSID:
                    // No companion set is needed here, so null is passed for the other set.
                    return ValidateDocument(input, CreateReaderSettings(GetXsdPain001(), null), 2);

                // multiple schemas PAIN.001
                case FileFormat.Pain001Sestpal_V003:
                    // Same pattern as the camt cases: the codelist set resolves references from
                    // the pain.001 schemas.
                    XmlReaderSettings codelist = CreateReaderSettings(GetXsdCodelistAt(), null);
                    return ValidateDocument(input, CreateReaderSettings(GetXsdPain001At(), codelist.Schemas), 2);

                // only one schema PAIN.008
                case FileFormat.Pain008SixSID:
                    // A single set holding three pain.008 schemas is used, with no companion set.
                    return ValidateDocument(input, CreateReaderSettings(GetXsdPain008(), null), 2);

                // multiple schemas PAIN.008
                case FileFormat.Pain008SestpalV003:
                    XmlReaderSettings codelist4 = CreateReaderSettings(GetXsdCodelistAt(), null);
                    // Same codelist pattern as for pain.001, applied to the pain.008 schema.
                    return ValidateDocument(input, CreateReaderSettings(GetXsdPain008At(), codelist4.Schemas), 2);
            }

            // iterate schemas
            if (checkOnlyLatestVersion)
            {
                // With checkOnlyLatestVersion, only step 0 is tried for the stepped formats. The
                // result comes back with version 0 and any errors listed rather than thrown. Other
                // formats fall through to the loop below.
                switch (format)
                {
                    case FileFormat.Pain001DfueSepa:
                        return ValidateDocument(input, CreateReaderSettings(GetXsdPain001De(0), null), 0);

                    case FileFormat.Pain002SixSID:
                        return ValidateDocument(input, CreateReaderSettings(GetXsdPain002(0), null), 0);

                    case FileFormat.Pain008DfueSepa:
                        return ValidateDocument(input, CreateReaderSettings(GetXsdPain008De(0), null), 0);

                    case FileFormat.ContainerOHV019:
                        XmlReaderSettings otherSchemas = CreateReaderSettings(GetXsdContainerInner(), null);
                        // Inner pain schemas are loaded separately so the container schema's
                        // imports can be bound to them.
                        return ValidateDocument(input, CreateReaderSettings(GetXsdContainer(0), otherSchemas.Schemas), 0);
                }
            }

            // Loop state: version starts at -1 because it is incremented at the top of each pass,
            // so the first attempt uses step 0.
            rSet = null;
            Exception caughtException = null;
            int version = -1;
            bool breakImmediately = false;
            // Tries steps 0, 1, 2, 3 in order and stops at the first step with no validation
            // errors, or when a step returns no XSD set. Example: a pain.001 document that fails
            // step 0 but passes step 1 leaves the loop with version 1.
            while (!breakImmediately)
            {
                try
                {
                    version++;
                    // Only the four stepped formats build settings. Any other in-range format
                    // stops the loop with rSet null, which leads to the plain exception below.
                    switch (format)
                    {
                        case FileFormat.Pain001DfueSepa:
                            rSet = CreateReaderSettings(GetXsdPain001De(version), null);
                            break;
                        case FileFormat.Pain002SixSID:
                            rSet = CreateReaderSettings(GetXsdPain002(version), null);
                            break;
                        case FileFormat.Pain008DfueSepa:
                            rSet = CreateReaderSettings(GetXsdPain008De(version), null);
                            break;
                        case FileFormat.ContainerOHV019:
                            XmlReaderSettings otherSchemas = CreateReaderSettings(GetXsdContainerInner(), null);
                            rSet = CreateReaderSettings(GetXsdContainer(version), otherSchemas.Schemas);
                            break;
                        default:
                            breakImmediately = true;
                            break;
                    }

                    // The step methods return null past step 3, and CreateReaderSettings turns
                    // that into a null rSet. That is the normal end of the loop when no step
                    // validated.
                    if (rSet == null)
                    {
                        breakImmediately = true;
                    }

                    if (!breakImmediately)
                    {
                        // Cleared before each attempt, so after the loop the list holds only the
                        // errors of the last step that was validated.
                        ReturnObject.ErrorList.Clear();
                        // The return value is ignored; the shared ReturnObject is updated in place
                        // with the namespace, version 0 and any errors.
                        ValidateDocument(input, rSet, 0);
                        // Any recorded error moves on to the next step; an error-free run ends the
                        // search with rSet still set.
                        if (!ReturnObject.HasError)
                        {
                            breakImmediately = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Parse failures and schema load failures both land here. If rSet was set in
                    // this or an earlier pass, the loop continues with the next step; only a
                    // failure before any rSet exists stops it.
                    caughtException = ex;
                    if (rSet == null)
                    {
                        breakImmediately = true;
                    }
                }
            }

            // Rewinds the stream for the caller, including when the last attempt threw partway
            // through reading.
            input.Seek(0, SeekOrigin.Begin);

            // rSet is null only when the loop ran out of steps or hit an unhandled format. A
            // successful step always leaves it non-null.
            if (rSet == null)
            {
                if (caughtException != null)
                {
                    // An exception recorded during the loop takes precedence over validation
                    // errors as the reported cause.
                    throw new Exception("Schema cannot be validated.", caughtException);
                }

                // This is the first error from the last validated step, normally step 3, because
                // the list was cleared before each attempt.
                Error errorListMess = ReturnObject.ErrorList.FirstOrDefault();
                if (errorListMess != null)
                {
                    throw new Exception(errorListMess.ErrorText);
                }

                // Reached for an in-range format the loop does not handle, or when no errors and
                // no exception were recorded.
                throw new Exception("Schema cannot be validated.");
            }

            // Overwrites the 0 set by ValidateDocument with the step that passed, for example 1
            // for the second schema variant. The Get*SchemaEnum methods read this value for the
            // namespaces that have several steps.
            ReturnObject.Version = version;
            return ReturnObject;
        }

        /// <summary>
        /// Validates the document.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="rSet">The r set.</param>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        private static NamespaceAndVersion ValidateDocument(Stream input, XmlReaderSettings rSet, int version)
        {
            // Subscribes the shared handler on the settings object. The errors gathered in this
            // method are delivered through the handler passed to Validate below.
            rSet.ValidationEventHandler += ValidationHandler;

            XDocument doc;
            // Rewinds first because the stream may already have been read by format detection or
            // an earlier step. The stream must therefore be seekable.
            input.Seek(0, SeekOrigin.Begin);
            // The reader is created from the stream alone, so parsing here only checks
            // well-formedness; schema checks come afterwards.
            using (XmlReader reader = XmlReader.Create(input))
            {
                doc = XDocument.Load(reader);
            }

            // With a handler supplied, schema errors are passed to ValidationHandler instead of
            // being thrown. The final true attaches schema information to the nodes.
            doc.Validate(rSet.Schemas, ValidationHandler, true);

            IXmlSchemaInfo info = doc.Root.GetSchemaInfo();

            // Rewinds again so the caller, or the next validation step, can read the stream from
            // the start.
            input.Seek(0, SeekOrigin.Begin);
            // The namespace is taken from the root element whether or not validation passed, so it
            // is set even on a failed result.
            ReturnObject.Namespace = doc.Root.Name.NamespaceName;
            // Callers pass 0 from the stepped paths and 2 from the fixed formats; Validate may
            // overwrite this afterwards.
            ReturnObject.Version = version;
            return ReturnObject;
        }

        /// <summary>
        /// Creates the reader settings.
        /// </summary>
        /// <param name="schemas">The schemas.</param>
        /// <param name="otherSet">The other set.</param>
        private static XmlReaderSettings CreateReaderSettings(Dictionary<string, string> schemas, XmlSchemaSet otherSet)
        {
            // A null or empty dictionary yields null. The step methods use this to signal that no
            // further step exists.
            if (schemas == null || !schemas.Any())
            {
                return null;
            }

            // INFO --> Including schemas to document (using local schema path for packaged not packaged build)
            var rSettings = new XmlReaderSettings();
            // Validation type and flags are configured here, but ValidateDocument uses only the
            // Schemas set and validates the loaded XDocument.
            rSettings.ValidationType = ValidationType.Schema;
            rSettings.Schemas = new XmlSchemaSet();
            rSettings.ValidationFlags |= XmlSchemaValidationFlags.ProcessInlineSchema;
            rSettings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;

            // The XSD files are read from the manifest resources of the assembly that contains
            // Pain008Reader, which is this assembly.
            Assembly appFile = typeof(Pain008Reader).Assembly;

            foreach (KeyValuePair<string, string> schema in schemas)
            {
                // With a null event handler, XmlSchema.Read throws on a malformed schema. Inside
                // the Validate loop that exception is caught and recorded.
                XmlSchema xsd = XmlSchema.Read(appFile.GetManifestResourceStream(schema.Value), null);
                // The bare file name becomes the SourceUri. Include resolution below compares
                // SchemaLocation values against these names, so the names must match exactly.
                xsd.SourceUri = schema.Key;

                // Without a companion set, the imports and includes are left for the schema set to
                // resolve when it compiles.
                if (otherSet != null)
                {
                    foreach (XmlSchemaObject schemaObject in xsd.Includes)
                    {
                        // Entries in Includes are imports, includes or redefines, all of which
                        // derive from XmlSchemaExternal, so the cast holds. Redefines are matched
                        // by neither branch.
                        var sObject = (XmlSchemaExternal)schemaObject;
                        // reuse already loaded schemas to avoid loading duplicate schemas
                        if (sObject is XmlSchemaImport)
                        {
                            var sObjectImport = sObject as XmlSchemaImport;
                            // Binds the import to the first schema in the companion set with the
                            // same target namespace. When none matches, the import stays unbound.
                            foreach (XmlSchema sourceSchema in otherSet.Schemas(sObjectImport.Namespace))
                            {
                                sObjectImport.Schema = sourceSchema;
                                break;
                            }
                        }

                        if (sObject is XmlSchemaInclude)
                        {
                            var sObjectInclude = sObject as XmlSchemaInclude;
                            // Includes have no namespace to match on, so the companion schemas are
                            // scanned for one whose SourceUri equals the include's SchemaLocation.
                            foreach (XmlSchema sourceSchema in otherSet.Schemas())
                            {
                                if (sObjectInclude.SchemaLocation == sourceSchema.SourceUri)
                                {
                                    sObjectInclude.Schema = sourceSchema;
                                    break;
                                }
                            }
                        }
                    }
                }

                // The companion schemas are not added to this set directly; they are reachable
                // only through the Schema references bound above.
                rSettings.Schemas.Add(xsd);
            }

            return rSettings;
        }

        /// <summary>
        /// Handles the Validation event of the XmlSchemaValidationEventArgs instance.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Xml.Schema.ValidationEventArgs" /> instance containing the event data.</param>
        private static void ValidationHandler(object sender, ValidationEventArgs e)
        {
            // ********************************************
            // ** WORKAROUND:
            // ISO date times with 24:00:00 are not supported by XmlSchema and are accepted as valid.
            // Empty ElctrncSeqNb values are accepted as valid.
            // ********************************************

            if (e.Severity == XmlSeverityType.Error)
            {
                // error occured
                if (!string.IsNullOrEmpty(e.Message) && e.Message.IndexOf("ISODateTime", StringComparison.InvariantCulture) != -1 && e.Message.IndexOf("T24:00:00") != -1)
                {
                    // taking error back
                    return;
                }

                // Same idea as the date-time case, keyed on the element name together with an
                // empty quoted value in the message.
                if (!string.IsNullOrEmpty(e.Message) && e.Message.IndexOf("ElctrncSeqNb", StringComparison.InvariantCulture) != -1 && e.Message.IndexOf("''") != -1)
                {
                    // taking error back
                    return;
                }

                // Only errors are recorded, and only those that carry an exception; warnings never
                // reach the error list. Entries go into the current thread's ReturnObject, so this
                // handler depends on Validate having created it.
                if (e.Exception != null)
                {
                    ReturnObject.ErrorList.Add(new Error("E9000", e.Message));
                }
            }
        }
        #endregion

        #region XSD - CAMT

        /// <summary>
        /// Gets the XSD for camt052.
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetXsdCamt052()
        {
            // All three camt.052 files go into one schema set, so a document matching any of their
            // namespaces can pass.
            return UpdateDictionaryPath("Camt.052", new List<string>
            {
                "camt.052.001.02.xsd",
                "camt.052.001.04.xsd",
                "ISO.camt.052.001.02.austrian.004.xsd"
            });
        }

        /// <summary>
        /// Gets the XSD for camt053.
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetXsdCamt053()
        {
            return UpdateDictionaryPath("Camt.053", new List<string>
            {
                "camt.053.001.02.xsd",
                "camt.053.001.04.xsd",
                "ISO.camt.053.001.02.austrian.004.xsd"
            });
        }

        /// <summary>
        /// Gets the XSD for camt054.
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetXsdCamt054()
        {
            return UpdateDictionaryPath("Camt.054", new List<string>
            {
                "camt.054.001.02.xsd",
                "camt.054.001.04.xsd",
                "ISO.camt.054.001.02.austrian.004.xsd"
            });
        }
        #endregion

        #region XSD - PAIN001

        /// <summary>
        /// Gets the XSD for pain001.
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetXsdPain001()
        {
            // Single-entry dictionary; the folder name maps to the resource segment Pain._001.
            return UpdateDictionaryPath("Pain.001", new List<string>
            {
                "pain.001.001.03.ch.02.xsd"
            });
        }

        /// <summary>
        /// Gets the XSD for pain001.
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetXsdPain001De(int step)
        {
            // The fixed part of the list is the same for every step. Documents in these other
            // namespaces can therefore pass at step 0, and only pain.001.001.03 documents depend
            // on the step.
            List<string> schemaList = new List<string>
            {
                "pain.001.001.02.xsd",
                "pain.001.001.02.con.xsd",
                "pain.001.001.02.grp.xsd",
                "pain.001.002.02.xsd",
                "pain.001.002.03.xsd",
                "pain.001.003.03.xsd",
                "BK01.sepade.pain.001.003.03.01.xsd",
                "pain.001.001.08_GBIC_3.xsd"
            };

            // Step 0 to 3 appends GBIC_3, GBIC_2, GBIC_1 and finally the plain pain.001.001.03
            // schema. Any other step returns null, which ends the loop in Validate.
            switch (step)
            {
                case 0:
                    schemaList.Add("pain.001.001.03_GBIC_3.xsd");
                    break;
                case 1:
                    schemaList.Add("pain.001.001.03_GBIC_2.xsd");
                    break;
                case 2:
                    schemaList.Add("pain.001.001.03_GBIC_1.xsd");
                    break;
                case 3:
                    schemaList.Add("pain.001.001.03.xsd");
                    break;
                default:
                    return null;
            }

            return UpdateDictionaryPath("Pain.001", schemaList);
        }

        /// <summary>
        /// Gets the XSD for pain001.
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetXsdPain001At()
        {
            // Both files are loaded into one set. Validate pairs that set with the codelist set so
            // their references resolve.
            return UpdateDictionaryPath("Pain.001", new List<string>
            {
                "ISO.pain.001.001.03.austrian.004.N.xsd",
                "ISO.pain.001.001.03.austrian.004.xsd"
            });
        }

        /// <summary>
        /// Determines the schema used for pain001
        /// </summary>
        /// <returns></returns>
        public static SchemaPayment GetPaymentSchemaEnum(NamespaceAndVersion info)
        {
            // Works from the root namespace recorded by validation. A null Namespace matches no
            // case and gives Unknown, while a null info throws.
            switch (info.Namespace)
            {
                case "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd":
                    return SchemaPayment.Pain001SixSID;
                case "urn:sepade:xsd:pain.001.001.02":
                    return SchemaPayment.Pain001;
                case "urn:sepade:xsd:pain.001.001.02.con":
                    return SchemaPayment.Pain001Container;
                case "urn:sepade:xsd:pain.001.001.02.grp":
                    return SchemaPayment.Pain001Group;
                case "urn:swift:xsd:$pain.001.002.02":
                    return SchemaPayment.Pain001Swift;
                case "urn:iso:std:iso:20022:tech:xsd:pain.001.002.03":
                    return SchemaPayment.Pain001Version03_001;
                case "urn:iso:std:iso:20022:tech:xsd:pain.001.003.03":
                    return SchemaPayment.Pain001Version03_002;
                case "urn:iso:std:iso:20022:tech:xsd:BK01.sepade.pain.001.003.03.01":
                    return SchemaPayment.Pain001DfueSepa;
                case "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03":
                    // The step decides among the variants that share this namespace. Example: step
                    // 1 passed gives Pain001Version03_02, and step 3 passed (the plain schema)
                    // falls to the default and gives Pain001ISO.
                    switch (info.Version)
                    {
                        case 0:
                            return SchemaPayment.Pain001Version03_01;
                        case 1:
                            return SchemaPayment.Pain001Version03_02;
                        case 2:
                            return SchemaPayment.Pain001Version03;
                        default:
                            return SchemaPayment.Pain001ISO;
                    }
                case "urn:iso:std:iso:20022:tech:xsd:pain.001.001.08":
                    return SchemaPayment.Pain001Version08;
            }

            // Namespaces not listed, including those of the Austrian and camt schemas, map to
            // Unknown.
            return SchemaPayment.Unknown;
        }
        #endregion

        #region XSD - PAIN002

        /// <summary>
        /// Gets the XSD for pain002.
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetXsdPain002(int step)
        {
            // Same stepped pattern as pain.001: a fixed list plus one step-specific
            // pain.002.001.03 schema.
            List<string> schemaList = new List<string>
            {
                "pain.002.001.02.ct.con.xsd",
                "pain.002.001.02.ct.xsd",
                "pain.002.001.02.dd.con.xsd",
                "pain.002.001.02.dd.xsd",
                "pain.002.001.03.ch.02.xsd",
                "pain.002.002.02.xsd",
                "pain.002.002.03.xsd",
                "pain.002.003.03.xsd"
            };

            // Step 0 to 3 appends the GBIC_3, GBIC_2, GBIC_1 and plain files; any other step
            // returns null.
            switch (step)
            {
                case 0:
                    schemaList.Add("pain.002.001.03_GBIC_3.xsd");
                    break;
                case 1:
                    schemaList.Add("pain.002.001.03_GBIC_2.xsd");
                    break;
                case 2:
                    schemaList.Add("pain.002.001.03_GBIC_1.xsd");
                    break;
                case 3:
                    schemaList.Add("pain.002.001.03.xsd");
                    break;
                default:
                    return null;
            }

            return UpdateDictionaryPath("Pain.002", schemaList);
        }

        /// <summary>
        /// Determines the schema used for pain002
        /// </summary>
        /// <returns></returns>
        public static SchemaPaymentReport GetPaymentReportSchemaEnum(NamespaceAndVersion info)
        {
            // Maps the detected root namespace to the report enum. Only the pain.002.001.03
            // namespace consults the version.
            switch (info.Namespace)
            {
                case "urn:sepade:xsd:pain.002.001.02.ct":
                    return SchemaPaymentReport.Pain002;
                case "urn:sepade:xsd:pain.002.001.02.ct.con":
                    return SchemaPaymentReport.Pain002Container;
                case "urn:sepade:xsd:pain.002.001.02.dd":
                    return SchemaPaymentReport.Pain002DiretDebit;
                case "urn:sepade:xsd:pain.002.001.02.dd.con":
                    return SchemaPaymentReport.Pain002DiretDebitContainer;
                case "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03":
                    // Example: step 0 passed gives Pain002Version03_001; step 3 or the fixed value
                    // -1 falls to the default and gives Pain002ISO.
                    switch (info.Version)
                    {
                        case 0:
                            return SchemaPaymentReport.Pain002Version03_001;
                        case 1:
                            return SchemaPaymentReport.Pain002Version03_002;
                        case 2:
                            return SchemaPaymentReport.Pain002Version03;
                        default:
                            return SchemaPaymentReport.Pain002ISO;
                    }
                case "http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd":
                    return SchemaPaymentReport.Pain002SixSID;
                case "urn:swift:xsd:$pain.002.002.02":
                    return SchemaPaymentReport.Pain002Swift;
                case "urn:iso:std:iso:20022:tech:xsd:pain.002.002.03":
                    return SchemaPaymentReport.Pain002Version03_01;
                case "urn:iso:std:iso:20022:tech:xsd:pain.002.003.03":
                    return SchemaPaymentReport.Pain002Version03_02;
            }

            // Unlisted or null namespaces map to Unknown.
            return SchemaPaymentReport.Unknown;
        }
        #endregion

        #region XSD - PAIN008

        /// <summary>
        /// Gets the XSD for pain008.
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetXsdPain008()
        {
            // Three pain.008 files share one set, so a document in any of their namespaces can
            // pass.
            return UpdateDictionaryPath("Pain.008", new List<string>
            {
                "pain.008.001.02.xsd",
                "pain.008.001.02.ch.01.xsd",
                "pain.008.001.02.ch.03.xsd"
            });
        }

        /// <summary>
        /// Gets the XSD for pain008.
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetXsdPain008De(int step)
        {
            // The fixed list is the same for every step; only the pain.008.001.02 schema appended
            // below changes.
            List<string> schemaList = new List<string>
            {
                "pain.008.001.01.con.xsd",
                "pain.008.001.01.grp.xsd",
                "pain.008.001.01.xsd",
                "pain.008.002.01.xsd",
                "pain.008.002.02.xsd",
                "pain.008.003.02.xsd",
                "BK01.sepade.pain.008.003.02.01.xsd"
            };

            // Step 0 to 3 appends the GBIC_3, GBIC_2, GBIC_1 and plain files; any other step
            // returns null and ends the loop.
            switch (step)
            {
                case 0:
                    schemaList.Add("pain.008.001.02_GBIC_3.xsd");
                    break;
                case 1:
                    schemaList.Add("pain.008.001.02_GBIC_2.xsd");
                    break;
                case 2:
                    schemaList.Add("pain.008.001.02_GBIC_1.xsd");
                    break;
                case 3:
                    schemaList.Add("pain.008.001.02.xsd");
                    break;
                default:
                    return null;
            }

            return UpdateDictionaryPath("Pain.008", schemaList);
        }

        /// <summary>
        /// Gets the XSD for pain008_At.
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetXsdPain008At()
        {
            // Validate pairs this schema with the codelist set for reference resolution.
            return UpdateDictionaryPath("Pain.008", new List<string>
            {
                "ISO.pain.008.001.02.austrian.004.xsd"
            });
        }

        /// <summary>
        /// Determines the schema used for pain008
        /// </summary>
        /// <returns></returns>
        public static SchemaDirectDebit GetDirectDebitSchemaEnum(NamespaceAndVersion info)
        {
            // Same approach as for pain.001: namespace first, then the step for the shared ISO
            // namespace.
            switch (info.Namespace)
            {
                case "urn:sepade:xsd:pain.008.001.01":
                    return SchemaDirectDebit.Pain008;
                case "urn:sepade:xsd:pain.008.001.01.con":
                    return SchemaDirectDebit.Pain008Container;
                case "urn:sepade:xsd:pain.008.001.01.grp":
                    return SchemaDirectDebit.Pain008Group;
                case "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02":
                    // Example: step 2 passed gives Pain008Version02; step 3 gives Pain008ISO
                    // through the default.
                    switch (info.Version)
                    {
                        case 0:
                            return SchemaDirectDebit.Pain008Version02_01;
                        case 1:
                            return SchemaDirectDebit.Pain008Version02_02;
                        case 2:
                            return SchemaDirectDebit.Pain008Version02;
                        default:
                            return SchemaDirectDebit.Pain008ISO;
                    }
                case "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.01.xsd":
                    return SchemaDirectDebit.Pain008Sepa01;
                case "http://www.six-interbank-clearing.com/de/pain.008.001.02.ch.03.xsd":
                    return SchemaDirectDebit.Pain008SixSID;
                case "urn:swift:xsd:$pain.008.002.01":
                    return SchemaDirectDebit.Pain008Swift;
                case "urn:iso:std:iso:20022:tech:xsd:pain.008.002.02":
                    return SchemaDirectDebit.Pain008Version02_001;
                case "urn:iso:std:iso:20022:tech:xsd:pain.008.003.02":
                    return SchemaDirectDebit.Pain008Version02_002;
                case "urn:iso:std:iso:20022:tech:xsd:BK01.sepade.pain.008.003.02.01":
                    return SchemaDirectDebit.Pain008DfueSepa;
            }

            // Unlisted or null namespaces map to Unknown.
            return SchemaDirectDebit.Unknown;
        }
        #endregion

        #region XSD - CODELISTS, CONTAINER
        /// <summary>
        /// Gets the XSD for codelists.
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetXsdCodelistAt()
        {
            // Loaded as a companion set only. Its schemas resolve imports and includes of the
            // camt, pain.001 and pain.008 schemas used in Validate.
            return UpdateDictionaryPath("Codelists", new List<string>
            {
                "RB7.1_pain.001_codelists.xsd",
                "RB7.0_pain.001.N_codelists.xsd",
                "RB7.0_camt.052_codelists.xsd",
                "RB7.0_camt.053_codelists.xsd",
                "RB7.0_camt.054_codelists.xsd",
                "RB7.0_pain.008_codelists.xsd"
            });
        }

        /// <summary>
        /// Gets the XSDs for inner container.
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetXsdContainerInner()
        {
            // Inner schemas
            Dictionary<string, string> packXsd = UpdateDictionaryPath("Pain.001", new List<string>
            {
                "pain.001.001.03.xsd",
                "pain.001.002.02.xsd",
                "pain.001.002.03.xsd",
                "pain.001.003.03.xsd",
                "BK01.sepade.pain.001.003.03.01.xsd"
            });
            // Each of the three groups uses its own resource folder. Their keys are bare file
            // names, and these are distinct across the groups, so the merge below does not hit a
            // duplicate key.
            var pain002Xsd = UpdateDictionaryPath("Pain.002", new List<string>
            {
                "pain.002.001.03.xsd",
                "pain.002.002.02.xsd",
                "pain.002.002.03.xsd",
                "pain.002.003.03.xsd"
            });
            // Dictionary.Add throws on a repeated key, so any file name added to more than one of
            // these lists would make this method throw.
            foreach (var package in pain002Xsd)
            {
                packXsd.Add(package.Key, package.Value);
            }
            var pain008Xsd = UpdateDictionaryPath("Pain.008", new List<string>
            {
                "pain.008.001.02.xsd",
                "pain.008.002.01.xsd",
                "pain.008.002.02.xsd",
                "pain.008.003.02.xsd",
                "BK01.sepade.pain.008.003.02.01.xsd"
            });
            foreach (var package in pain008Xsd)
            {
                packXsd.Add(package.Key, package.Value);
            }
            // The merged dictionary becomes the companion set that resolves the container schema's
            // references.
            return packXsd;
        }

        /// <summary>
        /// Gets the XSD for container.
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetXsdContainer(int step)
        {
            // Same stepped pattern as the pain schemas: a fixed list plus one container.nnn.001.02
            // variant per step.
            List<string> schemaList = new List<string>
            {
                "container.nnn.002.02.xsd",
                "container.nnn.002.xsd",
                "container.nnn.003.02.xsd",
                "BK01.sepade.container.nnn.003.02.01.xsd"
            };
            // Step 0 to 3 appends the GBIC_3, GBIC_2, GBIC_1 and plain container files; any other
            // step returns null.
            switch (step)
            {
                case 0:
                    schemaList.Add("container.nnn.001.02_GBIC_3.xsd");
                    break;
                case 1:
                    schemaList.Add("container.nnn.001.02_GBIC_2.xsd");
                    break;
                case 2:
                    schemaList.Add("container.nnn.001.02_GBIC_1.xsd");
                    break;
                case 3:
                    schemaList.Add("container.nnn.001.02.xsd");
                    break;
                default:
                    return null;
            }

            // The folder name has no dot, so the resource segment is Container. unchanged.
            return UpdateDictionaryPath("Container", schemaList);
        }

        /// <summary>
        /// Determines the schema used for container
        /// </summary>
        /// <returns></returns>
        public static SchemaContainer GetContainerSchemaEnum(NamespaceAndVersion info)
        {
            // Only the container.nnn.001.02 namespace depends on the validated step.
            switch (info.Namespace)
            {
                case "urn:conxml:xsd:container.nnn.001.02":
                    // Example: step 1 passed gives ContainerVersion01_02, and step 3 gives
                    // Container through the default.
                    switch (info.Version)
                    {
                        case 0:
                            return SchemaContainer.ContainerVersion01_03;
                        case 1:
                            return SchemaContainer.ContainerVersion01_02;
                        case 2:
                            return SchemaContainer.ContainerVersion01;
                        default:
                            return SchemaContainer.Container;
                    }
                case "urn:conxml:xsd:container.nnn.002.02":
                    return SchemaContainer.ContainerVersion02;
                case "urn:conxml:xsd:container.nnn.002":
                    return SchemaContainer.ContainerFTA;
                case "urn:conxml:xsd:container.nnn.003.02":
                    return SchemaContainer.ContainerVersion03;
                case "urn:conxml:xsd:BK01.sepade.container.nnn.003.02.01":
                    return SchemaContainer.ContainerVersion03_01;
            }

            // Unlisted or null namespaces map to Unknown.
            return SchemaContainer.Unknown;
        }
        #endregion

        #region Helper
        /// <summary>
        /// Updates the dictionary path.
        /// </summary>
        /// <param name="xsdFolderName">Name of the XSD folder.</param>
        /// <param name="xsdName">Name of the XSD.</param>
        /// <returns></returns>
        private static Dictionary<string, string> UpdateDictionaryPath(string xsdFolderName, List<string> xsdName)
        {
            // Each dot becomes ._ to match the resource names. Example: Pain.001 becomes
            // Pain._001., while Codelists becomes Codelists. with only the trailing dot added.
            xsdFolderName = $"{xsdFolderName.Replace(".", "._")}.";
            // Keys are the bare file names, later used as SourceUri; values are the full resource
            // names.
            var dict = new Dictionary<string, string>();
            // Example: pain.001.001.03.xsd in Pain.001 maps to XsdPath +
            // Pain._001.pain.001.001.03.xsd. A duplicate name in the list throws from
            // Dictionary.Add.
            xsdName.ForEach(x => dict.Add(x, $"{XsdPath}{xsdFolderName}{x}"));
            return dict;
        }
        #endregion

        /// <summary>
        /// Defines the schema definitions.
        /// </summary>
        internal class SchemaInfo
        {
            /// <summary>
            /// Gets or sets the name space.
            /// </summary>
            /// <value>
            /// The name space.
            /// </value>
            public string Namespace { get; set; }

            /// <summary>
            /// Gets or sets the xsi.
            /// </summary>
            /// <value>
            /// The xsi.
            /// </value>
            public string Xsi { get; set; }

            /// <summary>
            /// Gets or sets the schema location.
            /// </summary>
            /// <value>
            /// The schema location.
            /// </value>
            public string SchemaLocation { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="SchemaInfo" /> class.
            /// </summary>
            /// <param name="nameSpace">The name space.</param>
            /// <param name="xsi">The xsi.</param>
            /// <param name="SchemaLocation">The schema location.</param>
            public SchemaInfo(string nameSpace, string xsi, string SchemaLocation)
            {
                // All three values are stored as given; GetSchemaInfo always passes the
                // XMLSchema-instance namespace as xsi.
                this.Namespace = nameSpace;
                this.Xsi = xsi;
                this.SchemaLocation = SchemaLocation;
            }
        }

        /// <summary>
        /// Defines the namespace and schema number.
        /// </summary>
        public class NamespaceAndVersion
        {
            /// <summary>
            /// Gets or sets the namespace.
            /// </summary>
            /// <value>
            /// The namespace.
            /// </value>
            public string Namespace { get; set; }

            /// <summary>
            /// Gets or sets the version.
            /// </summary>
            /// <value>
            /// The version.
            /// </value>
            public int Version { get; set; }

            /// <summary>
            /// Gets or sets the error list.
            /// </summary>
            /// <value>
            /// The error list.
            /// </value>
            public List<Error> ErrorList { get; set; }

            /// <summary>
            /// Gets a value indicating whether this instance has error.
            /// </summary>
            /// <value>
            /// <c>true</c> if this instance has error; otherwise, <c>false</c>.
            /// </value>
            public bool HasError
            {
                // Delegates to the HasData extension on ErrorList. Both constructors set the list,
                // so it is non-null unless a caller replaces it.
                get { return this.ErrorList.HasData(); }
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="NamespaceAndVersion" /> class.
            /// </summary>
            public NamespaceAndVersion()
            {
                // Validate creates its result with this constructor and fills Namespace and
                // Version later.
                ErrorList = new List<Error>();
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="NamespaceAndVersion" /> class.
            /// </summary>
            /// <param name="ns">The ns.</param>
            /// <param name="v">The v.</param>
            public NamespaceAndVersion(string ns, int v)
            {
                // Stores the namespace and version as given and starts with an empty error list.
                Namespace = ns;
                Version = v;
                ErrorList = new List<Error>();
            }

        }

    }
}
