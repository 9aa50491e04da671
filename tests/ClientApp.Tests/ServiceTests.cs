using System;
using System.Collections.Generic;
using System.Linq;
using Applications.DTO.Registration;
using Applications.DTO.Version;
using Applications.Services;
using Applications.Services.AuthTokenGeneration;
using Applications.Services.Registration;
using Applications.Services.ServerData;
using Applications.Services.VersionControl.Contract;
using ClientApp.NinjectModules;
using DataAccess.External.Contract;
using DataAccess.Model;
using DataAccess.SQLite.Common;
using DataAccess.SQLite.Status;
using Infrastructure.Cache.Contract;
using Ninject;
using Xunit;

namespace ClientApp.Tests
{
    /// <summary>
    /// Applications' services, resolved as the views resolve them, against a local intermediate server.
    /// </summary>
    public class ServiceTests
    {
        private const string AppVersion = "api/V1.0";

        private static IKernel KernelWithToken()
        {
            var kernel = NinjectBootstrapper.GetConfiguredKernel();
            var state = kernel.Get<IApplicationState>();
            state.SetValue("FG_SERVER_JWT_TOKEN", "jwt-1");
            return kernel;
        }

        [Fact]
        public void ServerAnswersAreMappedToTheViewDtos()
        {
            var kernel = KernelWithToken();
            Func<string, string, Tuple<int, string>> answer = (request, body) =>
            {
                if (request == "GET /" + AppVersion + "/_meta?lang=de")
                    return Tuple.Create(200, "{\"message\":null,\"packages\":[{\"id\":1,\"name\":\"Basic\",\"price\":10,\"setup_fee\":50}]," +
                                             "\"modules\":[{\"id\":4,\"name\":\"Finance\",\"price\":5,\"setup_price\":20}]}");
                if (request == "POST /" + AppVersion + "/version")
                    return Tuple.Create(200, "{\"app_version\":\"2.1.0.0\",\"api_version\":\"1.0\",\"db_version\":\"1.4\",\"updater_version\":\"1.1\"," +
                                             "\"app_location\":\"http://127.0.0.1:47621/files/ClientApp.zip\",\"db_query\":[\"update fg_seltedor_meta set value = '1.4'\"]}");
                return null;
            };
            using (var server = new IntermediateServerFake(answer))
            {
                PackagesAndModulesDTO packages = kernel.Get<IRegistrationSevice>().GetPackagesAndModules(AppVersion, "DE");
                Assert.Equal("Basic", packages.Packages.Single().Name);
                Assert.Equal(50, packages.Packages.Single().SetupPrice);
                Assert.Equal(20, packages.Modules.Single().SetupPrice);
                Assert.Contains(server.Requests, r => r.Item1.StartsWith("GET /" + AppVersion + "/_meta") && r.Item3 == "jwt-1");

                ServerVersionDTO version = kernel.Get<IVersionControlService>().GetVersionData(
                    new VersionDetailsDTO { app_version = "2.0.0.0", api_version = "1.0", db_version = "1.3" }, AppVersion);
                Assert.Equal("2.1.0.0", version.app_version);
                Assert.Equal("1.1", version.updater_version);
                Assert.Single(version.db_query);
                Assert.Contains(server.Requests, r => r.Item1 == "POST /" + AppVersion + "/version" && r.Item2.Contains("\"db_version\":\"1.3\""));
            }
        }

        /// <summary>
        /// A server answer that offers modules but no packages keeps its modules: the registration screen lists them.
        /// </summary>
        [Fact]
        public void ModulesWithoutPackagesAreKept()
        {
            var kernel = KernelWithToken();
            Func<string, string, Tuple<int, string>> answer = (request, body) => request == "GET /" + AppVersion + "/_meta?lang=de"
                ? Tuple.Create(200, "{\"message\":null,\"modules\":[{\"id\":4,\"name\":\"Finance\",\"price\":5,\"setup_price\":20}]}")
                : null;
            using (new IntermediateServerFake(answer))
            {
                PackagesAndModulesDTO packages = kernel.Get<IRegistrationSevice>().GetPackagesAndModules(AppVersion, "DE");

                Assert.Equal("Finance", packages.Modules.Single().Name);
                Assert.Empty(packages.Packages);
            }
        }

        /// <summary>
        /// A refused registration (412) comes back as the server's message and the refused club
        /// identifiers, which the registration screen lists.
        /// </summary>
        [Fact]
        public void RefusedRegistrationCarriesTheServerErrors()
        {
            var kernel = KernelWithToken();
            Func<string, string, Tuple<int, string>> answer = (request, body) =>
                request == "POST /" + AppVersion + "/register"
                    ? Tuple.Create(412, "{\"status\":\"error\",\"errorCode\":412,\"message\":\"Club identifier taken\",\"data\":[{\"club_identifier\":\"jun\"}]}")
                    : null;
            using (var server = new IntermediateServerFake(answer))
            {
                var registration = new RegistrationDTO { MandateId = 7, ClubName = "Junioren", Iidentifier = "jun", FirstName = "Cla", CountryId = 1 };
                var result = kernel.Get<IRegistrationSevice>().SaveRegistrationDetails(registration, AppVersion).Result;

                Assert.Null(result.Status);
                Assert.Equal("Club identifier taken", result.message);
                Assert.Equal(412, result.ErrorDetails.errorCode);
                Assert.Equal("jun", result.ErrorDetails.data.Single().club_identifier);
                var sent = server.Requests.Single(r => r.Item1 == "POST /" + AppVersion + "/register");
                Assert.Contains("\"club_title\":\"Junioren\"", sent.Item2);
                Assert.Contains("\"mandator\":7", sent.Item2);
            }
        }

        /// <summary>
        /// Changed data from the server is stored and handed back, so the screens reload it.
        /// </summary>
        [Fact]
        public void ChangedServerDataIsStoredAndReturned()
        {
            var kernel = KernelWithToken();
            Func<string, string, Tuple<int, string>> answer = (request, body) => request == "POST /" + AppVersion + "/data"
                ? Tuple.Create(200, "{\"client\":{\"id\":1,\"installation_id\":\"inst-1\",\"workflow_status_id\":3},\"mandator\":[],\"club\":[],\"linked\":[]}")
                : null;
            using (var db = new IntermediateDatabase())
            using (new IntermediateServerFake(answer))
            {
                db.WriteHandOver();
                // The kernel's database helper is a singleton bound to the first test's file.
                var service = new ServerDataService(kernel.Get<ILanrelorIntermediateServerClient>(), kernel.Get<NLog.ILogger>(),
                    new StatusDetailRepository(new DatabaseHelper(), new DataRecordMappingHelper()), kernel.Get<ITokenGeneratorService>());
                var serverData = service.IsServerDataChanged(AppVersion);

                Assert.Equal(3, serverData.client.workflow_status_id);
            }
        }

        /// <summary>
        /// The club-manager configuration sent to the correction endpoint comes back with the server's status.
        /// </summary>
        [Fact]
        public void ClubManagerConfigurationSendReturnsTheServerStatus()
        {
            var kernel = KernelWithToken();
            Func<string, string, Tuple<int, string>> answer = (request, body) => request == "POST /" + AppVersion + "/v1correction"
                ? Tuple.Create(200, "{\"status\":\"success\"}")
                : null;
            using (var server = new IntermediateServerFake(answer))
            {
                var config = new CMDTO { license_id = "lic-1", installation_id = "inst-1", club = new List<Mandants> { new Mandants { cm_mandate_id = "7", title = "Junioren" } } };
                var result = kernel.Get<IBasicDataService>().SendBasciCMDetails(AppVersion, config).Result;

                Assert.Equal("success", result.Status);
                Assert.Contains(server.Requests, r => r.Item1 == "POST /" + AppVersion + "/v1correction" && r.Item2.Contains("\"title\":\"Junioren\""));
            }
        }
    }
}
