using System;
using System.Collections.Generic;

namespace VelleRa.ConfigReader.CustomSetting
{
 #region Using Directives

using System;
using System.Collections.Generic;
#endregion

/// <summary>
/// Represents the base class of a collection that stores
/// <see cref="StatusbarToolItem"/> objects.
/// </summary>
[Serializable]
public abstract class StatusbarToolItemCollectionBase : List<StatusbarToolItem>
{
    #region Protected Methods

    /// <summary>Initializes a new instance of the
    /// <see cref="StatusbarToolItemCollectionBase"/> class.</summary>
    protected StatusbarToolItemCollectionBase()
    {
    }
    #endregion
}
}
