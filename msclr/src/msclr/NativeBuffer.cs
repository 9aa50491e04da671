#region Using Directives

using System;
using System.Runtime.ExceptionServices;

#endregion

namespace msclr
{
    namespace interop
    {

        /// <summary>
        /// Holds an unmanaged buffer that is destroyed together with the node
        /// </summary>
        internal class NativeBuffer : context_node_base, IDisposable
        {
                private unsafe sbyte* _ptr;

                    // Destructor
            unsafe private void Destructor()
            {
                // Passes _ptr as it stands; nothing here ever assigns it, so it is whatever
                // default the field holds.
                Module1.bkc((void*)_ptr);
            }

            unsafe private void Destroy()
            {
                // _destroy(_ptr)
                Module1.bkc((void*)_ptr);
            }

            /// <summary>
            /// Releases the unmanaged buffer
            /// </summary>
            /// <param name="disposing"></param>
                [HandleProcessCorruptedStateExceptions]
                    protected virtual unsafe void Dispose(bool disposing)
            {
                // Both branches release the same pointer, and no guard prevents releasing it again
                // on a repeat Dispose.
                if (disposing)
                {
                    // Clean up managed resources
                     Module1.bkc((void*)_ptr);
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

        } // class NativeBuffer

    }
}
