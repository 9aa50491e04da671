using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading.Tasks;

namespace Sellaza.Welletro.Common.Communication
{
    /// <summary>
    /// Lets Mono's WCF client call task-based operations (Task / Task&lt;T&gt;): the reply is read as T and handed back as a
    /// completed task, so the call itself runs synchronously. Mono's client otherwise takes the Task type for the reply's
    /// data type and returns a task that never completes.
    /// </summary>
    internal static class TaskOperations
    {
        internal static void Apply(ContractDescription contract)
        {
            foreach (OperationDescription operation in contract.Operations)
            {
                Type returnType = operation.SyncMethod?.ReturnType;
                if (returnType == null || !typeof(Task).IsAssignableFrom(returnType) || operation.Messages.Count < 2)
                {
                    continue;
                }

                Type resultType = returnType.IsGenericType ? returnType.GetGenericArguments()[0] : null;
                MessagePartDescription returnValue = operation.Messages[1].Body.ReturnValue;
                if (returnValue != null)
                {
                    returnValue.Type = resultType ?? typeof(void);
                }

                operation.Behaviors.Add(new TaskOperationBehavior(resultType));
            }
        }

        private class TaskOperationBehavior : IOperationBehavior
        {
            private readonly Type resultType;

            public TaskOperationBehavior(Type resultType)
            {
                this.resultType = resultType;
            }

            public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
            {
                clientOperation.Formatter = new TaskReplyFormatter(clientOperation.Formatter, this.resultType);
            }

            public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
            {
            }

            public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
            {
            }

            public void Validate(OperationDescription operationDescription)
            {
            }
        }

        private class TaskReplyFormatter : IClientMessageFormatter
        {
            private readonly IClientMessageFormatter inner;
            private readonly Type resultType;

            public TaskReplyFormatter(IClientMessageFormatter inner, Type resultType)
            {
                this.inner = inner;
                this.resultType = resultType;
            }

            public Message SerializeRequest(MessageVersion messageVersion, object[] parameters)
            {
                return this.inner.SerializeRequest(messageVersion, parameters);
            }

            public object DeserializeReply(Message message, object[] parameters)
            {
                object result = this.inner.DeserializeReply(message, parameters);
                if (this.resultType == null)
                {
                    return Task.FromResult<object>(null);
                }

                return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(this.resultType).Invoke(null, new[] { result });
            }
        }
    }
}
