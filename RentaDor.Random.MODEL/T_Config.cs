/*
 * Holds one set of configuration values as plain get/set properties over private fields. Nothing
 * here reads, checks or relates these values, so any limit such as MaxNum must be enforced by the
 * code that fills and uses an instance.
 */
using System;

namespace RentaDor.Random.MODEL
{
    /// <summary>
    /// 配置档案
    /// </summary>
    public class T_Config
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

        private string _company;
        /// <summary>
        /// 公司签名
        /// </summary>
        public string Company
        {
            get { return _company; }
            set { _company = value; }
        }

        private string _regKey;
        /// <summary>
        /// 注册码
        /// </summary>
        public string RegKey
        {
            get { return _regKey; }
            set { _regKey = value; }
        }

        /// <summary>
        /// Stored exactly as given: the setter accepts zero or negative values and never compares
        /// them with CurrentCount.
        /// </summary>
        private int _maxNum;
        /// <summary>
        /// 系统限制最大抽号数
        /// </summary>
        public int MaxNum
        {
            get { return _maxNum; }
            set { _maxNum = value; }
        }

        private string _reportName;
        /// <summary>
        /// 报表标题
        /// </summary>
        public string ReportName
        {
            get { return _reportName; }
            set { _reportName = value; }
        }
        
        /// <summary>
        /// Starts at 0 on a new instance, like every int field in this class.
        /// </summary>
        private int _currentCount;
        /// <summary>
        /// 当前抽奖开启数量
        /// </summary>
        public int CurrentCount
        {
            get { return _currentCount; }
            set { _currentCount = value; }
        }
    }
}
