namespace SolsaVio
{
    /// <summary>
    /// 定义一个新的 ToolStrip， 它集成了一个将组件提供给浏览器。
    /// </summary>
    public interface IBrowserToolStrip : IToolStrip
    {
        /// <summary>
        /// 获取引用地址的组件。
        /// </summary>
        IToolStripAddressBox AddressBox { get;}

        /// <summary>
        /// 添加一个地址栏组件。
        /// </summary>
        void AddAddressBox(IToolStripAddressBox AddressBox);

		/// <summary>
		/// 删除地址栏组件。
		/// </summary>
		void RemvoeAddressBox();
    }
}
