/*
 * Produces Swiss QR invoice PDFs through the combit.Reporting engine. It exports either a numbered
 * series driven by a reference list and an incrementing message, or one invoice per row of an
 * imported list, and it can merge the resulting PDFs into one printed job. The constructor binds
 * the data model through an ObjectDataProvider and hooks DrawObject, which shows or hides
 * corner-mark objects depending on whether the amount and payer address are blank. For each
 * invoice, both export methods change the shared Model, rebuild the QR code from the model's QR
 * string, re-bind the data source and export one PDF. They then restore the model in a finally
 * block. PrintMergedReport takes the paths those exports hand back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCQrInvoice.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.Printing;
using ZalroRix.Shared.QRCoder;
using combit.Reporting;
using combit.Reporting.DataProviders;
using combit.Reporting.Dom;
using EntitySpaces.Core;

namespace ZalroRix.PaymentComponents.PCQrInvoice.Classes
{
    /// <summary>
    /// templateName, llProject, listLabel, Init and DeInit are not declared in this class and come
    /// from LLReportEngine. Each export pass calls Init before printing and DeInit after it.
    /// </summary>
    public class LLQRInvoice : LLReportEngine
    {
        #region Properties

        /// <summary>
        /// Shared state for every report pass: the data provider wraps this object, so the export
        /// methods edit its properties in place and then re-bind the provider.
        /// </summary>
        public LLQrInvoiceDataModel Model { get; set; }

        #endregion Properties

        #region Constructor

        public LLQRInvoice(DataListView listView, combit.Reporting.ListLabel listLabel, LLQrInvoiceDataModel model) : this(listView, listLabel, null, model)
        {
        }

        /// <summary>
        /// The base engine gets an empty DataTable; report data comes from the ObjectDataProvider
        /// over Model instead, exposed under the LLQrInvoiceDataModel member name.
        /// </summary>
        public LLQRInvoice(DataListView listView, combit.Reporting.ListLabel lLabel, esEntity entity, LLQrInvoiceDataModel model = null) : base(new DataTable(), lLabel)
        {
            this.templateName = "QRInvoice.lst";
            string caption = "QR Invoice";
            this.designerTitle = caption;
            this.templateTitle = $"{caption}: {"number..."}";
            this.llRowIndex = 0;

            this.Model = null;
            this.Model = model;
            listLabel.AutoMasterMode = combit.Reporting.LlAutoMasterMode.AsFields;
            listLabel.AutoProjectType = LlProject.List;
            listLabel.ConvertCRLF = true;
            // Both AutoDefine handlers are empty, so fields and variables are defined as the
            // engine would by default; DrawObject is the only handler that changes output.
            listLabel.AutoDefineField += this.ListLabel_AutoDefineField;
            listLabel.AutoDefineVariable += new combit.Reporting.AutoDefineElementHandler(this.ListLabel_AutoDefineVariable);
            listLabel.DrawObject += new DrawObjectHandler(this.ListLabel_DrawObject);
            // When no model is passed, the provider wraps null, and both export methods return
            // false until Model is set, because they test Model first.
            listLabel.DataSource = new ObjectDataProvider(this.Model);
            listLabel.DataMember = nameof(LLQrInvoiceDataModel);
            llRowIndex = 0;
            selectedEntitiesOnly = false;
        }

        #endregion Constructor

        #region Events

        private void ListLabel_DrawObject(object sender, DrawObjectEventArgs e)
        {
            // Only objects whose name contains CornerRectangle are handled, and only before
            // painting; every other object draws unchanged.
            if (e.IsBeforePaint && e.Name.Contains("CornerRectangle"))
            {
                // String concatenation treats null parts as empty, so the payer counts as blank
                // only when name, street, building number, post code and town are all null or
                // empty.
                var addrByFullNm = this.Model.PayableBy.Name + this.Model.PayableBy.StreetName +
                                   this.Model.PayableBy.BuildingNumber + this.Model.PayableBy.PostCode +
                                   this.Model.PayableBy.TownName;
                // Marks are drawn when the object's name ties it to a blank value: an Amount
                // object while Amount is empty, or a PayableBy object while the payer address is
                // blank. A corner object that matches neither, or whose value is filled, is hidden
                // instead.
                if ((e.Name.Contains("Amount") && string.IsNullOrEmpty(this.Model.Amount)) || (e.Name.Contains("PayableBy") && string.IsNullOrEmpty(addrByFullNm)))
                {
                    // Each mark is two strokes of 300 units running along the edges from one
                    // corner of the clip rectangle.
                    int  width        = 300;
                    int  height       = 300;
                    // A new figure is started for each corner, which keeps the four L shapes
                    // separate, so DrawPath does not join them with connecting lines.
                    var  path         = new GraphicsPath();
                    Pen  borderPen    = new Pen(Color.Black, 0.75f);

                    // left upper corner
                    path.StartFigure();
                    path.AddLine(new Point(e.ClipRectangle.Left, e.ClipRectangle.Top),
                                 new Point(e.ClipRectangle.Left + width, e.ClipRectangle.Top));
                    path.AddLine(new Point(e.ClipRectangle.Left, e.ClipRectangle.Top),
                                 new Point(e.ClipRectangle.Left, e.ClipRectangle.Top + height));

                    // right upper corner
                    path.StartFigure();
                    path.AddLine(new Point(e.ClipRectangle.Right - width, e.ClipRectangle.Top),
                                 new Point(e.ClipRectangle.Right, e.ClipRectangle.Top));
                    path.AddLine(new Point(e.ClipRectangle.Right, e.ClipRectangle.Top),
                                 new Point(e.ClipRectangle.Right, e.ClipRectangle.Top + height));

                    // left bottom corner
                    path.StartFigure();
                    path.AddLine(new Point(e.ClipRectangle.Left, e.ClipRectangle.Bottom),
                                 new Point(e.ClipRectangle.Left + width, e.ClipRectangle.Bottom));
                    // Bottom corners run their vertical stroke upward (Bottom - height), so the
                    // mark stays inside the rectangle.
                    path.AddLine(new Point(e.ClipRectangle.Left, e.ClipRectangle.Bottom),
                                 new Point(e.ClipRectangle.Left, e.ClipRectangle.Bottom - height));

                    // right bottom corner
                    path.StartFigure();
                    path.AddLine(new Point(e.ClipRectangle.Right - width, e.ClipRectangle.Bottom),
                                 new Point(e.ClipRectangle.Right, e.ClipRectangle.Bottom));
                    path.AddLine(new Point(e.ClipRectangle.Right, e.ClipRectangle.Bottom),
                                 new Point(e.ClipRectangle.Right, e.ClipRectangle.Bottom - height));

                    // draw path
                    borderPen.LineJoin =  LineJoin.Miter;
                    e.Graphics.DrawPath(borderPen, path);
                    // Returning here leaves HideObject unset, so the object stays visible under
                    // the drawn marks.
                    return;
                }

                e.HideObject = true;
            }
        }

        private void ListLabel_AutoDefineVariable(object sender, AutoDefineElementEventArgs e)
        {

        }

        private void ListLabel_AutoDefineField(object sender, AutoDefineElementEventArgs e)
        {
        }

        #endregion Events

        #region Public Methods

        /// <summary>
        /// Export all reports.
        /// </summary>
        /// <param name="references"></param>
        /// <param name="filePaths"></param>
        /// <param name="parentWin"></param>
        /// <returns></returns>
        public bool ExportReports(List<string> references, out List<string> filePaths, IWin32Window parentWin = null, bool print = false)
        {
            filePaths = new List<string>();
            // Nothing is exported and false is returned unless Model and its InvoiceSeries exist
            // and the series enables a message, a reference or both.
            if (this.Model?.InvoiceSeries != null)
            {
                if (this.Model.InvoiceSeries.EnableMessage || this.Model.InvoiceSeries.EnableReference)
                {
                    // A reference series needs a reference list; without one the method stops
                    // before any wait window or file is created.
                    if (this.Model.InvoiceSeries.EnableReference && references == null)
                    {
                        return false;
                    }

                    string templateFullPath = LLFunctions.GetTemplatePath(templateName);
                    string outpath = this.Model.InvoiceSeries.SavePath;
                    // For printing, PDFs go to a Merged folder under the temp path instead of
                    // SavePath; PrintMergedReport later deletes the folder holding the first PDF.
                    if (print)
                    {
                        var mergePath = Path.Combine(Path.GetTempPath(), "Merged");
                        if (!Directory.Exists(mergePath))
                        {
                            Directory.CreateDirectory(mergePath);
                        }

                        outpath = mergePath;
                    }

                    // The single-invoice values are saved here and put back in the finally block,
                    // so the reference, message and image look unchanged after the series.
                    string simpleReference   = this.Model.ReferenceNumber;
                    string simpleAddditional = this.Model.AdditionalInfo;
                    Bitmap simpleImage       = this.Model.QrCodeImage;
                    string qrSimpleString    = this.Model.QrCode;
                    string increment         = this.Model.InvoiceSeries.IncrementMessage;
                    // The invoice count is the reference count when any references are given,
                    // otherwise the series Quantity; for example, five references give five PDFs
                    // whatever Quantity says.
                    int    loopValue         = references?.Count > 0 ? references.Count : this.Model.InvoiceSeries.Quantity;
                    DlgWaitWindow wiatWindow = new DlgWaitWindow(!print ? Strings.QrInvoicesExportingProgressMsg : Strings.QrInvoicesExportingMergedProgressMsg, true, false, null, null, !print ? "..." : string.Empty, null, null, null);
                    wiatWindow.SetTextAlignementAndSize(ContentAlignment.TopLeft, 500, false, !print);

                    try
                    {
                        wiatWindow.Show(parentWin);
                        for (var i = 0; i < loopValue; i++)
                        {
                            this.Init();
                            // The QR code is parsed afresh from the same saved string on every
                            // pass, so edits made for one invoice never carry into the next.
                            var qrCode = ZalroRix.Shared.SwissQRCode.SwissQRCode.Parse(qrSimpleString);

                            // set the actual reference and set the complete data for qr code
                            if (this.Model.InvoiceSeries.EnableReference)
                            {
                                // The raw reference goes into the QR payment reference, and the
                                // model then takes the formatted form that the QR code returns.
                                this.Model.InvoiceSeries.IncrementReference = references[i];
                                this.Model.ReferenceNumber                  = references[i];
                                qrCode.PaymentReference.Reference           = this.Model.ReferenceNumber;
                                this.Model.ReferenceNumber                  = qrCode.PaymentReference.FormattedReference;
                            }

                            if (this.Model.InvoiceSeries.EnableMessage)
                            {
                                // With an increment text, the first invoice gets the text plus a
                                // space and no number. Invoice i from 1 on gets the text plus
                                // IncrementValue + (i - 1), so the second invoice carries
                                // IncrementValue itself. Without an increment text, the message is
                                // empty.
                                this.Model.AdditionalInfo = (!string.IsNullOrEmpty(increment) ? increment + " " + (i != 0 ? (this.Model.InvoiceSeries.IncrementValue + (i - 1)).ToString() : "") : string.Empty);
                                qrCode.AdditionalInfo.UnstructuredMsg = this.Model.AdditionalInfo;
                            }

                            // set the qr code image for next document
                            this.Model.QrCodeImage = QRCodeGenerator.GetSwissQRCodeBitmap(qrCode.StringValue, 500, 500);
                            // The provider is recreated after the model edits, so the next Print
                            // reads the new reference, message and QR image.
                            this.listLabel.DataSource = new ObjectDataProvider(this.Model);

                            // next export file number
                            var outFile = $"export_{(i + 1)}.pdf";
                            // Files are named export_1.pdf, export_2.pdf and so on by position, so
                            // another run into the same folder uses the same names again.
                            var outPdf  = Path.Combine(outpath, outFile);
                            if (!print)
                            {
                                wiatWindow.SetDescriptionText(outPdf);
                            }

                            filePaths.Add(outPdf);
                            // Options are cleared on each pass so that only this file's name is
                            // set. ExportShowResult 0 and ExportQuiet 1 keep the export from
                            // opening the result or asking questions.
                            this.listLabel.ExportOptions.Clear();
                            this.listLabel.ExportOptions.Add(combit.Reporting.LlExportOption.ExportFile, outFile);
                            this.listLabel.ExportOptions.Add(combit.Reporting.LlExportOption.ExportTarget, "PDF");
                            this.listLabel.ExportOptions.Add(combit.Reporting.LlExportOption.ExportPath, outpath);
                            this.listLabel.ExportOptions.Add(combit.Reporting.LlExportOption.ExportShowResult, "0");
                            this.listLabel.ExportOptions.Add(combit.Reporting.LlExportOption.ExportQuiet, "1");
                            // Export mode writes the PDF described by the options rather than
                            // sending it to a printer; the prepared temp data path comes from
                            // UserContext.
                            this.listLabel.Print(this.llProject,
                                                 templateFullPath,
                                                 false,
                                                 combit.Reporting.LlPrintMode.Export,
                                                 combit.Reporting.LlBoxType.NormalMeter,
                                                 this.templateTitle,
                                                 false,
                                                 UserContext.Instance.GetPreparedTempDataPath());
                            // Each pass is bracketed by Init and DeInit, and the finally block
                            // calls DeInit once more after the last pass or a failure.
                            this.DeInit();
                            // This is the integer percentage of finished invoices; for example,
                            // after 3 of 7 it is 300 / 7 = 42.
                            var result = (i + 1) * 100 / loopValue;
                            wiatWindow.SetProgress(result);
                        }

                        return true;
                    }
                    catch (ListLabelException ex)
                    {
                        {
                            // A user abort ends quietly. Any other report engine error is logged
                            // and shown together with the last expression error text, and the
                            // method then returns false. Exceptions of other types are not caught
                            // and leave after the finally block.
                            if (ex.GetType() != typeof(combit.Reporting.LL_User_Aborted_Exception))
                            {
                                string msg = "QrInvoice: " + ex.Message;
                                if (!string.IsNullOrEmpty(this.expressionErrorText))
                                {
                                    msg = msg + Environment.NewLine + Environment.NewLine + this.expressionErrorText;
                                }

                                GuiUtilities.LogAndShowException(msg, ex, null, LogManager.LogLevel.EXCEPTION, null);
                            }
                        }
                    }
                    finally
                    {
                        this.DeInit();
                        // Only the reference, message and QR image are put back;
                        // IncrementReference keeps the last reference used in the loop.
                        this.Model.ReferenceNumber   = simpleReference;
                        this.Model.AdditionalInfo    = simpleAddditional;
                        this.Model.QrCodeImage       = simpleImage;
                        this.listLabel.DataSource    = new ObjectDataProvider(this.Model);
                        wiatWindow.Close();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Exports one PDF per imported row. Payer address, currency, amount, message and reference
        /// come from the row, and every other QR field comes from Model.QrCode.
        /// </summary>
        public bool ExportImportListReports(List<ImportFileListSeriesObject> importedObjects, out List<string> filePaths, IWin32Window parentWin = null, bool print = false)
        {
            filePaths = new List<string>();
            if (this.Model?.InvoiceSeries != null)
            {
                // Only a series with InvoiceListSeriesEnabled is exported; otherwise false is
                // returned with an empty path list.
                if (this.Model.InvoiceSeries.InvoiceListSeriesEnabled)
                {
                    filePaths = new List<string>();
                    string templateFullPath = LLFunctions.GetTemplatePath(templateName);
                    string outpath          = this.Model.InvoiceSeries.SavePath;
                    if (print)
                    {
                        var mergePath = Path.Combine(Path.GetTempPath(), "Merged");
                        if (!Directory.Exists(mergePath))
                        {
                            Directory.CreateDirectory(mergePath);
                        }

                        outpath = mergePath;
                    }

                    // The whole model is cloned here, and the clone becomes Model again in the
                    // finally block, so per-row payer, amount and currency do not remain
                    // afterwards.
                    var    orgInvoicingModel = this.Model.Clone();
                    string qrSimpleString    = this.Model.QrCode;
                    // A null or empty list gives zero passes, so the method returns true with no
                    // file paths.
                    int    loopValue         = importedObjects?.Count > 0 ? importedObjects.Count : 0;
                    DlgWaitWindow wiatWindow = new DlgWaitWindow(!print ? Strings.QrInvoicesExportingProgressMsg : Strings.QrInvoicesExportingMergedProgressMsg, true, false, null, null, !print ? "..." : string.Empty, null, null, null);
                    wiatWindow.SetTextAlignementAndSize(ContentAlignment.TopLeft, 500, false, !print);
                    try
                    {
                        // The data source is cleared before the loop and set again for each row,
                        // once that row's values are in the model.
                        this.listLabel.DataSource = null;
                        wiatWindow.Show(parentWin);
                        for (var i = 0; i < loopValue; i++)
                        {
                            this.Init();
                            ZalroRix.Shared.SwissQRCode.SwissQRCode qrCode = ZalroRix.Shared.SwissQRCode.SwissQRCode.Parse(qrSimpleString);
                            try
                            {
                                // An address that failed validation arrives here as an empty
                                // StructuredAddress, and the QR debtor is built from it through
                                // ConvertAddress.
                                this.Model.PayableBy =  importedObjects[i].GetAddress();
                                qrCode.Debitor       = this.Model.ConvertAddress(this.Model.PayableBy);
                                this.Model.Currency  = importedObjects[i].Currency;
                                qrCode.PaymentInformation.CurrencyCode = this.Model.Currency;
                                this.Model.Amount    = importedObjects[i].Amount;
                                // The amount arrives already converted and checked by FromCsv, and
                                // an empty amount is passed on empty.
                                qrCode.PaymentInformation.Amount       = this.Model.Amount;
                                this.Model.AdditionalInfo              = importedObjects[i].AdditionalInfo;
                                qrCode.AdditionalInfo.UnstructuredMsg  = this.Model.AdditionalInfo;
                                this.Model.ReferenceNumber             = importedObjects[i].Reference;
                                qrCode.PaymentReference.Reference      = this.Model.ReferenceNumber;
                                // As in the series export, the model keeps the formatted reference
                                // that the QR code returns.
                                this.Model.ReferenceNumber             = qrCode.PaymentReference.FormattedReference;
                            }
                            catch (Exception)
                            {
                                // An error in any row ends the whole export. Only
                                // ListLabelException is caught further out, but the model is still
                                // restored in finally.
                                throw;
                            }

                            // set the qr code image for next document
                            this.Model.QrCodeImage    = QRCodeGenerator.GetSwissQRCodeBitmap(qrCode.StringValue, 500, 500);
                            this.listLabel.DataSource = new ObjectDataProvider(this.Model);

                            // next export file number
                            var outFile = $"export_{(i + 1)}.pdf";
                            var outPdf  = Path.Combine(outpath, outFile);
                            if (!print)
                            {
                                wiatWindow.SetDescriptionText(outPdf);
                            }

                            filePaths.Add(outPdf);
                            this.listLabel.ExportOptions.Clear();
                            this.listLabel.ExportOptions.Add(combit.Reporting.LlExportOption.ExportFile, outFile);
                            this.listLabel.ExportOptions.Add(combit.Reporting.LlExportOption.ExportTarget, "PDF");
                            this.listLabel.ExportOptions.Add(combit.Reporting.LlExportOption.ExportPath, outpath);
                            this.listLabel.ExportOptions.Add(combit.Reporting.LlExportOption.ExportShowResult, "0");
                            this.listLabel.ExportOptions.Add(combit.Reporting.LlExportOption.ExportQuiet, "1");
                            this.listLabel.Print(this.llProject,
                                                 templateFullPath,
                                                 false,
                                                 combit.Reporting.LlPrintMode.Export,
                                                 combit.Reporting.LlBoxType.NormalMeter,
                                                 this.templateTitle,
                                                 false,
                                                 UserContext.Instance.GetPreparedTempDataPath());
                            this.DeInit();
                            // loopValue is at least 1 inside the loop, so this division never
                            // divides by zero.
                            var result = (i + 1) * 100 / loopValue;
                            wiatWindow.SetProgress(result);
                        }

                        return true;
                    }
                    catch (ListLabelException ex)
                    {
                        {
                            // Same handling as the series export: user aborts are silent, other
                            // engine errors are logged and shown, and false is returned.
                            if (ex.GetType() != typeof(combit.Reporting.LL_User_Aborted_Exception))
                            {
                                string msg = "QrInvoice: " + ex.Message;
                                if (!string.IsNullOrEmpty(this.expressionErrorText))
                                {
                                    msg = msg + Environment.NewLine + Environment.NewLine + this.expressionErrorText;
                                }

                                GuiUtilities.LogAndShowException(msg, ex, null, LogManager.LogLevel.EXCEPTION, null);
                            }
                        }
                    }
                    finally
                    {
                        this.DeInit();
                        // Putting the clone back undoes every per-row change before the provider
                        // is rebuilt.
                        this.Model                = orgInvoicingModel;
                        this.listLabel.DataSource = new ObjectDataProvider(this.Model);
                        wiatWindow.Close();
                    }
                }
            }

            return false;
        }



        /// <summary>
        /// This merges all created pdf's to on pdf for printing.
        /// </summary>
        /// <param name="filePaths"></param>
        public bool PrintMergedReport(List<string> filePaths)
        {
            // Null or empty input returns false without touching the report engine.
            if (filePaths != null && filePaths.Count > 0)
            {
                var origCursor = Cursor.Current;
                try
                {
                    // File selection is turned off, so the print runs on the generated project
                    // without asking for a file.
                    this.listLabel.AutoShowSelectFile = false;
                    // The project is built through the DOM and saved as merged.lst in the temp
                    // path, replacing any earlier file because of CreateAlways.
                    using (ProjectList projectList = new ProjectList(this.listLabel))
                    {
                        // Open LST File
                        projectList.Open(Path.Combine(Path.GetTempPath(), "merged.lst"), combit.Reporting.Dom.LlDomFileMode.CreateAlways, combit.Reporting.Dom.LlDomAccessMode.ReadWrite);

                        projectList.ProjectParameters["LL.DesignScheme"].Contents               = "\"COMBITCOLORWHEEL\"";
                        projectList.Regions[0].Paper.Orientation                                = "1";
                        projectList.ProjectParameters["LL.ProjectDescription"].Contents         = "Dynamically created project";
                        // All PDF objects take the first region's paper extent, placed at the
                        // origin, so each source PDF is laid out over the full page area.
                        Size size = projectList.Regions[0].Paper.Extent.Get();
                        for (int i = 0; i < filePaths.Count; i++)
                        {
                            ObjectPdf newObjectPdf = new ObjectPdf(projectList.Objects);
                            newObjectPdf.Definition.Source.Display.OriginalSize = "True";
                            newObjectPdf.Definition.Source.FileInfo.FileName    = filePaths[i];
                            newObjectPdf.Position.Set(new Rectangle(new Point(0, 0), size));
                            // Every PDF after the first starts with a page break, so the inputs
                            // print in the order of filePaths.
                            if (i > 0)
                            {
                                newObjectPdf.BreakBefore = "True";
                            }
                        }

                        // Save
                        projectList.Save();
                    }

                    // print modified file
                    this.listLabel.Print(LlProject.List, Path.Combine(Path.GetTempPath(), "merged.lst"));
                    // After printing, the folder holding the first PDF is deleted with its
                    // contents; for print-mode exports that is the temp Merged folder. A failed
                    // delete is ignored, and the method still reports success.
                    try
                    {
                        if (filePaths != null && filePaths.Count > 0)
                        {
                            System.IO.Directory.Delete(Path.GetDirectoryName(filePaths[0]), true);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    // Any failure while building, saving or printing is logged and reported as
                    // false rather than thrown.
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.BOTH, "QR Merged Report failed: " + ex);
                    return false;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }

            return false;
        }

        protected override void Group()
        {
            // Adds nothing to the base grouping.
            base.Group();
        }

        protected override object FormatLLField(esEntity drv, string colName, object data)
        {
            // Field values pass through unformatted; the entity and column name are ignored.
            return data;
        }

        public bool IsList(object o)
        {
            if (o == null) return false;
            // Returns true only when the runtime type is a constructed List<T>; arrays, other
            // IList implementations and types derived from List<T> give false.
            return o is IList &&
                   o.GetType().IsGenericType &&
                   o.GetType().GetGenericTypeDefinition().IsAssignableFrom(typeof(List<>));
        }

        protected override void Dispose(bool disposing)
        {
            // Base cleanup runs first, then the three handlers are detached. The new delegate
            // instances still remove the attached ones, because delegate equality compares target
            // and method. DeInit is called once more at the end.
            base.Dispose(disposing);

            this.listLabel.AutoDefineField -= new combit.Reporting.AutoDefineElementHandler(this.ListLabel_AutoDefineField);
            this.listLabel.AutoDefineVariable -= new combit.Reporting.AutoDefineElementHandler(this.ListLabel_AutoDefineVariable);
            this.listLabel.DrawObject -= new DrawObjectHandler(this.ListLabel_DrawObject);
            this.DeInit();
        }

        #endregion Public Methods
    }
}
