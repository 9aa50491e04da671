#region Using Directives

using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

#endregion

namespace msclr
{
    namespace interop
    {

        /// <summary>
        /// Copies a string into unmanaged memory and frees that memory when the node is destroyed
        /// </summary>
        internal class NativeStringHolder : context_node_base, IDisposable
        {
            IntPtr _ip;

            // Constructors

            /// <summary>
            /// Standard constructor
            /// </summary>
            /// <param name="_to_object">receives the unmanaged copy of the string</param>
            /// <param name="_from_object">the data source</param>
            unsafe public NativeStringHolder(char** _to_object, String _from_object)
            {
                // Allocates a null-terminated UTF-16 copy on the global heap. A null string gives
                // IntPtr.Zero, so the caller receives a null char pointer.
                _ip = Marshal.StringToHGlobalUni(_from_object);
                // store return pointer from API call here
                *_to_object = (char*)_ip.ToPointer();
            }

            // Destructor
            private void Destructor()
            {
                Destroy();
            }

            /// <summary>
            /// Frees the unmanaged copy if there is one
            /// </summary>
            private void Destroy()
            {
                // The zero check covers a null source string. _ip is reset after freeing, so a
                // second Destroy does nothing.
                if (_ip != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(_ip);
                    _ip = IntPtr.Zero;
                }
            }

            [HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose(bool disposing)
            {
                // Both branches free the same block, so finalizer-path and explicit disposal
                // behave identically.
                if (disposing)
                {
                    // Clean up managed resources
                    Destroy();
                }
                else
                {
                    // Clean up unmanaged resources
                    Destroy();
                }
            }

            // Finish Destroy
            public void Dispose()
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
            }

        }// end class NativeStringHolder
    }
}
