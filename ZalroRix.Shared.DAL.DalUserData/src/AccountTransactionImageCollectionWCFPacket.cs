/*
 * Wraps the collection in an EntitySpaces WCF packet so it can cross a data contract boundary.
 * Implicit conversions work both ways: packet to collection returns the held Collection, and
 * collection to packet builds a new packet around it.
 */
using EntitySpaces.Core;

using System.Runtime.Serialization;



namespace ZalroRix.Shared.DAL.DalUserData
{
	public partial class AccountTransactionImageCollection
	{ 
		[DataContract]
		[KnownType(typeof(AccountTransactionImage))]
		public class AccountTransactionImageCollectionWCFPacket : esCollectionWCFPacket<AccountTransactionImageCollection>
		{
			public static implicit operator AccountTransactionImageCollection(AccountTransactionImageCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator AccountTransactionImageCollectionWCFPacket(AccountTransactionImageCollection collection)
			{
				return new AccountTransactionImageCollectionWCFPacket { Collection = collection };
			}
		}
	}
}
