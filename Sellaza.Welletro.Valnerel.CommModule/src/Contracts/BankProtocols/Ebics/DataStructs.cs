/*
 * Holds the data structures used around EBICS exchanges. EbicsXml pairs an XML string with an AES
 * transaction key object. DisplayRespDetRc is a value type bundling segment details of a response
 * (transaction id, size, segment position, last-segment flag, return text) with a parsed
 * acknowledgement. BriritorAck does all its work in its constructor: it parses an acknowledgement
 * text into header fields and tagged fields, and then exposes them through read-only properties.
 * Malformed text raises an exception during construction, so an existing instance always went
 * through the full check.
 */
using System;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.Crypto;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Ebics
{
    /// <summary>
    /// Pairs an XML string with a TransactionKeyAES object; neither is checked or tied to the other
    /// here.
    /// </summary>
    public class EbicsXml
    {
        public string Xml { get; set; }
        public TransactionKeyAES TransactionKey { get; set; }
    }

    /// <summary>
    /// Copying this struct copies all seven fields. Ack is a class reference, so the copies share
    /// one BriritorAck instance.
    /// </summary>
    internal struct DisplayRespDetRc
    {
        public string TransactionId;
        public int Datasize;
        public int SegmentNumber;
        public int NumSegments;
        public bool IsLastSegment;
        public string ReturnString;
        public BriritorAck Ack;

        public DisplayRespDetRc(string transactionId, int datasize, int segmentNumber, int numSegments, bool isLastSegment, string returnString, BriritorAck ack)
        {
            this.TransactionId = transactionId;
            this.Datasize = datasize;
            this.SegmentNumber = segmentNumber;
            this.NumSegments = numSegments;
            this.IsLastSegment = isLastSegment;
            this.ReturnString = returnString;
            this.Ack = ack;
        }
    }

    /// <summary>
    /// Every parsed value is kept as a string, with no number or date conversion. For example,
    /// TotalbetragString and AnzRecords stay text exactly as they appear in the file.
    /// </summary>
    public class BriritorAck
    {
        public string Sender { get { return sender; } }
        public string SeqNumber { get { return seqNumber; } }
        public string Format { get { return format; } }
        public string Priority { get { return priority; } }
        public string Receiver { get { return receiver; } }
        public string DatumZeit { get { return datumZeit; } }
        public string Id { get { return id; } }
        public string BriritorConstString { get { return briritorConstString; } }
        public string RefNr { get { return refNr; } }
        public string MsgConfirm { get { return msgConfirm; } }
        public string AnzRecords { get { return anzRecords; } }
        public string AbsenderId { get { return absenderId; } }
        public string RecordNr { get { return recordNr; } }
        public string TransaktionsArt { get { return transaktionsArt; } }
        public string TotalbetragString { get { return totalbetragString; } }
        public string ErrorCode { get { return errorCode; } }

        private readonly string data;
        private readonly string sender;
        private readonly string seqNumber;
        private readonly string format;
        private readonly string receiver;
        private readonly string priority;
        private readonly string datumZeit;
        private readonly string id;
        private readonly string briritorConstString;
        private readonly string refNr;
        private readonly string msgConfirm;
        private readonly string anzRecords;
        private readonly string absenderId;
        private readonly string recordNr;
        private readonly string transaktionsArt;
        private readonly string totalbetragString;
        private readonly string errorCode;

        /// <summary>
        /// Any structural error throws System.Exception carrying an "Invalid ACK File" message. If
        /// fewer than ten non-empty lines follow the header, indexing fails with
        /// IndexOutOfRangeException before those checks are reached.
        /// </summary>
        public BriritorAck(string data)
        {
            this.data = data;

            // look for beginning of data 
            var idx = data.IndexOf((char)1);
            // Everything before the first SOH character, code 1, is ignored; text without one is
            // rejected.
            if (idx < 0) throw new Exception("Invalid ACK File (Missing <SOH>)");

            // Process header and trailer lines
            var headersTrailers = data.Substring(idx + 3 /* Index length*/).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            idx = headersTrailers[0].IndexOf(' ');
            if (idx < 0) throw new Exception("Invalid ACK File (Delimiter in 1st header line.)");
            sender = headersTrailers[0].Substring(0, idx);
            seqNumber = headersTrailers[0].Substring(idx + 1);

            // Everything after the first space, including any further spaces, becomes the
            // priority.
            idx = headersTrailers[1].IndexOf(' ');
            if (idx < 0) throw new Exception("Invalid ACK File (Delimiter in 2nd header line.)");
            format = headersTrailers[1].Substring(0, idx);
            priority = headersTrailers[1].Substring(idx + 1);
            receiver = headersTrailers[2];
            datumZeit = headersTrailers[3];
            

            //  Message ID
            if (headersTrailers[4].Length < 4 || headersTrailers[4].Substring(0, 4) != ":20:") throw new Exception("Invalid ACK File (Tag :20: line)");
            // Each tagged line has to be at least four characters long and begin with the exact
            // tag; the value is the rest of the line. For example, ":20:MSG7" yields "MSG7".
            id = headersTrailers[4].Substring(4);

            // Message Type
            if (headersTrailers[5].Length < 4 || headersTrailers[5].Substring(0, 4) != ":12:") throw new Exception("Invalid ACK File (Tag :12: line)");
            briritorConstString = headersTrailers[5].Substring(4);

            // Ref
            if (headersTrailers[6].Length < 4 || headersTrailers[6].Substring(0, 4) != ":2A:") throw new Exception("Invalid ACK File (Tag :2A: line)");
            refNr = headersTrailers[6].Substring(4);

            // MsgConfirm
            if (headersTrailers[8].Length < 4 || headersTrailers[8].Substring(0, 4) != ":7A:") throw new Exception("Invalid ACK File (Tag :7A: line)");
            msgConfirm = headersTrailers[8].Substring(4);

            if (headersTrailers[7].Length < 4 || headersTrailers[7].Substring(0, 4) != ":21:") throw new Exception("Invalid ACK File (Tag :21: line)");
            if (headersTrailers[9].Length < 4 || headersTrailers[9].Substring(0, 4) != ":79:") throw new Exception("Invalid ACK File (Tag :79: line)");

            // Only the exact, case-sensitive value "ACK" counts as positive. Anything else,
            // including an empty value, takes the NACK branch.
            if (msgConfirm == "ACK")
            {
                //   ACK: anzRecords, totalbetragString
                anzRecords = headersTrailers[7].Substring(4);
                // Fields that do not apply are set to string.Empty rather than null, in both
                // branches.
                absenderId = string.Empty;
                recordNr = string.Empty;
                transaktionsArt = string.Empty;
                totalbetragString = headersTrailers[9].Substring(4);
                errorCode = string.Empty;
            }
            else
            {
                //   NACK: absenderId, recordNr, transaktionsArt, errorCode
                if (headersTrailers[7].Length < 14) throw new Exception("Invalid ACK File (Tag :21: line)");
                anzRecords = string.Empty;
                // Fields are fixed-width: ":21:1234500007XY" yields absenderId "12345", recordNr
                // "00007" and transaktionsArt "XY".
                absenderId = headersTrailers[7].Substring(4, 5);
                recordNr = headersTrailers[7].Substring(9, 5);
                transaktionsArt = headersTrailers[7].Substring(14);
                totalbetragString = string.Empty;
                errorCode = headersTrailers[9].Substring(4);
            }
        }
    }
}
