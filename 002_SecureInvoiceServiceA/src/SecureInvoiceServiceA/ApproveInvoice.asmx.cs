/*
 * SOAP endpoint that lets only callers holding the host's Manager role mark an invoice as
 * approved.
 */
using System;
using System.Web;
using System.Web.Services;
using Microsoft.Web.Services2;
using Microsoft.Web.Services2.Security;
using Microsoft.Web.Services2.Security.Tokens;
using System.Net;

namespace SecureInvoiceServiceA
{
	/// <summary>
	/// Summary description for ApproveInvoice.
	/// </summary>
	[WebService(Namespace="http://example.org/invoices")]
	public class ApproveInvoice : System.Web.Services.WebService
	{
		[WebMethod]
		public void Approve(string id)
		{
			// Throws unless the request is signed, encrypted and carries a username token.
			UsernameToken tok = WseSecurityHelpers.GetUsernameToken(RequestSoapContext.Current);
			// Role names are prefixed with the machine name, matching how MyUsernameTokenManager
			// builds them.
			if(!tok.Principal.IsInRole(Dns.GetHostName()+"\\Manager"))
				throw new Exception("access denied");

			InvoiceManager.Approve(id);
		}
	}
}
