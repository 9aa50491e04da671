// Stand-in for List & Label's combit.Reporting.ListLabel component, written from its callers in this tree. It designs and
// renders no real report: Print asks the program for its variables and, record by record, its fields (DefineVariables,
// DefineFields, NotifyProgress), or takes the records from an ObjectDataProvider, and writes them into the output file the
// program names (see ReportWriter): the title and the columns the template lists (see Template), every field where it lists
// none. Design reports that no designer is available.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using combit.Reporting.DataProviders;

namespace combit.Reporting
{
    public class ListLabel : Component
    {
        public ListLabel()
        {
            Fields = new ElementCollection();
            Variables = new ElementCollection();
            ExportOptions = new ExportOptionCollection();
        }

        public ListLabel(IContainer container)
            : this()
        {
            container.Add(this);
        }

        public event DefineFieldsHandler DefineFields;
        public event DefineVariablesHandler DefineVariables;
        public event NotifyProgressHandler NotifyProgress;
        public event EventHandler<ExpressionErrorEventArgs> ExpressionError;
        public event AutoDefineElementHandler AutoDefineField;
        public event AutoDefineElementHandler AutoDefineVariable;
        public event DrawObjectHandler DrawObject;

        public ElementCollection Fields { get; private set; }
        public ElementCollection Variables { get; private set; }
        public ExportOptionCollection ExportOptions { get; private set; }

        /// <summary>Records come from this provider instead of the DefineFields event when it is set.</summary>
        public object DataSource { get; set; }
        public string DataMember { get; set; }

        // Settings the designer code and the report classes assign; a real renderer would use them.
        public LlLanguage Language { get; set; }
        public LlDialogMode DialogMode { get; set; }
        public bool IncrementalPreview { get; set; }
        public string LicensingInfo { get; set; }
        public uint MaxRTFVersion { get; set; }
        public Control PreviewControl { get; set; }
        public LlUnits Unit { get; set; }
        public Stream AutoPrinterSettingsStream { get; set; }
        public Stream AutoProjectStream { get; set; }
        public bool DrilldownAvailable { get; set; }
        public int EMFResolution { get; set; }
        public int LockNextChar { get; set; }
        public int PhantomSpace { get; set; }
        public bool UseHardwareCopiesForLabels { get; set; }
        public bool UseTableSchemaForDesignMode { get; set; }
        public object FileRepository { get; set; }
        public int GenericMaximumRecordCount { get; set; }
        public DataBindingMode DataBindingMode { get; set; }
        public bool NewDataBindingMode { get; set; }
        public bool Printerless { get; set; }
        public bool ConvertCRLF { get; set; }
        public LlAutoMasterMode AutoMasterMode { get; set; }
        public LlProject AutoProjectType { get; set; }
        public bool AutoShowSelectFile { get; set; }
        public LlDebug Debug { get; set; }

        /// <summary>No report designer comes with this stand-in.</summary>
        public void Design(string title, LlProject project, string projectFile, bool showFileSelect)
        {
            throw new ListLabelException("Es ist kein Vorlagen-Designer verfügbar.", null);
        }

        /// <summary>Prints to the printer (here: a text file in the temporary folder).</summary>
        public void Print(LlProject project, string projectFile)
        {
            Print(project, projectFile, false, LlPrintMode.PrinterSelectMultipleCopies, LlBoxType.NormalMeter, null, false, null);
        }

        /// <summary>
        /// Export writes to ExportPath/ExportFile (or DefaultPath/FileName) in the format ExportTarget (or FileFormat);
        /// preview writes an HTML file, the printer a text file, both named after the project in tempPath.
        /// </summary>
        public void Print(LlProject project, string projectFile, bool showFileSelect, LlPrintMode mode, LlBoxType boxType,
            string title, bool showPrintOptions, string tempPath)
        {
            string folder = string.IsNullOrEmpty(tempPath) ? Path.GetTempPath() : tempPath;
            string name = Path.GetFileNameWithoutExtension(projectFile ?? string.Empty);
            if (name.Length == 0)
                name = "report";
            string format = mode == LlPrintMode.Preview ? "HTML" : "TXT";
            string file = name + "." + format.ToLowerInvariant();
            if (mode == LlPrintMode.Export)
            {
                format = (ExportOptions.Get(LlExportOption.ExportTarget, LlExportOption.FileFormat) ?? "TXT").ToUpperInvariant();
                folder = ExportOptions.Get(LlExportOption.ExportPath, LlExportOption.DefaultPath) ?? folder;
                file = ExportOptions.Get(LlExportOption.ExportFile, LlExportOption.FileName) ?? name + "." + format.ToLowerInvariant();
            }

            var variables = new DefineElementsEventArgs(false);
            DefineVariables?.Invoke(this, variables);
            List<List<KeyValuePair<string, object>>> records = CollectRecords();

            try
            {
                Directory.CreateDirectory(folder);
                Template template = Template.Read(projectFile);
                ReportWriter.Write(Path.Combine(folder, file), format, template.Title ?? title ?? name, Variables.Snapshot(), records, template.Columns);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                throw new ListLabelException(e.Message, e);
            }
        }

        private List<List<KeyValuePair<string, object>>> CollectRecords()
        {
            var records = new List<List<KeyValuePair<string, object>>>();
            var provider = DataSource as ObjectDataProvider;
            if (provider != null)
            {
                foreach (List<KeyValuePair<string, object>> record in provider.Records())
                {
                    foreach (KeyValuePair<string, object> field in record)
                        AutoDefineField?.Invoke(this, new AutoDefineElementEventArgs());
                    records.Add(record);
                    NotifyProgress?.Invoke(this, new NotifyProgressEventArgs());
                }
                return records;
            }

            if (DefineFields == null)
                return records;
            DefineElementsEventArgs e;
            do
            {
                // Each round holds the fields the program adds for one record.
                Fields.Clear();
                e = new DefineElementsEventArgs(false);
                DefineFields(this, e);
                if (Fields.Count > 0)
                    records.Add(Fields.Snapshot());
                NotifyProgress?.Invoke(this, new NotifyProgressEventArgs());
            }
            while (!e.IsLastRecord);
            return records;
        }
    }
}
