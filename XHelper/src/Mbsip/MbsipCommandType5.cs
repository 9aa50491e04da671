/*
 * Holds a file being downloaded. It expects the received bytes in FileBytesCompressed.
 * DeCompressFile turns them into FileBytesDeCompressed using the uncompressed size given in
 * FileSizeDeCompressed, and SaveFile writes the result through MbsipUtil. FileNameOfFileToGet
 * shares _InputParameter, the command's single input value.
 */
using System;
using System.Linq;
using System.Text;

namespace XHelper.Mbsip
{
    class MbsipCommandType5 : MbsipCommand
    {
        public String FileSizeDeCompressed = "";
        public String FileSizeCompressed = "";
        public MbsipReplay MbsReply = MbsipReplay.Null;
        public int COMPRESS_LIMIT = -1;
        protected String _InputParameter = null;
        protected Byte[] _FileBytesCompressed = null;
        protected Byte[] _FileBytesDeCompressed = null;
        public String[] ResponseParameters = null;
        public String CommandString { get { return _CommandString; } protected set { _CommandString = value; } }
        public String InputParameter { get { return _InputParameter; } }
        public Byte[] FileBytesCompressed { get { return _FileBytesCompressed; } set { _FileBytesCompressed = value; } }
        public Byte[] FileBytesDeCompressed { get { return _FileBytesDeCompressed; } set { _FileBytesDeCompressed = value; } }
        public String FileNameOfFileToGet { get { return _InputParameter; } set { _InputParameter = value; } }

        /// <summary>
        /// Returns file size of readin file, or -1 
        /// </summary>
        public int FileSizeOfFileReadIn
        {
            get
            {
                // Counts the bytes in FileBytesCompressed, not the uncompressed size. Gives -1
                // when nothing is held, including after DeCompressFile has cleared the buffer.
                int FileSizeOfFileReadIn = -1;
                if (_FileBytesCompressed != null) FileSizeOfFileReadIn = _FileBytesCompressed.Length;
                return FileSizeOfFileReadIn;
            }
        }

        public String ResponseMessage
        {
            get
            {
                String ResponseMessage = null;
                if (ResponseParameters != null && ResponseParameters.Length >= 2)
                {
                    StringBuilder sb = new StringBuilder();
                    // Starts at index 1, skipping the first parameter, and puts a space after each
                    // part, so {"A","b","c"} gives "b c " with a trailing space.
                    for (int i = 1; i < ResponseParameters.Length; ++i)
                    {
                        sb.Append(ResponseParameters[i]+" ");
                    }
                    ResponseMessage = sb.ToString();
                }
                return ResponseMessage;
            }
        }

        public void DeCompressFile()
        {
            try
            {
                if (FileSizeDeCompressed != null && FileBytesCompressed != null)
                {
                    int _FileSizeDeCompressed = -1;
                    // Decompresses only when FileSizeDeCompressed parses to a positive number. For
                    // "" or "0" the compressed bytes stay in place and FileBytesDeCompressed is
                    // unchanged.
                    if (int.TryParse(FileSizeDeCompressed, out _FileSizeDeCompressed) && _FileSizeDeCompressed > 0)
                    {
                        MbsipUtil.DeCompressIfAboveLimit(_FileBytesCompressed, _FileSizeDeCompressed, out _FileBytesDeCompressed, COMPRESS_LIMIT);
                        // The compressed copy is released only after decompression returns, so a
                        // throw keeps it for another attempt.
                        _FileBytesCompressed = null;
                    }
                }
            }
            catch (Exception exp) { LoggerCS.Logs_Exception(exp.ToString()); }
        }

        /// <summary>
        /// Unlike the other members, this method logs errors and also rethrows them to the caller.
        /// </summary>
        public void SaveFile(String FilePathAndNameWhereToSave)
        {
            try
            {
                // Decompresses on demand. If that is skipped or fails, a null buffer is passed to
                // MbsipUtil as it is.
                if (_FileBytesDeCompressed == null) DeCompressFile();
                MbsipUtil.SaveBytesIntoFileWithUniqueName(FilePathAndNameWhereToSave, _FileBytesDeCompressed);
            }
            catch (Exception exp) { LoggerCS.Logs_Exception(exp.ToString()); throw; }
        }
    }
}
