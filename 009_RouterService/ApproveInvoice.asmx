<%@ WebService Language="C#" Class="RouterService.ApproveInvoice" %>
