/*
 * Web method that pays an approved invoice, which removes it. It is allowed only for callers whose
 * UsernameToken principal is in this host's AccountingWSE group.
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
public class PayInvoice : WebService {

    [WebMethod]
    public void Pay(string id) {
        UsernameToken token = WseSecurityHelpers.GetUsernameToken(RequestSoapContext.Current);
        string role = Dns.GetHostName() + @"\AccountingWSE";
        if (!token.Principal.IsInRole(role)) {
            throw new Exception("access denied!!!");
        }
        // InvoiceManager.Pay throws on its own if the ID is unknown, not numeric or not yet
        // approved.
        InvoiceManager.Pay(id);
    }
}

}
