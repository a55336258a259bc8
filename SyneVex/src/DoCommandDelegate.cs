/*
 * Declares an internal void callback type taking one string argument.
 */
using System;

using SolsaVio;
using VelleRa.Common;
using VelleRa.Base;

namespace SyneVex
{
    internal delegate void DoCommandDelegate(String str);
}
