/*
 * Keeps every invoice in one shared in-memory XML document under an Invoices root, seeded with
 * seven entries the first time the class is used. Submit appends an invoice with the next
 * sequential ID and Approved set to false, Approve sets that flag to true, and Pay removes an
 * invoice only once it is approved, so an invoice moves through Submit, Approve and Pay in that
 * order. Each method locks the document itself, the same object the viewer locks while reading.
 */
using System;
using System.Xml;

public class InvoiceManager
{
	/// <summary>
	/// Next ID to hand out, starting at 1; seeding uses 1 to 7, so the first later submission gets
	/// 8, and IDs of removed invoices are never reused.
	/// </summary>
	static private int id = 1;

	public static XmlDocument doc;
	static InvoiceManager()
	{
		doc = new XmlDocument();

		// The root must exist before any Submit call, because Submit appends to DocumentElement.
		XmlNode invoices = doc.CreateElement("Invoices");
		doc.AppendChild(invoices);

		Submit("Acme Pencils", "1000 pencils", 20.00);
		Submit("Acme Software", "3 Licenses of Product XYZ", 399.95);
		Submit("Acme Food", "Dinner 5/5/2003", 1000.00);
		Submit("Acme Food", "Dinner 5/6/2003", 1000.00);
		Submit("Acme Food", "Dinner 5/7/2003", 1000.00);
		Submit("Acme Food", "Dinner 5/8/2003", 1000.00);
		Submit("Acme Food", "Dinner 5/9/2003", 1000.00);
	}

	public static void Submit(string vendor, string desc, double amount)
	{
		lock(doc)
		{
			XmlNode invoice = doc.CreateElement("Invoice");
			doc.DocumentElement.AppendChild(invoice);
		
			XmlNode node = doc.CreateElement("ID");
			// The post-increment returns the current value and then advances the counter inside
			// the lock, so two submissions cannot get the same ID.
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
			node.InnerText = "false";
			invoice.AppendChild(node);
		}
	}

	public static void Pay(string id)
	{
		lock(doc)
		{
			XmlNode node = null;
			int invoiceId;
			if(int.TryParse(id, out invoiceId))
				node = doc.SelectSingleNode(string.Format("/Invoices/Invoice[ID={0}][Approved='true']", invoiceId));
			if(node!=null)
				node.ParentNode.RemoveChild(node);
			else
				throw new Exception("unable to pay invoice (make sure it's been approved first)");
		}
	}

	public static void Approve(string id)
	{
		lock(doc)
		{
			XmlNode node = null;
			int invoiceId;
			if(int.TryParse(id, out invoiceId))
				node = doc.SelectSingleNode(string.Format("/Invoices/Invoice[ID={0}]/Approved", invoiceId));
			if(node!=null)
				node.InnerText = "true";
			else
				throw new Exception("unable to approve invoice");
		}
	}
}
