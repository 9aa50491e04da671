/*
 * Holds one DocumentMaster record, the widest of these document classes. It has a nullable DSN
 * key, plain int links such as DSN_MEMBER, DSN_OrderChannel and DSN_ESRConfig, and the optional
 * links DSN_CustomerTitle and DSN_Periode. Most of its other members are strings, and the class
 * has no logic; it only carries values.
 */
using System.Data.Linq.Mapping;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SELLAZA.DataMigration.DB;
namespace SELLAZA.DataMigration.Entities
{
	class DocumentMaster : AccessDbEntityBase<DocumentMaster>, IAccessDbEntity
	{
		public DocumentMaster()
		{
		}

		[Key]
		public int? DSN { get; set; }
		
		/// <summary>
		/// DSN_MEMBER, DSN_OrderChannel and DSN_ESRConfig are plain ints, so an unset one reads 0
		/// rather than null.
		/// </summary>
		public int DSN_MEMBER
		{
			get;
			set;
		}
		
		public int DSN_OrderChannel
		{
			get;
			set;
		}
		
		public int DSN_ESRConfig
		{
			get;
			set;
		}
		
		public double RECHNUNG
		{
			get;
			set;
		}
		
		public double TOTAL
		{
			get;
			set;
		}
		
		public string BESTELLT
		{
			get;
			set;
		}
		
		public string ORDERNR
		{
			get;
			set;
		}
		
		public string ERSTELLT
		{
			get;
			set;
		}
		
		public string GEDRUCKT
		{
			get;
			set;
		}
		
		public string BEZAHLT
		{
			get;
			set;
		}
		
		/// <summary>
		/// MAHNUNG1 to MAHNUNG3, like the other text members, are strings and stay null until
		/// assigned.
		/// </summary>
		public string MAHNUNG1
		{
			get;
			set;
		}
		
		public string MAHNUNG2
		{
			get;
			set;
		}
		
		public string MAHNUNG3
		{
			get;
			set;
		}
		
		public string LIEFERUNG
		{
			get;
			set;
		}
		
		public string ORTDATUM
		{
			get;
			set;
		}
		
		/// <summary>
		/// DSN_CustomerTitle is int?, so it can be null, and its type matches the int? of
		/// CustomerTitle.DSN.
		/// </summary>
		public int? DSN_CustomerTitle
		{
			get;
			set;
		}
		
		/// <summary>
		/// EMPFANGERV through EMPFANGER6 are separate string members, not a list, so each one has
		/// to be read and written by name.
		/// </summary>
		public string EMPFANGERV
		{
			get;
			set;
		}
		
		public string EMPFANGERN
		{
			get;
			set;
		}
		
		public string EMPFANGERZ
		{
			get;
			set;
		}
		
		public string EMPFANGER2
		{
			get;
			set;
		}
		
		public string EMPFANGER3
		{
			get;
			set;
		}
		
		public string EMPFANGER4
		{
			get;
			set;
		}
		
		public string EMPFANGER5
		{
			get;
			set;
		}
		
		public string EMPFANGER6
		{
			get;
			set;
		}
		
		public string TITEL
		{
			get;
			set;
		}
		
		public string ANREDE
		{
			get;
			set;
		}
		
		public short FAELLIG
		{
			get;
			set;
		}
		
		public string DEBITOR
		{
			get;
			set;
		}
		
		public string FIBU
		{
			get;
			set;
		}
		
		public int BUCHUNG
		{
			get;
			set;
		}
		
		public short SPRACHE
		{
			get;
			set;
		}
		
		public short LASTDOK
		{
			get;
			set;
		}
		
		public short EMPPROFDR
		{
			get;
			set;
		}
		
		public string EMPKONTAKT
		{
			get;
			set;
		}
		
		public string EMPPLZ
		{
			get;
			set;
		}
		
		public string EMPLAND
		{
			get;
			set;
		}
		
		public string OFFERTE
		{
			get;
			set;
		}
		
		public string KONFIRM
		{
			get;
			set;
		}
		
		public string LIEFER
		{
			get;
			set;
		}
		
		public string OFF_SB
		{
			get;
			set;
		}
		
		public string CON_SB
		{
			get;
			set;
		}
		
		public string FAK_SB
		{
			get;
			set;
		}
		
		public string LIE_SB
		{
			get;
			set;
		}
		
		public string MA1_SB
		{
			get;
			set;
		}
		
		public string MA2_SB
		{
			get;
			set;
		}
		
		public string MA3_SB
		{
			get;
			set;
		}

		/// <summary>
		/// DSN_Periode and STORNOBUCHUNG are the other nullable ints; STORNOBUCHUNG is int? here,
		/// while BUCHUNG is a plain int.
		/// </summary>
		public int? DSN_Periode
		{
			get;
			set;
		}
		
		public string STORNODATUM
		{
			get;
			set;
		}
		
		public int? STORNOBUCHUNG
		{
			get;
			set;
		}
		
		public string EMAILDATE
		{
			get;
			set;
		}
	}
}
