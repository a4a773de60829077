<%@ WebService Language="C#" Class="SecureInvoiceServiceA.ApproveInvoice" %>
