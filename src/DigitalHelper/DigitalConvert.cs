/*
 * Lenient converters that return a fallback instead of throwing on bad input.
 */
using System;
using System.Globalization;

namespace Solredex.CC.DigitalHelper
{
    public static class DigitalConvert
    {
        /// <summary>
        /// 转换为整数，不能转换时返回默认值
        /// </summary>
        public static int ToInt(object value, int defaultValue)
        {
            int result;
            // Null is checked first because ToString would throw on it; "12.5" or an out-of-range
            // number fails TryParse and yields the default.
            if (value == null || !int.TryParse(value.ToString(), out result))
            {
                return defaultValue;
            }
            return result;
        }

        /// <summary>
        /// 转换数据库中的时间文本（yyyy-MM-dd HH:mm:ss 或 yyyy-MM-dd），不能转换时返回 DateTime.MinValue
        /// </summary>
        public static DateTime ToDateTime(string value)
        {
            DateTime result;
            // On failure the unchecked TryParse leaves default(DateTime); invariant culture keeps
            // parsing independent of machine settings.
            DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
            return result;
        }
    }
}
