/*
 * Property bag for one DocumentBesr record: a nullable DSN key, a DSN_DOCUMENT number, doubles,
 * shorts and text fields, with no logic of its own.
 */
using System.Data.Linq.Mapping;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SELLAZA.DataMigration.DB;
namespace SELLAZA.DataMigration.Entities
{
	class DocumentBesr : AccessDbEntityBase<DocumentBesr>, IAccessDbEntity
	{
		public DocumentBesr()
		{
		}

		[Key]
		public int? DSN { get; set; }
		
		public string DSTAMP
		{
			get;
			set;
		}
		
		public string TSTAMP
		{
			get;
			set;
		}
		
		/// <summary>
		/// NEU, DSN_DOCUMENT and the double and short members are value types, so they read false
		/// or 0 until set, and an unset value looks like a real zero.
		/// </summary>
		public bool NEU
		{
			get;
			set;
		}
		
		public int DSN_DOCUMENT
		{
			get;
			set;
		}
		
		public double FIBUKONTO
		{
			get;
			set;
		}
		
		public double TOTAL
		{
			get;
			set;
		}
		
		public string TRX
		{
			get;
			set;
		}
		
		public string TN
		{
			get;
			set;
		}
		
		public string REF
		{
			get;
			set;
		}
		
		public string AUFTRAG
		{
			get;
			set;
		}
		
		public string BUCHUNG
		{
			get;
			set;
		}
		
		public string VALUTA
		{
			get;
			set;
		}
		
		public short REJECT
		{
			get;
			set;
		}
		
		public short STATUS
		{
			get;
			set;
		}
	}
}
