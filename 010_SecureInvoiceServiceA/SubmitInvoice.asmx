<%@ WebService Language="C#" Class="SecureInvoiceServiceA.SubmitInvoice" %>
