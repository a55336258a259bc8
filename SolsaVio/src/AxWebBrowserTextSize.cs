namespace SolsaVio
{
	/// <summary>
	/// 文本大小。
	/// </summary>
    public enum AxWebBrowserTextSize
    {
		/// <summary>
		/// 最小的。
		/// </summary>
        smallest = 0,

		/// <summary>
		/// 较小的。
		/// </summary>
        small = 1,

		/// <summary>
		/// 中等。
		/// </summary>
        medium = 2,

		/// <summary>
		/// 较大的。
		/// </summary>
        large = 3,

		/// <summary>
		/// 最大的。
		/// </summary>
        largest = 4
    }
}
