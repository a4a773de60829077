/*
 * Keeps an in-memory XML document of invoices that four SOAP web services share to submit,
 * approve, pay and view them. The static constructor of InvoiceManager builds the Invoices root
 * and seeds it with sample invoices through Submit before any service call reaches the class. Each
 * invoice starts unapproved. Approve sets its Approved element to "true", and Pay deletes it only
 * once it is approved, so an invoice must be approved before it can be paid. Submit, Approve and
 * Pay each lock the shared document, and View locks it while copying it into a DataSet.
 */
using System;
using System.Xml;
using System.Data;
using System.Web.Services;
using Microsoft.Web.Services2.Messaging;

//********************************************************
// InvoiceManager
//********************************************************

public class InvoiceManager
{
    /// <summary>
    /// Incremented only inside Submit under the document lock, so IDs follow submission order from
    /// 1, and the seven seed invoices take 1 through 7.
    /// </summary>
    static int id = 1; // our global invoice id
    public static XmlDocument doc; // global document

    // at webservice start time, create a doc
    static InvoiceManager()
    {
        // The root must exist before the seeding calls below, because Submit appends each invoice
        // to DocumentElement.
        doc = new XmlDocument();
        XmlNode root = doc.CreateElement("Invoices");
        doc.AppendChild(root);

        // dummy data
        Submit("Acme Pencils", "1000 pencils", 20);
        Submit("Acme Software", "3 Licenses of Product XYZ", 399.95);
        Submit("Acme Food", "Dinner 5/5/2003", 1000);
        Submit("Acme Food", "Dinner 5/6/2003", 1000);
        Submit("Acme Food", "Dinner 5/7/2003", 1000);
        Submit("Acme Food", "Dinner 5/8/2003", 1000);
        Submit("Acme Food", "Dinner 5/9/2003", 1000);
    }

    public static void Submit(string vendor, string desc, double amount)
    {
        // Locking the document serializes both the ID increment and the appends across concurrent
        // web requests.
        lock (doc)
        {
            XmlNode invoice = doc.CreateElement("Invoice");
            doc.DocumentElement.AppendChild(invoice);

            XmlNode n = doc.CreateElement("ID");
            // Post-increment: the first invoice gets "1" and the counter moves to 2.
            n.InnerText = (id++).ToString();
            invoice.AppendChild(n);

            n = doc.CreateElement("Vendor");
            n.InnerText = vendor;
            invoice.AppendChild(n);

            n = doc.CreateElement("Description");
            n.InnerText = desc;
            invoice.AppendChild(n);

            n = doc.CreateElement("Amount");
            n.InnerText = amount.ToString();
            invoice.AppendChild(n);

            n = doc.CreateElement("Approved");
            // A new invoice is unapproved, so Pay's query cannot match it until Approve sets this
            // to "true".
            n.InnerText = "false";
            invoice.AppendChild(n);
        }
    }

    public static void Pay(string id)
    {
        lock (doc)
        {
            XmlNode n = null;
            int invoiceId;
            // A non-numeric id leaves n null and ends in the exception, and is never placed into
            // the XPath text. For example, "3" gives /Invoices/Invoice[ID=3][Approved='true'].
            if (int.TryParse(id, out invoiceId))
                n = doc.SelectSingleNode(
                    string.Format("/Invoices/Invoice[ID={0}][Approved='true']", invoiceId)
                );
            // Removing the node is what paying means here, so a second Pay with the same id
            // throws.
            if (n != null)
                n.ParentNode.RemoveChild(n);
            else
                throw new Exception("unable to pay invoice (make sure it's been approved first)");
        }
    }

    public static void Approve(string id)
    {
        lock (doc)
        {
            XmlNode n = null;
            int invoiceId;
            // The query selects the Approved child itself, so setting its text is enough.
            // Approving twice succeeds and leaves the value "true".
            if (int.TryParse(id, out invoiceId))
                n = doc.SelectSingleNode(
                    string.Format("/Invoices/Invoice[ID={0}]/Approved", invoiceId)
                );
            if (n != null)
                n.InnerText = "true";
            else
                throw new Exception("unable to approve invoice");
        }

    }
}

namespace RouterService
{
    //********************************************************
    // SubmitInvoice
    //********************************************************

    [WebService(Namespace="http://example.org/invoices")]
    [SoapActor("http://localhost/router/submit.ashx")]
    public class SubmitInvoice : System.Web.Services.WebService
    {
        [WebMethod]
        public void Submit(string vendor, string desc, double amount)
        {
            // Passes straight through, because all state and locking live in InvoiceManager.
            InvoiceManager.Submit(vendor, desc, amount);
        }
    }

    //********************************************************
    // ApproveInvoice
    //********************************************************

    [WebService(Namespace="http://example.org/invoices")]
    [SoapActor("http://localhost/router/approve.ashx")]
    public class ApproveInvoice : System.Web.Services.WebService
    {
        [WebMethod]
        public void Approve(string id)
        {
            InvoiceManager.Approve(id);
        }
    }

    //********************************************************
    // PayInvoice
    //********************************************************

    [WebService(Namespace="http://example.org/invoices")]
    [SoapActor("http://localhost/router/pay.ashx")]
    public class PayInvoice : System.Web.Services.WebService
    {
        [WebMethod]
        public void Pay(string id)
        {
            InvoiceManager.Pay(id);
        }
    }

    //********************************************************
    // ViewInvoices
    //********************************************************

    [WebService(Namespace="http://example.org/invoices")]
    [SoapActor("http://localhost/router/view.ashx")]
    public class ViewInvoices : System.Web.Services.WebService
    {
        [WebMethod]
        public DataSet View() {
            DataSet ds = new DataSet();
            // ReadXml turns the repeated Invoice elements into a table with one column per child
            // element.
            XmlReader reader = new XmlNodeReader(InvoiceManager.doc);
            lock (InvoiceManager.doc)
                ds.ReadXml(reader);
            return ds;
        }
    }
}
