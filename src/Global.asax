<%@ Application Inherits="Web2004.Global" %>
