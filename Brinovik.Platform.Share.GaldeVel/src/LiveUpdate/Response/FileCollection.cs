using System;


using Kumaraji;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Response
{
	/// <summary>
	/// Adds no members of its own and, unlike the sibling node classes, offers only a parameterless
	/// constructor.
	/// </summary>
	[Serializable()]
	public class FileCollection : FileCollectionBase
	{
		#region コンストラクタ
		
		/// <summary>
		/// Initializes a new instance of the <see cref="FileCollection"/> class.
		/// </summary>
		public FileCollection() : base()
		{
		}

		#endregion
	}
}
