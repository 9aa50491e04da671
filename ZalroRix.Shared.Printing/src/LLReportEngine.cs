/*
 * Connects List & Label reports to the application's data, so a report can be designed or printed
 * from one of four sources: a list view, a bound collection of entities, a DataTable or a
 * DataGridView. Design and Print each call Init, which resets the row cursor, reads the template
 * version and subscribes the event handlers. They then hand control to ListLabel, which raises
 * DefineVariables and DefineFields once per record; the handlers answer these from the source that
 * was set in the constructor. DeInit always runs afterwards, unsubscribing the handlers and
 * clearing export options, so the same ListLabel instance can be reused. Derived classes set the
 * template fields and override the virtual hooks to shape the data.
 */
using System;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using combit.Reporting;
using System.Data;
using System.ComponentModel;
using EntitySpaces.Core;
using ZalroRix.Shared.GUI.Controls;
using Microsoft.VisualBasic;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.Core.StructuredAddress;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.Shared.Printing
{
    using Utilities = ZalroRix.Shared.Core.Utilities;

    public class LLReportEngine : IDisposable
    {
        /// <summary>
        /// The ListLabel instance comes from the caller and is used by every call. Dispose does not
        /// release it, so the caller keeps ownership.
        /// </summary>
        protected ListLabel listLabel;

        /// <summary>
        /// Column names listed here are skipped when fields are defined from entity columns and
        /// from DataTable columns. Derived classes fill the set; column variables are not affected
        /// by it.
        /// </summary>
        protected HashSet<string> ExcludedItemProperties { get; } = new HashSet<string>();

        private bool disposedValue;

        protected DataListView listView;
        protected System.Windows.Forms.DataGridView dataGridView;
        protected EntitySpaces.Core.esEntity entity;
        protected System.Windows.Forms.ImageList imageList;
        /// <summary>
        /// Cursor to the next record to hand to ListLabel. Init resets it to 0, and each answered
        /// DefineFields call in print mode advances it by one.
        /// </summary>
        protected int llRowIndex;
        protected System.ComponentModel.IBindingList collection;
        protected System.Data.DataTable dataTable;
        protected string templateName = string.Empty;
        protected string templateTitle = string.Empty;
        protected string designerTitle = string.Empty;
        protected string templateVersion = string.Empty;
        protected LlProject llProject = LlProject.List;
        protected bool selectedEntitiesOnly;
        /// <summary>
        /// Read through the OpenFileDialogFilter property; its default is a localized resource
        /// string.
        /// </summary>
        protected string openFileDialogFilter = Strings.String17;
        protected bool incrementalPreview = true;
        protected bool showLogo = true;
        protected bool isGrouped;

        /// <summary>
        /// Collects the expression errors that ListLabel reports during one run. Init resets it to
        /// null, and Print adds it to the error message it shows.
        /// </summary>
        protected string expressionErrorText;

        /// <summary>
        /// Uses the list view for the rows. The entity supplies the column schema at design time
        /// and makes DefineFields take the entity path.
        /// </summary>
        public LLReportEngine(DataListView listView, EntitySpaces.Core.esEntity entity, ListLabel listLabel)
        {
            this.collection = null;
            this.dataTable = null;
            this.listView = listView;
            this.entity = entity;
            this.dataGridView = null;
            this.listLabel = listLabel;
            this.SetLanguage();
        }

        /// <summary>
        /// Uses the bound collection for the rows. The entity has the same role as in the list view
        /// constructor.
        /// </summary>
        public LLReportEngine(IBindingList collection, EntitySpaces.Core.esEntity entity, ListLabel listLabel)
        {
            this.listView = null;
            this.dataTable = null;
            this.entity = entity;
            this.dataGridView = null;
            this.listLabel = listLabel;
            this.collection = collection;
            this.SetLanguage();
        }

        /// <summary>
        /// Uses a DataTable for both the rows and the column captions. The entity stays null, so
        /// the DataTable overload of DefineFields handles the records.
        /// </summary>
        public LLReportEngine(System.Data.DataTable dataTable, ListLabel listLabel)
        {
            this.listView = null;
            this.collection = null;
            this.entity = null;
            this.dataGridView = null;
            this.listLabel = listLabel;
            this.dataTable = dataTable;
            this.SetLanguage();
        }

        /// <summary>
        /// With only a grid set, records go to the DataGridView overload of DefineFields, which
        /// throws in this class. A derived class has to override it.
        /// </summary>
        public LLReportEngine(DataGridView dataGridView, ListLabel listLabel)
        {
            this.listView = null;
            this.collection = null;
            this.entity = null;
            this.dataGridView = dataGridView;
            this.listLabel = listLabel;
            this.dataTable = null;
            this.SetLanguage();
        }

        protected virtual void Group()
        {

        }

        /// <summary>
        /// If the template path cannot be resolved, the error is shown but the designer still opens
        /// with an empty path. Init resolves the path again and may throw too, but the second try
        /// block catches that and DeInit still runs.
        /// </summary>
        public virtual void Design()
        {
            string templateFullPath = string.Empty;
            try
            {
                templateFullPath = LLFunctions.GetTemplatePath(this.templateName);
            }
            catch (ListLabelException exp)
            {
                Utilities.LogException(exp);
                MessageBox.Show(Strings.String11 + ": " + exp.Message + Strings.String10, Strings.String11, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            try
            {
                this.Init();
                // SuperDesigner is combined with the project type to open the designer.
                listLabel.Design(templateTitle, llProject | LlProject.SuperDesigner, templateFullPath, false);
            }
            catch (ListLabelException exp)
            {
                Utilities.LogException(exp);
                MessageBox.Show(Strings.String11 + ": " + exp.Message + Strings.String10, Strings.String11, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                DeInit();
            }
        }

        /// <summary>
        /// Makes sure the "GroupParam" field exists before reading or writing it. The getter adds
        /// it as an empty string, and the setter adds a placeholder and then overwrites it with the
        /// value.
        /// </summary>
        protected string GroupParam
        {
            get
            {
                if (!listLabel.Fields.Contains("GroupParam"))
                    listLabel.Fields.Add("GroupParam", "");
                return (string)listLabel.Fields["GroupParam"];
            }
            set
            {
                if (!listLabel.Fields.Contains("GroupParam"))
                    listLabel.Fields.Add("GroupParam", false);
                listLabel.Fields["GroupParam"] = value;
            }
        }

        /// <summary>
        /// The getter registers "GroupMe" if it is missing but returns the cached isGrouped flag,
        /// not the value stored in ListLabel. The setter keeps the flag and the field the same.
        /// </summary>
        protected bool EnableGrouping
        {
            get
            {
                if (!listLabel.Fields.Contains("GroupMe"))
                    listLabel.Fields.Add("GroupMe", isGrouped);
                return isGrouped;
            }
            set
            {
                isGrouped = value;
                if (!listLabel.Fields.Contains("GroupMe"))
                    listLabel.Fields.Add("GroupMe", isGrouped);
                else
                    listLabel.Fields["GroupMe"] = isGrouped;
            }
        }

        /// <summary>
        /// Maps the user's language to the designer and preview language. Any language other than
        /// English, French or Italian falls back to German.
        /// </summary>
        private void SetLanguage()
        {
            switch (UserContext.Instance.Language)
            {
                case Core.Constants.UserLanguage.English:
                    this.listLabel.Language = combit.Reporting.LlLanguage.English;
                    break;
                case Core.Constants.UserLanguage.French:
                    this.listLabel.Language = combit.Reporting.LlLanguage.French;
                    break;
                case Core.Constants.UserLanguage.Italian:
                    this.listLabel.Language = combit.Reporting.LlLanguage.Italian;
                    break;
                default:
                    this.listLabel.Language = combit.Reporting.LlLanguage.German;
                    break;
            }
        }

        /// <summary>
        /// Runs one print job in the chosen output mode. Init runs inside the try block, so DeInit
        /// undoes the subscriptions even if setup throws partway.
        /// </summary>
        public virtual void Print(PrinterOutput output)
        {
            try
            {

                this.Init();
                string templateFullPath = LLFunctions.GetTemplatePath(this.templateName);
                switch (output)
                {
                    case PrinterOutput.PDF:
                        // PDF and HTML exports differ only in file name and format. Both clear
                        // earlier options, write into the user's export path with simple export
                        // mode on, and use the prepared temp data path.
                        this.listLabel.ExportOptions.Clear();
                        this.listLabel.ExportOptions.Add(combit.Reporting.LlExportOption.FileName, "export.pdf");
                        this.listLabel.ExportOptions.Add(combit.Reporting.LlExportOption.FileFormat, "PDF");
                        this.listLabel.ExportOptions.Add(combit.Reporting.LlExportOption.DefaultPath, UserContext.Instance.ExportPath);
                        this.listLabel.ExportOptions.Add(combit.Reporting.LlExportOption.SimpleExportMode, "1");
                        this.listLabel.Print(llProject, templateFullPath, false, combit.Reporting.LlPrintMode.Export, combit.Reporting.LlBoxType.NormalMeter, templateTitle, false, UserContext.Instance.GetPreparedTempDataPath());
                        break;
                    case PrinterOutput.HTML:
                        this.listLabel.ExportOptions.Clear();
                        this.listLabel.ExportOptions.Add(combit.Reporting.LlExportOption.FileName, "export.html");
                        this.listLabel.ExportOptions.Add(combit.Reporting.LlExportOption.FileFormat, "HTML");
                        this.listLabel.ExportOptions.Add(combit.Reporting.LlExportOption.DefaultPath, UserContext.Instance.ExportPath);
                        this.listLabel.ExportOptions.Add(combit.Reporting.LlExportOption.SimpleExportMode, "1");
                        this.listLabel.Print(llProject, templateFullPath, false, combit.Reporting.LlPrintMode.Export, combit.Reporting.LlBoxType.NormalMeter, templateTitle, false, UserContext.Instance.GetPreparedTempDataPath());
                        break;
                    case PrinterOutput.Preview:
                        // Preview is the only mode that applies the incrementalPreview flag.
                        this.listLabel.IncrementalPreview = this.incrementalPreview;
                        this.listLabel.Print(llProject, templateFullPath, false, combit.Reporting.LlPrintMode.Preview, combit.Reporting.LlBoxType.NormalMeter, templateTitle, true, UserContext.Instance.GetPreparedTempDataPath());
                        break;
                    default:
                        // Any other output shows the printer selection dialog and allows multiple
                        // copies.
                        this.listLabel.Print(llProject, templateFullPath, false, combit.Reporting.LlPrintMode.PrinterSelectMultipleCopies, combit.Reporting.LlBoxType.NormalMeter, templateTitle, true, UserContext.Instance.GetPreparedTempDataPath());
                        break;
                }

            }
            catch (ListLabelException exp)
            {
                // A user cancel raises this exact exception type and is silently ignored. Every
                // other ListLabel error is logged and shown, with any collected expression errors
                // added to the message.
                if (exp.GetType() != typeof(LL_User_Aborted_Exception))
                {
                    string customMessage = Strings.String11 + ": " + exp.Message + Strings.String10;

                    if (!String.IsNullOrEmpty(expressionErrorText))
                    {
                        customMessage += Environment.NewLine + Environment.NewLine + expressionErrorText;
                    }

                    GuiUtilities.LogAndShowException(customMessage, exp, null, Core.Log.LogManager.LogLevel.Error);
                }
            }
            finally
            {
                this.DeInit();
            }
        }

        public string TemplateName
        {
            get
            {
                return this.templateName;
            }
        }

        public string TemplateTitle
        {
            get
            {
                return this.templateTitle;
            }
        }

        /// <summary>
        /// Falls back to the template title while no designer title has been set.
        /// </summary>
        public string DesignerTitle
        {
            get
            {
                if (this.designerTitle.Length == 0)
                    return this.templateTitle;
                return this.designerTitle;
            }
        }

        /// <summary>
        /// Returns the text after the first dot of the template name. For example, "orders.lst"
        /// gives "lst" and "a.b.lst" gives "b.lst". Names of three characters or fewer, or with no
        /// dot, give an empty string.
        /// </summary>
        public string DefaultExtention
        {
            get
            {
                if (((this.templateName.Length > 3) && (this.templateName.IndexOf('.') > -1)))
                {
                    return this.templateName.Substring((this.templateName.IndexOf('.') + 1));
                }
                return String.Empty;
            }
        }

        public string OpenFileDialogFilter
        {
            get
            {
                return this.openFileDialogFilter;
            }
        }
        public bool SelectedEntitiesOnly
        {
            get
            {
                return this.selectedEntitiesOnly;
            }
            set
            {
                this.selectedEntitiesOnly = value;
            }
        }

        protected string TotalAmountAsTranslatedText
        {
            get
            {
                return Strings.String13;
            }
        }

        /// <summary>
        /// Hook for changing a value before it is stored as a ListLabel field; this class returns
        /// it unchanged. It is called for entity columns in print mode and for DataTable values,
        /// where the entity argument is null.
        /// </summary>
        protected virtual object FormatLLField(esEntity entity, string colName, object data)
        {
            return data;
        }

        /// <summary>
        /// Answers one DefineFields event for entity-based sources. In design mode only the schema
        /// matters, so sample values are built from the entity's column types. In print mode the
        /// next item from DataItems is read and the cursor is advanced.
        /// </summary>
        protected virtual void DefineFields(esEntity entity, ListLabel ll1, DefineElementsEventArgs e)
        {
            // The grouping fields are reset each time, so they are present among the fields for
            // every record.
            EnableGrouping = isGrouped;
            GroupParam = String.Empty;

            if (e.IsDesignMode == true)
            {
                if (entity != null)
                {
                    for (int i = 0; i < entity.es.Meta.Columns.Count; i++)
                    {
                        string colName = entity.es.Meta.Columns[i].Name;
                        if (!ExcludedItemProperties.Contains(colName))
                        {
                            Type type = entity.es.Meta.Columns[i].Type;

                            // DateTime columns get the current time and String columns get their
                            // own name as sample text. Other types take the entity's current
                            // value, with null turned into DBNull.
                            if (type == typeof(System.DateTime))
                                ll1.Fields.Add(colName, System.DateTime.Now);
                            // Wir konnten keinen Wertetyp in ListAndLabel verwenden, deshalb wird ein Fixwert angegeben.
                            else if (type == typeof(decimal))
                                ll1.Fields.Add(colName, 1234.55);
                            else if (type == typeof(String))
                                ll1.Fields.Add(colName, colName);
                            else
                            {
                                object data = ConvertEx.NullToDBNull(entity.GetColumn(colName));
                                ll1.Fields.Add(colName, data);
                            }
                        }
                    }
                }
            }
            else
            {
                // The entity only gives the design-time schema; the actual rows come from the list
                // view or the collection.
                if ((this.listView != null) || this.collection != null)
                {
                    if (this.llRowIndex < DataItems.Count)
                    {
                        EntitySpaces.Core.esEntity e1 = DataItems[llRowIndex];
                        AddEntityFieldsToListLabel(e1, ll1);
                        this.llRowIndex += 1;

                        // Uses integer percent. For example, with 3 items the first record gives
                        // 100*1/3 = 33 and the last gives 100.
                        e.ProgressPercent = 100 * this.llRowIndex / this.DataItems.Count;
                    }
                    else
                    {
                        // With nothing left, or with no items at all, no data is passed. Fields
                        // are cleared, and the check below marks the last record (0 >= 0 when the
                        // list is empty).
                        this.listLabel.Fields.Clear();
                    }

                    if (this.llRowIndex >= this.DataItems.Count)
                        e.IsLastRecord = true;
                }
            }
        }

        private void AddEntityFieldsToListLabel(esEntity entity, ListLabel listLabel)
        {
            if (entity != null && listLabel != null)
            {
                // The unstructured address columns are filled first, so the column loop reads
                // their values.
                AddressManager.SetAllUnstructuredAddressFieldsIfRequired(entity);

                for (int i = 0; i < entity.es.Meta.Columns.Count; i++)
                {
                    string colName = entity.es.Meta.Columns[i].Name;
                    if (!ExcludedItemProperties.Contains(colName))
                    {
                        object data = ConvertEx.NullToDBNull(entity.GetColumn(colName));
                        listLabel.Fields.Add(colName, FormatLLField(entity, colName, data));
                    }
                }

                // Runs after the column fields, so derived classes can add computed fields for the
                // same entity.
                AddExtraFields(entity, listLabel);
            }
        }
        /// <summary>
        /// Cache behind DataItems. It is built on the first read and not rebuilt afterwards.
        /// </summary>
        private List<esEntity> _listViewItems;
        
        /// <summary>
        /// Builds the record list once, and the list view takes priority over the collection. Items
        /// are cast to OLVListItem, and rows whose object is not an esEntity are skipped. If
        /// SelectedEntitiesOnly is set and nothing is selected, neither branch runs and the list
        /// stays empty.
        /// </summary>
        protected virtual List<esEntity> DataItems
        {
            get
            {
                if (this._listViewItems == null)
                {
                    this._listViewItems = new List<esEntity>();

                    if (listView != null)
                    {
                        if (this.selectedEntitiesOnly
                        && this.listView.SelectedItems != null
                        && this.listView.SelectedItems.Count > 0)
                        {
                            foreach (var item in this.listView.SelectedItems)
                            {
                                var entity = ((OLVListItem)item).RowObject as esEntity;
                                if (entity != null)
                                {
                                    this._listViewItems.Add(entity);
                                }
                            }
                        }
                        else if (!this.selectedEntitiesOnly
                            && this.listView.Items != null
                            && this.listView.Items.Count > 0)
                        {
                            foreach (var item in this.listView.Items)
                            {
                                var entity = ((OLVListItem)item).RowObject as esEntity;
                                if (entity != null)
                                {
                                    this._listViewItems.Add(entity);
                                }
                            }
                        }
                    }
                    else if(this.collection != null && this.collection.Count > 0)
                    {
                        foreach (var item in this.collection)
                        {
                            var entity = item as esEntity;
                            if (entity != null)
                            {
                                this._listViewItems.Add(entity);
                            }
                        }
                    }
                }

                return this._listViewItems;
            }
        }

        protected virtual void AddExtraFields(esEntity drv, ListLabel llc)
        {

        }

        /// <summary>
        /// The DataGridView source depends on a derived class overriding this method.
        /// </summary>
        protected virtual void DefineFields(DataGridView dataGridView, ListLabel ll1, DefineElementsEventArgs e)
        {
            throw new NotImplementedException("Please implement this method in derived class");
        }

        /// <summary>
        /// Answers one DefineFields event for a DataTable. Design mode registers sample values by
        /// column type. Print mode passes the row at the cursor and then advances it.
        /// </summary>
        protected virtual void DefineFields(System.Data.DataTable table, ListLabel ll1, DefineElementsEventArgs e)
        {
            if (e.IsDesignMode == true)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    string colName = table.Columns[i].ColumnName;
                    if (!ExcludedItemProperties.Contains(colName))
                    {
                        System.Type type = table.Columns[i].DataType;
                        if (type == typeof(System.DateTime))
                            ll1.Fields.Add(colName, System.DateTime.Now);
                        // Wir konnten keinen Wertetyp in ListAndLabel verwenden, deshalb wird ein Fixwert angegeben.
                        else if (type == typeof(decimal))
                            ll1.Fields.Add(colName, 1234.55);
                        else if (type == typeof(String))
                            ll1.Fields.Add(colName, colName);
                        else
                        {
                            // FormatLLField is applied twice to the same value here. The row comes
                            // from llRowIndex, which is 0 in design mode after Init. A table
                            // with no rows gives DBNull for the field.
                            if (this.llRowIndex < table.Rows.Count)
                            {
                                var row = table.Rows[this.llRowIndex];
                                ll1.Fields.Add(colName, FormatLLField(null, colName, FormatLLField(null, colName, GetColumnValueOfDataRow(row, i))));
                            }
                            else
                                ll1.Fields.Add(colName, DBNull.Value);
                        }
                    }
                }
            }
            else
            {
                // After the last row the cursor passes Rows.Count, so no more data is added and
                // only the last-record flag is set. An empty table is marked last on the first
                // call.
                if (this.llRowIndex < table.Rows.Count)
                {
                    System.Data.DataRow r = table.Rows[llRowIndex];
                    for (int i = 0; i < r.ItemArray.Length; i++)
                    {
                        string colName = table.Columns[i].ColumnName;
                        if (!ExcludedItemProperties.Contains(colName))
                        {
                            ll1.Fields.Add(colName, FormatLLField(null, colName, GetColumnValueOfDataRow(r, i)));
                        }
                    }
                    this.llRowIndex += 1;

                    // Integer percent, as in the entity path. For example, 4 rows give 25, 50, 75
                    // and 100.
                    e.ProgressPercent = 100 * this.llRowIndex / table.Rows.Count;
                }
                if (this.llRowIndex >= table.Rows.Count)
                    e.IsLastRecord = true;
            }
        }

        /// <summary>
        /// Converts null to DBNull before the value reaches ListLabel.
        /// </summary>
        protected virtual object GetColumnValueOfDataRow(DataRow datarow, int columnIndex)
        {
            return ConvertEx.NullToDBNull(datarow.ItemArray[columnIndex]);
        }

        /// <summary>
        /// Registers the header and footer variables that every template can use: the mandator
        /// name, product title and versions, the logo flag and localized label texts.
        /// </summary>
        protected virtual void DefineCommonVariables(ListLabel llc, DefineElementsEventArgs e)
        {
            llc.Variables.Add("MandatorName", UserContext.Instance.CurrentMandatorName);
            llc.Variables.Add("ProductTitle", UserContext.Instance.ProductTitle);
            llc.Variables.Add("TemplateTitle", templateTitle);
            llc.Variables.Add("TemplateVersion", this.templateVersion);
            llc.Variables.Add("TemplateShowLogo", this.showLogo);
            llc.Variables.Add("ProgramVersion", UserContext.Instance.ProgramVersion);
            // True when the current mandator's Fibu type is greater than zero.
            llc.Variables.Add("FibuAssigned", UserContext.Instance.CurrentMandatorFibuType > 0);
            llc.Variables.Add("staticPage", Strings.String8);
            llc.Variables.Add("staticDate", Strings.String5);
            llc.Variables.Add("staticTime", Strings.String6);
            llc.Variables.Add("staticMandator", Strings.String4);
            llc.Variables.Add("staticVersion", Strings.String7);
            llc.Variables.Add("staticTotalAmount", Strings.String13);
            llc.Variables.Add("staticAllCurrencies", Strings.String14);
            llc.Variables.Add("staticNumberOfLines", Strings.String9);
        }

        /// <summary>
        /// Publishes each column's display caption as "Column" plus the column key. A list view's
        /// initial configuration is preferred when it has entries, and its current columns are used
        /// otherwise. A collection source adds no column variables.
        /// </summary>
        protected virtual void DefineVariables(ListLabel llc, DefineElementsEventArgs e)
        {
            if (this.listView != null)
            {
                if (this.listView.InitialConfiguration.Count > 0)
                {
                    foreach (ZalroRix.Shared.GUI.Controls.OLVColumnConfiguration col in this.listView.InitialConfiguration)
                    {
                        llc.Variables.Add(String.Format("Column{0}", col.Column.AspectName), col.Column.Text);
                    }
                }
                else
                {
                    foreach (OLVColumn col in this.listView.Columns)
                    {
                        llc.Variables.Add(String.Format("Column{0}", col.AspectName), col.Text);
                    }
                }
            }
            else if (this.dataTable != null)
            {
                for (int i = 0; i < this.dataTable.Columns.Count; i++)
                {
                    llc.Variables.Add(String.Format("Column{0}", this.dataTable.Columns[i].ColumnName), this.dataTable.Columns[i].Caption);
                }
            }
        }

        /// <summary>
        /// Must run before each design or print and be paired with DeInit. Without DeInit, a second
        /// Init would subscribe the handlers again and every event would fill fields twice.
        /// </summary>
        protected void Init()
        {
            this.llRowIndex = 0;
            this.listLabel.DialogMode = LlDialogMode.MinimizedTaskbar;

            // Reads the "Text" key of the "Description" section from the template file, with an
            // empty default. The TemplateVersion variable carries this value.
            templateVersion = SELLAZA.CoreLib.Win32Functions.GetKeyValue("Description", "Text", String.Empty, LLFunctions.GetTemplatePath(this.templateName));
            
            this.listLabel.DefineFields += new DefineFieldsHandler(this.ListLabel_DefineFields);
            this.listLabel.DefineVariables += new DefineVariablesHandler(this.ListLabel_DefineVariables);
            this.listLabel.NotifyProgress += new NotifyProgressHandler(this.ListLabel1_NotifyProgress);
            this.listLabel.ExpressionError += ListLabel_ExpressionError;
            // Cleared after subscribing, so only errors from this run are collected.
            this.expressionErrorText = null;

            // The logo is hidden when the feature to remove the channel logo on print is enabled.
            if (UserContext.Instance.IsEnabled(Feature.RemoveChannelLogoOnPrint))
            {
                this.showLogo = false;
            }
            else
            {
                this.showLogo = true;
            }

            if (this.listView != null)
            {
                // Paired with FinishUsingThisInsideListAndLabel in DeInit.
                this.listView.BeginUsingThisInsideListAndLabel();
            }
        }

        /// <summary>
        /// Reverses Init and clears the export options that Print set. It is safe after a partial
        /// Init because removing a delegate that was never added has no effect.
        /// </summary>
        protected void DeInit()
        {
            if (this.listView != null)
            {
                this.listView.FinishUsingThisInsideListAndLabel();
            }
            this.listLabel.DefineFields -= new DefineFieldsHandler(this.ListLabel_DefineFields);
            this.listLabel.DefineVariables -= new DefineVariablesHandler(this.ListLabel_DefineVariables);
            this.listLabel.NotifyProgress -= new NotifyProgressHandler(this.ListLabel1_NotifyProgress);
            this.listLabel.ExpressionError -= ListLabel_ExpressionError;
            this.listLabel.ExportOptions.Clear();
        }

        /// <summary>
        /// An entity takes priority over a DataTable, and a DataTable over a grid. The entity path
        /// is chosen even when the rows come from a list view or collection.
        /// </summary>
        private void ListLabel_DefineFields(System.Object sender, DefineElementsEventArgs e)
        {
            if (this.entity != null)
                this.DefineFields(this.entity, this.listLabel, e);
            else if (this.dataTable != null)
                this.DefineFields(this.dataTable, listLabel, e);
            else if (this.dataGridView != null)
                this.DefineFields(this.dataGridView, listLabel, e);
        }

        private void ListLabel_DefineVariables(System.Object sender, DefineElementsEventArgs e)
        {
            // Clearing first means each event starts from an empty variable set before the common
            // and source-specific variables are added.
            listLabel.Variables.Clear();
            this.DefineCommonVariables(this.listLabel, e);
            this.DefineVariables(this.listLabel, e);
        }

        private void ListLabel1_NotifyProgress(System.Object sender, NotifyProgressEventArgs e)
        {
        }

        /// <summary>
        /// Adds each error text on a new line. The first error is stored without a leading newline
        /// because the text is still null.
        /// </summary>
        private void ListLabel_ExpressionError(Object sender, ExpressionErrorEventArgs e)
        {
            if (this.expressionErrorText != null)
            {
                this.expressionErrorText += Environment.NewLine;
            }

            this.expressionErrorText += e.ErrorText;
        }

        /// <summary>
        /// Only records that disposal has run. The ListLabel and the data sources are left to their
        /// owners.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {

                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
