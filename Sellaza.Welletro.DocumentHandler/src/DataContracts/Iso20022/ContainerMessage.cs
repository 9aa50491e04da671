/*
 * Holds a document's bytes with a hash value, the name of the hash algorithm and an error list.
 * Clone shares both byte arrays with the original but builds a new list of cloned errors.
 */
using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class ContainerMessage
    {
        public byte[] HashValue { get; set; }
        public string HashAlgorithm { get; set; }
        public byte[] Document { get; set; }
        public List<Error> ErrorList { get; set; }

        public ContainerMessage()
        {
            ErrorList = new List<Error>();
        }

        public ContainerMessage Clone()
        {
            ContainerMessage containerMessage = new ContainerMessage();
            containerMessage.HashValue = HashValue;
            containerMessage.HashAlgorithm = HashAlgorithm;
            containerMessage.Document = Document;

            // A null ErrorList leaves the copy with the empty list made by its constructor, so the
            // copy's list is never null.
            if (ErrorList != null)
            {
                containerMessage.ErrorList = new List<Error>();
                ErrorList
                    .ForEach(x =>
                    {
                        containerMessage.ErrorList.Add(x.Clone());
                    });
            }

            return containerMessage;
        }
    }
}
