/*
 * Client proxies for the invoice service's View operation, which returns invoices as a DataSet.
 * ViewInvoicesWse derives from the WSE WebServicesClientProtocol, so its calls pass through the
 * WSE pipeline and can draw on the global token cache. ViewInvoices is a plain
 * SoapHttpClientProtocol with the same binding and no WSE processing. Each constructor takes its
 * endpoint from an appSettings key and falls back to a fixed default address when the key is
 * absent.
 */
namespace localhost {
    using System;
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Data;
    
    
    /// <remarks/>
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThrough()]
    [WebServiceBindingAttribute(Name="ViewInvoicesSoap", Namespace="http://example.org/invoices")]
    public class ViewInvoicesWse : Microsoft.Web.Services2.WebServicesClientProtocol {
        
        /// <remarks/>
        public ViewInvoicesWse() {
            // A missing key yields null and selects the default address below; any value that is
            // present replaces it.
            string urlSetting = System.Configuration.ConfigurationSettings.AppSettings["RouterClient.localhost.ViewInvoices"];
            if ((urlSetting != null)) {
                this.Url = (urlSetting + "");
            }
            else {
                this.Url = "http://localhost/RouterClientAfter/ViewInvoices.asmx";
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://example.org/invoices/View", RequestNamespace="http://example.org/invoices", ResponseNamespace="http://example.org/invoices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public System.Data.DataSet View() {
            // Sends the document-literal request named by the attribute above, with no parameters;
            // the first result is the deserialized DataSet.
            object[] results = this.Invoke("View", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginView(System.AsyncCallback callback, object asyncState) {
            // Asynchronous form of View: pass the returned IAsyncResult to EndView to get the same
            // DataSet that View would return.
            return this.BeginInvoke("View", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndView(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
    }

    /// <remarks/>
    [DebuggerStepThrough()]
    [WebServiceBindingAttribute(Name="ViewInvoicesSoap", Namespace="http://example.org/invoices")]
    [DesignerCategoryAttribute("code")]
    public class ViewInvoices : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public ViewInvoices() {
            // Reads a different appSettings key and default address from ViewInvoicesWse, so the
            // two proxies are configured separately.
            string urlSetting = System.Configuration.ConfigurationSettings.AppSettings["LanneDexInvoiceClient.localhost.ViewInvoices"];
            if ((urlSetting != null)) {
                this.Url = (urlSetting + "");
            }
            else {
                this.Url = "http://localhost/LanneDexInvoiceServiceAfter/ViewInvoices.asmx";
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://example.org/invoices/View", RequestNamespace="http://example.org/invoices", ResponseNamespace="http://example.org/invoices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public System.Data.DataSet View() {
            // Same call as ViewInvoicesWse.View, but sent without the WSE pipeline.
            object[] results = this.Invoke("View", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginView(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("View", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndView(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
    }
}
