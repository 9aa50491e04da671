using System;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Entities
{
    public interface IProxy : IEditableEntity
    {
        /// <summary>
        /// Name also serves as a lookup key: the proxy provider gets and finds by name.
        /// </summary>
        string Name { get; set; }
        string Host { get; set; }
        int Port { get; set; }
        string Userid { get; set; }
        string Password { get; set; }
    }
}
