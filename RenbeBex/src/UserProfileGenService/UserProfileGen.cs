namespace UserProfileGenService
{
    /// <summary>
    /// طرائق العثور على المستفيد: الحالات الممكنة هي التالي: 
    /// </summary>
    public enum AccessWay
    {
        /// <summary>
        /// Value 2 has only a digit name.
        /// </summary>
        Email = 1,
        _2 = 2,
        Identity = 3
    }

    /// <summary>
    /// حالات التفعيل: الحالات الممكنة هي التالي: 
    /// </summary>
    public enum UserActivation
    {
        /// <summary>
        /// Members named by digit, 0 to 5, with no EnumMember attributes, so the string form is the
        /// member name, such as "_0".
        /// </summary>
        _0 = 0,
        _1 = 1,
        _2 = 2,
        _3 = 3,
        _4 = 4,
        _5 = 5,
    }

    /// <summary>
    ///  حالات الإثبات: الحالات الممكنة هي التالي: 
    /// </summary>
    public enum Types3
    {
        /// <summary>
        /// There are no EnumMember attributes here, unlike Types2, so string forms differ: "_0"
        /// here versus "0" there.
        /// </summary>
        _0 = 0,
        _1 = 1,
        _2 = 2,

        _3 = 3,

        _4 = 4,

        _5 = 5,

    }
    /// <summary>
    /// Same values as Types3, but the wire text is the bare digit.
    /// </summary>
    public enum Types2
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "0")]
        _0 = 0,

        [System.Runtime.Serialization.EnumMemberAttribute(Value = "1")]
        _1 = 1,

        [System.Runtime.Serialization.EnumMemberAttribute(Value = "2")]
        _2 = 2,

        /// <summary>
        ///شخص غير محدد
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "3")]
        _3 = 3,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "4")]
        _4 = 4,

        [System.Runtime.Serialization.EnumMemberAttribute(Value = "5")]
        _5 = 5,
    }


}
