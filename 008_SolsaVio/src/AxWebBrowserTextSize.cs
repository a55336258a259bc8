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
        Smallest = 0,

		/// <summary>
		/// 较小的。
		/// </summary>
        Smaller = 1,

		/// <summary>
		/// 中等。
		/// </summary>
        Medium = 2,

		/// <summary>
		/// 较大的。
		/// </summary>
        Larger = 3,

		/// <summary>
		/// 最大的。
		/// </summary>
        Largest = 4
    }
}
