/*
 * Holds one DocumentText record: a nullable DSN key, the DSN_DOCUMENT number, short TYPE and INDEX
 * values and the TEXT string, with no logic.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SELLAZA.DataMigration.DB;
namespace SELLAZA.DataMigration.Entities
{
	public class DocumentText : AccessDbEntityBase<DocumentText>, IAccessDbEntity
	{
		[Key]
		public int? DSN
		{
			get;
			set;
		}
		
		public int DSN_DOCUMENT
		{
			get;
			set;
		}
		
		public short TYPE
		{
			get;
			set;
		}
		
		public short INDEX
		{
			get;
			set;
		}
		
		public string TEXT
		{
			get;
			set;
		}
	}
}
