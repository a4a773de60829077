/*
 * Authenticates username tokens by giving four fixed usernames a GenericPrincipal with role
 * strings of the form host\Role, the same strings the endpoints pass to IsInRole. For a listed
 * name it returns that account's password from the application settings, which the token is
 * checked against. Any other name goes to the base manager without a principal being set here.
 */
using Microsoft.Web.Services2.Security;
using Microsoft.Web.Services2.Security.Tokens;
using System.Collections;
using System.Security.Principal;
using System.Net;  //for Dns
using System.Web.Configuration;

namespace SecureInvoiceServiceA
{
    public class MyUsernameTokenManager : Microsoft.Web.Services2.Security.Tokens.UsernameTokenManager
	{
		protected override string AuthenticateToken(UsernameToken token)
		{
			ArrayList roles = new ArrayList();
			// One listed name gets all four roles, and each of the others gets User plus one of
			// Vendor, Manager or Accounting.
			switch(token.Username)
			{
				case "admin":
					roles.Add(Dns.GetHostName()+"\\User");
					roles.Add(Dns.GetHostName()+"\\Vendor");
					roles.Add(Dns.GetHostName()+"\\Manager");
					roles.Add(Dns.GetHostName()+"\\Accounting");
					token.Principal = new GenericPrincipal(new GenericIdentity(token.Username), roles.ToArray(typeof(string)) as string[]);
					break;

				case "carla":
					roles.Add(Dns.GetHostName()+"\\User");
					roles.Add(Dns.GetHostName()+"\\Accounting");
					token.Principal = new GenericPrincipal(new GenericIdentity(token.Username), roles.ToArray(typeof(string)) as string[]);
					break;

				case "ned":
					roles.Add(Dns.GetHostName()+"\\User");
					roles.Add(Dns.GetHostName()+"\\Manager");
					token.Principal = new GenericPrincipal(new GenericIdentity(token.Username), roles.ToArray(typeof(string)) as string[]);
					break;

				case "vera":
					roles.Add(Dns.GetHostName()+"\\User");
					roles.Add(Dns.GetHostName()+"\\Vendor");
					token.Principal = new GenericPrincipal(new GenericIdentity(token.Username), roles.ToArray(typeof(string)) as string[]);
					break;

				default:
					// Unlisted names skip the principal setup and the appSettings lookup below.
					return base.AuthenticateToken(token);
			}
			// Each account's password is the appSetting "Password.<name>" of Web.config.
			return WebConfigurationManager.AppSettings["Password." + token.Username];
		}
	}
}
