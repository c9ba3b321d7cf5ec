/*
 * Registration form that puts this machine's key into textBox1 when it loads, so the user can copy
 * it. It then reads the matching userinfo row and writes either a trial or a full-user status line
 * into label2.
 */
using System;
using System.Linq;
using System.Data.SqlClient;//引用命名空间
using System.Windows.Forms;

namespace WindowsFormsApplication2
{
    public partial class 注册 : Form
    {
        public 注册()
        {
            InitializeComponent();
        }

        private void 注册_Load(object sender, EventArgs e)
        {
            textBox1.Text = UserReg.getmachineinfo();
            SqlConnection objconn = new SqlConnection(UserReg.Sqlconn);
            SqlCommand sqlcmd = new SqlCommand("select * from userinfo where minfo like @minfo", objconn);
            // Trim drops surrounding whitespace from the key before matching it.
            sqlcmd.Parameters.AddWithValue("@minfo", textBox1.Text.Trim());
            objconn.Open();
            SqlDataReader reader = sqlcmd.ExecuteReader();
            Regdata rd = new Regdata();
            if (reader.Read())
            {
                rd.Userstyle = reader["userstyle"].ToString();
                rd.Minfo = reader["minfo"].ToString();
                rd.Regdate = reader["regdate"].ToString();
                rd.Overdate = reader["overdate"].ToString();
                rd.Freeno = reader["freeno"].ToString();
                rd.Loginno = reader["logintime"].ToString();
            }

            // With no matching row, Userstyle stays null and neither branch runs, so label2 stays
            // empty; any value other than "1" or "2" has the same result.
            if (rd.Userstyle == "1")
            {
                // Trial users see how many uses remain and which login this is.
                label2.Text = "您当前是试用客户，您还可以试用" + rd.Freeno + "次,这是您第"+rd.Loginno+"次登陆";
            }
            if (rd.Userstyle == "2")
            {
                label2.Text = "您是正式用户，软件到期时间" + rd.Overdate + "这是您第" + rd.Loginno + "次登陆";
            }

            objconn.Close();


        }
    }
}
