using ZalroRix.Shared.Core.Log;
using System;
using System.Text.RegularExpressions;
namespace ZalroRix.Shared.Core
{
    public class DirectoryHelper
    {
        /// <summary>
        /// Проверяет наличие директории и создает её при отсутствии
        /// </summary>
        /// <param name="path">Абсолютный путь до директорий</param>
        /// <returns>Была ли создана директория?</returns>
        public static bool ExistsStorageFolder(string path)
        {
            System.IO.DirectoryInfo directoryInfo;
            return ExistsStorageFolder(path, out directoryInfo);
        }

        /// <summary>
        /// Проверяет наличие директории и создает её при отсутствии
        /// </summary>
        /// <param name="path">Абсолютный путь до директорий</param>
        /// <param name="directoryInfo">Экземпляр проверенной или созданной директории</param>
        /// <returns></returns>
        public static bool ExistsStorageFolder(string path, out System.IO.DirectoryInfo directoryInfo)
        {
            bool folderExists = false;
            directoryInfo = null;

            try
            {
                if (!string.IsNullOrEmpty(path))
                {
                    directoryInfo = new System.IO.DirectoryInfo(path);

                    if (directoryInfo.Exists)
                    {
                        folderExists = true;
                    }
                    else
                    {
                        directoryInfo = System.IO.Directory.CreateDirectory(path);

                        if (directoryInfo.Exists)
                            folderExists = true;
                        else
                        {
                            folderExists = false;
                            directoryInfo = null;
                        }
                    }
                }
                else
                {
                    folderExists = false;
                    directoryInfo = null;
                }
            }
            catch (Exception ex)
            {
                folderExists = false;
                directoryInfo = null;
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, $"Faild while directory exist check or create directory.", ex);
            }

            return folderExists;
        }

        public static string GetSavePath(string path)
        {
            var reg = new Regex($"[{Regex.Escape(new String(System.IO.Path.GetInvalidFileNameChars()))}]", RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);

            return reg.Replace(path, "");
        }
    }


}
