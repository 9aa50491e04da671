/*
 * Describes migration output in two parts, contact and finance, each pairing a MandatorDTO upload
 * record with a CddfDTO link record.
 */
namespace Applications.DTO.Migration
{
    /// <summary>
    /// Internal, so only code in this assembly can use it, although every type it holds is public.
    /// </summary>
    internal class MigrationOutputDataDTO
    {
        public ContactMigrationDTO contact { get; set; }
        public FinanceDTO finance { get; set; }        
    }

    public class MandatorDTO
    {
        public int mandator_id { get; set; }
        public string status { get; set; }
        public int size { get; set; }
        public string uploaded_at { get; set; }
    }

    public class CddfDTO
    {
        public int mandator_id { get; set; }
        public string link { get; set; }
        public string customer_filledon { get; set; }
        public string admin_filledon { get; set; }
    }

    
    public class ContactMigrationDTO
    {
        public MandatorDTO mandator { get; set; }
        public CddfDTO cddf { get; set; }
    }

    /// <summary>
    /// Has the same shape as ContactMigrationDTO but is kept as its own type for the finance side.
    /// </summary>
    public class FinanceDTO
    {
        public MandatorDTO mandator { get; set; }
        public CddfDTO cddf { get; set; }
    }
}
