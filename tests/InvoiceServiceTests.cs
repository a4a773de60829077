/*
 * Calls the invoice web services through their WSE proxies against the running host, with the
 * client's UsernameToken set by Invoices.Login. One test walks an invoice through submit, approve
 * and pay under users whose roles allow or deny each step. The others check that bad or missing
 * credentials and a plain HTTP POST are refused. They also check that the 010 services take roles
 * from the local accounts' groups and that the 009 plain proxies complete the whole round without
 * security.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Web.Services.Protocols;
using Microsoft.Web.Services2.Security.Policy;
using Microsoft.Web.Services2.Security.Tokens;
using Xunit;

// The client's token, as 008's ConfigureProxy sets it, and an invoice found by its description.
static class Invoices
{
    /// <summary>
    /// Clearing first leaves at most this one token in the global cache, which SecurityExtension
    /// reads on each request; a null user leaves the cache empty, so requests go out with no
    /// security header.
    /// </summary>
    public static void Login(string user, string password)
    {
        PolicyEnforcementSecurityTokenCache.GlobalCache.Clear();
        if (user != null)
            PolicyEnforcementSecurityTokenCache.GlobalCache.Add(new UsernameToken(user, password, PasswordOption.SendPlainText));
    }

    public static DataRow Find(DataSet invoices, string description)
    {
        // Gives null when no row matches; the cast assumes Description holds strings, and a DBNull
        // there would throw InvalidCastException.
        return invoices.Tables["Invoice"].Rows.Cast<DataRow>().FirstOrDefault(row => (string)row["Description"] == description);
    }
}

// 002 through 008's WSE proxies, against the host that host.sh starts.
public class InvoiceServiceTests
{
    [Fact]
    public void InvoiceIsSubmittedApprovedAndPaidByTheRolesAllowed()
    {
        string description = "Prueba " + Guid.NewGuid();
        Invoices.Login("vera", "password");
        new localhost1.SubmitInvoiceWse().Submit("Acme Test", description, 12.5);
        // The new invoice's ID is read back from View by its unique description.
        string id = (string)Invoices.Find(new localhost.ViewInvoicesWse().View(), description)["ID"];

        var approve = new localhost2.ApproveInvoiceWse();
        // vera, who just submitted, is denied approval; the same proxy is reused after later
        // logins because the token is taken from the global cache at each request.
        Assert.Contains("access denied", Assert.Throws<SoapException>(() => approve.Approve(id)).Message);
        Invoices.Login("carla", "password");
        // Paying is refused before approval even for carla, whose payment succeeds once ned has
        // approved.
        Assert.Contains("make sure it's been approved first", Assert.Throws<SoapException>(() => new localhost3.PayInvoiceWse().Pay(id)).Message);

        Invoices.Login("ned", "password");
        approve.Approve(id);
        Invoices.Login("carla", "password");
        new localhost3.PayInvoiceWse().Pay(id);
        Assert.Null(Invoices.Find(new localhost.ViewInvoicesWse().View(), description));
    }

    /// <summary>
    /// Wrong passwords and unknown users get the authentication fault; with no token the request
    /// carries no security header and the service answers with Missing signature.
    /// </summary>
    [Theory]
    [InlineData("admin", "wrong", "could not be authenticated")]
    [InlineData("nadie", "password", "could not be authenticated")]
    [InlineData("usuario", "password", "could not be authenticated")]
    [InlineData(null, null, "Missing signature")]
    public void RequestWithoutAValidTokenIsRefused(string user, string password, string fault)
    {
        Invoices.Login(user, password);
        Assert.Contains(fault, Assert.Throws<SoapException>(() => new localhost.ViewInvoicesWse().View()).Message);
    }

    [Fact]
    public void PlainHttpPostIsRefused()
    {
        // A POST without a SOAP envelope fails with an HTTP error, and the reason is read from the
        // page in the error response.
        var error = Assert.Throws<WebException>(() => new WebClient().UploadString(new localhost.ViewInvoicesWse().Url + "/View", ""));
        string page = new System.IO.StreamReader(error.Response.GetResponseStream()).ReadToEnd();
        Assert.Contains("Only SOAP requests are permitted.", page);
    }
}

// 010 through the same WSE proxies, with the local accounts of stubs/accounts.txt.
public class LocalAccountsServiceTests
{
    /// <summary>
    /// Points a proxy generated for 002 at the 010 service by rewriting its URL.
    /// </summary>
    static T At010<T>(T proxy) where T : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        proxy.Url = proxy.Url.Replace("002_SecureInvoiceServiceA", "010_SecureInvoiceServiceA");
        return proxy;
    }

    [Fact]
    public void LocalGroupsGiveTheRoles()
    {
        // usuario may view but not submit, vendedor may submit, and vera's credentials, taken on
        // 002, are refused here.
        Invoices.Login("usuario", "Usuario#1");
        Assert.NotEmpty(At010(new localhost.ViewInvoicesWse()).View().Tables["Invoice"].Rows);
        var submit = At010(new localhost1.SubmitInvoiceWse());
        Assert.Contains("access denied!!!", Assert.Throws<SoapException>(() => submit.Submit("Acme", "Prueba", 1)).Message);

        Invoices.Login("vendedor", "Vendedor#1");
        submit.Submit("Acme", "Prueba", 1);

        Invoices.Login("vera", "password");
        Assert.Contains("could not be authenticated", Assert.Throws<SoapException>(() => submit.Submit("Acme", "Prueba", 1)).Message);
    }
}

// 009 through the plain proxies, with no security.
public class RouterServiceTests
{
    [Fact]
    public void PlainProxiesSubmitApprovePayAndView()
    {
        // The plain proxies need no login, and a new invoice starts unapproved.
        string description = "Router " + Guid.NewGuid();
        new localhost1.SubmitInvoice().Submit("Acme Router", description, 7);
        DataRow row = Invoices.Find(new localhost.ViewInvoices().View(), description);
        Assert.Equal("false", row["Approved"]);

        new localhost2.ApproveInvoice().Approve((string)row["ID"]);
        new localhost3.PayInvoice().Pay((string)row["ID"]);
        Assert.Null(Invoices.Find(new localhost.ViewInvoices().View(), description));
    }
}
