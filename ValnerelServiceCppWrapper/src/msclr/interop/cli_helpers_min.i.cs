/*
 * Holder objects that own unmanaged memory and free it on Dispose. NativePointerHolder passes its
 * pointer to Module1.FreeMemory, and HGlobalStringHolder frees an HGlobal copy of a string.
 */
namespace msclr.interop
{
    using System;
    using System.Runtime.InteropServices;

    internal class NativePointerHolder : context_node_base, IDisposable
    {
        /// <summary>
        /// No constructor is declared in this class, so _ptr starts as null.
        /// </summary>
        unsafe private sbyte *_ptr;

        private unsafe void ReleasePointer()
        {
            Module1.FreeMemory((void *)this._ptr);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Both branches free the same pointer; ReleasePointer does exactly what the disposing
            // branch does.
            if (disposing)
            {
                Module1.FreeMemory((void *)this._ptr);
            }
            else
            {
                this.ReleasePointer();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}

namespace msclr.interop
{
    using System;
    using System.Runtime.InteropServices;

    internal class HGlobalStringHolder : context_node_base, IDisposable
    {
        private IntPtr _ip;
        unsafe public HGlobalStringHolder(char **_to_object, string _from_object)
        {
            // Copies the string as null-terminated UTF-16 into unmanaged memory. A null string
            // yields IntPtr.Zero, which ReleaseString then skips.
            IntPtr hglobal = Marshal.StringToHGlobalUni(_from_object);
            // The caller's pointer is written after the handle is stored, and it stays valid only
            // until this holder is disposed.
            this._ip = hglobal;
            *_to_object = (char *)this._ip.ToPointer();
        }

        private void ReleaseString()
        {
            if (this._ip != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(this._ip);
            }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseString();
            }
            else
            {
                this.ReleaseString();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
