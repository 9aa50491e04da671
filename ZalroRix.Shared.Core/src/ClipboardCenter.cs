using System;
using System.Windows.Forms;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Handles the cut/copy of objects to/from the Windows Clipboard.
    /// </summary>
    public class ClipboardCenter
    {
        #region Public Methods

        /// <summary>
        /// Cuts the specified data to the Windows Clipboard.
        /// </summary>
        /// <param name="data">Actual data to be transferred.</param>
        /// <param name="dataType">Logical type of data, must match to retrieve.</param>
        public static void Cut(object data, String dataType)
        {
            CutCopy(data, dataType, false);
        }

        /// <summary>
        /// Copies the specified data to the Windows Clipboard
        /// </summary>
        /// <param name="data">Actual data to be transferred.</param>
        /// <param name="dataType">Logical type of data, must match to retrieve.</param>
        public static void Copy(object data, String dataType)
        {
            CutCopy(data, dataType, true);
        }

        /// <summary>
        /// Pastes specified data type from the Windows Clipboard.
        /// </summary>
        /// <param name="dataType">Logical type of data, must match to what was put in.</param>
        /// <param name="copy">FALSE if object was "cut" to Clipboard, TRUE if the object was "copied.</param>
        /// <returns>Data retrieved from Clipboard or null if the data doesn't exist.</returns>
        public static object Paste(String dataType, ref bool copy)
        {
            return GetData(dataType, ref copy, true);
        }

        /// <summary>
        /// Inspects specified data type from the Windows Clipboard, without clearing it.
        /// </summary>
        /// <param name="dataType">Logical type of data, must match to what was put in.</param>
        /// <param name="copy">FALSE if object was "cut" to Clipboard, TRUE if the object was "copied.</param>
        /// <returns>Data retrieved from Clipboard or null if the data doesn't exist.</returns>
        public static object Inspect(String dataType, ref bool copy)
        {
            return GetData(dataType, ref copy, false);
        }

        /// <summary>
        /// Returns data only when all three formats written by CutCopy are present and Type equals
        /// dataType. Otherwise it returns null and leaves copy unchanged. A cut item is removed
        /// from the clipboard only when clearIfCut is true.
        /// </summary>
        public static object GetData(String dataType, ref bool copy, bool clearIfCut)
        {
            object ret = null;
            // The Windows Forms clipboard must be used from an STA thread; on any other thread it
            // throws ThreadStateException.
            System.Windows.Forms.IDataObject data = System.Windows.Forms.Clipboard.GetDataObject();

            if (data != null)
            {
                if (data.GetDataPresent("copy") && data.GetDataPresent("Data") && data.GetDataPresent("Type"))
                {
                    if ((string)data.GetData("Type") == dataType)
                    {
                        // The payload is cast to Guid[], so anything else stored under "Data"
                        // throws InvalidCastException.
                        ret = (Guid[])data.GetData("Data");
                        copy = (bool)data.GetData("copy");

                        if (!copy && clearIfCut)
                        {
                            System.Windows.Forms.Clipboard.Clear();
                        }
                    }
                }
            }

            return ret;
        }

        public static bool DataAvailable(string dataType)
        {
            System.Windows.Forms.IDataObject data = System.Windows.Forms.Clipboard.GetDataObject();

            if (data != null)
            {
                if(!data.GetDataPresent("copy"))  return false;
                if(!data.GetDataPresent("Data"))  return false;
                if(!data.GetDataPresent("Type"))  return false;
                return (data.GetData("Type") as string) == dataType;
            }

            return false;
        }

        /// <summary>
        /// Null data clears the clipboard instead of storing the item. Passing false to
        /// SetDataObject means the data is not kept on the clipboard after the application exits.
        /// </summary>
        private static void CutCopy(object data, string dataType, bool copyItems)
        {
            System.Windows.Forms.DataObject clipboardData = new System.Windows.Forms.DataObject();

            clipboardData.SetData("copy", copyItems);
            clipboardData.SetData("Data", data);
            clipboardData.SetData("Type", dataType);

            if (data == null)
            {
                System.Windows.Forms.Clipboard.Clear();
            }
            else
            {
                System.Windows.Forms.Clipboard.SetDataObject(clipboardData, false);
            }
        }

        #endregion Public Methods
    }
}
