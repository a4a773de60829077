/*
 * Shared gate that every endpoint passes before its role check. It requires a SOAP context whose
 * security header includes at least one message signature and one encrypted-data element, and then
 * returns the first username token found. Failures raise SOAP client faults or plain exceptions,
 * so a caller that gets a token back knows all three requirements held.
 */
using Microsoft.Web.Services2;
using Microsoft.Web.Services2.Security;
using Microsoft.Web.Services2.Security.Tokens;

namespace SecureInvoiceServiceA
{
	/// <summary>
	/// Summary description for WseSecurityHelpers.
	/// </summary>
	public class WseSecurityHelpers
	{
		public static UsernameToken GetUsernameToken(SoapContext context)
		{
			// The signature check runs before the encryption check, so a request lacking both is
			// reported as missing a signature.
			CheckForSignature(context);
			CheckForEncryption(context);

			if(context == null)
			{
				throw new System.Exception("Only SOAP requests are permitted.");
			}

			// An empty token list is reported as a client fault rather than reaching the loop.
			if(context.Security.Tokens.Count == 0)
			{
				throw new System.Web.Services.Protocols.SoapException("Missing security token", System.Web.Services.Protocols.SoapException.ClientFaultCode);
			}

			// If several username tokens are present, only the first is used and the rest are
			// ignored.
			foreach(SecurityToken securityToken in context.Security.Tokens)
			{
				if(securityToken is UsernameToken)
					return (UsernameToken)securityToken; //Return the first one found.
			}
			throw new System.Exception("UsernameToken not supplied");

		}

		public static void CheckForSignature(SoapContext context)
		{
			if(context == null)
			{
				throw new System.Exception("Only SOAP requests are permitted.");
			}
			// An empty element list fails at once with the same fault as a list with no signature.
			if(context.Security.Elements.Count == 0)
			{
				throw new System.Web.Services.Protocols.SoapException("Missing signature", System.Web.Services.Protocols.SoapException.ClientFaultCode);
			}
			bool found = false;
			// The loop does not stop early; one MessageSignature anywhere among the elements is
			// enough.
			foreach (ISecurityElement securityElement in context.Security.Elements)
			{
				if (securityElement is MessageSignature)
					found = true;
			}
			if(!found)
				throw new System.Web.Services.Protocols.SoapException("Missing signature", System.Web.Services.Protocols.SoapException.ClientFaultCode);

		}


		public static void CheckForEncryption(SoapContext context)
		{
			if(context == null)
			{
				throw new System.Exception("Only SOAP requests are permitted.");
			}
			if(context.Security.Elements.Count == 0)
			{
				throw new System.Web.Services.Protocols.SoapException("Encryption required", System.Web.Services.Protocols.SoapException.ClientFaultCode);
			}
			bool found = false;
			foreach (ISecurityElement securityElement in context.Security.Elements)
			{

				// One EncryptedData element anywhere is enough; which part of the message it
				// covers is not checked.
				if (securityElement is EncryptedData)
					found = true;
			}

			if(!found)
				throw new System.Web.Services.Protocols.SoapException("Encryption required", System.Web.Services.Protocols.SoapException.ClientFaultCode);


		}
	}
}
