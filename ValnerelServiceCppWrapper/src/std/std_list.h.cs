/*
 * Declares a native-class struct whose AssignFrom takes two pointers and does nothing with them.
 */
namespace std
{
    using System.Runtime.CompilerServices;

    [NativeCppClass]
    internal struct NativeAssignable
    {
        [SpecialName]
        public unsafe static void AssignFrom(NativeAssignable* target, NativeAssignable* source)
        {
        }
    }
}
