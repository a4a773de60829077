/*
 * Web method that lets members of this host's VendedorWSE group add an invoice, which starts
 * unapproved.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;

using Microsoft.Web.Services2;
using Microsoft.Web.Services2.Security;
using Microsoft.Web.Services2.Security.Tokens;
using System.Web.Services.Description;
using System.Net;

namespace SecureInvoiceServiceA {
[WebService(Namespace = "http://example.org/invoices")]
public class SubmitInvoice : WebService {

    [WebMethod]
    public void Submit(string vendor, string desc, double amount) {
        UsernameToken token = WseSecurityHelpers.GetUsernameToken(RequestSoapContext.Current);
        // The group name is prefixed with the local host name, so the role is looked up on the
        // service's own machine.
        string role = Dns.GetHostName() + @"\VendedorWSE";
        if (!token.Principal.IsInRole(role)) {
            throw new Exception("access denied!!!");
        }
        // The values pass directly to InvoiceManager.Submit, which assigns the next ID.
        InvoiceManager.Submit(vendor, desc, amount);
    }
}

}
