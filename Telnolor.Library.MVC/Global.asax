<%@ Application Inherits="Telnolor.Library.MVC.MvcApplication" %>
