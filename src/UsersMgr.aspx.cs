/*
 * Code-behind for a page that lists users in a repeater and lets the visitor add, edit and delete
 * them through UsersDAL. Editing takes two requests: the Modify command copies a user into the
 * text boxes and the hidden field, and btnUpdate later saves from them. After each change, a
 * script alert reloads the page by URL, so Page_Load binds the fresh list again.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace NHibernateDemo.WebUI
{
    public partial class UsersMgr : System.Web.UI.Page
    {
        UsersDAL userDal = new UsersDAL();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks keep the list from view state, and the reload after each change brings a
            // fresh bind.
            if (!IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            this.Repeater1.DataSource = userDal.GetAllUsers();
            this.Repeater1.DataBind();
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            User user = new User()
            {
                Name = txtName.Text,
                Pwd = txtPwd.Text
            };
            if (userDal.Add(user) > 0)
            {
                this.ClientScript.RegisterClientScriptBlock(this.GetType(), "", "alert('添加成功！');location.href='UsersMgr.aspx';", true);
            }
        }

        protected void Repeater1_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName.Equals("Del"))
            {
                Button btnDel = e.CommandSource as Button;
                // CommandArgument carries the row's user Id as text.
                int id = Convert.ToInt32(btnDel.CommandArgument);
                userDal.Delete(id);
                this.ClientScript.RegisterClientScriptBlock(this.GetType(), "", "alert('删除成功！');location.href='UsersMgr.aspx';", true);
            }
            else if (e.CommandName.Equals("Modify"))
            {
                Button btnModify = e.CommandSource as Button;
                int id = Convert.ToInt32(btnModify.CommandArgument);
                User user = userDal.GetUserById(id);
                if (user == null)
                {
                    return;
                }
                txtName.Text = user.Name;
                txtPwd.Text = user.Pwd;
                // The hidden field keeps the Id across the postback to btnUpdate_Click, and
                // disabling Add leaves Update as the way to submit.
                hdfId.Value = user.Id.ToString();
                btnAdd.Enabled = false;
            }
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            // An empty value means no row was chosen with Modify, so there is nothing to update.
            if (string.IsNullOrEmpty(hdfId.Value))
            {
                return;
            }
            User user = new User()
            {
                Name = txtName.Text,
                Pwd = txtPwd.Text,
                Id = Convert.ToInt32(hdfId.Value)
            };
            userDal.Update(user);
            this.ClientScript.RegisterClientScriptBlock(this.GetType(), "", "alert('修改成功！');location.href='UsersMgr.aspx';", true);
        }
    }
}
