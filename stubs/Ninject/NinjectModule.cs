// Stand-in for Ninject's modules: a module declares its bindings in Load().
using Ninject.Syntax;

namespace Ninject.Modules
{
    public interface INinjectModule
    {
        void OnLoad(IKernel kernel);
    }

    public abstract class NinjectModule : INinjectModule
    {
        public IKernel Kernel { get; private set; }

        public void OnLoad(IKernel kernel)
        {
            Kernel = kernel;
            Load();
        }

        public abstract void Load();

        protected BindingBuilder<T> Bind<T>()
        {
            return Kernel.Bind<T>();
        }
    }
}
