/*
 * Records the state of one order: a data digest, a display file, availability flags, the data
 * size, the signers and the errors. Clone builds a new state, cloning the digest, each signer and
 * each error item by item, and copies the flags and size directly.
 */
using System;
using System.Collections.Generic;
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Ebics {



    #region OrderState

    [Serializable]
    public class OrderState
    {
        public DataDigestType DataDigest { get; set; }

        public Byte[] DisplayFile { get; set; }

        public bool OrderDataAvailable { get; set; }

        public int OrderDataSize { get; set; }

        public bool OrderDetailsAvailable { get; set; }

        public List<SignerInfoType> SignerInfo { get; set; }

        public List<Error> ErrorList { get; set; }

        /// <summary>
        /// ErrorList starts as an empty list so callers can add errors without a null check;
        /// SignerInfo starts as null.
        /// </summary>
        public OrderState()
        {
            ErrorList = new List<Error>();
        }

        public OrderState Clone()
        {
            var result = new OrderState();
            if (DataDigest != null)
            {
                result.DataDigest = DataDigest.Clone();

            }

            result.OrderDataAvailable = OrderDataAvailable;
            result.OrderDataSize = OrderDataSize;
            result.OrderDetailsAvailable = OrderDetailsAvailable;
            if (SignerInfo != null)
            {
                result.SignerInfo = new List<SignerInfoType>();
                SignerInfo.ForEach(x => result.SignerInfo.Add(x.Clone()));
            }
            // When HasData does not report content, the copy keeps the empty ErrorList made by its
            // own constructor rather than null.
            if (ErrorList.HasData())
            {
                result.ErrorList = new List<Error>();
                ErrorList.ForEach(x => result.ErrorList.Add(x.Clone()));
            }
            

            return result;
        }

    }

    #endregion

}
