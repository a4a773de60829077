// Stand-in for WSE 2.0 (Microsoft.Web.Services2): the SOAP extension that does its work, registered
// under system.web/webServices/soapExtensionTypes. On a client it adds to each request of a
// WebServicesClientProtocol proxy a security header with the cached UsernameToken, encrypts the
// body with a key derived from the token's password and signs it with a keyed hash of that
// password. On a service it authenticates that token through the UsernameTokenManager that the
// appSetting "UsernameTokenManager" names (else the default one), checks the password and the
// signature, decrypts the body and fills RequestSoapContext.Current.
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using Microsoft.Web.Services2.Security;
using Microsoft.Web.Services2.Security.Policy;
using Microsoft.Web.Services2.Security.Tokens;

namespace Microsoft.Web.Services2
{
    public class SecurityExtension : SoapExtension
    {
        /// <summary>
        /// The security elements are written and looked up in this namespace with the prefix wse,
        /// unlike WSE 2.0, which puts its Security header in the OASIS WS-Security namespace; Open
        /// finds only headers written in this one.
        /// </summary>
        private const string Ns = "urn:stubs:wse";
        private Stream wire;
        private Stream buffer;

        public override object GetInitializer(Type serviceType)
        {
            // Under Mono, System.Web's runtime, which a client's first proxy starts, swaps the
            // client's configuration for the web one, where the proxies' appSettings (their URLs)
            // are not found: outside a web host, the client's configuration is put back.
            Type client = typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem");
            if (HttpRuntime.AppDomainAppId == null && client != null)
                typeof(ConfigurationManager).GetMethod("ChangeConfigurationSystem", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { Activator.CreateInstance(client, true) });
            return null;
        }

        public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
        {
            return null;
        }

        public override void Initialize(object initializer)
        {
        }

        public override Stream ChainStream(Stream stream)
        {
            wire = stream;
            buffer = new MemoryStream();
            return buffer;
        }

        public override void ProcessMessage(SoapMessage message)
        {
            if (message.Stage == SoapMessageStage.AfterSerialize)
            {
                buffer.Position = 0;
                SoapClientMessage request = message as SoapClientMessage;
                UsernameToken token = request != null && request.Client is WebServicesClientProtocol
                    ? PolicyEnforcementSecurityTokenCache.GlobalCache.UsernameToken : null;
                if (token == null)
                {
                    buffer.CopyTo(wire);
                    return;
                }
                XmlDocument doc = Load(buffer);
                // Every request from a proxy with a cached UsernameToken gets its body encrypted
                // with AES and signed with an HMAC-SHA1 over salt, IV and ciphertext, whereas WSE
                // 2.0 writes XML Signature and XML Encryption elements.
                Secure(doc, token);
                Save(doc, wire);
            }
            else if (message.Stage == SoapMessageStage.BeforeDeserialize)
            {
                if (message is SoapServerMessage)
                {
                    XmlDocument doc = Load(wire);
                    RequestSoapContext.Current = new SoapContext();
                    Open(doc, RequestSoapContext.Current);
                    Save(doc, buffer);
                }
                else
                    wire.CopyTo(buffer);
                buffer.Position = 0;
            }
        }

        private static void Secure(XmlDocument doc, UsernameToken token)
        {
            XmlElement envelope = doc.DocumentElement;
            XmlElement body = Child(envelope, "Body");
            XmlElement header = Child(envelope, "Header");
            if (header == null)
                header = (XmlElement)envelope.PrependChild(doc.CreateElement(envelope.Prefix, "Header", envelope.NamespaceURI));

            byte[] salt = new byte[16];
            RandomNumberGenerator.Create().GetBytes(salt);
            byte[] plain = Encoding.UTF8.GetBytes(body.InnerXml);
            byte[] iv;
            byte[] cipher;
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key(token.Password, salt);
                iv = aes.IV;
                cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
            }

            XmlElement security = Add(header, "Security", null);
            XmlElement tokenElement = Add(security, "UsernameToken", null);
            Add(tokenElement, "Username", token.Username);
            Add(tokenElement, "Password", token.Password);
            Add(security, "Signature", Convert.ToBase64String(Sign(token.Password, salt, iv, cipher)));

            body.RemoveAll();
            XmlElement data = Add(body, "EncryptedData", Convert.ToBase64String(cipher));
            data.SetAttribute("Salt", Convert.ToBase64String(salt));
            data.SetAttribute("IV", Convert.ToBase64String(iv));
        }

        private static void Open(XmlDocument doc, SoapContext context)
        {
            XmlElement security = (XmlElement)doc.GetElementsByTagName("Security", Ns)[0];
            if (security == null)
                return;
            XmlElement tokenElement = Child(security, "UsernameToken");
            UsernameToken token = new UsernameToken(Child(tokenElement, "Username").InnerText,
                Child(tokenElement, "Password").InnerText, PasswordOption.SendPlainText);
            if (Manager().Authenticate(token) != token.Password)
                throw new SoapException("The security token could not be authenticated", SoapException.ClientFaultCode);

            XmlElement body = Child(doc.DocumentElement, "Body");
            XmlElement data = Child(body, "EncryptedData");
            byte[] salt = Convert.FromBase64String(data.GetAttribute("Salt"));
            byte[] iv = Convert.FromBase64String(data.GetAttribute("IV"));
            byte[] cipher = Convert.FromBase64String(data.InnerText);
            string signature = Convert.ToBase64String(Sign(token.Password, salt, iv, cipher));
            if (signature != Child(security, "Signature").InnerText)
                throw new SoapException("The signature is not valid", SoapException.ClientFaultCode);
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key(token.Password, salt);
                aes.IV = iv;
                byte[] plain = aes.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length);
                body.InnerXml = Encoding.UTF8.GetString(plain);
            }
            security.ParentNode.RemoveChild(security);

            context.Security.Tokens.Add(token);
            context.Security.Elements.Add(new MessageSignature());
            context.Security.Elements.Add(new EncryptedData());
        }

        private static UsernameTokenManager Manager()
        {
            string type = ConfigurationManager.AppSettings["UsernameTokenManager"];
            return type == null ? new UsernameTokenManager()
                : (UsernameTokenManager)Activator.CreateInstance(Type.GetType(type, true));
        }

        private static byte[] Key(string password, byte[] salt)
        {
            return new Rfc2898DeriveBytes(password, salt, 1000).GetBytes(16);
        }

        private static byte[] Sign(string password, byte[] salt, byte[] iv, byte[] cipher)
        {
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(password)))
            {
                MemoryStream signed = new MemoryStream();
                signed.Write(salt, 0, salt.Length);
                signed.Write(iv, 0, iv.Length);
                signed.Write(cipher, 0, cipher.Length);
                return hmac.ComputeHash(signed.ToArray());
            }
        }

        private static XmlElement Child(XmlElement parent, string localName)
        {
            foreach (XmlNode node in parent.ChildNodes)
                if (node is XmlElement && node.LocalName == localName)
                    return (XmlElement)node;
            return null;
        }

        private static XmlElement Add(XmlElement parent, string name, string text)
        {
            XmlElement element = parent.OwnerDocument.CreateElement("wse", name, Ns);
            if (text != null)
                element.InnerText = text;
            parent.AppendChild(element);
            return element;
        }

        private static XmlDocument Load(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            doc.Load(stream);
            return doc;
        }

        private static void Save(XmlDocument doc, Stream stream)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
                doc.Save(writer);
        }
    }
}
