/*
 * Pairs a text value with a count as two plain properties. A new instance has UnitName null and
 * Num 0, and neither setter checks its input.
 */
using System;

namespace RentaDor.Random.MODEL
{
    /// <summary>
    /// 大屏录入
    /// </summary>
    public class T_Display
    {
        private string _unitName;
        /// <summary>
        /// 录入数据文档
        /// </summary>
        public string UnitName
        {
            get { return _unitName; }
            set { _unitName = value; }
        }
        
        private int _num;
        /// <summary>
        /// 录入提取人数
        /// </summary>
        public int Num
        {
            get { return _num; }
            set { _num = value; }
        }
    }
}
