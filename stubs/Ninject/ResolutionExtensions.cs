// Stand-in for Ninject's ResolutionExtensions: kernel.Get<T>().
namespace Ninject
{
    public static class ResolutionExtensions
    {
        public static T Get<T>(this IKernel kernel)
        {
            return (T)kernel.Get(typeof(T));
        }
    }
}
