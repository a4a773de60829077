/*
 * Client proxies for the Submit operation, which sends a new invoice's vendor, description and
 * amount and returns nothing. SubmitInvoiceWse derives from the WSE WebServicesClientProtocol and
 * is the proxy the invoice window uses after filling the token cache. SubmitInvoice offers the
 * same binding over plain SoapHttpClientProtocol. Both take their endpoint from appSettings when
 * the key exists, and otherwise from a fixed default.
 */
namespace localhost1 {
    using System;
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    
    
    /// <remarks/>
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThrough()]
    [WebServiceBindingAttribute(Name="SubmitInvoiceSoap", Namespace="http://example.org/invoices")]
    public class SubmitInvoiceWse : Microsoft.Web.Services2.WebServicesClientProtocol {
        
        /// <remarks/>
        public SubmitInvoiceWse() {
            // Null only when the key is missing from configuration, in which case the default URL
            // below is used.
            string urlSetting = System.Configuration.ConfigurationSettings.AppSettings["RouterClient.localhost1.SubmitInvoice"];
            if ((urlSetting != null)) {
                this.Url = (urlSetting + "");
            }
            else {
                this.Url = "http://localhost/RouterClientAfter/SubmitInvoice.asmx";
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://example.org/invoices/Submit", RequestNamespace="http://example.org/invoices", ResponseNamespace="http://example.org/invoices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void Submit(string vendor, string desc, double amount) {
            // Arguments are packed in declared order to match the wrapped request element. A fault
            // from the service surfaces as an exception, and the result array is ignored because
            // Submit returns nothing.
            this.Invoke("Submit", new object[] {
                        vendor,
                        desc,
                        amount});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSubmit(string vendor, string desc, double amount, System.AsyncCallback callback, object asyncState) {
            // Begins the same request without blocking; EndSubmit must receive this IAsyncResult
            // to finish the call and rethrow any fault.
            return this.BeginInvoke("Submit", new object[] {
                        vendor,
                        desc,
                        amount}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSubmit(System.IAsyncResult asyncResult) {
            // Completes the call begun by BeginSubmit; there is no value to hand back.
            this.EndInvoke(asyncResult);
        }
    }

    /// <remarks/>
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThrough()]
    [WebServiceBindingAttribute(Name="SubmitInvoiceSoap", Namespace="http://example.org/invoices")]
    public class SubmitInvoice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public SubmitInvoice() {
            // Uses a separate appSettings key and default address from SubmitInvoiceWse.
            string urlSetting = System.Configuration.ConfigurationSettings.AppSettings["LanneDexInvoiceClient.localhost1.SubmitInvoice"];
            if ((urlSetting != null)) {
                this.Url = (urlSetting + "");
            }
            else {
                this.Url = "http://localhost/LanneDexInvoiceServiceAfter/SubmitInvoice.asmx";
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://example.org/invoices/Submit", RequestNamespace="http://example.org/invoices", ResponseNamespace="http://example.org/invoices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void Submit(string vendor, string desc, double amount) {
            // Same argument packing as the WSE proxy, but the message skips the WSE pipeline.
            this.Invoke("Submit", new object[] {
                        vendor,
                        desc,
                        amount});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSubmit(string vendor, string desc, double amount, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Submit", new object[] {
                        vendor,
                        desc,
                        amount}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSubmit(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }
}
