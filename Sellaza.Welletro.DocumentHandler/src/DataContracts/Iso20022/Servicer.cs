/*
 * Internal class with no data; Clone just returns a new empty instance.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    class Servicer
    {
        public Servicer Clone()
        {
            return new Servicer();
        }
    }
}
