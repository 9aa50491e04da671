/*
 * Holds account rows, loaded with dynamic SQL through DalDBManager's retry wrapper. Its static
 * helper sums account balances per currency for one mandator. It reuses
 * VWAccount.GetFilteredCollection, so the totals follow the same filters and modifier-key state as
 * the account list. A nested packet type converts the collection to and from its WCF form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Collections;
using System.Runtime.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Xml.Serialization;
using EntitySpaces.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;


namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable, XmlType("VWAccountCollection"), CollectionDataContract, DebuggerDisplay("Count = {Count}")]
    public class VWAccountCollection : esVWAccountCollection, IEnumerable<VWAccount>
    {
   		#region Contructors

        public VWAccountCollection()
        {
        }

        public VWAccountCollection(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
		}

        public VWAccountCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        #endregion Contructors



        #region LoadAll

        /// <summary>
        /// Unlike the other collections, this one passes esSqlAccessType.DynamicSQL to the retry
        /// helper along with the base method.
        /// </summary>
        public override bool LoadAll()
        {
            DalDBManager.LoadMethodWithSqlAccessType loadAll = base.LoadAll;

            return DalDBManager.LoadAllWithRetry(this, esSqlAccessType.DynamicSQL, loadAll);
        }


        #endregion LoadAll


        /// <summary>
        /// Returns an empty dictionary when the mandator id is zero or less, or when no accounts
        /// are found. Accounts with a blank currency or a null balance are skipped. Currency codes
        /// are trimmed, so padded and unpadded codes are added together, but keys stay case
        /// sensitive. Example: EUR 100, "EUR " 50 and USD 20 give EUR 150 and USD 20.
        /// </summary>
        public static Dictionary<string, double> GetTotalbalanceByCurrencyDictionary(int mandatorId)
        {
            Dictionary<string, double> ret = new Dictionary<string, double>();

            if (mandatorId > 0)
            {
                VWAccountCollection tmpColl = VWAccount.GetFilteredCollection(mandatorId);
                if (tmpColl != null && tmpColl.Count > 0)
                {
                    foreach (VWAccount account in tmpColl)
                    {
                        if (!string.IsNullOrWhiteSpace(account.Currency))
                        {
                            if (account.Balance != null)
                            {
                                string currency = account.Currency.Trim();

                                // Starts from this account's balance, adds any total already
                                // stored for the currency, then writes the sum back under that
                                // key.
                                double runningSum = account.Balance.Value;

                                double previousValue;
                                if (ret.TryGetValue(currency, out previousValue))
                                {
                                    runningSum += previousValue;
                                }

                                ret[currency] = runningSum;
                            }
                        }
                    }
                }
            }

            return ret;
        }

        #region Implicit stuff

        public static implicit operator VWAccountCollectionProxyStub(VWAccountCollection coll)
        {
            return new VWAccountCollectionProxyStub(coll);
        }
        #endregion Implicit stuff
       
        #region WCF Packet
        /// <summary>
        /// The packet's implicit conversions let the collection cross a WCF boundary. The
        /// collection itself travels in the Collection property.
        /// </summary>
        [DataContract, KnownType(typeof(VWAccount))]
        public class VWAccountCollectionWCFPacket : esCollectionWCFPacket<VWAccountCollection>
        {
            public static implicit operator VWAccountCollection(VWAccountCollection.VWAccountCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator VWAccountCollection.VWAccountCollectionWCFPacket(VWAccountCollection collection)
            {
                return new VWAccountCollection.VWAccountCollectionWCFPacket { Collection = collection };
            }
        }
        #endregion WCF Packet
    }
}
