/*
 * Holds one MemberTypeSTV row, mapped through DataAnnotations attributes to the MemberTypeSTV
 * table, with upper-case column names and length limits on the strings.
 */
using System;
using System.Data.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SELLAZA.DataMigration.DB;
namespace SELLAZA.DataMigration.Entities
{
	[System.ComponentModel.DataAnnotations.Schema.Table("MemberTypeSTV")]
	public class MemberTypeSTV : AccessDbEntityBase<MemberTypeSTV>, IAccessDbEntity
	{
		public MemberTypeSTV()
		{
			Id = new Guid();
		}

		[Key]
		public int? DSN
		{
			get;
			set;
		}
		
		/// <summary>
		/// [NotMapped] keeps Id out of the column mapping for any mapper that honours the
		/// DataAnnotations schema attributes.
		/// </summary>
		[NotMapped]
		public Guid Id { get; set; }

		/// <summary>
		/// MaxLength caps the string at 50 characters when DataAnnotations validation runs;
		/// MinLength(0) lets an empty string pass.
		/// </summary>
		[Column("KATEGORIE")]
		[MinLength(0)]
		[MaxLength(50)]
		public string Kategorie
		{
			get;
			set;
		}
		
		[Column("ZUSATZ")]
		[MinLength(0)]
		[MaxLength(50)]
		public string Zusatz
		{
			get;
			set;
		}
		
		[Column("RIEGE")]
		[MinLength(0)]
		[MaxLength(50)]
		public string Riege
		{
			get;
			set;
		}
		
		[Column("BEITRAG")]
		[MinLength(0)]
		public double? Beitrag
		{
			get;
			set;
		}
		
		[Column("KONTO")]
		[MinLength(0)]
		[MaxLength(11)]
		public string Konto
		{
			get;
			set;
		}
		
		[Column("KSTCODE")]
		[MinLength(0)]
		[MaxLength(6)]
		public string Kstcode
		{
			get;
			set;
		}
	}
}
