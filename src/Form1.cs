/*
 * Gates the program on a per-machine licence record that UserReg.panduan reads when Form1 loads.
 * With no record it creates one and leaves the form open. A trial user with no free starts left,
 * or any record whose overdate has passed, gets the modal 注册 window and then Form1 closes.
 * Otherwise the start is counted back through UserReg.MoUser.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace WindowsFormsApplication2
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            Regdata rd = UserReg.panduan();
            if (rd == null)
            {
                UserReg.AddnewUser();
                return;
            }
            // ParseExact throws FormatException unless the stored date has exactly the yyyy/MM/dd
            // shape.
            DateTime overdate = DateTime.ParseExact(rd.Overdate, "yyyy/MM/dd", DateTimeFormatInfo.InvariantInfo);
            if ((rd.Userstyle == "1" && Convert.ToInt32(rd.Freeno) <= 0) || overdate < DateTime.Today)
            {
                new 注册().ShowDialog();
                this.Close();
                return;
            }
            string freeno = rd.Freeno;
            if (rd.Userstyle == "1")
            {
                // Only trial users (Userstyle "1") spend a free start, so 100 becomes 99; other
                // users keep Freeno as stored.
                freeno = (Convert.ToInt32(rd.Freeno) - 1).ToString();
            }
            UserReg.MoUser(freeno, (UserReg.Lno + 1).ToString(), rd.Minfo);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            new 注册().ShowDialog();
        }
    }
}
