// Stand-in for WSE 2.0 (Microsoft.Web.Services2): UsernameToken, its manager and the client's
// token cache. The default manager stands in for the Windows logon with the plain accounts file
// stubs/accounts.txt (name, password, local groups).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Principal;
using System.Web.Services.Protocols;

namespace Microsoft.Web.Services2.Security.Tokens
{
    public abstract class SecurityToken
    {
    }

    public enum PasswordOption
    {
        SendPlainText
    }

    public class UsernameToken : SecurityToken
    {
        public UsernameToken(string username, string password, PasswordOption passwordOption)
        {
            Username = username;
            Password = password;
        }

        public string Username { get; private set; }
        public string Password { get; private set; }
        public IPrincipal Principal { get; set; }
    }

    public class UsernameTokenManager
    {
        /// <summary>
        /// Looks the user up in the local accounts, sets the principal with the roles HOST\group and
        /// returns the user's password; an unknown user is refused.
        /// </summary>
        protected virtual string AuthenticateToken(UsernameToken token)
        {
            string folder = Path.GetDirectoryName(new Uri(typeof(UsernameTokenManager).Assembly.CodeBase).LocalPath);
            foreach (string line in File.ReadAllLines(Path.Combine(folder, "accounts.txt")))
            {
                string[] account = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (account.Length < 2 || line.StartsWith("#") || account[0] != token.Username)
                    continue;
                string[] groups = account.Length > 2 ? account[2].Split(',') : new string[0];
                token.Principal = new GenericPrincipal(new GenericIdentity(token.Username),
                    Array.ConvertAll(groups, group => Dns.GetHostName() + "\\" + group));
                return account[1];
            }
            throw new SoapException("The security token could not be authenticated", SoapException.ClientFaultCode);
        }

        internal string Authenticate(UsernameToken token)
        {
            return AuthenticateToken(token);
        }
    }
}

namespace Microsoft.Web.Services2.Security.Policy
{
    using Microsoft.Web.Services2.Security.Tokens;

    /// <summary>The tokens that the client's proxies send with their requests.</summary>
    public class PolicyEnforcementSecurityTokenCache
    {
        public static readonly PolicyEnforcementSecurityTokenCache GlobalCache = new PolicyEnforcementSecurityTokenCache();

        private readonly List<SecurityToken> tokens = new List<SecurityToken>();

        public void Clear()
        {
            tokens.Clear();
        }

        public void Add(SecurityToken token)
        {
            if (token != null)
                tokens.Add(token);
        }

        internal UsernameToken UsernameToken
        {
            get { return tokens.Find(token => token is UsernameToken) as UsernameToken; }
        }
    }
}
