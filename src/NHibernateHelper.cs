/*
 * Builds one NHibernate session factory per application domain from MSSQL.cfg.xml in the web
 * application's root and hands out new sessions from it until CloseSessionFactory closes the
 * factory.
 */
using System.Web.Configuration;
using System.Web;
using NHibernate;
using NHibernate.Cfg;

namespace NHibernateDemo.WebUI
{
    public sealed class NHibernateHelper
    {
        private static readonly ISessionFactory sessionFactory;

        /// <summary>
        /// 这里是NHibernateHelper的静态构造函数。
        /// 在平常的项目中，也可以把这段代码放入任何页面能访问的到的static className中。
        /// 这样就可以进行调用并可以没有NHibernateHelper的情况下操作数据，但是这种方法不太可取。
        /// </summary>
        static NHibernateHelper()
        {
            string path = HttpRuntime.AppDomainAppPath + "MSSQL.cfg.xml";
            sessionFactory = new Configuration().Configure(path).BuildSessionFactory();
        }

        /// <summary>
        /// Opens a fresh session on every call; the caller owns it and must close it, as UsersDAL
        /// does in its finally blocks.
        /// </summary>
        public static ISession GetCurrentSession()
        {
            return sessionFactory.OpenSession();
        }

        public static void CloseSessionFactory()
        {
            if (sessionFactory != null)
            {
                sessionFactory.Close();
            }
        }
    }
}
