/*
 * Holds one record as plain properties with no logic of their own. Area, Flag and AddTime carry
 * state that outside code assigns, and a new instance has Flag false and AddTime at
 * DateTime.MinValue.
 */
using System;

namespace RentaDor.Random.MODEL
{
    /// <summary>
    /// 门牌号
    /// </summary>
    public class T_House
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

        /// <summary>
        /// 性别
        /// </summary>
        public string sex { get; set; }

        private string _house;
        /// <summary>
        /// 门牌号
        /// </summary>
        public string House
        {
            get { return _house; }
            set { _house = value; }
        }

        /// <summary>
        /// Kept as an opaque string that nothing in this class parses or checks.
        /// </summary>
        private string _area;
        /// <summary>
        /// 序列化区域值，用于标示当前数据启用抽号的范围值
        /// </summary>
        public string Area
        {
            get { return _area; }
            set { _area = value; }
        }
        
        /// <summary>
        /// Defaults to false, and this class itself never changes it.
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
