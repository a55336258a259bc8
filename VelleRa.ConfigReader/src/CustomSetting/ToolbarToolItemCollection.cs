namespace VelleRa.ConfigReader.CustomSetting
{
 #region Using Directives

using System;
#endregion

/// <summary>
/// Represents a collection that stores
/// <see cref="ToolbarToolItem"/> objects.
/// </summary>
[Serializable]
public class ToolbarToolItemCollection : ToolbarToolItemCollectionBase
{
    #region Public Methods

    /// <summary>Initializes a new instance of the
    /// <see cref="ToolbarToolItemCollection"/> class.</summary>
    public ToolbarToolItemCollection()
    {
    }
    #endregion
}
}
