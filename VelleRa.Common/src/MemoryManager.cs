using System;

namespace VelleRa.Common
{
    /// <summary>
    /// Gives memory back after start-up and other heavy work.
    /// </summary>
    public static class MemoryManager
    {
        public static void MemoryOptimize()
        {
            GC.Collect();
        }
    }
}
