/*
 * Carries a container's identification, creation time, optional schema and error list. Clone
 * copies the identification through its own Clone and rebuilds the error list element by element.
 */
using System;
using System.Collections.Generic;
using Sellaza.Welletro.Common.Constants;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class ContainerDocument
    {
        public ContainerIdentification ContainerId { get; set; }
        public DateTime CreatedAt { get; set; }
        public SchemaContainer? Schema { get; set; }
        public List<Error> ErrorList { get; set; }

        public ContainerDocument()
        {
            ErrorList = new List<Error>();
        }

        public ContainerDocument Clone()
        {
            ContainerDocument containerDocument = new ContainerDocument()
            {
                ContainerId = ContainerId?.Clone(),
                CreatedAt = CreatedAt,
                Schema = Schema
            };

            // When ErrorList is null, the copy keeps the empty list its constructor created, so a
            // clone never has a null ErrorList. Each error is cloned into a new list, so adding to
            // or removing from the copy's list leaves the original unchanged.
            if (ErrorList != null)
            {
                containerDocument.ErrorList = new List<Error>();
                ErrorList
                    .ForEach(x =>
                    {
                        containerDocument.ErrorList.Add(x.Clone());
                    });
            }

            return containerDocument;
        }
    }
}
