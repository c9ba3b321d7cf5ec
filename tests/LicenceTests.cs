/*
 * Drives the licence check end to end. Each test clears this machine's row in the userinfo table,
 * sets up a state through UserReg, starts Form1 as the application would, then reads the row back
 * with UserReg.panduan. The tests share that one row and Application.Run, so parallel runs are
 * turned off below.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Windows.Forms;
using WindowsFormsApplication2;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class LicenceTests
    {
        // Runs Form1 as Program.Main does, with a user who closes the newest window each time one
        // stays open; returns the names of the windows the user had to close.
        private static string Start()
        {
            string closed = "";
            using (Timer timer = new Timer { Interval = 300 })
            {
                timer.Tick += (sender, e) =>
                {
                    // The newest window is last in OpenForms, so while 注册 is shown modally from
                    // Form1_Load it is closed before Form1. When Form1 then closes itself, no
                    // further name is recorded.
                    Form form = Application.OpenForms[Application.OpenForms.Count - 1];
                    closed += form.Name + " ";
                    form.Close();
                };
                timer.Start();
                Application.Run(new Form1());
            }
            return closed.Trim();
        }

        private static void Execute(string sql, string overdate = "")
        {
            using (SqlConnection conn = new SqlConnection(UserReg.Sqlconn))
            {
                SqlCommand cmd = new SqlCommand(sql, conn);
                // Both parameters are bound on every call, whether or not the statement uses them;
                // overdate defaults to an empty string for the delete statements.
                cmd.Parameters.AddWithValue("@minfo", UserReg.getmachineinfo());
                cmd.Parameters.AddWithValue("@overdate", overdate);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        private static string Date(DateTime date)
        {
            return date.ToString("yyyy/MM/dd", DateTimeFormatInfo.InvariantInfo);
        }

        [Fact]
        public void FirstStartRegistersTheTrialAndEachLaterStartCountsIt()
        {
            Execute("delete from userinfo where minfo = @minfo");
            // There is no record yet, so Form1_Load only registers the trial, and Form1 stays open
            // until the timer closes it.
            Assert.Equal("Form1", Start());
            Regdata rd = UserReg.panduan();
            Assert.Equal(new[] { "1", "100", "1", Date(DateTime.Now.AddYears(1)) }, new[] { rd.Userstyle, rd.Freeno, rd.Loginno, rd.Overdate });
            Assert.Equal("Form1", Start());
            rd = UserReg.panduan();
            // The second start spends one free start, 100 to 99, and raises the login count from 1
            // to 2.
            Assert.Equal(new[] { "99", "2" }, new[] { rd.Freeno, rd.Loginno });
        }

        [Fact]
        public void UsedUpOrExpiredTrialShows注册AndEndsTheStart()
        {
            Execute("delete from userinfo where minfo = @minfo");
            UserReg.AddnewUser();
            // A free count of 0 makes the trial used up. The row is expected to be unchanged
            // afterwards, because that branch returns before MoUser.
            UserReg.MoUser("0", "1", UserReg.getmachineinfo());
            Assert.Equal("注册", Start());
            Regdata rd = UserReg.panduan();
            Assert.Equal(new[] { "0", "1" }, new[] { rd.Freeno, rd.Loginno });

            UserReg.MoUser("5", "1", UserReg.getmachineinfo());
            // Five free starts remain, but an overdate of yesterday is enough on its own to send
            // the start to 注册.
            Execute("update userinfo set overdate = @overdate where minfo = @minfo", Date(DateTime.Today.AddDays(-1)));
            Assert.Equal("注册", Start());
            rd = UserReg.panduan();
            Assert.Equal(new[] { "5", "1", Date(DateTime.Today.AddDays(-1)) }, new[] { rd.Freeno, rd.Loginno, rd.Overdate });
        }

        [Fact]
        public void 注册ShowsTheMachineCodeAndTheTrialState()
        {
            Execute("delete from userinfo where minfo = @minfo");
            UserReg.AddnewUser();
            UserReg.MoUser("99", "2", UserReg.getmachineinfo());
            using (注册 form = new 注册())
            {
                form.Show();
                Assert.Equal(UserReg.getmachineinfo(), form.Controls["textBox1"].Text);
                Assert.Equal("您当前是试用客户，您还可以试用99次,这是您第2次登陆", form.Controls["label2"].Text);
            }

            Execute("delete from userinfo where minfo = @minfo");
            using (注册 form = new 注册())
            {
                form.Show();
                // With no row, label2 is expected to stay empty.
                Assert.Equal("", form.Controls["label2"].Text);
            }
        }
    }
}
