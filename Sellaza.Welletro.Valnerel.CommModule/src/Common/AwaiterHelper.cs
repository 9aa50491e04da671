/*
 * Supplies an already completed task, built with Task.FromResult of zero.
 */
using System.Threading.Tasks;


namespace Sellaza.Welletro.Valnerel.CommModule.Common
{
    public class AwaiterHelper
    {
        public static Task FinaliseAsync()
        {
            return Task.FromResult(0);
        }
    }
}
