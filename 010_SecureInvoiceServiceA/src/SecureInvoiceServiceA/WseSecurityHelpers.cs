using System;
using System.Web.Services;
using System.Web.Services.Protocols;

using Microsoft.Web.Services2;
using Microsoft.Web.Services2.Security;
using Microsoft.Web.Services2.Security.Tokens;
using System.Web.Services.Description;
using System.Security.Principal;

namespace SecureInvoiceServiceA {
public class WseSecurityHelpers {

    /// <summary>
    /// Returns the first UsernameToken of the request; tokens of other types are skipped.
    /// </summary>
    public static UsernameToken GetUsernameToken(SoapContext context) {
        // Grab the Username Token from the request
        if (context == null) {
            throw new Exception("Sólo SOAP request son permitidos!!!");
        }
        // An empty token list is reported as a client fault so the caller knows credentials were
        // missing.
        if (context.Security.Tokens.Count == 0) {
            throw new SoapException("Soap Token no especificado", SoapException.ClientFaultCode);
        }
        foreach (SecurityToken st in context.Security.Tokens) {
            if (st is UsernameToken)
                return (UsernameToken)st;
        }
        // Reached when none of the tokens is a UsernameToken.
        throw new Exception("UsernameToken no provisto!!!");

    }
}

}
