/*
 * Maps Guids back to integer ids for member types, salutations, fees and functions. Each map is
 * null until assigned.
 */
using System;
using System.Collections.Generic;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Model
{
    public class CustomerRelatedReverseLookupTables
    {
        public Dictionary<Guid, int> MemberTypeIdLookup { get; set; }

        public Dictionary<Guid, int> SalutationIdLookup { get; set; }

        public Dictionary<Guid, int> FeeIdLookup { get; set; }

        public Dictionary<Guid, int> FunctionIdLookup { get; set; }
    }
}
