#region packages

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using combit.Reporting;
using DalUserData = ZalroRix.Shared.DAL.DalUserData;

#endregion packages

namespace ZalroRix.Shared.Printing
{
    using Utilities = ZalroRix.Shared.Core.Utilities;

    #region classes

    /// <summary>
    /// List &amp; Label reporting functions 
    /// </summary>
    public class LLFunctions
    {
        #region static methods

        /// <summary>
        /// handle the availability of the Designer option for print templates in menus.
        /// Options must be tagged with "LLDESIGNEROPTION" or "SLLDESIGNEROPTION" (enabled with Feature.ENABLED_TEMPLATEDESIGNER)  
        /// </summary>
        /// <param name="menuItems"> collection of menu elements to be checked</param>
        /// <param name="forceCmdLLDesignerOption"> if set to true all designer options will get active</param>
        public static void HandleListLabelDesignerAccess(ToolStripItemCollection menuItems, bool forceCmdLLDesignerOption = false)
        {
            // Switches the feature on before the loop. The checks below hide an item only if the
            // feature still reads as disabled after this.
            if (!UserContext.Instance.IsEnabled(Feature.ENABLED_TEMPLATEDESIGNER))
            {
                UserContext.Instance.SetEnabled(Feature.ENABLED_TEMPLATEDESIGNER, true);
            }

            // Only items directly in this collection are checked. Drop-down children are not
            // visited.
            foreach (ToolStripItem menuItem in menuItems)
            {
                if (menuItem.Tag != null)
                {
                    // The tag is matched by its string form, exactly and case-sensitively. Items
                    // with other tags are left untouched.
                    if ((menuItem.Tag.ToString()) == "LLDESIGNEROPTION") // disable the non-server version
                    {
                        // This method only ever hides items and never sets Visible back to true.
                        // Forcing therefore leaves each item as it was.
                        if (!forceCmdLLDesignerOption)
                        {
                            if (!UserContext.Instance.IsEnabled(Feature.ENABLED_TEMPLATEDESIGNER))
                            {
                                menuItem.Visible = false;
                            }
                        }
                    }
                    else if ((menuItem.Tag.ToString()) == ("S" + "LLDESIGNEROPTION")) // the server option/s
                    {
                        if (!forceCmdLLDesignerOption)
                        {
                            if (!UserContext.Instance.IsEnabled(Feature.ENABLED_TEMPLATEDESIGNER))
                            {
                                menuItem.Visible = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles tag and image of dropdown split button for a print tool according to infos in settings
        /// </summary>
        /// <param name="tag"> tag of clicked tool menu (PRINT/PREVIEW/PDF/HTML)</param>
        /// <param name="section"> section in profile </param>
        /// <param name="key"> key in profile section</param>
        /// <param name="splitButton"> button for that tool</param>
        /// <param name="printMenu">print menu item tag (PRINT)</param>
        /// <param name="previewMenu">preview menu item tag (PREVIEW)</param>
        /// <param name="pdfMenu">pdf menu item tag (PDF)</param>
        /// <param name="htmlMenu">HTML menu item tag (HTML)</param>
        public static void HandlePrintTool(object tag, string section, string key, ToolStripSplitButton splitButton,
            ToolStripMenuItem printMenu, ToolStripMenuItem previewMenu, ToolStripMenuItem pdfMenu,
            ToolStripMenuItem htmlMenu)
        {
            // This overload always updates the button text as well.
            HandlePrintTool(tag, section, key, splitButton, printMenu, previewMenu, pdfMenu, htmlMenu, true);
        }

        /// <summary>
        /// Handles tag and image of dropdown split button for a print tool according to infos in settings
        /// </summary>
        /// <param name="tag"> tag of clicked tool menu (PRINT/PREVIEW/PDF/HTML)</param>
        /// <param name="section"> section in profile </param>
        /// <param name="key"> key in profile section</param>
        /// <param name="splitButton"> button for that tool</param>
        /// <param name="printMenu"> print menu item tag (PRINT)</param>
        /// <param name="previewMenu"> preview menu item tag (PREVIEW)</param>
        /// <param name="pdfMenu"> pdf menu item tag (PDF)</param>
        /// <param name="htmlMenu"> HTML menu item tag (HTML)</param>
        /// <param name="adjustText"> adjust button text</param>
        public static void HandlePrintTool(object tag, string section, string key, ToolStripSplitButton splitButton,
            ToolStripMenuItem printMenu, ToolStripMenuItem previewMenu, ToolStripMenuItem pdfMenu,
            ToolStripMenuItem htmlMenu, bool adjustText)
        {
            // An explicit tag wins. A null tag means the last used action is restored from the
            // profile.
            string actionMode = Utilities.GetSafeTag(tag);
            if (tag == null)
            {
                actionMode = DalUserData.Settings.GetProfileString(section, key, string.Empty, null, false);
            }

            // A missing profile entry, or a tag whose safe form is empty, falls back to the print
            // action.
            if (string.IsNullOrEmpty(actionMode))
            {
                actionMode = Utilities.GetSafeTag(printMenu.Tag);
            }

            // The first match wins, in the order print, pdf, preview, html. If nothing matches,
            // the button keeps its previous tag and image, and that tag is written back to the
            // profile.
            if (actionMode == Utilities.GetSafeTag(printMenu.Tag))
            {
                if (adjustText)
                {
                    splitButton.Text = printMenu.Text;
                }

                splitButton.Tag = printMenu.Tag;
                splitButton.Image = printMenu.Image;
            }
            else if (actionMode == Utilities.GetSafeTag(pdfMenu.Tag))
            {
                if (adjustText)
                {
                    splitButton.Text = pdfMenu.Text;
                }

                splitButton.Tag = pdfMenu.Tag;
                // PDF and HTML take a standard icon instead of the menu item's image.
                splitButton.Image = (Image)Utilities.GetStandardIcon("pdf");
            }
            else if (actionMode == Utilities.GetSafeTag(previewMenu.Tag))
            {
                if (adjustText)
                {
                    splitButton.Text = previewMenu.Text;
                }

                splitButton.Tag = previewMenu.Tag;
                splitButton.Image = previewMenu.Image;
            }
            else if (actionMode == Utilities.GetSafeTag(htmlMenu.Tag))
            {
                if (adjustText)
                {
                    splitButton.Text = htmlMenu.Text;
                }

                splitButton.Tag = htmlMenu.Tag;
                splitButton.Image = (Image)Utilities.GetStandardIcon("html");
            }

            //save in settings last used tag
            DalUserData.Settings.WriteProfileString(section, key,
                splitButton.Tag != null ? splitButton.Tag.ToString() : string.Empty);
        }

        /// <summary>
        /// sets the path for a template name in profiles
        /// </summary>
        /// <param name="templateName"> template name </param>
        /// <param name="path">template path to be set</param>
        public static void SetTemplatePath(string templateName, string path)
        {
            DalUserData.Settings.WriteProfileString("Template", templateName, path);
        }

        /// <summary>
        /// get template path stored in profile. Make sure template corresponding to Language and User
        /// profile is in use, if not use default.
        /// </summary>
        /// <param name="templateName"> template name to look up</param>
        /// <returns>path to template</returns>
        public static string GetTemplatePath(string templateName)
        {
            return GetTemplatePath(templateName, true);
        }

        /// <summary>
        /// get template path stored in profile. Make sure template corresponding to Language and User
        /// profile is in use, if not use default.
        /// </summary>
        /// <param name="templateName"> template name to look up</param>
        /// <param name="copyTemplate"> copy the file from printer dir to user's work dir, if necessary</param>
        /// <returns>path to template</returns>
        public static string GetTemplatePath(string templateName, bool copyTemplate)
        {
            try
            {
                // Load the template path from the settings for a specific language
                string templatePath = DalUserData.Settings.GetProfileString("Template", templateName,
                    string.Empty, null, false);
                // A stored path is used only while its file still exists. A stale entry falls
                // through to the folder search.
                if ((templatePath.Length > 0) && File.Exists(templatePath))
                {
                    return templatePath;
                }

                // Build template path for a specific language
                templatePath = Path.Combine(UserContext.Instance.PrinterWorkTemplatesPath,
                    UserContext.Instance.Language.ToString());
                // The language subfolder name is Language.ToString(), under both the work and the
                // printer template roots.
                string origPathTemplateSingle = Path.Combine(UserContext.Instance.PrinterTemplatesPath,
                    UserContext.Instance.Language.ToString());

                // Test if we have both in the work and in the printer templates directory for the specified language
                string returnPath = GetTemplatePathEx(templatePath, origPathTemplateSingle, templateName, copyTemplate);
                if (returnPath.Length > 0)
                {
                    return returnPath;
                }

                // Retry with default language (Language = 0)
                templatePath = UserContext.Instance.PrinterWorkTemplatesPath;
                // Second attempt uses the root folders with no language subfolder.
                origPathTemplateSingle = UserContext.Instance.PrinterTemplatesPath;
                returnPath = GetTemplatePathEx(templatePath, origPathTemplateSingle, templateName, copyTemplate);
                if (returnPath.Length > 0)
                {
                    return returnPath;
                }

                // This is thrown inside the try, so the catch below wraps it again. Callers always
                // receive a ListLabelException.
                throw new ListLabelException(Strings.String12, null);
            }
            catch (Exception e)
            {
                // Any failure, including IO errors from creating folders or copying, is reported
                // as ListLabelException.
                throw new ListLabelException(Strings.String12, e);
            }
        }

        /// <summary>
        /// initialize the local WorkTemplatesPath directory. it is used to force an update of templates in case of changed versions of printer templates.
        /// </summary>
        public static bool InitPrinterWorkDirectory()
        {
            try
            {
                int best = Properties.Settings.Default.ExpectedTemplateVersion;

                // Empty directory / new installation
                if (Utilities.CheckFolderEmpty(UserContext.Instance.PrinterWorkTemplatesPath))
                {
                    // On a fresh or empty folder the version is recorded without any comparison.
                    Xmlconfig config = new Xmlconfig(Path.Combine(UserContext.Instance.PrinterWorkTemplatesPath, "TemplateVersion.xml"), true);
                    Utilities.WriteProfileString("Templates","Version",best.ToString(), config);
                    return true;
                }
                else
                {
                    Xmlconfig config = new Xmlconfig(Path.Combine(UserContext.Instance.PrinterWorkTemplatesPath, "TemplateVersion.xml"), true);
                    // A missing version entry reads as 0, so any positive expected version renews
                    // the folder.
                    int current = Utilities.GetProfileInt("Templates","Version",0, config);
                    // Only an older version triggers renewal. Equal or newer versions leave the
                    // work folder untouched.
                    if (current < best)
                    {
                        // Trailing separators are trimmed so the yyyyMMddHHmmss stamp is appended
                        // to the folder name itself, not placed inside the folder. For example,
                        // "...\Templates\" becomes "...\Templates" plus a 14-digit stamp.
                        string safeVersion = UserContext.Instance.PrinterWorkTemplatesPath.TrimEnd('\\');
                        safeVersion = safeVersion.TrimEnd('/');
                        safeVersion += DateTime.Now.ToString("yyyyMMddHHmmss");
                        // The old work folder is kept under the stamped name and an empty one
                        // replaces it. Templates are copied in again on demand by
                        // GetTemplatePathEx.
                        Directory.Move(UserContext.Instance.PrinterWorkTemplatesPath, safeVersion);
                        Directory.CreateDirectory(UserContext.Instance.PrinterWorkTemplatesPath);

                        // The new version is recorded only after the folder has been renewed.
                        Utilities.WriteProfileString("Templates","Version",best.ToString(), config);

                        // String18 receives the expected version first and the found version
                        // second.
                        string msg = string.Format(Strings.String18, best,current);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.LOG_INFO, LogManager.LogType.LOGTYPE_APP, msg);
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                // Errors are logged and shown, and reported as false instead of being thrown.
                GuiUtilities.LogAndShowException(null, e, null, LogManager.LogLevel.LOG_ERROR, null);
                return false;
            }
        }
       #endregion static methods

        #region private methods

        /// <summary>
        /// test if the template exists in both the system and the work templates folder and eventually copy one to the other 
        /// </summary>
        /// <param name="workPath"> working template path</param>
        /// <param name="origPath">original/system template path</param>
        /// <param name="templateName">template name</param>
        /// <param name="copyTemplate"> copy the file from printer dir to user's work dir, if necessary</param>
        /// <returns>fully specified template name</returns>
        private static string GetTemplatePathEx(string workPath, string origPath, string templateName,
            bool copyTemplate)
        {
            try
            {
                // Both folders are created so a missing folder does not fail the lookups. This
                // creates empty language folders as a side effect.
                Directory.CreateDirectory(workPath);
                workPath = Path.Combine(workPath, templateName);
                Directory.CreateDirectory(origPath);
                origPath = Path.Combine(origPath, templateName);

                // Test both work and original template for existence
                if (File.Exists(workPath) && File.Exists(origPath))
                {
                    // An existing work copy is used as is, without comparing it to the original.
                    // It is replaced only through a version renewal.
                    return workPath;
                }

                // A work copy without an original counts as not found.
                if (File.Exists(origPath))
                {
                    // Copy the original template to the working directory
                    if (copyTemplate)
                    {
                        // Overwrites any existing work file. The ReadOnly flag inherited from the
                        // source is cleared so the copy can later be written.
                        File.Copy(origPath, workPath, true);
                        File.SetAttributes(workPath,
                            File.GetAttributes(workPath) & ~FileAttributes.ReadOnly);
                    }

                    // With copyTemplate false, the work path is returned even though no file may
                    // exist there.
                    return workPath;
                }

                // An empty string means not found here, and the caller moves on to its next folder
                // pair.
                return string.Empty;
            }
            catch (Exception e)
            {
                throw new ListLabelException(Strings.String12, e);
            }
        }


        /// <summary>
        /// Creates a DataTable from the ObjectListView
        /// </summary>
        /// <param name="listView">The list view to be converted</param>
        /// <param name="tableName">The name of the new table</param>
        /// <param name="dataTable">DataTable from the ObjectListView</param>
        public static void DataTableFromListView(DataListView listView, string tableName,
            out DataTable dataTable)
        {
            // Only the schema is built. The table has no rows.
            dataTable = new DataTable(tableName);
            for (int i = 0; i < listView.Columns.Count; i++)
            {
                // Every column must be an OLVColumn or the cast throws. Two columns with the same
                // AspectName make Columns.Add throw.
                string aspectName = ((OLVColumn)listView.Columns[i]).AspectName;
                DataColumn colData = new DataColumn();
                colData.ColumnName = aspectName;
                colData.Caption = listView.Columns[i].Text;
                // The pixel width becomes the string length limit. A 120-pixel column accepts
                // values of up to 120 characters.
                colData.MaxLength = ((OLVColumn)listView.Columns[i]).Width;
                colData.DataType = typeof(string);
                dataTable.Columns.Add(colData);
            }

            // Add the rowObject column
            DataColumn colRowObject = new DataColumn();
            // The source object column is added last, so its index equals the list view's column
            // count.
            colRowObject.ColumnName = "rowObject";
            colRowObject.DataType = typeof(object);
            dataTable.Columns.Add(colRowObject);
        }
        #endregion private methods
    }

    #endregion classes
}
