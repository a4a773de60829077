// Stand-in for WSE 2.0 (Microsoft.Web.Services2): the message context, security elements and
// attributes that the invoice parts call, filled by SecurityExtension.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services.Protocols;
using Microsoft.Web.Services2.Security;
using Microsoft.Web.Services2.Security.Tokens;

namespace Microsoft.Web.Services2
{
    /// <summary>What the security header of one message carried, once checked.</summary>
    public class SoapContext
    {
        public SoapContext()
        {
            Security = new SecurityHeader();
        }

        public SecurityHeader Security { get; private set; }
    }

    public class SecurityHeader
    {
        public readonly List<SecurityToken> Tokens = new List<SecurityToken>();
        public readonly List<ISecurityElement> Elements = new List<ISecurityElement>();
    }

    /// <summary>The context of the request being served; null when the request is not SOAP.</summary>
    public static class RequestSoapContext
    {
        public static SoapContext Current
        {
            get { return HttpContext.Current == null ? null : HttpContext.Current.Items[typeof(RequestSoapContext)] as SoapContext; }
            internal set { HttpContext.Current.Items[typeof(RequestSoapContext)] = value; }
        }
    }

    /// <summary>A proxy whose requests SecurityExtension signs and encrypts with the cached token.</summary>
    public class WebServicesClientProtocol : SoapHttpClientProtocol
    {
    }
}

namespace Microsoft.Web.Services2.Security
{
    public interface ISecurityElement
    {
    }

    /// <summary>The message body was signed with the token's key, and the signature held.</summary>
    public class MessageSignature : ISecurityElement
    {
    }

    /// <summary>The message body came encrypted with the token's key.</summary>
    public class EncryptedData : ISecurityElement
    {
    }
}

namespace Microsoft.Web.Services2.Messaging
{
    /// <summary>Names the URI that a service answers to as a SOAP actor.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SoapActorAttribute : Attribute
    {
        public SoapActorAttribute(string actor)
        {
            Actor = actor;
        }

        public string Actor { get; private set; }
    }
}
