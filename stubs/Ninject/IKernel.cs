// Stand-in for Ninject's IKernel: the container that holds the bindings and resolves services.
using System;
using Ninject.Modules;
using Ninject.Planning.Bindings;
using Ninject.Syntax;

namespace Ninject
{
    public interface IKernel
    {
        void Load(params INinjectModule[] modules);

        BindingBuilder<T> Bind<T>();

        object Get(Type service);
    }
}
