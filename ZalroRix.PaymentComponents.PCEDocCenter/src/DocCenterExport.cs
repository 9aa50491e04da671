/*
 * Collects stored electronic documents into export packages and writes their file contents to a
 * folder the user picks. Packages come either from a set of document ids, which are gathered into
 * one package with an empty folder path, or from a node tree walked recursively, where each
 * non-account node adds one folder level. ExportPackages hands the packages to SavePackageFiles.
 * SavePackageFiles writes each file under the base path plus the package path, reports progress to
 * a BackgroundWorker, counts successes, duplicates and errors, and builds the Feedback that is
 * shown and logged at the end. EDocExportFormat turns a format type into a save-dialog filter
 * entry.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using Strings = ZalroRix.PaymentComponents.PCEDocCenter.Properties.Resources;

namespace ZalroRix.PaymentComponents.PCEDocCenter
{
  class EDocExport
  {
    /// <summary>
    /// Preset formats that pair a type with the wildcard pattern used in its save-dialog filter.
    /// </summary>
    private EDocExportFormat EDocExportFormatCsvPostFinanceXmlAccountStatements = new EDocExportFormat( EDocExportFormat.ExportFormatType.CsvPostFinanceXmlAccountStatements, "*.csv" );
    private EDocExportFormat EDocExportFormatPdf = new EDocExportFormat( EDocExportFormat.ExportFormatType.Pdf, "*.pdf" );
    private EDocExportFormat EDocExportFormatTarGz = new EDocExportFormat( EDocExportFormat.ExportFormatType.TarGz, "*.tar.gz" );

    //---------------------------------------------------------------------
    #region methods
    //---------------------------------------------------------------------
    internal List<EDocExportPackage> GetPackagesFromEDocuments( Guid[] documentIds )
    {
      // Stays null unless at least one id was collected, so empty input returns null rather than
      // an empty list.
      List<EDocExportPackage> listEDocExportPackage = null;
      // All documents share one package with an empty node path, so their files are written
      // straight into the chosen base folder.
      var eDocExportPackage = new EDocExportPackage( string.Empty );

      foreach( var documentId in documentIds )
      {
        // Each document is loaded here only to reach its package id; the file content is loaded
        // later, in SavePackageFiles.
        var eDocDocument = EDocDocument.Load( documentId );
        eDocExportPackage.AddPackageId( eDocDocument.PackageId.Value );
      }

      if( eDocExportPackage.ListPackageIds.Count > 0 )
      {
        listEDocExportPackage = new List<EDocExportPackage>();
        listEDocExportPackage.Add( eDocExportPackage );
      }

      return listEDocExportPackage;
    }

    //---------------------------------------------------------------------
    internal bool ExportPackages( List<EDocExportPackage> listEDocExportPackage, string baseExportPath, BackgroundWorker backgroundWorker, out Feedback feedback )
    {
      feedback = null;
      var success = false;

      // Null and empty lists are treated alike: nothing is written, and the information feedback
      // says there is nothing to export.
      if( listEDocExportPackage != null && listEDocExportPackage.Count > 0 )
      {
        // The wait cursor stays on the active form for the whole synchronous write and is removed
        // when the using block is left.
        using( new ShowWaitCursor( Form.ActiveForm ) )
        {
          SavePackageFiles( baseExportPath, listEDocExportPackage, backgroundWorker, out feedback );
        }
      }
      else
      {
        feedback = new Feedback( Strings.NoFilesToExport, Strings.FilesExport, MessageBoxButtons.OK, MessageBoxIcon.Information );
      }

      return success;
    }

    //---------------------------------------------------------------------
    internal List<EDocExportPackage> GetPackagesFromNode( EDocNode currentNode )
    {
      var listPackages = new List<EDocExportPackage>();
      // The recursive overload fills the list in place. It starts with an empty parent path, so a
      // non-account top node's own name becomes the first path level.
      GetPackagesFromNode( currentNode, string.Empty, ref listPackages );

      // Callers get null instead of an empty list, which matches GetPackagesFromEDocuments and the
      // null check in ExportPackages.
      if( listPackages.Count == 0 )
        listPackages = null;

      return listPackages;
    }

    //---------------------------------------------------------------------
    internal string GetBaseExportPath()
    {
      string path = null;

      var dialog = new FolderBrowserDialog();
      dialog.ShowNewFolderButton = true;
      dialog.Description = Strings.FilesExport;

      // The result stays null when the dialog is cancelled, so callers must check it before
      // building export paths.
      if( dialog.ShowDialog() == DialogResult.OK )
        path = dialog.SelectedPath;

      return path;
    }
    #endregion

    //---------------------------------------------------------------------
    #region private methods
    //---------------------------------------------------------------------
    private void SavePackageFiles( string baseExportPath, List<EDocExportPackage> listEDocExportPackage, BackgroundWorker backgroundWorker, out Feedback feedback )
    {
      // Counts per run: successes leave out duplicates that were overwritten, and errors count
      // failed writes and name clashes with files written earlier in this run.
      feedback = null;
      // Every written path goes to LogAction at the end, with a duplicate marker appended where a
      // duplicate was flagged.
      var files = new List<string>();
      // The comparison is case-insensitive, matching how file names compare on Windows, so two
      // names that differ only in case count as the same file.
      var writtenFiles = new HashSet<string>( StringComparer.OrdinalIgnoreCase );

      var countErrors = 0;
      // Used only as the progress denominator. It counts every id across all packages, including
      // ids that are later skipped.
      var totalCountPackages = GetCountPackages( listEDocExportPackage );
      var countSuccessFiles = 0;
      var countPackages = 0;
      var countMultipleFiles = 0;

      foreach( var ePackage in listEDocExportPackage )
      {
        // Each package writes into its own subfolder; an empty NodePath keeps its files in the
        // base folder.
        var exportPath = Path.Combine( baseExportPath, ePackage.NodePath );

        // When this check fails, the package is logged and skipped as a whole, and the success,
        // error and progress counters stay unchanged for its ids.
        if( DirectoryHelper.ExistsStorageFolder( exportPath ) )
        {
          // Position in ListPackageIds, passed to IsMultiplePackage so that it compares only
          // against entries before the current one.
          var index = 0;

          foreach( var packageId in ePackage.ListPackageIds )
          {
            var eDocPackage = EDocPackage.Load( packageId );

            // A package that cannot be loaded writes nothing and is not counted as an error, but
            // it still advances progress.
            if( eDocPackage != null )
            {
              // The stored file name is used as is, so two packages with the same name in one
              // folder collide.
              var exportPathFile = Path.Combine( exportPath, eDocPackage.FileName );

              try
              {
                var writeFile = false;
                var multipleFile = string.Empty;

                if( File.Exists( exportPathFile ) )
                {
                  // A file that already exists is overwritten unless it was written earlier in this
                  // run with other content. It is only flagged and left out of the success count
                  // when an earlier entry in the same list has the same name and the same bytes.
                  if( IsMultiplePackage( ePackage.ListPackageIds, index ) )
                  {
                    // The marker is appended to the logged path so that the action log shows which
                    // writes were duplicates.
                    multipleFile = string.Format( Strings.MultipleFile );
                    multipleFile = "   -> " + multipleFile;
                    countMultipleFiles++;
                    writeFile = true;
                  }
                  else if( writtenFiles.Contains( exportPathFile ) )
                  {
                    // Thrown only to reach the catch below, which counts and logs it; the file
                    // written earlier in this run is kept.
                    throw new IOException( string.Format( Strings.ErrorWritingFile, exportPathFile ) );
                  }
                }

                // Reached for new files, for flagged duplicates and for files that existed before
                // the run, which are overwritten.
                File.WriteAllBytes( exportPathFile, eDocPackage.FileContent );
                writtenFiles.Add( exportPathFile );
                files.Add( exportPathFile + multipleFile );

                if( !writeFile )
                  countSuccessFiles++;
              }
              catch( Exception ex )
              {
                // Any failure, including the name clash raised above, increments the error count
                // and is logged with the path attached, and the loop then moves on to the next id.
                countErrors++;

                ex.AddData( "pathFileName", exportPathFile );
                var errorMessage = string.Format( Strings.ErrorWritingFile, exportPathFile );
                LogManager.Instance.WriteLogMsg( LogManager.LogLevel.Error, LogManager.LogType.ImportEDocuments, errorMessage, ex );
              }
            }

            countPackages++;

            if( backgroundWorker != null )
            {
              // Percentage of processed ids, truncated: 3 of 8 gives 3 / 8 * 100 = 37.5, which is
              // reported as 37.
              var progress = (int)( countPackages * 1.0F / totalCountPackages * 100.0F );

              if( progress >= 0 && progress <= 100 )
                backgroundWorker.ReportProgress( progress );
            }

            index++;
          }
        }
        else
        {
          var message = string.Format( Strings.ErrorCreatingFolder, exportPath );
          LogManager.Instance.WriteLogMsg( LogManager.LogLevel.Error, LogManager.LogType.ImportEDocuments, message, string.Empty );
        }
      }

      // When duplicates were found, their summary heads whichever message follows.
      var messageHeader = string.Empty;
      if( countMultipleFiles > 0 )
      {
        var multipleFiles = string.Format( Strings.MultipleFiles, totalCountPackages, countMultipleFiles ) + "\r\n\r\n";
        messageHeader = multipleFiles;
      }

      // There are three outcomes: no errors gives an information box, errors with some successes a
      // warning, and errors only an error box. For example, 5 ids with 1 duplicate and 1 name
      // clash yield 3 successes, 1 error and a warning.
      if( countErrors == 0 )
      {
        var filesExportedText = string.Format( Strings.FilesExported, countSuccessFiles, baseExportPath );
        feedback = new Feedback( messageHeader + filesExportedText, Strings.FilesExport, MessageBoxButtons.OK, MessageBoxIcon.Information );
      }
      else
      {
        if( countSuccessFiles > 0 )
        {
          var filesExportedText = string.Format( Strings.FilesExported, countSuccessFiles, baseExportPath ) + "\r\n\r\n";
          filesExportedText += string.Format( Strings.FilesNotExported, countErrors );
          feedback = new Feedback( messageHeader + filesExportedText, Strings.FilesExport, MessageBoxButtons.OK, MessageBoxIcon.Warning );
        }
        else
        {
          var filesNotExportedText = string.Format( Strings.AllFilesNotExported, countErrors );
          feedback = new Feedback( messageHeader + filesNotExportedText, Strings.FilesExport, MessageBoxButtons.OK, MessageBoxIcon.Error );
        }
      }

      // feedback is set on every branch above, so its text is available for the action log
      // together with the written files.
      EDocCenterUtilities.LogAction( feedback.MessageText, baseExportPath, files );
    }

    //---------------------------------------------------------------------
    private bool IsMultiplePackage( List<Guid> list, int indexCurrentPackage )
    {
      var multipleFile = false;

      // Reloads the current package and then each earlier one by id; a package that is missing or
      // has no content never matches.
      var eDocPackage = EDocPackage.Load( list[indexCurrentPackage] );

      if( eDocPackage != null && eDocPackage.FileContent != null )
      {
        for( var j = 0; j < indexCurrentPackage; j++ )
        {
          var earlierPackage = EDocPackage.Load( list[j] );

          if( earlierPackage != null && earlierPackage.FileContent != null )
          {
            // File names compare case-sensitively here, while the written-files set ignores case.
            // Names that differ only in case are therefore treated as a clash, not as a duplicate.
            if( eDocPackage.FileName == earlierPackage.FileName && ByteArray.Equals( eDocPackage.FileContent, earlierPackage.FileContent ) )
            {
              multipleFile = true;
              break;
            }
          }
        }
      }

      return multipleFile;
    }

    //---------------------------------------------------------------------
    private int GetCountPackages( List<EDocExportPackage> listEDocExportPackage )
    {
      var count = 0;

      foreach( var ePackage in listEDocExportPackage )
      {
        count += ePackage.ListPackageIds.Count;
      }

      return count;
    }

    //---------------------------------------------------------------------
    private void GetPackagesFromNode( EDocNode eDocNode, string parentNodePath, ref List<EDocExportPackage> listEDocExportPackage )
    {
      string nodePath = null;
      // Account nodes add no folder level, so their documents land in the parent's folder and can
      // merge into the parent's package.
      if( eDocNode.AccountId.HasValue )
      {
        nodePath = parentNodePath;
      }
      else
      {
        // Other nodes add a folder level whose name comes from GetSaveEDocNodeName, passed through
        // GetSavePath.
        var pathName = DirectoryHelper.GetSavePath( EDocCenterUtilities.GetSaveEDocNodeName( eDocNode ) );
        if( string.IsNullOrEmpty( parentNodePath ) )
          nodePath = pathName;
        else
          nodePath = Path.Combine( parentNodePath, pathName );
      }

      //document
      var eDocRowCol = EDocDocument.LoadFromNodeId( eDocNode.NodeId.Value );
      if( eDocRowCol != null )
      {
        EDocExportPackage eDocExportPackage;

        var add = false;
        // Only the last package is checked for the same path. Documents of nodes that follow each
        // other in the walk and share a folder therefore merge, while a matching package earlier
        // in the list is not reused.
        if( listEDocExportPackage.Count > 0 && listEDocExportPackage[listEDocExportPackage.Count - 1].NodePath == nodePath )
        {
          eDocExportPackage = listEDocExportPackage[listEDocExportPackage.Count - 1];
        }
        else
        {
          add = true;
          eDocExportPackage = new EDocExportPackage( nodePath );
        }

        foreach( var eDociment in eDocRowCol )
        {
          eDocExportPackage.AddPackageId( eDociment.PackageId.Value );
        }

        // A new package is added only if it received ids, so folders without documents produce no
        // entry; a reused package is already in the list.
        if( add && eDocExportPackage.ListPackageIds != null && eDocExportPackage.ListPackageIds.Count > 0 )
          listEDocExportPackage.Add( eDocExportPackage );
      }

      // Subnodes are visited depth first, after the node's own documents, each with this node's
      // path as its parent path.
      var eDocNodeCol = EDocNode.GetSubNodes( eDocNode.NodeId.Value );
      if( eDocNodeCol != null )
      {
        foreach( var eDociment in eDocNodeCol )
        {
          GetPackagesFromNode( eDociment, nodePath, ref listEDocExportPackage );
        }
      }
    }
    #endregion

    //---------------------------------------------------------------------
    public static string ByteToString( byte[] buffer )
    {
      // Returns null for a null buffer. Otherwise it decodes with the shared default file
      // encoding, sizing the char array exactly with GetCharCount first.
      string str = null;

      if( buffer != null )
      {
        var chars = new char[EDocCenterUtilities.DefaultEncodingFile.GetCharCount( buffer, 0, buffer.Length )];
        EDocCenterUtilities.DefaultEncodingFile.GetChars( buffer, 0, buffer.Length, chars, 0 );
        str = new string( chars );
      }

      return str;
    }

    #region Unused
    //---------------------------------------------------------------------
    private void ExcelStatements( DataGridView documentListView )
    {
      // The cast requires the grid to be bound directly to a DataTable, which is then written to
      // the file the user picks.
      var dataTable = (DataTable)documentListView.DataSource;

      var dialog = new SaveFileDialog();

      if( dialog.ShowDialog() != DialogResult.OK )
        return;

      try
      {
        ExportHelper.ExportDataTableToWorksheet( dataTable, dialog.FileName );
      }
      catch( Exception ex )
      {
        GuiUtilities.LogAndShowException( ex );
        return;
      }

      // After a successful save, the user is asked whether to open the file. Process.Start opens
      // it with its associated program, and any error is logged and shown.
      if( MessageBox.Show( "Soll die Datei geöffnet werden?", "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Information ) == DialogResult.Yes )
      {
        try
        {
          Process.Start( dialog.FileName );
        }
        catch( Exception ex )
        {
          GuiUtilities.LogAndShowException( ex );
        }
      }
    }

    private void CsvStatements( DataGridView documentListView )
    {
      var dataTable = (DataTable)documentListView.DataSource;

      var dialog = new SaveFileDialog();

      if( dialog.ShowDialog() != DialogResult.OK )
        return;

      try
      {
        // Same flow as ExcelStatements, but the table is written as text with semicolon
        // separators.
        ExportHelper.WriteDataTable( dataTable, dialog.FileName, ';' );
      }
      catch( Exception ex )
      {
        GuiUtilities.LogAndShowException( ex );
        return;
      }

      if( MessageBox.Show( "Soll die Datei geöffnet werden?", "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Information ) == DialogResult.Yes )
      {
        try
        {
          Process.Start( dialog.FileName );
        }
        catch( Exception ex )
        {
          GuiUtilities.LogAndShowException( ex );
        }
      }
    }
    #endregion
  }

  /// <summary>
  /// Pairs an export format type with a file pattern and builds SaveFileDialog filter strings from
  /// them.
  /// </summary>
  class EDocExportFormat
  {
    internal enum ExportFormatType
    {
      Undefined,
      Pdf,
      CsvPostFinanceXmlAccountStatements,
      TarGz
    }

    //---------------------------------------------------------------------
    #region members
    //---------------------------------------------------------------------
    internal readonly ExportFormatType ExportFormat;
    private readonly string FilterExtension;
    #endregion

    //---------------------------------------------------------------------
    #region constructors
    //---------------------------------------------------------------------
    internal EDocExportFormat( ExportFormatType exportFormat, string filterExtension )
    {
      this.ExportFormat = exportFormat;
      this.FilterExtension = filterExtension;
    }
    #endregion

    //---------------------------------------------------------------------
    #region methods
    //---------------------------------------------------------------------
    internal string GetFileSaveDialogFilter()
    {
      // Produces one filter entry in the dialog's "text|pattern" form, such as the PDF text
      // followed by |*.pdf; for Undefined the text part is empty.
      return string.Format( "{0}|{1}", GetFilterText(), FilterExtension );
    }

    //---------------------------------------------------------------------
    internal static string AddFileSaveDialogFilters( string filter1, string filter2 )
    {
      string filter = null;

      // Joins two entries with the | separator. If one is null or empty the other is returned
      // alone, and if both are, the result is null.
      if( !string.IsNullOrEmpty( filter1 ) && !string.IsNullOrEmpty( filter2 ) )
        filter = filter1 + "|" + filter2;
      else if( !string.IsNullOrEmpty( filter1 ) )
        filter = filter1;
      else if( !string.IsNullOrEmpty( filter2 ) )
        filter = filter2;

      return filter;
    }
    #endregion

    //---------------------------------------------------------------------
    #region private methods
    //---------------------------------------------------------------------
    private string GetFilterText()
    {
      string filterText = null;

      // Undefined has no case here and leaves filterText null.
      switch( ExportFormat )
      {
        case EDocExportFormat.ExportFormatType.Pdf:
          filterText = Strings.SaveFileDialogFilterPdf;
          break;

        case EDocExportFormat.ExportFormatType.CsvPostFinanceXmlAccountStatements:
          filterText = Strings.SaveFileDialogFilterCsv;
          break;

        case EDocExportFormat.ExportFormatType.TarGz:
          filterText = Strings.SaveFileDialogFilterTarGz;
          break;
      }

      return filterText;
    }
    #endregion
  }
}
