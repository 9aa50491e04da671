/*
 * Holds a file to upload. LoadFileToSend reads the file, records its uncompressed length as text
 * and passes the bytes through MbsipUtil.CompressIfAboveLimit with COMPRESS_LIMIT into
 * FileBytesCompressed. The uncompressed copy is dropped right afterwards, so FileBytesCompressed
 * alone carries the data to send.
 */
using System;

namespace XHelper.Mbsip
{
    class MbsipCommandType4 : MbsipCommand
    {
        /// <summary>
        /// Starts at -1 and is passed unchanged to MbsipUtil on every compression call.
        /// </summary>
        public int COMPRESS_LIMIT = -1;
        public MbsipReplay MbsReply = MbsipReplay.Null;
        protected Byte[] _FileBytesDeCompressed = null;
        protected Byte[] _FileBytesCompressed = null;
        public String FileSizeDeCompressed;
        private String _FilePathOfFileToSend = null;
        public String FileNameIfGiven = null;
        public String[] ResponseParameters = null;
        public String CommandString { get { return _CommandString; } protected set { _CommandString = value; } }
        public Byte[] FileBytesCompressed { get { return _FileBytesCompressed; } set { _FileBytesCompressed = value; } }
        public Byte[] FileBytesDeCompressed { get { return _FileBytesDeCompressed; } set { _FileBytesDeCompressed = value; } }

        /// <summary>
        /// Lets bytes set directly through FileBytesDeCompressed take the same compress-then-drop
        /// path as a loaded file; returns false only when an exception occurs.
        /// </summary>
        public Boolean CompressIfAboveLimit()
        {
            Boolean Result = false;
            try
            {
                // compress the file if the compression limit is reached
                MbsipUtil.CompressIfAboveLimit(_FileBytesDeCompressed, out _FileBytesCompressed, COMPRESS_LIMIT);
                // remove decompressed
                _FileBytesDeCompressed = null;
                Result = true;
            }
            catch (Exception exp)
            {
                Result = false;
                LoggerCS.Logs_Exception(exp.ToString());
            }
            return Result;
        }

        public Boolean LoadFileToSend(String FilePathOfFileToSend)
        {
            // Trim runs before the try block, so a null path reaches the caller as an exception
            // instead of a false result.
            _FilePathOfFileToSend = FilePathOfFileToSend.Trim();
            _FileBytesDeCompressed = null;

            // 0 default, to avoid protocol fail at once
            FileSizeDeCompressed = "0";

            Boolean Result = false;
            try
            {
                _FileBytesDeCompressed = null;
                Result = MbsipUtil.LoadFileIntoBytes(_FilePathOfFileToSend, out _FileBytesDeCompressed);
                // When LoadFileIntoBytes returns false, FileSizeDeCompressed stays "0" and nothing
                // is compressed.
                if (Result)
                {
                    // The size is taken before compression, so a 1024-byte file reports "1024"
                    // even when the bytes sent are compressed.
                    FileSizeDeCompressed = _FileBytesDeCompressed.Length.ToString();
                    MbsipUtil.CompressIfAboveLimit(_FileBytesDeCompressed, out _FileBytesCompressed, COMPRESS_LIMIT);
                    // remove decompressed
                    _FileBytesDeCompressed = null;
                }
            }
            catch (Exception exp)
            {
                Result = false;
                LoggerCS.Logs_Exception(exp.ToString());
            }


            return Result;
        }
    }
}
