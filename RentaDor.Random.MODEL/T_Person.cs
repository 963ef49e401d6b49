/*
 * Holds one record as plain properties over private fields, with no methods or validation. It has
 * the same Flag and AddTime pair as T_House. Its CID, RealName and Street match the same-named
 * string properties of T_Result.
 */
using System;

namespace RentaDor.Random.MODEL
{
    /// <summary>
    /// 人员
    /// </summary>
    public class T_Person
    {
        private int _id;
        /// <summary>
        /// 自增ID
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _cID;
        /// <summary>
        /// 组织机构代码
        /// </summary>
        public string CID
        {
            get { return _cID; }
            set { _cID = value; }
        }

        private string _realName;
        /// <summary>
        /// 姓名
        /// </summary>
        public string RealName
        {
            get { return _realName; }
            set { _realName = value; }
        }

        private string _street;
        /// <summary>
        /// 街道名称
        /// </summary>
        public string Street
        {
            get { return _street; }
            set { _street = value; }
        }
        
        /// <summary>
        /// False on a new instance; only outside assignment changes it.
        /// </summary>
        private bool _flag;
        /// <summary>
        /// 判定当前数据是否已经启用，例如用于当前数据的执行启用判断
        /// </summary>
        public bool Flag
        {
            get { return _flag; }
            set { _flag = value; }
        }

        /// <summary>
        /// Holds DateTime.MinValue until set, since DateTime is a value type and cannot be null.
        /// </summary>
        private DateTime _addTime;
        /// <summary>
        /// 添加时间（执行抽号的时间）
        /// </summary>
        public DateTime AddTime
        {
            get { return _addTime; }
            set { _addTime = value; }
        }
    }
}
