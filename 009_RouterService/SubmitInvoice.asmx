<%@ WebService Language="C#" Class="RouterService.SubmitInvoice" %>
