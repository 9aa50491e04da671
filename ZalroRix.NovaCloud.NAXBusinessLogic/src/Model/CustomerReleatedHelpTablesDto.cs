/*
 * Groups the customer fee, function, salutation, type and option entity lists into one object. The
 * lists are not created here, so each starts null.
 */
using System.Collections.Generic;
using ZalroRix.NovaCloud.NAXDatabase.Entities;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Model
{
    public class CustomerReleatedHelpTablesDto
    {
        public List<CustomerFee> Fees { get; set; }

        public List<CustomerFunction> Functions { get; set; }

        public List<CustomerSalutation> Salutations { get; set;  }

        public List<CustomerType> Types { get; set; }

        public List<CustomerOption> Options { get; set; }
    }
}
