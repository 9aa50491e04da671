/*
 * Four maps from integer ids to Guids, for member types, salutations, fees and functions. None is
 * created here, so each starts null.
 */
using System;
using System.Collections.Generic;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Model
{
    public class CustomerRelatedLookupTables
    {
        public Dictionary<int, Guid> MemberTypeIdLookup { get; set; }

        public Dictionary<int, Guid> SalutationIdLookup { get; set; }

        public Dictionary<int, Guid> FeeIdLookup { get; set; }

        public Dictionary<int, Guid> FunctionIdLookup { get; set; }
    }
}
