/*
 * Holds one DocumentMahn record: a nullable DSN key, a DSN_Document number, a short STUFE, text
 * and a double BETRAG.
 */
using System.Data.Linq.Mapping;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SELLAZA.DataMigration.DB;
namespace SELLAZA.DataMigration.Entities
{
	class DocumentMahn : AccessDbEntityBase<DocumentMahn>, IAccessDbEntity
	{
		public DocumentMahn()
		{
		}

		[Key]
		public int? DSN { get; set; }
		
		/// <summary>
		/// Spelled DSN_Document here, unlike DSN_DOCUMENT in the other document classes.
		/// </summary>
		public int DSN_Document
		{
			get;
			set;
		}
		
		public short STUFE
		{
			get;
			set;
		}
		
		public string MAHNTEXT
		{
			get;
			set;
		}
		
		public double BETRAG
		{
			get;
			set;
		}
	}
}
