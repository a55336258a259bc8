/*
 * Hands out the singleton VelleRaCtrlr through IControllerFactory, as a MarshalByRefObject usable
 * across application domains.
 */
using System;

using VelleRa.Common;

namespace VelleRa
{
    public class VelleRaCtrlrFactory : MarshalByRefObject, IControllerFactory
    {
        #region IControllerFactory Members

        public IPrimaryController GetController()
        {
            return VelleRaCtrlr.Instance;
        }

        #endregion
    }
}
