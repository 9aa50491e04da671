using System;

namespace Sellaza.Welletro.DotNetExtensions.Interfaces
{
    /// <summary>
    /// Who a log entry belongs to: the session token and the ids of user, mandator and login domain.
    /// </summary>
    public interface ILoggerContext
    {
        string Token { get; }
        Guid? UserId { get; }
        Guid? MandatorId { get; }
        Guid? LoginDomainId { get; }
        string Culture { get; }
    }
}
