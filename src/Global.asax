<%@ Application Inherits="Jalvitec.MvcApplication" Language="C#" %>
