using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Providers;
using Sellaza.Welletro.Valnerel.Implementation.Resources;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.Implementation.MetaData
{
    internal class MetaDataHandler
    {
        #region cleaning functions

        /// <summary>
        /// Remove all element of list which are not visible by gui
        /// </summary>
        /// <param name="list"></param>
        public static void RemoveHiddenElem(List<MetaDataBaseDTO> list)
        {
            // Password items are dropped at every level because the recursion below calls this
            // method on each group.
            list.RemoveAll(it => it.GetType() == typeof(MetaDataPasswordDTO));

            var tmp = new List<MetaDataGroupDTO>();
            foreach (var d in list)
            {
                var grp = d as MetaDataGroupDTO;
                if (grp == null)
                {
                    continue;
                }
                RemoveHiddenElem(grp.Items);
                if (!grp.Items.Any())
                {
                    tmp.Add(grp);
                }
            }

            // Groups are removed after the loop because removing them from the list while
            // iterating it would throw. A group left empty once its hidden children are gone is
            // removed as well.
            list.RemoveAll(it => tmp.Contains(it));

        }

        /// <summary>
        /// Remove all element of list which are system elements
        /// </summary>
        /// <param name="list"></param>
        public static void RemoveSystemElem(List<MetaDataBaseDTO> list)
        {
            // System items go first, so their nested content is never visited; only the remaining
            // groups are cleaned recursively.
            list.RemoveAll(it => it.IsSystem);

            var tmp = new List<MetaDataGroupDTO>();
            foreach (var d in list)
            {
                var grp = d as MetaDataGroupDTO;
                if (grp == null)
                {
                    continue;
                }
                RemoveSystemElem(grp.Items);
                if (!grp.Items.Any())
                {
                    tmp.Add(grp);
                }
            }

            // Groups emptied by the recursive cleaning are removed here, after the loop, for the
            // same reason as in RemoveHiddenElem.
            list.RemoveAll(it => tmp.Contains(it));
        }

        #endregion

        #region convertions XML

        /// <summary>
        /// Convert a list of DTO metadata in a list of entity
        /// </summary>
        /// <param name="source"></param>
        /// <param name="metaDataProvider"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public static List<IMetaData> ToEntity(IEnumerable<MetaDataPageDTO> source, IMetaDataProvider metaDataProvider, IContract c)
        {
            var lst = new List<IMetaData>();
            // The serializer is built for MetaDataPageDTO, so derived page types must be known to
            // the data contract for WriteObject to accept them.
            var serializer = new DataContractSerializer(typeof(MetaDataPageDTO));
            foreach (var md in source)
            {
                using (Stream stream = new MemoryStream())
                {
                    serializer.WriteObject(stream, md);
                    // Rewind so the reader starts at the beginning of the XML just written.
                    stream.Position = 0;
                    using (var sr = new StreamReader(stream))
                    {
                        // Each page gets a new Guid, so converting the same page twice gives two
                        // separate entities.
                        var metaDataObject = metaDataProvider.Create(Guid.NewGuid());
                        metaDataObject.Tag = md.PageName;
                        metaDataObject.Data = sr.ReadToEnd();
                        // The full type name of the actual object is stored, which may be a
                        // derived type of MetaDataPageDTO.
                        metaDataObject.Type = md.GetType().FullName;
                        metaDataObject.ProxyContract = c;
                        lst.Add(metaDataObject);
                    }
                }
            }
            return lst;
        }

        /// <summary>
        /// Convert a metadata DTO in a metadata entity
        /// </summary>
        /// <param name="source"></param>
        /// <param name="metaDataProvider"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public static IMetaData ToEntity(MetaDataPageDTO source, IMetaDataProvider metaDataProvider, IContract c)
        {
            var serializer = new DataContractSerializer(typeof(MetaDataPageDTO));
            using (Stream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, source);
                stream.Position = 0;
                using (var sr = new StreamReader(stream))
                {
                    var metaDataObject = metaDataProvider.Create(Guid.NewGuid());
                    metaDataObject.Tag = source.PageName;
                    metaDataObject.Data = sr.ReadToEnd();
                    metaDataObject.Type = source.GetType().FullName;
                    metaDataObject.ProxyContract = c;
                    return metaDataObject;
                }
            }
        }

        /// <summary>
        /// Convert a list of MetaDataEntity in MetaDataPageDTO
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static List<MetaDataPageDTO> FromEntity(IEnumerable<IMetaData> source)
        {
            var dcSerializer = new DataContractSerializer(typeof(MetaDataPageDTO));
            var lst = new List<MetaDataPageDTO>();

            foreach (var md in source)
            {
                using (Stream stream = new MemoryStream())
                {
                    using (var sw = new StreamWriter(stream))
                    {
                        // Stored data may still name the type MetaDataFileDTO; renaming it to
                        // MetaDataFileUploadDTO before deserializing lets those records read into
                        // the current contract. This is a plain text replace, so the same text
                        // inside any value is renamed too.
                        sw.Write(md.Data.Replace("MetaDataFileDTO", "MetaDataFileUploadDTO"));
                        sw.Flush();
                        stream.Position = 0;
                        // A result that is not a MetaDataPageDTO becomes null through the 'as'
                        // cast and is still added to the list.
                        lst.Add(dcSerializer.ReadObject(stream) as MetaDataPageDTO);
                    }
                }
            }

            return lst;
        }

        /// <summary>
        /// Convert a metadata entity in an metadata DTO
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static MetaDataPageDTO FromEntity(IMetaData source)
        {
            var dcSerializer = new DataContractSerializer(typeof(MetaDataPageDTO));

            using (Stream stream = new MemoryStream())
            {
                using (var sw = new StreamWriter(stream))
                {
                    sw.Write(source.Data.Replace("MetaDataFileDTO", "MetaDataFileUploadDTO"));
                    sw.Flush();
                    stream.Position = 0;
                    return dcSerializer.ReadObject(stream) as MetaDataPageDTO;
                }
            }
        }
        #endregion

        #region metaData item

        /// <summary>
        /// Get an element of the page or throw an exception if it is not found
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pg"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static T GetItem<T>(MetaDataPageDTO pg, string name)
            where T : MetaDataBaseDTO
        {
            var item = FindItem<T>(pg, name);

            if (item == null)
            {
                // The message holds the searched name and the expected type name.
                throw new Exception(string.Format(StringResource.ErrorInvalidMetaData, name, typeof(T).Name));
            }
            return item;
        }

        /// <summary>
        /// Find and element of the page or return null if it is not found
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pg"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static T FindItem<T>(MetaDataPageDTO pg, string name)
            where T : MetaDataBaseDTO
        {
            if (pg == null)
            {
                throw new ArgumentException(StringResource.ErrorNullParam, "pg");
            }
            if (pg.Items == null)
            {
                // A page without an item list is an error, unlike an item that is simply not
                // found, which gives null.
                throw new Exception(string.Format(StringResource.ErrorEmptyMetaDataPage, pg.Title));
            }
            return FindItem<T>(pg.Items, name);
        }

        /// <summary>
        /// Get an element of the group or throw an exception if it is not found
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="grp"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static T GetItem<T>(MetaDataGroupDTO grp, string name)
            where T : MetaDataBaseDTO
        {
            var item = FindItem<T>(grp, name);

            if (item == null)
            {
                throw new Exception(string.Format(StringResource.ErrorInvalidMetaData, name, typeof(T).Name));
            }
            return item;
        }

        /// <summary>
        /// Find and element of the group or return null if it is not found
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="grp"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static T FindItem<T>(MetaDataGroupDTO grp, string name)
            where T : MetaDataBaseDTO
        {
            if (grp == null)
            {
                throw new ArgumentException(StringResource.ErrorNullParam, "grp");
            }
            if (grp.Items == null)
            {
                throw new Exception(string.Format(StringResource.ErrorEmptyMetaDataGroup, grp.PropertyName));
            }
            return FindItem<T>(grp.Items, name);
        }

        /// <summary>
        /// Get an element of the set or throw an exception if it is not found
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="items"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static T GetItem<T>(ICollection<MetaDataBaseDTO> items, string name)
            where T : MetaDataBaseDTO
        {
            var item = FindItem<T>(items, name);

            if (item == null)
            {
                throw new Exception(string.Format(StringResource.ErrorInvalidMetaData, name, typeof(T).Name));
            }
            return item;
        }

        /// <summary>
        /// Find and element of the set or return null if it is not found
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="items"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static T FindItem<T>(ICollection<MetaDataBaseDTO> items, string name)
            where T : MetaDataBaseDTO
        {
            if (items == null)
            {
                throw new ArgumentException(StringResource.ErrorNullParam, "items");
            }

            // A '#' separates a group from a child path, e.g. "conn#host" finds group "conn", then
            // "host" inside it. Only the first '#' is split here; the rest of the path recurses,
            // so "a#b#c" walks two groups.
            var indexOf = name.IndexOf('#');

            if (indexOf == -1)
            {
                // Only the top level is searched when there is no '#'; items nested in groups are
                // not found by their bare name. If the match is of another type than T, the cast
                // gives null, as if not found.
                var e = items.FirstOrDefault(it => it.PropertyName == name);
                
                return e as T;
            }
            
            var grp = FindItem<MetaDataGroupDTO>(items, name.Substring(0, indexOf));

            // A missing group, or a name matching a non-group item, gives null rather than an
            // exception.
            return grp == null ? null : FindItem<T>(grp.Items, name.Substring(indexOf + 1));
        }
        #endregion

        #region metaData password

        /// <summary>
        /// Hide the password before send it to the client
        /// </summary>
        /// <param name="currentPass"></param>
        /// <returns></returns>
        public static string EncodePassword(string currentPass)
        {
            // The mask has a fixed length so the client cannot learn the real password's length;
            // an empty password stays empty so the client can tell one is not set.
            return String.IsNullOrWhiteSpace(currentPass) ? String.Empty : "*******";
        }
    
        /// <summary>
        /// REsend the password if not modified by the client
        /// </summary>
        /// <param name="md"></param>
        /// <param name="currentPass"></param>
        /// <returns></returns>
        public static string DecodePassword(MetaDataPasswordDTO md, string currentPass)
        {
            if (md == null)
            {
                return currentPass;
            }

            // With no stored password there is nothing to keep, so whatever the client sent is
            // taken as is.
            if (String.IsNullOrWhiteSpace(currentPass))
            {
                return md.Data;
            }

            // A blank value from the client clears the stored password.
            if (String.IsNullOrWhiteSpace(md.Data))
            {
                return String.Empty;
            }

            var hasChange = false;
            var tb = md.Data;
            // The client gets back a string of asterisks for an unchanged password, so a value
            // made only of '*' means "keep the current password". Any other character means the
            // client typed a new one.
            for (var i = 0; i < tb.Length; i++)
            {
                if (tb[i] != '*')
                {
                    hasChange = true;
                    break;
                }
            }
            return hasChange ? md.Data : currentPass;
        }

        #endregion

        #region file encoding

        /// <summary>
        /// Convert a array of byte into a string (one char per byte)
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        internal static string ToString(byte[] data)
        {
            if (data == null)
                return string.Empty;
            var chars = new char[data.Length];

            var i = 0;
            foreach (var b in data)
            {
                // Each byte maps to the char of the same code (0 to 255), so FromString gives back
                // the exact bytes. Ordinary text encodings would not round-trip arbitrary binary
                // data.
                chars[i] = (char)b;
                i++;
            }

            return new String(chars);
        }

        /// <summary>
        /// Convert astring in a array of byte (one byte per char)
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        internal static byte[] FromString(string s)
        {
            var chars = new byte[s.Length];
            var i = 0;
            foreach (var c in s)
            {
                // Chars above 255 lose their high byte here; only strings made by ToString come
                // back unchanged.
                chars[i] = (byte)c;
                i++;
            }
            return chars;
        }
        #endregion

        #region file operation

        /// <summary>
        /// Read the content of a file
        /// </summary>
        /// <param name="helperManager"></param>
        /// <param name="keyFileRef"></param>
        /// <returns></returns>
        internal static async Task<byte[]> ReadBinaryFile(IHelperManager helperManager, IFileReference keyFileRef)
        {
            // A secured file carries its content in memory and is returned directly, without
            // needing the storage setting.
            var f = keyFileRef as ISecuredFile;
            if (f != null)
            {
                return f.Data;
            }

            var suserLocation = helperManager.ConfigManager.AppSettings["VALNERELStaticDataDir"];
            if (suserLocation == null)
            {
                throw new Exception(String.Format(StringResource.ErrorConfig, "VALNERELStaticDataDir"));
            }
            // The file on disk is named "<id without dashes>.<original name>" inside SubDir under
            // the configured root; WriteBinaryFile builds the same path, so both must change
            // together.
            var path = Path.Combine(suserLocation.ToString(), keyFileRef.SubDir, String.Format("{0}.{1}", keyFileRef.Id.ToString("N"), keyFileRef.OriginalName));

            using (var filestream = await helperManager.FileManager.CreateFile(path, true))
            {
                filestream.Position = 0;
                byte[] tableauOctet = new byte[filestream.Length];
                // The length is cast to int, so the whole file is read into one array and a single
                // Read call is relied on to fill it.
                filestream.Read(tableauOctet, 0, (int)filestream.Length);
                return tableauOctet;
            }
        }

        /// <summary>
        /// Wirte a string in a file
        /// </summary>
        /// <param name="helperManager"></param>
        /// <param name="keyFileRef"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        internal static async Task WriteBinaryFile(IHelperManager helperManager, IFileReference keyFileRef, string s)
        {
            // The string is turned into bytes one byte per char, as FromString does.
            await WriteBinaryFile(helperManager, keyFileRef, FromString(s));
        }

        /// <summary>
        /// Write the file in the disk (api fileHelper)
        /// </summary>
        /// <param name="helperManager"></param>
        /// <param name="keyFileRef"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        internal static async Task WriteBinaryFile(IHelperManager helperManager, IFileReference keyFileRef, byte[] data)
        {
            var f = keyFileRef as ISecuredFile;
            if (f != null)
            {
                using (var md5 = helperManager.CryptoManager.Md5())
                {
                    // Checksum is the MD5 of the bytes as lowercase hex with no dashes, e.g. bytes
                    // hashing to "9E-10-7D..." become "9e107d...". The secured file keeps its data
                    // in memory, so no disk write happens.
                    f.CheckSum = BitConverter.ToString(md5.ComputeHash(new MemoryStream(data))).Replace("-", "").ToLower();
                }
                f.Data = data;
                f.OriginalFileSize = data.Length;
                f.OriginalLastModified = DateTime.Now;
                return;
            }


            var suserLocation = helperManager.ConfigManager.AppSettings["VALNERELStaticDataDir"];
            if (suserLocation == null)
            {
                throw new Exception(String.Format(StringResource.ErrorConfig, "VALNERELStaticDataDir"));
            }
            var path = Path.Combine(suserLocation.ToString(), keyFileRef.SubDir, String.Format("{0}.{1}", keyFileRef.Id.ToString("N"), keyFileRef.OriginalName));

            using (var filestream = await helperManager.FileManager.CreateFile(path, true))
            {
                filestream.Write(data, 0, data.Length);
                // The stream must be rewound after writing, otherwise ComputeHash would start at
                // the end and hash nothing, giving the checksum of an empty input.
                filestream.Position = 0;
                using (var md5 = helperManager.CryptoManager.Md5())
                {
                    keyFileRef.CheckSum = BitConverter.ToString(md5.ComputeHash(filestream)).Replace("-", "").ToLower();
                }
                keyFileRef.OriginalFileSize = data.Length;
                keyFileRef.OriginalLastModified = DateTime.Now;
            }
        }
        #endregion
    }
}
