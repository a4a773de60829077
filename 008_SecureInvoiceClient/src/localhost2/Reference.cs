/*
 * Client proxies for Approve, which passes an invoice id as a string and returns nothing.
 * ApproveInvoiceWse runs through WSE via WebServicesClientProtocol and is what the invoice window
 * calls after loading the token cache. ApproveInvoice sends the same wrapped document-literal
 * message through plain SoapHttpClientProtocol. Each constructor prefers an appSettings entry and
 * otherwise uses a fixed default address.
 */
namespace localhost2 {
    using System;
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    
    
    /// <remarks/>
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThrough()]
    [WebServiceBindingAttribute(Name="ApproveInvoiceSoap", Namespace="http://example.org/invoices")]
    public class ApproveInvoiceWse : Microsoft.Web.Services2.WebServicesClientProtocol {
        
        /// <remarks/>
        public ApproveInvoiceWse() {
            // Looks up the endpoint by key; an absent key means the hard-coded endpoint below is
            // used.
            string urlSetting = System.Configuration.ConfigurationSettings.AppSettings["RouterClient.localhost2.ApproveInvoice"];
            if ((urlSetting != null)) {
                this.Url = (urlSetting + "");
            }
            else {
                this.Url = "http://localhost/RouterClientAfter/ApproveInvoice.asmx";
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://example.org/invoices/Approve", RequestNamespace="http://example.org/invoices", ResponseNamespace="http://example.org/invoices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void Approve(string id) {
            // The id travels as the only child of the wrapped Approve element; the caller's text
            // from grid column 0 is sent as given.
            this.Invoke("Approve", new object[] {
                        id});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginApprove(string id, System.AsyncCallback callback, object asyncState) {
            // Starts the request asynchronously; pair it with EndApprove, which waits until the
            // reply arrives.
            return this.BeginInvoke("Approve", new object[] {
                        id}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndApprove(System.IAsyncResult asyncResult) {
            // Any SOAP fault from the call is thrown here rather than from BeginApprove.
            this.EndInvoke(asyncResult);
        }
    }

    /// <remarks/>
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThrough()]
    [WebServiceBindingAttribute(Name="ApproveInvoiceSoap", Namespace="http://example.org/invoices")]
    public class ApproveInvoice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public ApproveInvoice() {
            // Uses its own appSettings key and default endpoint, independent of ApproveInvoiceWse.
            string urlSetting = System.Configuration.ConfigurationSettings.AppSettings["LanneDexInvoiceClient.localhost2.ApproveInvoice"];
            if ((urlSetting != null)) {
                this.Url = (urlSetting + "");
            }
            else {
                this.Url = "http://localhost/LanneDexInvoiceServiceAfter/ApproveInvoice.asmx";
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://example.org/invoices/Approve", RequestNamespace="http://example.org/invoices", ResponseNamespace="http://example.org/invoices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void Approve(string id) {
            // Sends the same message as the WSE variant, minus the WSE processing.
            this.Invoke("Approve", new object[] {
                        id});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginApprove(string id, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Approve", new object[] {
                        id}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndApprove(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }
}
