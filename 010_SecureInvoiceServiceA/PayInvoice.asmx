<%@ WebService Language="C#" Class="SecureInvoiceServiceA.PayInvoice" %>
