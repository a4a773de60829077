/*
 * Web method that approves an invoice, but only for callers whose request UsernameToken maps to a
 * principal in the ManagerWSE group of the machine running the service.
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
public class ApproveInvoice : WebService {

    [WebMethod]
    public void Approve(string id) {
        UsernameToken token = WseSecurityHelpers.GetUsernameToken(RequestSoapContext.Current);
        string role = Dns.GetHostName() + @"\ManagerWSE";
        // If the check fails, the method throws before InvoiceManager is touched.
        if (!token.Principal.IsInRole(role)) {
            throw new Exception("access denied!!!");
        }
        InvoiceManager.Approve(id);
    }
}

}
