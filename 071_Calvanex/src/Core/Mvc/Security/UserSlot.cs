/*
 * Record of one consumed workplace token along with the client's IP and browser text. Equality and
 * hash use only the token, so a set holds one slot per token. That slot keeps the IP and browser
 * of the first request that added it.
 */
using System;
namespace Calvanex.Core.Mvc.Security
{
    public class UserSlot
    {
        public UserSlot(Guid token, string ip, string browserInfo)
        {
            Token = token;
            IP = ip;
            BrowserInfo = browserInfo;
        }

        public Guid Token { get; private set; }
        public string IP { get; private set; }
        public string BrowserInfo { get; private set; }

        public override int GetHashCode()
        {
            return Token.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            UserSlot other = obj as UserSlot;
            if (other == null)
                return false;
            return this.Token.Equals(other.Token);
        }
    }
}
