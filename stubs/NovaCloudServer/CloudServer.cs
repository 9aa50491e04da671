// Stand-in for the NovaCloud services: hosts the MakerConnector, SystemAccess login and Nax member services that NovaCloud
// (ZalroRix.NovaCloud.NAXBusinessLogic) calls, over http on this machine (WSHttpBinding without security, the binding
// Sellaza.Welletro.Common.Communication gives an http address).
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading.Tasks;
using Sellaza.Welletro.MakerConnector.Service.ServiceContracts;
using Sellaza.Welletro.Mitabex.Service.ServiceContracts;
using Sellaza.Welletro.SystemAccess.Service.ServiceContracts;

namespace NovaCloudServer
{
    public static class CloudServer
    {
        /// <summary>
        /// Usage: NovaCloudServer.exe [base address], default http://localhost:8733. The program's setting
        /// MakerConnectorBaseUrl points at the same address. Registration codes are written to the console; Enter (or the
        /// end of the input) ends the stand-in.
        /// </summary>
        public static void Main(string[] args)
        {
            string baseUrl = args.Length > 0 ? args[0] : "http://localhost:8733";
            Start(baseUrl);
            Console.WriteLine("NovaCloud stand-in listening on {0} (Enter ends it)", baseUrl);
            Console.ReadLine();
            Environment.Exit(0);
        }

        public static void Start(string baseUrl)
        {
            baseUrl = baseUrl.TrimEnd('/');
            const string connector = "/Sellaza.Welletro.MakerConnector.Server/V1/";
            Host(typeof(CloudRegistrationService), typeof(IMakerConnectorCloudRegistrationService), baseUrl + connector + "MakerConnectorCloudRegistrationService.svc");
            Host(typeof(ServiceRegistrationService), typeof(IMakerConnectorServiceRegistrationService), baseUrl + connector + "MakerConnectorServiceRegistrationService.svc");
            Host(typeof(UsersService), typeof(IMakerConnectorUsersSynchronizationService), baseUrl + connector + "MakerConnectorUsersSynchronizationService.svc");
            Host(typeof(PermissionsService), typeof(IMakerConnectorPermissionsSynchronizationService), baseUrl + connector + "MakerConnectorPermissionsSynchronizationService.svc");
            Host(typeof(AccountsService), typeof(IMakerConnectorAccountsSynchronizationService), baseUrl + connector + "MakerConnectorAccountsSynchronizationService.svc");
            Host(typeof(PaymentsService), typeof(IMakerConnectorPaymentsSynchronizationService), baseUrl + connector + "MakerConnectorPaymentsSynchronizationService.svc");
            Host(typeof(AccountTransactionsService), typeof(IMakerConnectorAccountTransactionsSynchronizationService), baseUrl + connector + "MakerConnectorAccountTransactionsSynchronizationService.svc");
            Host(typeof(LoginService), typeof(ISystemLoginService), baseUrl + "/Sellaza.Welletro.SystemAccess.Server/V1/SystemLoginService.svc");
            Host(typeof(NaxMemberService), typeof(INaxMemberSynchronizationService), baseUrl + "/Sellaza.Welletro.Nax.Server/V1/NaxMemberSynchronizationService.svc");
        }

        private static void Host(Type service, Type contract, string address)
        {
            var binding = new WSHttpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            var host = new ServiceHost(service, new Uri(address));
            var endpoint = host.AddServiceEndpoint(contract, binding, string.Empty);
            host.Description.Behaviors.Find<ServiceDebugBehavior>().IncludeExceptionDetailInFaults = true;
            if (Type.GetType("Mono.Runtime") != null)
            {
                RunTasksSynchronously(endpoint.Contract);
            }

            host.Open();
        }

        /// <summary>
        /// Mono's WCF dispatcher does not run task-based operations: each one is invoked, awaited and its result sent as
        /// the reply.
        /// </summary>
        private static void RunTasksSynchronously(ContractDescription contract)
        {
            foreach (OperationDescription operation in contract.Operations)
            {
                Type returnType = operation.SyncMethod.ReturnType;
                operation.Messages[1].Body.ReturnValue.Type = returnType.IsGenericType ? returnType.GetGenericArguments()[0] : typeof(void);
                operation.Behaviors.Add(new TaskInvokerBehavior());
            }
        }

        private class TaskInvokerBehavior : IOperationBehavior
        {
            public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
            {
                dispatchOperation.Invoker = new TaskInvoker(dispatchOperation.Invoker);
            }

            public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
            {
            }

            public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
            {
            }

            public void Validate(OperationDescription operationDescription)
            {
            }
        }

        private class TaskInvoker : IOperationInvoker
        {
            private readonly IOperationInvoker inner;

            public TaskInvoker(IOperationInvoker inner)
            {
                this.inner = inner;
            }

            public bool IsSynchronous => true;

            public object[] AllocateInputs() => this.inner.AllocateInputs();

            public object Invoke(object instance, object[] inputs, out object[] outputs)
            {
                var task = (Task)this.inner.Invoke(instance, inputs, out outputs);
                try
                {
                    task.Wait();
                }
                catch (AggregateException ex)
                {
                    throw ex.InnerException;
                }

                return task.GetType().IsGenericType ? task.GetType().GetProperty("Result").GetValue(task) : null;
            }

            public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state) => throw new NotSupportedException();

            public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result) => throw new NotSupportedException();
        }
    }
}
