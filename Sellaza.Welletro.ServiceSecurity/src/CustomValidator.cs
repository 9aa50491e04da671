/*
 * Username/password validator whose Validate never throws, so WCF accepts every credential pair
 * passed to it.
 */
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Sellaza.Welletro.ServiceSecurity
{
    public class CustomValidator : UserNamePasswordValidator
    {
        public override void Validate(string username, string password)
        {
        }
    }
}
