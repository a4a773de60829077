/*
 * Keeps every invoice as an Invoice element under one Invoices root in a single shared static
 * XmlDocument, seeded with seven invoices when the class is first used. Submit appends an
 * unapproved invoice with the next ID. Approve sets that invoice's Approved flag, and Pay removes
 * it, but only once it is approved. Each method locks the document while it works.
 */
using System;
using System.Globalization;
using System.Xml;

public class InvoiceManager {
    /// <summary>
    /// Holds the next invoice ID; Submit reads it and then increments it, so the seven seed
    /// invoices take IDs 1 to 7 and the first later submission gets 8.
    /// </summary>
    private static int id = 1;
    /// <summary>
    /// This is the only store for invoices. It is public so ViewInvoices can read it, which it does
    /// under the same lock.
    /// </summary>
    public static XmlDocument doc = new XmlDocument();

    /// <summary>
    /// The root must be appended before any Submit call, because Submit appends to DocumentElement,
    /// which would otherwise be null.
    /// </summary>
    static InvoiceManager() {
        XmlNode top = doc.CreateElement("Invoices");
        doc.AppendChild(top);
        Submit("Acme Pencils", "1000 pencils", 20.00);
        Submit("Acme Software", "3 Licenses of Product XYZ", 399.95);
        Submit("Acme Food", "Dinner 5/5/2003", 1000.00);
        Submit("Acme Food", "Dinner 5/6/2003", 1000.00);
        Submit("Acme Food", "Dinner 5/7/2003", 1000.00);
        Submit("Acme Food", "Dinner 5/8/2003", 1000.00);
        Submit("Acme Food", "Dinner 5/9/2003", 1000.00);
    }

    public static void Submit(string vendor, string desc, double amount) {

        lock (doc) {
            XmlNode invoice, node;
            invoice = doc.CreateElement("Invoice");
            doc.DocumentElement.AppendChild(invoice);

            node = doc.CreateElement("ID");
            // The post-increment runs inside lock(doc), so concurrent submitters never get the
            // same ID.
            node.InnerText = (id++).ToString();
            invoice.AppendChild(node);

            node = doc.CreateElement("Vendor");
            node.InnerText = vendor;
            invoice.AppendChild(node);

            node = doc.CreateElement("Description");
            node.InnerText = desc;
            invoice.AppendChild(node);

            node = doc.CreateElement("Amount");
            node.InnerText = amount.ToString();
            invoice.AppendChild(node);

            node = doc.CreateElement("Approved");
            // New invoices start unapproved, and Pay only matches invoices whose flag Approve has
            // set to "true".
            node.InnerText = "false";
            invoice.AppendChild(node);
        }

    }

    public static void Pay(string id) {
        lock (doc) {
            XmlNode invoice = null;
            int number;
            // An id that is not an integer leaves invoice null, so the call falls through to the
            // exception instead of putting the raw text into the query.
            if (int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) {
                // The query compares ID as a number and also requires Approved='true'; for
                // example, Pay("3") before Approve("3") finds nothing and throws.
                invoice = doc.SelectSingleNode(
                    String.Format("/Invoices/Invoice[ID={0}][Approved='true']", number.ToString(CultureInfo.InvariantCulture)));
            }
            if (invoice != null) {
                // After removal, paying or approving the same ID again finds no node and throws.
                invoice.ParentNode.RemoveChild(invoice);
            } else {
                throw new Exception("unable to pay invoice (make sure it's been approved first)");
            }
        }
    }

    public static void Approve(string id) {
        lock (doc) {
            XmlNode invoice = null;
            int number;
            if (int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) {
                // This selects the Approved child itself so its text can be overwritten; approving
                // an already approved invoice succeeds again.
                invoice = doc.SelectSingleNode(
                    String.Format("/Invoices/Invoice[ID={0}]/Approved", number.ToString(CultureInfo.InvariantCulture)));
            }
            if (invoice != null) {
                invoice.InnerText = "true";
            } else {
                throw new Exception("unable to approve invoice");
            }
        }
    }

}
