using System;
using System.Runtime.Remoting;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace ZalroRix.Shared.Core.ComWrapper
{
    /// <summary>
    /// Presents a late-bound COM object as one of the ManagedOffice interfaces: every call goes to the
    /// member of the same name by IDispatch, results that are COM objects come back wrapped in the
    /// interface the member returns, events are connected through the sink its ComEvents attribute
    /// names, and Dispose releases the COM object.
    /// </summary>
    public class COMWrapper : RealProxy
    {
        private object comObject;
        private readonly Type interfaceType;
        private ComEventSink sink;
        private IConnectionPoint connectionPoint;
        private int cookie;

        private COMWrapper(object comObject, Type interfaceType)
            : base(interfaceType)
        {
            this.comObject = comObject;
            this.interfaceType = interfaceType;
        }

        /// <summary>
        /// Starts the program of the interface's ComProgId (COMException when it is not installed).
        /// </summary>
        public static object CreateInstance(Type interfaceType)
        {
            ComProgIdAttribute progId = ComProgIdAttribute.GetAttribute(interfaceType);
            if (progId == null)
                throw new ArgumentException(string.Format("{0} has no ComProgId.", interfaceType.Name), "interfaceType");
            Type comType = Type.GetTypeFromProgID(progId.Value, true);
            return Wrap(Activator.CreateInstance(comType), interfaceType);
        }

        public static object Wrap(object comObject, Type interfaceType)
        {
            if (comObject == null)
                return null;
            return new COMWrapper(comObject, interfaceType).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            MethodInfo method = (MethodInfo)call.MethodBase;
            object[] args = call.Args;
            object result = null;
            try
            {
                string name = method.Name;
                if (name == "Dispose" && args.Length == 0)
                    Release();
                else if (name == "GetType" && args.Length == 0)
                    result = interfaceType;
                else if (name == "GetHashCode" && args.Length == 0)
                    result = GetHashCode();
                else if (name == "Equals" && args.Length == 1)
                    result = ReferenceEquals(GetTransparentProxy(), args[0]);
                else if (name == "ToString" && args.Length == 0)
                    result = interfaceType.FullName;
                else if (name.StartsWith("add_") && args.Length == 1 && args[0] is Delegate)
                    AddEventHandler(name.Substring(4), (Delegate)args[0]);
                else if (name.StartsWith("remove_") && args.Length == 1 && args[0] is Delegate)
                    RemoveEventHandler(name.Substring(7), (Delegate)args[0]);
                else
                    result = InvokeComMember(method, args);
            }
            catch (TargetInvocationException ex)
            {
                return new ReturnMessage(ex.InnerException ?? ex, call);
            }
            catch (Exception ex)
            {
                return new ReturnMessage(ex, call);
            }
            return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
        }

        private object InvokeComMember(MethodInfo method, object[] args)
        {
            if (comObject == null)
                throw new ObjectDisposedException(interfaceType.Name);

            string name = method.Name;
            BindingFlags flags = BindingFlags.InvokeMethod;
            if (name.StartsWith("get_"))
            {
                name = name.Substring(4);
                flags = BindingFlags.GetProperty;
            }
            else if (name.StartsWith("set_"))
            {
                name = name.Substring(4);
                flags = BindingFlags.SetProperty;
            }
            if (name == "Item" && flags == BindingFlags.GetProperty && args.Length > 0)
                flags = BindingFlags.InvokeMethod | BindingFlags.GetProperty;

            object[] comArgs = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
                comArgs[i] = Unwrap(args[i]);

            object result = comObject.GetType().InvokeMember(name, flags, null, comObject, comArgs);

            Type returnType = method.ReturnType;
            if (result == null || returnType == typeof(void))
                return null;
            if (returnType.IsInterface && Marshal.IsComObject(result))
                return Wrap(result, returnType);
            if (returnType.IsEnum)
                return Enum.ToObject(returnType, result);
            return result;
        }

        private static object Unwrap(object arg)
        {
            if (arg != null && RemotingServices.IsTransparentProxy(arg))
            {
                COMWrapper wrapper = RemotingServices.GetRealProxy(arg) as COMWrapper;
                if (wrapper != null)
                    return wrapper.comObject;
            }
            return arg;
        }

        private void AddEventHandler(string eventName, Delegate handler)
        {
            if (sink == null)
            {
                ComEventsAttribute events = ComEventsAttribute.GetAttribute(interfaceType);
                if (events == null)
                    throw new NotSupportedException(string.Format("{0} has no COM events.", interfaceType.Name));
                IConnectionPointContainer container = (IConnectionPointContainer)comObject;
                Guid eventsGuid = events.EventsGuid;
                container.FindConnectionPoint(ref eventsGuid, out connectionPoint);
                sink = (ComEventSink)Activator.CreateInstance(events.EventSinkType);
                sink.Sender = GetTransparentProxy();
                connectionPoint.Advise(sink, out cookie);
            }
            sink.AddHandler(eventName, handler);
        }

        private void RemoveEventHandler(string eventName, Delegate handler)
        {
            if (sink == null)
                return;
            sink.RemoveHandler(eventName, handler);
            if (sink.HandlerCount == 0)
                Disconnect();
        }

        private void Disconnect()
        {
            if (connectionPoint != null)
            {
                connectionPoint.Unadvise(cookie);
                Marshal.ReleaseComObject(connectionPoint);
            }
            connectionPoint = null;
            sink = null;
        }

        private void Release()
        {
            Disconnect();
            if (comObject != null && Marshal.IsComObject(comObject))
                Marshal.ReleaseComObject(comObject);
            comObject = null;
        }
    }
}
