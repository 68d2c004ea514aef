// Stand-in for EIF definitions and data manager functions, which cannot be had here: the opcode
// flags, the forest interface and the offset of an address in a memory segment.
using System;
using System.Collections.Generic;
using TorneTec.Hbc.Data;

namespace torneTec.EIF.Dataobject.Definitions.Opcode
{
    [Flags]
    public enum Flags
    {
        BranchRelative = 1 << 0,
        BranchAbsolut = 1 << 1,
        ExecutionLinked = 1 << 2,
        ExecutionStack = 1 << 3,
        AddressRead = 1 << 4,
        AddressReadAbsolut = 1 << 5,
        AddressWrite = 1 << 6,
        AddressWriteAbsolut = 1 << 7,
        ExecutionConditional = 1 << 8,
        ExecutionReturn = 1 << 9,
        ExecutionEvent = 1 << 10,
        ExecutionNop = 1 << 11,
        Moveable = 1 << 12,
        Regenerateable = 1 << 13,
        Replaceable = 1 << 14
    }
}

namespace torneTec.Common.Foundation.BasicDataStructureInterfaces
{
    public interface IForest<T>
    {
        IEnumerable<T> Children(T parent);
    }
}

namespace torneTec.EIF.Datamanager.Function
{
    public static class Segmentable
    {
        /// <summary>
        /// True, with the target less the segment's start, where start &lt;= target &lt; end.
        /// </summary>
        public static bool GetOffset(IObjectBase segment, IDataAccessor<ulong> address, IDataAccessor<ulong> addressEnd, ulong target, out ulong offset)
        {
            ulong start = address.GetValue(segment);
            offset = target - start;
            return start <= target && target < addressEnd.GetValue(segment);
        }
    }
}
