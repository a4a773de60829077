/*
 * SOAP endpoint that lets callers holding the host's Vendor role add a new invoice.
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
	/// Summary description for SubmitInvoice.
	/// </summary>
	[WebService(Namespace="http://example.org/invoices")]
	public class SubmitInvoice : System.Web.Services.WebService
	{
		[WebMethod]
		public void Submit(string vendor, string desc, double amount)
		{
			UsernameToken tok = WseSecurityHelpers.GetUsernameToken(RequestSoapContext.Current);
            // Only the Vendor role is checked here.
            if (!tok.Principal.IsInRole(Dns.GetHostName() + "\\Vendor"))
				throw new Exception("access denied");

			// The new invoice gets the next sequential ID and starts unapproved, so it must be
			// approved before it can be paid.
			InvoiceManager.Submit(vendor,desc,amount);
		}
	}
}
