/*
 * Mutable value type with no logic, holding long counters, start and end timestamps, and a list of
 * integer-array counters.
 */
using System;
using System.Collections.Generic;

namespace NorreLix
{
    public struct TMExecuteStatistics
    {
        public long LinesScanned;
        public long LinesProcessed;
        public long LinesInvalid;
        public DateTime StartTime;
        public DateTime EndTime;
        public long TotalBytes;
        public long ProcessedBytes;
        /// <summary>
        /// A default instance leaves this null, and copies of the struct share the same list.
        /// </summary>
        public List<int[]> ListOfCounters;
    }
}
