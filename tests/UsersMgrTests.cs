/*
 * Drives the UsersMgr page over HTTP like a browser. Each test fetches the page, scrapes its input
 * fields, posts the form back with one chosen button, and checks the alert script or the table
 * rows in the reply. Inputs parses the inputs, Post rebuilds the postback from them so hidden
 * fields travel with it, and Row locates a user's row and its edit and delete button names. Data
 * persists between runs, so every test works on freshly generated user names.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace NHibernateDemo.WebUI.Tests
{
    /// <summary>
    /// 像浏览器一样驱动运行中的站点（先运行 start.sh）。数据库保留数据，所以每个测试用自己的用户名。
    /// </summary>
    public class UsersMgrTests
    {
        private const string Url = "http://127.0.0.1:8080/UsersMgr.aspx";
        private static readonly HttpClient client = new HttpClient();

        private static Task<string> Open()
        {
            return client.GetStringAsync(Url);
        }

        /// <summary>
        /// 页面上的 input：name 到 (type, value)
        /// </summary>
        private static Dictionary<string, (string type, string value)> Inputs(string page)
        {
            var inputs = new Dictionary<string, (string, string)>();
            // Only tags written as "<input " are seen. A missing or single-quoted attribute reads
            // as an empty string, and a repeated name keeps the last input's values.
            foreach (Match input in Regex.Matches(page, "<input [^>]*>"))
            {
                string Attribute(string name) => WebUtility.HtmlDecode(Regex.Match(input.Value, " " + name + "=\"([^\"]*)\"").Groups[1].Value);
                inputs[Attribute("name")] = (Attribute("type"), Attribute("value"));
            }
            return inputs;
        }

        /// <summary>
        /// 回发表单：页面上的隐藏字段和文本框（txtName、txtPwd 可另填），再加上按下的按钮
        /// </summary>
        private static async Task<string> Post(string page, string button, string name = null, string pwd = null)
        {
            var form = new Dictionary<string, string>();
            foreach (var input in Inputs(page))
            {
                // Keeps every non-submit input but only the pressed button, so the server sees a
                // single click. For example, posting "btnAdd" from a page with btnAdd and
                // btnUpdate sends btnAdd alone.
                if (input.Value.type != "submit" || input.Key == button)
                {
                    form[input.Key] = input.Value.value;
                }
            }
            // Fails with the button's name as the message when the page has no such input.
            Assert.True(form.ContainsKey(button), button);
            // Null keeps the value already on the page. This throws if the page has no txtName or
            // txtPwd input.
            form["txtName"] = name ?? form["txtName"];
            form["txtPwd"] = pwd ?? form["txtPwd"];
            HttpResponseMessage response = await client.PostAsync(Url, new FormUrlEncodedContent(form));
            // A non-success status fails the test here, before any alert text is checked.
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }

        /// <summary>
        /// 页面上某用户的行：编号 id、密码 pwd，编辑、删除按钮的 name
        /// </summary>
        private static Match Row(string page, string name)
        {
            // The name goes into the pattern unescaped, which works because NewName yields only
            // letters and digits. In the action cell, the first input is taken as the edit button
            // and the second as the delete button.
            return Regex.Match(page, "<td>(?<id>\\d+)</td>\\s*<td>" + name + "</td>\\s*<td>(?<pwd>[^<]*)</td>\\s*<td>\\s*"
                + "<input [^>]*name=\"(?<modify>[^\"]+)\"[^>]*>\\s*<input [^>]*name=\"(?<del>[^\"]+)\"");
        }

        private static async Task<string> Add(string name, string pwd = "pwd")
        {
            // Success is judged by the alert script in the postback reply. A fresh GET then
            // returns the list that includes the new row.
            Assert.Contains("alert('添加成功！')", await Post(await Open(), "btnAdd", name, pwd));
            return await Open();
        }

        private static string NewName()
        {
            // The result is "u" plus 12 hex digits from a new GUID, so each call gives a
            // 13-character name unlikely to repeat across runs.
            return "u" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        [Fact]
        public async Task ListShowsEveryUser()
        {
            string first = NewName(), second = NewName();
            await Add(first, "p1");
            string page = await Add(second, "p2");
            Assert.Equal("p1", Row(page, first).Groups["pwd"].Value);
            Assert.Equal("p2", Row(page, second).Groups["pwd"].Value);
            Assert.NotEqual(Row(page, first).Groups["id"].Value, Row(page, second).Groups["id"].Value);
        }

        [Fact]
        public async Task AddAnswersAndListsTheNewUser()
        {
            string name = NewName();
            // Proves the row is absent before the add, so the later match comes from this test.
            Assert.False(Row(await Open(), name).Success);
            Assert.Equal("secret", Row(await Add(name, "secret"), name).Groups["pwd"].Value);
        }

        [Fact]
        public async Task ModifyFillsTheFormAndDisablesAdd()
        {
            string name = NewName();
            Match row = Row(await Add(name, "old"), name);
            // Pressing the row's edit button loads that user into the form fields and the hidden
            // id field.
            string page = await Post(await Open(), row.Groups["modify"].Value);
            var inputs = Inputs(page);
            Assert.Equal(name, inputs["txtName"].value);
            Assert.Equal("old", inputs["txtPwd"].value);
            Assert.Equal(row.Groups["id"].Value, inputs["hdfId"].value);
            Assert.Matches("<input [^>]*name=\"btnAdd\"[^>]*disabled=\"disabled\"", page);
        }

        [Fact]
        public async Task UpdateSavesTheEditedUser()
        {
            string name = NewName(), renamed = NewName();
            Match row = Row(await Add(name), name);
            // 没有先选中一行就保存：什么也不改
            Assert.DoesNotContain("alert('修改成功！')", await Post(await Open(), "btnUpdate", renamed, "new"));
            // The update is posted from this edit reply, so hdfId carries the selected row's id.
            string form = await Post(await Open(), row.Groups["modify"].Value);
            Assert.Contains("alert('修改成功！')", await Post(form, "btnUpdate", renamed, "new"));
            string page = await Open();
            Assert.False(Row(page, name).Success);
            // An unchanged id shows the row was edited in place rather than re-added.
            Assert.Equal(row.Groups["id"].Value, Row(page, renamed).Groups["id"].Value);
            Assert.Equal("new", Row(page, renamed).Groups["pwd"].Value);
        }

        [Fact]
        public async Task DelRemovesTheUser()
        {
            string name = NewName();
            string page = await Add(name);
            Assert.Contains("alert('删除成功！')", await Post(page, Row(page, name).Groups["del"].Value));
            Assert.False(Row(await Open(), name).Success);
        }

        [Fact]
        public async Task DelFromAStalePageSkipsTheGoneRowAndKeepsTheOthers()
        {
            string gone = NewName(), kept = NewName();
            await Add(gone);
            string stale = await Add(kept);
            string del = Row(stale, gone).Groups["del"].Value;
            // The first delete removes the row. The second post then replays the same stale page
            // and button.
            await Post(stale, del);
            Assert.Contains("alert('删除成功！')", await Post(stale, del));
            string page = await Open();
            Assert.False(Row(page, gone).Success);
            // The kept user must keep its id and password after the replayed delete.
            Assert.Equal(Row(stale, kept).Groups["id"].Value, Row(page, kept).Groups["id"].Value);
            Assert.Equal("pwd", Row(page, kept).Groups["pwd"].Value);
        }
    }
}
