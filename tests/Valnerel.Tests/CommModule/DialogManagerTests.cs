using System;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper;
using Xunit;

namespace Valnerel.Tests.CommModule
{
    /// <summary>
    /// The login dialogs of the CommModule jobs, answered by a stand-in for the dialog service.
    /// </summary>
    public class CommModuleDialogTests
    {
        /// <summary>
        /// Answers NeedUserInput by typing the given text into every string field of the page and
        /// pressing OK; GetUserInput returns that page.
        /// </summary>
        private class DialogService : RealProxy
        {
            private readonly string _typed;
            private MetaXchangeDTO _answer;

            public DialogService(string typed) : base(typeof(IValnerelIntraService)) { _typed = typed; }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // All other calls get a completed task.
                object result = Task.CompletedTask;
                if (call.MethodName == "NeedUserInput")
                {
                    // NeedUserInput takes the page as its second argument and the buttons as its
                    // third.
                    var page = (MetaDataPageDTO)call.Args[1];
                    var buttons = (MetaDataButtonsDTO)call.Args[2];
                    foreach (var field in page.Items.OfType<MetaDataStringDTO>())
                        field.Data = _typed;
                    // Picking the default button stands for pressing OK.
                    buttons.Data = buttons.Default;
                    _answer = new MetaXchangeDTO { MetaPage = page, Buttons = buttons };
                    result = Task.FromResult(default(ExecStateDTO));
                }
                else if (call.MethodName == "GetUserInput")
                {
                    // Returns the page from the last NeedUserInput call, or null if there was
                    // none.
                    result = Task.FromResult(_answer);
                }
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public async Task StringListLogin_WithStoredPasswordAndContract_ReturnsTheEnteredCode()
        {
            var platform = new XHelperManager();
            var intra = (IValnerelIntraService)new DialogService("4711").GetTransparentProxy();
            var dialogs = new DialogManager(intra, new ValnerelLogManager(platform));
            var contract = new ContractDetailDTO { Number = "123456", AuthMethod = new AuthenticationMethodDTO { Type = AuthModeDTO.Matrix } };

            // Every string field gets "4711", yet the answer keeps the stored password and the
            // contract's number. Only the code is taken from the page.
            var answer = await dialogs.GetUserAccountPasswordAndStringlistCodeTask(LogType.Application, 0, "secret", "", contract, new BatchLogDTO());

            Assert.False(answer.IsCanceled);
            Assert.Equal("123456", answer.ContractNumber);
            Assert.Equal("secret", answer.Password);
            Assert.Equal("4711", answer.Code);
        }
    }
}
