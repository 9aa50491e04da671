// Example host of the VALNEREL stack (not a part of the product). The stack is a library its host creates: this program does
// the host's part as the engine would, with XHelper's XHelperManager, the EntityProvider over a SQLite file made from Valnerel.Data's
// schema, and Valnerel.Implementation's services, and prints what each job gives. Usage: ValnerelHost.exe [data folder, else <temp>/ValnerelHost]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Data.SQLite;
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.SystemAccess.Service.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.Data;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.EntityProvider.Providers;
using Sellaza.Welletro.Valnerel.Implementation.ProcessLogic;
using XHelper;
using XHelper.ServiceContracts;

namespace ValnerelHost
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string folder = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "ValnerelHost"));
            Directory.CreateDirectory(folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            Host.CreateDatabase(Path.Combine(folder, "Valnerel.sqlite"));
            Run(new Host(folder)).Wait();
        }

        private static async Task Run(Host host)
        {
            var admin = new ValnerelAdminImpl(host);
            var comm = new ValnerelCommImpl(host);
            var intra = new ValnerelIntraImpl(host);

            Console.WriteLine("Protocols: " + string.Join(", ", (await admin.GetProtocolList()).List.Select(p => p.Name)));
            var methods = (await admin.GetAuthenticationMethodList()).List;
            Console.WriteLine("Authentication methods: " + string.Join(", ", methods.Select(m => m.Name)));

            var proxy = new ProxyDTO { Id = Guid.NewGuid(), Name = "Proxy " + DateTime.Now.ToString("yyyyMMdd-HHmmss"), Host = "proxy.example.local", Port = 3128 };
            await admin.SaveProxy(proxy);
            var stored = await admin.GetProxyByName(proxy.Name);
            Console.WriteLine($"Proxy saved and read back: {stored.Name} {stored.Host}:{stored.Port} ({(await admin.GetProxyList("", 0, 100)).List.Count} proxies stored)");

            var contract = new ContractDetailDTO { Id = Guid.NewGuid(), Number = "12345678", Description = "Example", Type = ContractTypeDTO.Ebics,
                                                   AuthMethod = methods.First(m => m.Type == AuthModeDTO.UserPasswordCertPin),
                                                   BankId = "700", BankName = "Example Bank", BankOrt = "Zürich", LastConnection = DateTime.Now };
            try
            {
                await admin.SaveContract(contract, false);
                Console.WriteLine("Contract saved: " + contract.Number);
            }
            catch (Exception e)
            {
                Console.WriteLine("Contract save: " + e.Message);
            }

            Console.WriteLine($"Batches: {(await comm.GetBatchLogList("", 0, 100)).List.Count}, pending for the contract: {(await intra.GetPendingBatchLogList(contract.Id)).List.Count}");

            // A batch of the contract, in which a job (on its own thread, as in the CommModule's worker) asks the user through
            // the CommModule's DialogManager and waits; the user's answer comes back through SaveUserInput.
            try
            {
                Guid batchId;
                using (var provider = host.GetEntityProvider())
                {
                    var entity = provider.BatchLogProvider.Create(Guid.NewGuid());
                    entity.ProxyContract = provider.ContractProvider.Get(contract.Id);
                    entity.ProxyLog = provider.FileReferenceProvider.Get(await comm.StartUploadFile(contract.Id, Guid.Empty, "Transfer.log", string.Empty, "Transfer.Log", string.Empty, "TXT", false, new byte[0], 0));
                    provider.SaveChanges();
                    batchId = entity.Id;
                }
                var batch = await comm.GetBatchLogById(batchId);
                var request = Task.Run(() => new DialogManager(intra, new ValnerelLogManager(host.HelperManager)).GetConfirmationTask(batch, "Example", "Continue the transfer?"));
                MetaXchangeDTO question = null;
                while (question == null && !request.IsCompleted)
                {
                    try { question = await comm.GetUserInput(batchId); } catch { await Task.Delay(500); }
                }
                if (question != null)
                {
                    question.Buttons.Data = question.Buttons.Default;
                    Console.WriteLine($"User input requested: {question.MetaPage.Title}, answer saved: {await comm.SaveUserInput(batchId, question)}");
                }
                Console.WriteLine("User input: confirmed = " + await request);
            }
            catch (Exception e)
            {
                Console.WriteLine("User input: " + e.Message);
            }
        }
    }

    /// <summary>
    /// What the host hands the stack (IValnerelHelperFactory) and the callbacks it receives (IValnerelCallbackSvcProvider).
    /// </summary>
    internal class Host : IValnerelHelperFactory, IValnerelCallbackSvcProvider
    {
        public Host(string folder)
        {
            var helper = new XHelperManager(folder);
            helper.ConfigManager.AppSettings["VALNERELStaticDataDir"] = Path.Combine(folder, "Files");
            HelperManager = helper;
        }

        /// <summary>
        /// Creates the SQLite file with Valnerel.Data's tables, once.
        /// </summary>
        public static void CreateDatabase(string path)
        {
            if (File.Exists(path))
                return;
            using (var schema = new StreamReader(typeof(ValnerelDbContext).Assembly.GetManifestResourceStream("Sellaza.Welletro.Valnerel.Data.ValnerelSchema.sqlite.sql")))
            using (var connection = new SQLiteConnection("Data Source=" + path))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = schema.ReadToEnd();
                command.ExecuteNonQuery();
            }
        }

        public IHelperManager HelperManager { get; }

        public IEntityProvider GetEntityProvider()
        {
            return new EntityProvider("name=LoginDomainDbContext", new UserInfoContent { UserId = UserToken.UserId }, null);
        }

        public IValnerelCallbackSvcProvider ValnerelCallbackSvcProvider => this;

        public UserTokenDTO UserToken { get; } = new UserTokenDTO { UserId = Guid.NewGuid(), Token = Guid.NewGuid().ToString("N"), Culture = "de-CH" };

        public Task BatchLogStateChanged(BatchLogDTO batch, IEnumerable<BatchLogItemDTO> items, string userToken)
        {
            Console.WriteLine($"  (callback) batch {batch.Id}: {batch.State}");
            return Task.CompletedTask;
        }

        public Action<Guid> NeedUserInput { get; set; }

        public Task BatchStillRunning(string callbackUrl, Guid batchId, IEnumerable<Guid> itemIds, string userToken)
        {
            return Task.CompletedTask;
        }

        public Func<Guid, ExecStateDTO, Task> StateChanged { get; set; }

        public void SaveUserInput()
        {
            Console.WriteLine("  (callback) user input saved");
        }

        public void ContinueSession(ExecStateDTO sta)
        {
        }
    }
}
