// Stand-in for Ninject's binding syntax: Bind<T>().To<TImpl>(), ToConstant, InSingletonScope.
using System;
using Ninject.Planning.Bindings;

namespace Ninject.Planning.Bindings
{
    public class Binding
    {
        public Binding(Type service)
        {
            Service = service;
            Implementation = service;
        }

        public Type Service { get; private set; }
        public Type Implementation { get; set; }
        public bool Singleton { get; set; }
        public bool HasInstance { get; set; }
        public object Instance { get; set; }
    }
}

namespace Ninject.Syntax
{
    public class BindingBuilder<T>
    {
        private readonly Binding _binding;

        public BindingBuilder(Binding binding)
        {
            _binding = binding;
        }

        public BindingBuilder<T> To<TImplementation>() where TImplementation : T
        {
            _binding.Implementation = typeof(TImplementation);
            return this;
        }

        public BindingBuilder<T> ToConstant(T value)
        {
            _binding.Instance = value;
            _binding.HasInstance = true;
            _binding.Singleton = true;
            return this;
        }

        public BindingBuilder<T> InSingletonScope()
        {
            _binding.Singleton = true;
            return this;
        }
    }
}
