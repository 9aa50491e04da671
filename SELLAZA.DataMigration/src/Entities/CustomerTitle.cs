/*
 * Plain data holder for one CustomerTitle row, keyed by a nullable int DSN; each instance also
 * gets its own random Guid Id when it is built.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SELLAZA.DataMigration.DB;
namespace SELLAZA.DataMigration.Entities
{
	public class CustomerTitle : AccessDbEntityBase<CustomerTitle>, IAccessDbEntity
	{
		public CustomerTitle()
		{
			// Guid.NewGuid gives each new object a distinct Id, even before DSN is known.
			Id = Guid.NewGuid();
		}
		
		[Key]
		public int? DSN
		{
			get;
			set;
		}
		
		public string CODE
		{
			get;
			set;
		}
		
		public string ANREDE
		{
			get;
			set;
		}
		
		public short ZUSATZ
		{
			get;
			set;
		}
		
		public string ADRESSE
		{
			get;
			set;
		}
		
		public short SPRACHE
		{
			get;
			set;
		}
		
		public Guid Id { get; set; }
	}
}
