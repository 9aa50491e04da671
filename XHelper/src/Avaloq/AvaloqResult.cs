/*
 * Mutable result passed back by the login and command methods. StatusCode carries 200, -1, -99 or
 * a numeric result type, and Message carries the text. ResultData holds raw bytes such as a
 * decoded matrix challenge, and RequiredChallengeType the credential type to send next. Every
 * property is a plain field-backed get/set with no checks.
 */
using System.Collections.Generic;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace XHelper.Avaloq
{
    public class AvaloqResult : IAvaloqResult
    {
        string _message;
        byte[] _resultData;
        int _statusCode;
        int _requiredChallengeType;
        private List<XFileListItem> _fileList;

        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
            }
        }

        public int RequiredChallengeType
        {
            get
            {
                return _requiredChallengeType;
            }
            set
            {
                _requiredChallengeType = value;
            }
        }

        public byte[] ResultData
        {
            get
            {
                return _resultData;
            }
            set
            {
                _resultData = value;
            }
        }

        public int StatusCode
        {
            get
            {
                return _statusCode;
            }
            set
            {
                _statusCode = value;
            }
        }

        public List<XFileListItem> FileList
        {
            get
            {
                return _fileList;
            }
            set
            {
                _fileList = value;
            }
        }
    }
}
