<%@ WebService Language="C#" Class="SecureInvoiceServiceA.ViewInvoices" %>
