/*
 * Returns all stored invoices as a DataSet for callers in this host's UsuarioWSE group, reading
 * directly from InvoiceManager's shared document.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;

using Microsoft.Web.Services2;
using Microsoft.Web.Services2.Security;
using Microsoft.Web.Services2.Security.Tokens;
using System.Web.Services.Description;
using System.Data;
using System.Xml;
using System.Net;

namespace SecureInvoiceServiceA {

[WebService(Namespace = "http://example.org/invoices")]
public class ViewInvoices : WebService {

    [WebMethod]
    public System.Data.DataSet View() {
        UsernameToken token = WseSecurityHelpers.GetUsernameToken(RequestSoapContext.Current);
        string role = Dns.GetHostName() + @"\UsuarioWSE";
        if (!token.Principal.IsInRole(role)) {
            throw new Exception("access denied!!!");
        }
        // ReadXml infers the schema from the document, so the repeated Invoice elements become
        // rows.
        DataSet ds = new DataSet();
        XmlReader reader = new XmlNodeReader(InvoiceManager.doc);
        // This locks the same object InvoiceManager locks, so Submit, Approve or Pay cannot change
        // the tree while it is being read.
        lock (InvoiceManager.doc) {
            ds.ReadXml(reader);
        }
        // The DataSet holds its own copy of the data, so changes to it do not reach the stored
        // invoices.
        return ds;
    }

}

}
