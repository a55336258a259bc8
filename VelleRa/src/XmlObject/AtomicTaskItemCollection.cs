using System;
using System.Collections.Generic;

namespace VelleRa.XmlObject
{
	#region 类型声明

	/// <summary>
	/// AtomicTaskItemCollectionBase 是自动生成的, 不建议修改或继承这个类
	/// </summary>
	[Serializable]
	public abstract class AtomicTaskItemCollectionBase : List<AtomicTaskItem>
	{
	}

	/// <summary>
	/// AtomicTaskItemCollection 是自动生成的, 如果想向集合添加功能, 请修改此类
	/// </summary>
	[Serializable]
	public class AtomicTaskItemCollection : AtomicTaskItemCollectionBase
	{
	}

	#endregion
}
