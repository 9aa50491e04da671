using System;

namespace Sellaza.Welletro.Core.Service.DataContracts 
{
    #region ICloneable members

    /// <summary>
    /// Abstraction of clonable used to avoid dependency to the static type DataObjectBase
    /// </summary>
    public interface ICloneable
    {
        /// <summary>
        /// Implementations in this file return the result of Copy, which is a shallow copy.
        /// </summary>
        object Clone();
    }

    #endregion ICloneable members

}
