/*
 * Holds one signature entry made of three strings: an Id, a disposer name and a disposer number.
 * Clone copies the three into a new instance.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class MbsSynopsisSignatureInfo
    {
        public string Id { get; set; }
        public string DisposerName { get; set; }
        public string DisposerNumber { get; set; }

        public MbsSynopsisSignatureInfo Clone()
        {
            return new MbsSynopsisSignatureInfo()
            {
                Id = Id,
                DisposerName = DisposerName,
                DisposerNumber = DisposerNumber
            };
        }
    }
}
