// Stand-in for Unity's engine (UnityEngine.Profiling.Profiler): plain; reports the .NET garbage collector's figures.
using System;

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static long GetMonoHeapSizeLong()
        {
            return GC.GetGCMemoryInfo().HeapSizeBytes;
        }

        public static long GetMonoUsedSizeLong()
        {
            return GC.GetTotalMemory(false);
        }

        public static long GetTotalAllocatedMemoryLong()
        {
            // Same managed figure as GetMonoUsedSizeLong; Unity counts what its own allocators
            // hold.
            return GC.GetTotalMemory(false);
        }

        public static long GetTotalReservedMemoryLong()
        {
            return GC.GetGCMemoryInfo().TotalCommittedBytes;
        }

        public static long GetTotalUnusedReservedMemoryLong()
        {
            return Math.Max(0L, GC.GetGCMemoryInfo().TotalCommittedBytes - GC.GetTotalMemory(false));
        }
    }
}
