/*
 * Performs user reads and writes through NHibernate. Each method opens its own session from
 * NHibernateHelper, does its work in one transaction, commits, and closes the session in finally.
 * Exceptions are rethrown unchanged once that session is closed. Delete first calls GetUserById,
 * which opens and closes a separate session, before Delete opens its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using NHibernate;

namespace NHibernateDemo.WebUI
{
    public class UsersDAL
    {
        /// <summary>
        /// Holds whichever session the running method opened last, and the finally blocks close it
        /// through this field.
        /// </summary>
        private ISession session = null;

        /// <summary>
        /// 获取所有用户
        /// </summary>
        /// <returns></returns>
        public IList<User> GetAllUsers()
        {
            try
            {
                session = NHibernateHelper.GetCurrentSession();
                ITransaction trans = session.BeginTransaction();
                // List<User>() runs the HQL query and fills the list before the session closes, so
                // the caller gets loaded objects.
                IList<User> users = session.CreateQuery("from User").List<User>();
                trans.Commit();
                return users;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                session.Close();
            }
        }

        /// <summary>
        /// 添加用户
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public int Add(User user)
        {
            try
            {
                session = NHibernateHelper.GetCurrentSession();
                ITransaction trans = session.BeginTransaction();
                session.Save(user);
                trans.Commit();
                // Save gives the object its identifier, so Id is read back after commit; the page
                // treats a value above zero as success.
                return user.Id;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                session.Close();
            }

        }


        /// <summary>
        /// 按编号查找用户
        /// </summary>
        /// <param name="id">用户编号</param>
        /// <returns>用户</returns>
        public User GetUserById(int id)
        {
            try
            {
                session = NHibernateHelper.GetCurrentSession();
                ITransaction trans = session.BeginTransaction();
                User user = session.Get<User>(id);
                trans.Commit();
                return user;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                session.Close();
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="user"></param>
        public void Update(User user)
        {
            try
            {
                session = NHibernateHelper.GetCurrentSession();
                ITransaction trans = session.BeginTransaction();
                // SaveOrUpdate uses the Id on the object that the page built to decide between an
                // insert and an update.
                session.SaveOrUpdate(user);
                trans.Commit();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                session.Close();
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        public void Delete(int id)
        {
            try
            {
                // This loads the entity in its own short session. The Delete below then works on
                // that detached object in the new session.
                User user = GetUserById(id);
                session = NHibernateHelper.GetCurrentSession();
                ITransaction trans = session.BeginTransaction();
                if (user != null)
                {
                    session.Delete(user);    //真实删除
                }
                // When no user has this id, the empty transaction still commits and nothing is
                // deleted or reported.
                trans.Commit();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                session.Close();
            }
        }
    }
}
