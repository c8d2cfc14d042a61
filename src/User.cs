/*
 * Plain user entity with Id, Name and Pwd, which UsersDAL loads and saves through NHibernate and
 * the page fills from its text boxes.
 */
namespace NHibernateDemo.WebUI
{
    public class User
    {
        #region ==私有字段==
        private int _id;
        private string _name;
        private string _pwd;

        #endregion

        #region ==公共属性==
        /// <summary>
        /// The properties are virtual so that NHibernate can subclass the entity for proxies.
        /// </summary>
        public virtual int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public virtual string Pwd
        {
            get { return _pwd; }
            set { _pwd = value; }
        }
        #endregion

        #region ==构造器==
        /// <summary>
        /// NHibernate needs a parameterless constructor to build instances from rows.
        /// </summary>
        public User()
        {
        }

        public User(int id, string name, string pwd)
        {
            Id = id;
            Name = name;
            Pwd = pwd;
        }
        #endregion

    }
}
