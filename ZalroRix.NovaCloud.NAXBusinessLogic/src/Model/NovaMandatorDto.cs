using System;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Model
{
    /// <summary>
    /// Holds both the Guid and the integer id of the same mandator.
    /// </summary>
    public class NovaMandatorDto
    {
        public Guid PayMakerMandatorId { get; set; }

        public int PayMakerOldMandatorId { get; set; }
    }
}
