/*
 * Serializable user collection adding no members to UserCollectionBase.
 */
using System;
using System.Security.Permissions;


namespace VelleRa.UserStatusManager.Config
{
    [Serializable()]
    public class UserCollection : UserCollectionBase
    {
    }
}
