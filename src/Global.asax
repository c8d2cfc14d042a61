<%@ Application Language="C#" CodeBehind="Global.asax.cs" Inherits="NHibernateDemo.WebUI.Global" %>
