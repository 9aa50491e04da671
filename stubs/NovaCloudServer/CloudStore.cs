// Stand-in for the NovaCloud services: the state they keep while the stand-in runs (registrations, sessions and each
// mandator's synchronised objects), in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Sellaza.Welletro.Common.Service;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace NovaCloudServer
{
    /// <summary>A registered PayMaker installation and its technical user.</summary>
    internal class Installation
    {
        public RegistrationRequestDTO Request { get; set; }

        public string TechnicalUserId { get; set; }

        public Guid UserId { get; set; }

        public List<ServiceRegistrationInfoDTO> ServiceRegistrations { get; } = new List<ServiceRegistrationInfoDTO>();
    }

    /// <summary>One object of a mandator; Synchronized is false while the installation has not taken over a change.</summary>
    internal class StoredObject
    {
        public object Dto { get; set; }

        public DateTime ModifiedUtc { get; set; }

        public bool Synchronized { get; set; }
    }

    internal static class CloudStore
    {
        public static readonly object Lock = new object();

        /// <summary>Registration codes by licence key.</summary>
        public static readonly Dictionary<string, string> Codes = new Dictionary<string, string>();

        public static readonly List<Installation> Installations = new List<Installation>();

        public static readonly Dictionary<string, Installation> Sessions = new Dictionary<string, Installation>();

        private static readonly Dictionary<Tuple<Guid, ObjectType>, Dictionary<Guid, StoredObject>> Objects =
            new Dictionary<Tuple<Guid, ObjectType>, Dictionary<Guid, StoredObject>>();

        /// <summary>The objects of one kind (a table) of a mandator, keyed by their id.</summary>
        public static Dictionary<Guid, StoredObject> Table(Guid mandatorId, ObjectType kind)
        {
            var key = Tuple.Create(mandatorId, kind);
            if (!Objects.TryGetValue(key, out var table))
            {
                Objects[key] = table = new Dictionary<Guid, StoredObject>();
            }

            return table;
        }

        /// <summary>The installation whose login token the request carries in its TokenId header.</summary>
        public static Installation Caller()
        {
            var headers = OperationContext.Current.IncomingMessageHeaders;
            int index = headers.FindHeader("TokenId", "http://www.service-header.example");
            string token = index >= 0 ? headers.GetHeader<string>(index) : null;
            if (token == null || !Sessions.TryGetValue(token, out var installation) || !Installations.Contains(installation))
            {
                throw new FaultException("Not logged in: unknown or missing token");
            }

            return installation;
        }

        public static bool SamePassword(string encrypted, string other, bool otherEncrypted)
        {
            try
            {
                return Cryptographer.Default.Decrypt(encrypted) == (otherEncrypted ? Cryptographer.Default.Decrypt(other) : other);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string NewCode()
        {
            var random = new Random();
            return new string(Enumerable.Range(0, 8).Select(i => "ABCDEFGHJKLMNPQRSTUVWXYZ23456789"[random.Next(32)]).ToArray());
        }
    }
}
