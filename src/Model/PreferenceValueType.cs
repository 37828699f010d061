namespace VALRELIO.Services.Preference.Model
{
    /// <summary>
    /// 偏好值类型
    /// </summary>
    public enum PreferenceValueType : int
    {
        /// <summary>
        /// 整数
        /// </summary>
        IntType = 1,
        /// <summary>
        /// 字符串
        /// </summary>
        StringType = 2,
        /// <summary>
        /// 小数
        /// </summary>
        DoubleType = 3,
        /// <summary>
        /// 日期
        /// </summary>
        DateType = 4,
        /// <summary>
        /// 日期与时间
        /// </summary>
        DateTimeType = 5
    }
}
