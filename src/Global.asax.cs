/*
 * Hooks the ASP.NET application-end event so the shared NHibernate session factory is closed when
 * the web application shuts down.
 */
using System;
using System.Web;

namespace NHibernateDemo.WebUI
{
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// 应用程序结束时关闭 NHibernate 的 SessionFactory
        /// </summary>
        protected void Application_End(object sender, EventArgs e)
        {
            NHibernateHelper.CloseSessionFactory();
        }
    }
}
