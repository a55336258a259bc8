/*
 * Declares the four attribute names of the GetInfomations request XML as string constants, each
 * holding the literal hyphenated name.
 */
using System;




namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Request
{

    #region Class::XmlNodeAttrBase

    public abstract class XmlNodeAttrBase
    {
        public const string EditionType = "edition-type";
        public const string Version = "version";
        public const string Region = "region";
        public const string EndpointId = "endpoint-id";
    }
    #endregion
}
