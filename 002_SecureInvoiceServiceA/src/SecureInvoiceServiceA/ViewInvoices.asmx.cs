/*
 * SOAP endpoint that returns every current invoice as a DataSet to any caller holding the host's
 * User role.
 */
using System;
using System.Data;
using System.Web;
using System.Xml;
using System.Web.Services;
using Microsoft.Web.Services2;
using Microsoft.Web.Services2.Security;
using Microsoft.Web.Services2.Security.Tokens;
using System.Net;

namespace SecureInvoiceServiceA
{
	/// <summary>
	/// Summary description for ViewInvoices.
	/// </summary>
	[WebService(Namespace="http://example.org/invoices")]
	public class ViewInvoices : System.Web.Services.WebService
	{
		[WebMethod]
		public DataSet View()
		{
			UsernameToken tok = WseSecurityHelpers.GetUsernameToken(RequestSoapContext.Current);

			if(!tok.Principal.IsInRole(Dns.GetHostName()+"\\User"))
				throw new Exception("access denied");

			DataSet ds = new DataSet();
			// The reader walks the live shared document.
			XmlReader reader = new XmlNodeReader(InvoiceManager.doc);
			lock(InvoiceManager.doc)
				ds.ReadXml(reader);
			return ds;
		}
	}
}
