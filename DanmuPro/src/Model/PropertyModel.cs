namespace DanmuPro.Model
{
    /// <summary>
    /// PropertyGrid属性编辑器所需要的配置模型
    /// </summary>
    internal class PropertyModel
    {
        /// <summary>
        /// 属性名称
        /// </summary>
        internal string PropertyName
        {
            // PropertyName identifies the property, while DisplayName is the label shown in the
            // grid.
            get;
            set;
        }

        /// <summary>
        /// 属性显示名称
        /// </summary>
        internal string DisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// 属性显示文本
        /// </summary>
        internal string ValueDisplayTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// 属性值单位
        /// </summary>
        internal string ValueUint
        {
            // The value and its unit are kept as separate strings.
            get;
            set;
        }

        /// <summary>
        /// 属性值
        /// </summary>
        internal string Value
        {
            get;
            set;
        }

    }
}
