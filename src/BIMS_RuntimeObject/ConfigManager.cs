/*
 * Reads settings from the host's appSettings each time a property is read, and falls back to a
 * fixed default when a key is missing or empty, or when a number does not parse.
 */
using System;
using System.Configuration;

namespace BIMS_RuntimeObject
{
    /// <summary>
    /// 运行配置：读取宿主程序appSettings中的同名项，缺省时使用默认值
    /// </summary>
    public static class ConfigManager
    {
        private static string readString(string _key, string _default)
        {
            string _value = ConfigurationManager.AppSettings[_key];
            // An empty value counts as missing.
            return string.IsNullOrEmpty(_value) ? _default : _value;
        }

        private static int readInt(string _key, int _default)
        {
            int _value;
            // A missing key gives null, which TryParse rejects, so the default is used; "abc"
            // gives the default too.
            return Int32.TryParse(ConfigurationManager.AppSettings[_key], out _value) ? _value : _default;
        }

        //能力位：1举手 2转体 4微笑 8送车 16点头
        public static int iAbilityList { get { return readInt("iAbilityList", 31); } }

        //微笑分数显示方式：0数值，其他为描述
        public static int i_SmileScoreShowType { get { return readInt("i_SmileScoreShowType", 0); } }

        /// <summary>
        /// Three labels separated by semicolons, paired with the three "low,high" range strings
        /// below.
        /// </summary>
        public static string i_SmileScoreDesc { get { return readString("i_SmileScoreDesc", "一般;良好;优秀"); } }
        public static string i_Smile1ScoreRange { get { return readString("i_Smile1ScoreRange", "0,59"); } }
        public static string i_Smile2ScoreRange { get { return readString("i_Smile2ScoreRange", "60,79"); } }
        public static string i_Smile3ScoreRange { get { return readString("i_Smile3ScoreRange", "80,100"); } }

        /// <summary>
        /// Labels separated by semicolons, matched to comma-separated type indexes.
        /// </summary>
        public static string ItemsTypeDesc { get { return readString("ItemsTypeDesc", "杯子;显示器;打印机"); } }
        public static string ItemTypeIndex { get { return readString("ItemTypeIndex", "0,1,2"); } }
    }
}
