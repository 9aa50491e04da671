/*
 * Holds one MemberTypeSTVLink row that pairs a nullable DSN_Member with a nullable
 * DSN_MemberTypeSTV, plus Eintritt and Austritt strings of at most 8 characters.
 */
using System;
using System.Data.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SELLAZA.DataMigration.DB;
namespace SELLAZA.DataMigration.Entities
{
	[System.ComponentModel.DataAnnotations.Schema.Table("MemberTypeSTVLink")]
	public class MemberTypeSTVLink : AccessDbEntityBase<MemberTypeSTVLink>, IAccessDbEntity
	{
		public MemberTypeSTVLink()
		{
			Id = new Guid();
		}

		[Key]
		public int? DSN
		{
			get;
			set;
		}
		
		[NotMapped]
		public Guid Id { get; set; }

		/// <summary>
		/// Both link ids are int?, so a row can be built with either side still null.
		/// </summary>
		[Column("DSN_Member")]
		public int? DSN_Member
		{
			get;
			set;
		}
		
		[Column("DSN_MemberTypeSTV")]
		public int? DSN_MemberTypeSTV
		{
			get;
			set;
		}
		
		[Column("EINTRITT")]
		[MinLength(0)]
		[MaxLength(8)]
		public string Eintritt
		{
			get;
			set;
		}
		
		[Column("AUSTRITT")]
		[MinLength(0)]
		[MaxLength(8)]
		public string Austritt
		{
			get;
			set;
		}
	}
}
