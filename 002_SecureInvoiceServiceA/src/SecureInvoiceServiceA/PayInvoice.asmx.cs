/*
 * SOAP endpoint that lets only callers holding the host's Accounting role pay an invoice.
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
	/// Summary description for PayInvoice.
	/// </summary>
	[WebService(Namespace="http://example.org/invoices")]
	public class PayInvoice : System.Web.Services.WebService
	{
		[WebMethod]
		public void Pay(string id)
		{
			UsernameToken tok = WseSecurityHelpers.GetUsernameToken(RequestSoapContext.Current);
            // Unlike approval, paying requires Accounting rather than Manager.
            if (!tok.Principal.IsInRole(Dns.GetHostName() + "\\Accounting"))
				throw new Exception("access denied");

			// InvoiceManager.Pay throws unless a Manager has approved this invoice first.
			InvoiceManager.Pay(id);
		}
	}
}
