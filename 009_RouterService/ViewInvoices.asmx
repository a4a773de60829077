<%@ WebService Language="C#" Class="RouterService.ViewInvoices" %>
