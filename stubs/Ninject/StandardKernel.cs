// Stand-in for Ninject's StandardKernel: bindings from modules, constructor injection,
// implicit self-binding of concrete classes, transient or singleton scope.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ninject.Modules;
using Ninject.Planning.Bindings;
using Ninject.Syntax;

namespace Ninject
{
    public class StandardKernel : IKernel
    {
        private readonly Dictionary<Type, Binding> _bindings = new Dictionary<Type, Binding>();
        private readonly object _sync = new object();

        public StandardKernel(params INinjectModule[] modules)
        {
            Load(modules);
        }

        public void Load(params INinjectModule[] modules)
        {
            foreach (var module in modules)
                module.OnLoad(this);
        }

        public BindingBuilder<T> Bind<T>()
        {
            var binding = new Binding(typeof(T));
            // A second Bind of the same service replaces the first here. Ninject keeps both, and
            // Get then fails with more than one matching binding.
            lock (_sync)
                _bindings[typeof(T)] = binding;
            return new BindingBuilder<T>(binding);
        }

        public object Get(Type service)
        {
            return Resolve(service, new Stack<Type>());
        }

        private object Resolve(Type service, Stack<Type> path)
        {
            Binding binding;
            lock (_sync)
                _bindings.TryGetValue(service, out binding);
            if (binding == null)
            {
                if (service.IsAbstract || service.IsInterface)
                    throw new ActivationException("No binding for " + service.FullName);
                binding = new Binding(service) { Implementation = service };
            }
            if (binding.HasInstance)
                return binding.Instance;
            if (path.Contains(service))
                throw new ActivationException("Cyclical dependency on " + service.FullName);
            path.Push(service);
            try
            {
                var instance = Activate(binding.Implementation, path);
                if (binding.Singleton)
                {
                    lock (_sync)
                    {
                        if (binding.HasInstance)
                            return binding.Instance;
                        binding.Instance = instance;
                        binding.HasInstance = true;
                    }
                }
                return instance;
            }
            finally
            {
                path.Pop();
            }
        }

        /// <summary>
        /// Uses the public constructor with the most parameters whose types can all be resolved.
        /// </summary>
        private object Activate(Type implementation, Stack<Type> path)
        {
            var constructors = implementation.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length);
            foreach (var constructor in constructors)
            {
                var parameters = constructor.GetParameters();
                if (!parameters.All(p => CanResolve(p.ParameterType)))
                    continue;
                var arguments = parameters.Select(p => Resolve(p.ParameterType, path)).ToArray();
                return constructor.Invoke(arguments);
            }
            throw new ActivationException("No usable constructor for " + implementation.FullName);
        }

        private bool CanResolve(Type type)
        {
            lock (_sync)
            {
                if (_bindings.ContainsKey(type))
                    return true;
            }
            return !type.IsAbstract && !type.IsInterface && !type.IsPrimitive && type != typeof(string);
        }
    }

    public class ActivationException : Exception
    {
        public ActivationException(string message) : base(message)
        {
        }
    }
}
