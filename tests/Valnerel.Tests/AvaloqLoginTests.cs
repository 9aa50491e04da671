using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using XHelper;
using XHelper.Avaloq;
using XHelper.ServiceContracts;
using Xunit;

namespace Valnerel.Tests
{
    /// <summary>
    /// The Avaloq two-step login (SOAP authenticator) against a local server standing in for the
    /// bank: the session id, the credential steps and the results as the job sees them.
    /// </summary>
    public class AvaloqLoginTests
    {
        private const string Ns = "http://authenticator.services.webservice.medusa.ergon.ch/";

        private static string Envelope(string body) =>
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
            body + "</soap:Body></soap:Envelope>";

        private static string Result(string inner) =>
            Envelope("<ns2:authenticateResponse xmlns:ns2=\"" + Ns + "\"><return>" + inner + "</return></ns2:authenticateResponse>");

        /// <summary>
        /// Answers getSession with "S1" and each authenticate call with the next of the given
        /// results; the request bodies are collected.
        /// </summary>
        private static (string url, StringBuilder requests, HttpListener server) Bank(params string[] authenticateResults)
        {
            // Binding port 0 lets the system pick a free port, which is released again so that
            // HttpListener can claim it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var requests = new StringBuilder();
            Task.Run(() =>
            {
                int next = 0;
                // Serves exactly one getSession request plus one request per given result. Any
                // further request gets no answer, so each test must list every authenticate call
                // it expects.
                for (int i = 0; i <= authenticateResults.Length; i++)
                {
                    var context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    // The body is logged before the response is sent. Once the client has its
                    // answer, the request text is already in the builder.
                    requests.AppendLine(body);
                    // Any request without "getSession" counts as an authenticate call and takes
                    // the next result in order.
                    string answer = body.Contains("getSession")
                        ? Envelope("<ns2:getSessionResponse xmlns:ns2=\"" + Ns + "\"><return>S1</return></ns2:getSessionResponse>")
                        : Result(authenticateResults[next++]);
                    var bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
            return ("http://127.0.0.1:" + port, requests, listener);
        }

        [Fact]
        public async Task PartialLogin_TokenRequired_ThenWrongToken()
        {
            var bank = Bank("<resultType>TOKEN_REQUIRED</resultType>", "<resultType>TOKEN_WRONG</resultType>");
            var logger = new XHelperManager().LogManager.GetLogger("Valnerel.Tests");
            var avaloq = new AvaloqProtocol { BaseUrl = bank.url };

            var login = await avaloq.DoPartialLogin("user1", "secret", logger, null, Guid.NewGuid());
            Assert.Equal((int)Avaloq_Result_Code_Int.ATokenChallenge, login.StatusCode);

            var token = await avaloq.SubmitMTan("123456", logger, login.RequiredChallengeType);
            Assert.Equal(14, token.StatusCode); // resultType.TOKEN_WRONG
            Assert.Equal("Wrong token", token.Message);

            // The server is stopped before the log is read. Every answered request is already
            // recorded at this point.
            bank.server.Stop();
            string sent = bank.requests.ToString();
            Assert.Contains("<username>user1</username>", sent);
            Assert.Contains("<credentialType>RESPONSE_TO_CHALLENGE</credentialType><responseToChallenge>123456</responseToChallenge>", sent);
            // The session id "S1" from getSession is sent back as arg1, so the token step runs in
            // the same session.
            Assert.Contains("<arg1 xmlns=\"\">S1</arg1>", sent);
        }

        [Fact]
        public async Task PartialLogin_MatrixChallenge_ShowsTheTwoCharacters()
        {
            // The challenge arrives as "xA|By". The user is shown the two characters "A" and "B".
            var bank = Bank("<encodedChallenge>xA|By</encodedChallenge><resultType>MATRIX_CHALLENGE</resultType>");
            var logger = new XHelperManager().LogManager.GetLogger("Valnerel.Tests");
            var avaloq = new AvaloqProtocol { BaseUrl = bank.url };

            var login = await avaloq.DoPartialLogin("user1", "secret", logger, null, Guid.NewGuid());

            Assert.Equal((int)Avaloq_Result_Code_Int.AMatrixChallenge, login.StatusCode);
            Assert.Equal("AB", Encoding.ASCII.GetString(login.ResultData));
            bank.server.Stop();
        }

        /// <summary>
        /// Always picks index 1, the second number offered, which is the one not preselected.
        /// </summary>
        private class PickSecond : IUserInputHandler
        {
            public Task<short> SelectUserChoiceTask(string[] inputStrings, Guid batchLogId, string propertyName, string label) => Task.FromResult((short)1);
            public string GetLanguageCode() => "de";
        }

        [Fact]
        public async Task PartialLogin_NumberChoice_SendsTheNumberTheUserPicked()
        {
            // The second result answers the request that carries the user's choice.
            var bank = Bank("<mtanNumberChoices><maskedPhoneNumber>+41 79 *** 11</maskedPhoneNumber><preSelected>true</preSelected></mtanNumberChoices>" +
                "<mtanNumberChoices><maskedPhoneNumber>+41 79 *** 22</maskedPhoneNumber><preSelected>false</preSelected></mtanNumberChoices>" +
                "<resultType>MTAN_NUMBER_CHOICE_REQUIRED</resultType>", "<resultType>TOKEN_REQUIRED</resultType>");
            var logger = new XHelperManager().LogManager.GetLogger("Valnerel.Tests");
            var avaloq = new AvaloqProtocol { BaseUrl = bank.url };

            var login = await avaloq.DoPartialLogin("user1", "secret", logger, new PickSecond(), Guid.NewGuid());

            bank.server.Stop();
            // The choice is sent as the index of the picked entry, not as the phone number.
            Assert.Contains("<userChoice>1</userChoice>", bank.requests.ToString());
        }

        [Fact]
        public async Task PartialLogin_NoServer_ReportsTheErrorAsStatus()
        {
            var logger = new XHelperManager().LogManager.GetLogger("Valnerel.Tests");
            // Nothing listens on port 1 of the loopback address, so the connection fails.
            var avaloq = new AvaloqProtocol { BaseUrl = "http://127.0.0.1:1" };

            var login = await avaloq.DoPartialLogin("user1", "secret", logger, null, Guid.NewGuid());

            // The failure comes back as status -1 with a message, not as an exception.
            Assert.Equal(-1, login.StatusCode);
            Assert.False(string.IsNullOrEmpty(login.Message));
        }
    }
}
