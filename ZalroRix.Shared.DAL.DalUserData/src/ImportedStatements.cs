/*
 * Pairs one imported statement with the id and number of its file.
 */
using EntitySpaces.Core;
using System;

namespace ZalroRix.Shared.DAL.DalUserData
{
	public class ImportedStatements
	{
		public EsrStatement EsrStatement { get; set; }
		public Guid FileId { get; set; }
		public int FileNumber { get; set; }
	}
}
