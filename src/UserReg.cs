/*
 * Links a registration record in the SQL Server table userinfo to this computer, using a machine
 * string built from the C: volume serial and the processor ID as the lookup key. panduan reads the
 * matching row into a Regdata, AddnewUser inserts a trial row for this machine, and MoUser
 * rewrites the remaining count and login counter. Each of these methods opens its own connection
 * from the shared static Sqlconn. panduan also stores the row's login count in the static Lno.
 */
using System;
using System.Windows.Forms;
using System.Management;
using System.Data.SqlClient;//引用命名空间

namespace WindowsFormsApplication2
{
    /// <summary>
    /// Holds one userinfo row, with every column kept as the string the reader returned; Loginno
    /// carries the logintime column.
    /// </summary>
    class Regdata
    {
        private string minfo;
        public string Minfo
        {
            get { return minfo; }
            set { minfo = value; }
        }
        private string regdate;
        public string Regdate
        {
            get { return regdate; }
            set { regdate = value; }
        }
        private string overdate;
        public string Overdate
        {
            get { return overdate; }
            set { overdate = value; }
        }
        private string userstyle;
        public string Userstyle
        {
            get { return userstyle; }
            set { userstyle = value; }
        }
        private string freeno;
        public string Freeno
        {
            get { return freeno; }
            set { freeno = value; }
        }
        private string loginno;
        public string Loginno
        {
            get { return loginno; }
            set { loginno = value; }
        }
    }
    class UserReg
    {
         /// <summary>
         /// Read once, when the class is first used; if the config has no "renkou" entry, the class
         /// fails to initialize and every member call throws.
         /// </summary>
         public static string Sqlconn = System.Configuration.ConfigurationManager.ConnectionStrings["renkou"].ConnectionString;//数据库地址
        /// <summary>
        /// Login count from the last panduan call that found a row; stays 0 until then.
        /// </summary>
        public static int Lno = 0;
        /// <summary>
        /// Volume serial followed by processor ID with no separator, so the key changes if either
        /// the C: drive or the CPU changes.
        /// </summary>
        public static string getmachineinfo()
        {
            return GetHD() + GetCPU();
        }




        /// <summary>
        /// Returns null when no row matches; otherwise it returns the first row read and sets Lno
        /// from its logintime.
        /// </summary>
        public static Regdata panduan()
        {
            string conn = UserReg.Sqlconn;
            SqlConnection objconn = new SqlConnection(conn);
            // The parameter carries no wildcards, so LIKE matches rows whose minfo equals the
            // machine string.
            SqlCommand sqlcmd = new SqlCommand("select * from userinfo where minfo like @minfo", objconn);
            sqlcmd.Parameters.AddWithValue("@minfo", getmachineinfo());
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
                // Convert.ToInt32 throws if logintime holds text that is not an integer.
                Lno = Convert.ToInt32(rd.Loginno);
                objconn.Close();
                return rd;
            }
            else
            {
                return null;
            }
            

        }


        /// <summary>
        /// Registers this machine as a trial user: userstyle 1, freeno 100 and logintime 1 are
        /// fixed in the SQL, and overdate is one year after regdate.
        /// </summary>
        public static void AddnewUser()
        {

            string conn = UserReg.Sqlconn;
            SqlConnection objconn = new SqlConnection(conn);
            objconn.Open();
            string sqlcmd = "insert into userinfo(minfo,regdate,overdate,userstyle,freeno,logintime) values(@minfo,@regdate,@overdate,1,100,1)";
            // Invariant culture keeps the digit order and "/" separators the same regardless of
            // the user's regional settings.
            string regdate = System.DateTime.Now.ToString("yyyy/MM/dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            string overdate = System.DateTime.Now.AddYears(1).ToString("yyyy/MM/dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            string minfo = getmachineinfo();
            try
            {
                SqlCommand sqlCmd = new SqlCommand(sqlcmd, objconn);
                sqlCmd.Parameters.AddWithValue("@minfo", minfo);
                sqlCmd.Parameters.AddWithValue("@regdate", regdate);
                sqlCmd.Parameters.AddWithValue("@overdate", overdate);
                sqlCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {

                // Errors are shown in a message box rather than thrown, so callers cannot tell
                // whether the insert ran.
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                objconn.Close();
            }
        }


        /// <summary>
        /// Sets freeno to no and logintime to loginno on each row whose minfo matches mfo.
        /// </summary>
        public static void MoUser(string no,string loginno,string mfo)
        {

            string conn = UserReg.Sqlconn;
            SqlConnection objconn = new SqlConnection(conn);
            objconn.Open();
            string sqlcmd = "update userinfo set freeno=@freeno,logintime=@logintime where minfo like @minfo";
            try
            {
                SqlCommand sqlCmd = new SqlCommand(sqlcmd, objconn);
                // A null string is sent as DBNull.Value, which ADO.NET writes as SQL NULL.
                sqlCmd.Parameters.AddWithValue("@freeno", (object)no ?? DBNull.Value);
                sqlCmd.Parameters.AddWithValue("@logintime", (object)loginno ?? DBNull.Value);
                sqlCmd.Parameters.AddWithValue("@minfo", (object)mfo ?? DBNull.Value);
                sqlCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.ToString());
            }
            finally
            {
                objconn.Close();
            }
        }



        public static string GetHD()
        {
            string HDInfo = "";
            // WMI object for logical disk C:; Get() loads its properties before VolumeSerialNumber
            // is read.
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
            disk.Get();
            HDInfo = disk.GetPropertyValue("VolumeSerialNumber").ToString();
            return HDInfo;
        }
        public static string GetCPU()
        {
            string strCpu = "";
            ManagementClass myCpu = new ManagementClass("win32_Processor");
            ManagementObjectCollection myCpuConnection = myCpu.GetInstances();
            // Each processor overwrites strCpu, so only the last one's ProcessorId is kept; with
            // no instances the result is an empty string.
            foreach (ManagementObject myObject in myCpuConnection)
            {
                strCpu = myObject["ProcessorId"].ToString();
            }
            return strCpu;
        }








    }
}
