/*
 * Holds one record as string properties, one for each data_ams column except addTime.
 * DBOper.msgToDataClass fills these properties by reflection, and DBOper.writeDB reads them into
 * insert parameters. Every backing field starts as an empty string, so a property a message never
 * sets is inserted as empty text. Property names are matched exactly as upper-case text, so
 * renaming or lower-casing one stops its message entries from being recognised, and those entries
 * then spill into the OTHER slots instead.
 */
namespace WirelessDataManager
{
    public class DataClass
    {
        /// <summary>
        /// The empty-string defaults matter because parsing assigns only the properties named in
        /// the message, while writeDB passes every property as a parameter.
        /// </summary>
        private string _userid = string.Empty;
        private string _batchno = string.Empty;
        private string _menuname = string.Empty;
        private string _type = string.Empty;
        private string _sn = string.Empty;
        private string _num = string.Empty;
        private string _price = string.Empty;
        private string _barcode = string.Empty;
        private string _time = string.Empty;
        private string _shijian = string.Empty;
        private string _machineno = string.Empty;
        private string _weiyima = string.Empty;
        private string _f1 = string.Empty;
        private string _f2 = string.Empty;
        private string _f3 = string.Empty;
        private string _f4 = string.Empty;
        private string _f5 = string.Empty;
        private string _other1 = string.Empty;
        private string _other2 = string.Empty;
        private string _other3 = string.Empty;
        private string _other4 = string.Empty;
        private string _other5 = string.Empty;
        private string _other6 = string.Empty;
        private string _other7 = string.Empty;
        private string _other8 = string.Empty;
        private string _other9 = string.Empty;
        private string _other10 = string.Empty;

        /// <summary>
        /// msgToDataClass uses this parameterless constructor before filling the properties one by
        /// one.
        /// </summary>
        public DataClass() { }

        /// <summary>
        /// All properties are plain string get/set pairs with no validation. msgToDataClass sets
        /// them through PropertyInfo.SetValue with string values, so they need public setters of
        /// type string.
        /// </summary>
        public string USERID
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public string BATCHNO
        {
            set { _batchno = value; }
            get { return _batchno; }
        }
        public string MENUNAME
        {
            set { _menuname = value; }
            get { return _menuname; }
        }
        public string TYPE
        {
            set { _type = value; }
            get { return _type; }
        }
        public string SN
        {
            set { _sn = value; }
            get { return _sn; }
        }
        public string NUM
        {
            set { _num = value; }
            get { return _num; }
        }
        public string PRICE
        {
            set { _price = value; }
            get { return _price; }
        }
        public string BARCODE
        {
            set { _barcode = value; }
            get { return _barcode; }
        }
        /// <summary>
        /// TIME is kept exactly as received. writeDB converts full-width colons only in the value
        /// it inserts and leaves the property unchanged.
        /// </summary>
        public string TIME
        {
            set { _time = value; }
            get { return _time; }
        }
        public string SHIJIAN
        {
            set { _shijian = value; }
            get { return _shijian; }
        }
        public string MACHINENO
        {
            set { _machineno = value; }
            get { return _machineno; }
        }
        public string WEIYIMA
        {
            set { _weiyima = value; }
            get { return _weiyima; }
        }
        /// <summary>
        /// F1 to F5 are matched by name like the other named fields, unlike the OTHER slots.
        /// </summary>
        public string F1
        {
            set { _f1 = value; }
            get { return _f1; }
        }
        public string F2
        {
            set { _f2 = value; }
            get { return _f2; }
        }
        public string F3
        {
            set { _f3 = value; }
            get { return _f3; }
        }
        public string F4
        {
            set { _f4 = value; }
            get { return _f4; }
        }
        public string F5
        {
            set { _f5 = value; }
            get { return _f5; }
        }
        /// <summary>
        /// OTHER1 to OTHER10 receive, in arrival order, message entries whose names match no
        /// property. msgToDataClass builds these names as OTHER plus a counter starting at 1, so
        /// the numbering must stay consecutive.
        /// </summary>
        public string OTHER1
        {
            set { _other1 = value; }
            get { return _other1; }
        }
        public string OTHER2
        {
            set { _other2 = value; }
            get { return _other2; }
        }
        public string OTHER3
        {
            set { _other3 = value; }
            get { return _other3; }
        }
        public string OTHER4
        {
            set { _other4 = value; }
            get { return _other4; }
        }
        public string OTHER5
        {
            set { _other5 = value; }
            get { return _other5; }
        }
        public string OTHER6
        {
            set { _other6 = value; }
            get { return _other6; }
        }
        public string OTHER7
        {
            set { _other7 = value; }
            get { return _other7; }
        }
        public string OTHER8
        {
            set { _other8 = value; }
            get { return _other8; }
        }
        public string OTHER9
        {
            set { _other9 = value; }
            get { return _other9; }
        }
        /// <summary>
        /// OTHER10 is the last slot; any further unmatched entries are dropped.
        /// </summary>
        public string OTHER10
        {
            set { _other10 = value; }
            get { return _other10; }
        }
    }
}
