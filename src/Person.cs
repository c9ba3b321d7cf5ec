/*
 * Holds one person's record as plain mutable state. Each private field is read and written
 * unchanged through a matching public property, with no validation, conversion or derived values.
 * Every value except the age is kept as text, so callers decide what each field holds and how to
 * parse it.
 */
using System.Windows.Forms;
using System.Data.OleDb;
using System.Management;


namespace WindowsFormsApplication2
{
    class Person
    {
        /// <summary>
        /// These start as null until set, so code that reads a Person that was never fully filled
        /// in must expect null rather than an empty string.
        /// </summary>
        string name, sex, nation, marry, prename, id, no, mastername, ismaster, renationship, status, iswubao,
            education, military, job, workcompany, socialinsurenceidno, address, telno, body, poverty, miniallowances, mem;
        /// <summary>
        /// Exposed through Picstr and stored exactly as given; the class never reads or checks its
        /// contents.
        /// </summary>
        string picstr;
        /// <summary>
        /// This is the only non-string field. It defaults to 0 when never set, and nothing checks
        /// its range, so a negative value is kept as given.
        /// </summary>
        int age;
        /// <summary>
        /// Like the fields above, these default to null; Cun, She and Huzhuname expose them at the
        /// end of the property region.
        /// </summary>
        string cun, she;
        string huzhuname;

        #region Property
        public string Sex
        {
            get { return sex; }
            set { sex = value; }
        }
        /// <summary>
        /// Age is stored directly rather than worked out from Id or any other field, so the two can
        /// disagree unless callers keep them in step.
        /// </summary>
        public int Age
        {
            get { return age; }
            set { age = value; }
        }
        public string Nation
        {
            get { return nation; }
            set { nation = value; }
        }
        public string Marry
        {
            get { return marry; }
            set { marry = value; }
        }
        public string Prename
        {
            get { return prename; }
            set { prename = value; }
        }
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        public string No
        {
            get { return no; }
            set { no = value; }
        }
        public string Mastername
        {
            get { return mastername; }
            set { mastername = value; }
        }
        /// <summary>
        /// Ismaster and Iswubao hold text rather than bool, so the values that mean yes and no are
        /// set by the callers' convention.
        /// </summary>
        public string Ismaster
        {
            get { return ismaster; }
            set { ismaster = value; }
        }
        public string Renationship
        {
            get { return renationship; }
            set { renationship = value; }
        }
        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        public string Iswubao
        {
            get { return iswubao; }
            set { iswubao = value; }
        }
        public string Education
        {
            get { return education; }
            set { education = value; }
        }
        public string Military
        {
            get { return military; }
            set { military = value; }
        }
        public string Job
        {
            get { return job; }
            set { job = value; }
        }
        public string Workcompany
        {
            get { return workcompany; }
            set { workcompany = value; }
        }
        public string Socialinsurenceidno
        {
            get { return socialinsurenceidno; }
            set { socialinsurenceidno = value; }
        }
        public string Address
        {
            get { return address; }
            set { address = value; }
        }
        public string Telno
        {
            get { return telno; }
            set { telno = value; }
        }
        public string Body
        {
            get { return body; }
            set { body = value; }
        }
        public string Poverty
        {
            get { return poverty; }
            set { poverty = value; }
        }
        public string Miniallowances
        {
            get { return miniallowances; }
            set { miniallowances = value; }
        }
        public string Mem
        {
            get { return mem; }
            set { mem = value; }
        }
        public string Picstr
        {
            get { return picstr; }
            set { picstr = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Cun
        {
            get { return cun; }
            set { cun = value; }
        }
        public string She
        {
            get { return she; }
            set { she = value; }
        }
        public string Huzhuname
        {
            get { return huzhuname; }
            set { huzhuname = value; }
        }
        #endregion

    }
}
