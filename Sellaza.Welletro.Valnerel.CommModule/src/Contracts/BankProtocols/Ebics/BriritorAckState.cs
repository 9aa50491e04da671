/*
 * Builds an XML status document of received and expected sequence counts taken at two points: pre
 * values from the constructor and post values from SetPastValues. GetXmlInfo writes an Expected
 * element that repeats the pre expected count. It then writes States with a Pre and a Post child,
 * each holding one Sequence with the counts and, when known, the detection time. Without a prior
 * SetPastValues call, Post shows zeros and no detected attribute.
 */
using System;
using System.Xml.Linq;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Ebics
{
    public class BriritorAckState
    {
        private int preReceived;
        private int preExpected;
        private DateTime? preSince;
        private int postReceived;
        private int postExpected;
        private DateTime? postSince;

        public BriritorAckState(int preReceived, int preExprected, DateTime? preSince)
        {
            this.preReceived = preReceived;
            this.preExpected = preExprected;
            this.preSince = preSince;
        }

        public void SetPastValues(int postReceived, int postExprected, DateTime? postSince)
        {
            this.postReceived = postReceived;
            this.postExpected = postExprected;
            this.postSince = postSince;
        }

        public string GetXmlInfo()
        {
            XElement preSequence = new XElement("Sequence");
            // Counts are padded to at least five digits: 42 becomes "00042", while 123456 keeps
            // all six digits.
            preSequence.Add(new XAttribute("received", preReceived.ToString("00000")));
            preSequence.Add(new XAttribute("expected", preExpected.ToString("00000")));
            if (preSince.HasValue)
            {
                // The "o" format gives a round-trip ISO 8601 timestamp. The attribute is left out
                // entirely when no time is known.
                preSequence.Add(new XAttribute("detected", preSince.Value.ToString("o")));
            }
            XElement pre = new XElement("Pre", preSequence);

            XElement postSequence = new XElement("Sequence");
            postSequence.Add(new XAttribute("received", postReceived.ToString("00000")));
            postSequence.Add(new XAttribute("expected", postExpected.ToString("00000")));
            if (postSince.HasValue)
            {
                postSequence.Add(new XAttribute("detected", postSince.Value.ToString("o")));
            }
            XElement post = new XElement("Post", postSequence);

            XElement root = new XElement("SequenceDoc",
                new XElement("Expected",
                    new XElement("Sequence", new XAttribute("value", preExpected.ToString("00000")))),
                new XElement("States", pre, post));

            return new XDocument(new XDeclaration("1.0", "UTF-8", "yes"), root).ToString();
        }
    }
}
