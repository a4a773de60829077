<%@ WebService Language="C#" Class="RouterService.PayInvoice" %>
