/*
 * Holds one result row as plain properties with no behaviour. It puts CID, RealName and Street
 * from T_Person together with House, Area and sex from T_House, under the same names and types,
 * plus its own Id, AddTime and RndID. Nothing here links or copies between those types, so filling
 * a row is left to other code.
 */
using System;

namespace RentaDor.Random.MODEL
{
    /// <summary>
    /// 当前抽奖结果
    /// </summary>
    public class T_Result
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

        private string _house;
        /// <summary>
        /// 门牌号
        /// </summary>
        public string House
        {
            get { return _house; }
            set { _house = value; }
        }

        private string _area;
        /// <summary>
        /// 所属区域
        /// </summary>
        public string Area
        {
            get { return _area; }
            set { _area = value; }
        }

        /// <summary>
        /// Separate from the AddTime properties of T_Person and T_House; nothing here keeps them in
        /// step.
        /// </summary>
        private DateTime _addTime;
        /// <summary>
        /// 抽奖时间
        /// </summary>
        public DateTime AddTime
        {
            get { return _addTime; }
            set { _addTime = value; }
        }

        /// <summary>
        /// An int, so a row that is never assigned a batch keeps 0. The setter does not check that
        /// the value is positive or unique.
        /// </summary>
        private int _rndID;
        /// <summary>
        /// 抽号批次
        /// </summary>
        public int RndID
        {
            get { return _rndID; }
            set { _rndID = value; }
        }

        /// <summary>
        /// 性别
        /// </summary>
        public string sex { get; set; }
    }
}
