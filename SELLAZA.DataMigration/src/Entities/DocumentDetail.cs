/*
 * Holds one DocumentDetail record: a nullable DSN key, the DSN_DOCUMENT number, an optional
 * DSN_ARTIKEL, and quantity, amount and rate fields stored as doubles.
 */
using System.Data.Linq.Mapping;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SELLAZA.DataMigration.DB;
namespace SELLAZA.DataMigration.Entities
{
	class DocumentDetail : AccessDbEntityBase<DocumentDetail>, IAccessDbEntity
	{
		public DocumentDetail()
		{
		}

		[Key]
		public int? DSN { get; set; }
		
		public int DSN_DOCUMENT
		{
			get;
			set;
		}
		
		/// <summary>
		/// DSN_ARTIKEL is int?, so a row without one stays null, unlike DSN_DOCUMENT, which reads 0
		/// when unset.
		/// </summary>
		public int? DSN_ARTIKEL
		{
			get;
			set;
		}
		
		public short POSTEN
		{
			get;
			set;
		}
		
		public string TEXT
		{
			get;
			set;
		}
		
		public double BETRAG
		{
			get;
			set;
		}
		
		public string ERFOLG
		{
			get;
			set;
		}
		
		public string FIBU
		{
			get;
			set;
		}
		
		/// <summary>
		/// BUCHUNG is an int here, while DocumentBesr keeps a member of the same name as a string.
		/// </summary>
		public int BUCHUNG
		{
			get;
			set;
		}
		
		public double ANZAHL
		{
			get;
			set;
		}
		
		public double ANZAHLSTAT
		{
			get;
			set;
		}
		
		public string EINHEIT
		{
			get;
			set;
		}
		
		public double EINBETRAG
		{
			get;
			set;
		}
		
		public string MWSTCODE
		{
			get;
			set;
		}
		
		public double MWSTSATZ
		{
			get;
			set;
		}
		
		public double MWSTBETR
		{
			get;
			set;
		}
		
		public string VERSION
		{
			get;
			set;
		}
		
		public string SERIENR
		{
			get;
			set;
		}
		
		public string KSTCODE
		{
			get;
			set;
		}
		
		public string SOFTLOCKID
		{
			get;
			set;
		}
	}
}
