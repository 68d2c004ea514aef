/*
 * Finds the memory container that holds a given address and asks an opcode generator to produce
 * opcodes from that container's bytes. The constructor takes a handle and a flags Container and
 * calls Initialize. Initialize takes address, end-address and content accessors and an opcode
 * generator from the handle, falling back to the data aspect, and builds a relation accessor whose
 * address callback reads the Address field. GenerateMultiple1 accepts either an address or an
 * address with a breakpoint list and passes any other argument shape straight to the opcode
 * generator. GenerateOpcodes stores Address before it queries the relation, because the callback
 * reads that field during the query.
 */
namespace torneTec.EIF.Datahandler.Opcode.Generators
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using TorneTec.Hbc.Data;
    using TorneTec.Hbc.Data.Helpers.Generator;
    using torneTec.EIF.Datamanager.Function;
    using torneTec.EIF.Tools;
    using torneTec.EIF.Container;

    /// <summary>
    /// Opcode generator.
    /// </summary>
    public class OpcodeGenerator : GeneratorBase<IObjectBase>
    {

        #region Fields

        /// <summary>
        /// The Access taken from the handle; its DataAspect supplies each accessor and the
        /// generator that the handle does not provide.
        /// </summary>
        private Access Access;
        private IRelationAccessor iRelMemory;
        private IGenerator<IObjectBase> iGenOpcode;
        private IDataAccessor<ulong> iDatClientAddress;
        private IDataAccessor<ulong> iDatClientAddressEnd;
        private IDataAccessor<IList<byte>> iDatClientContent;
        /// <summary>
        /// State shared with the callback built in Initialize; GenerateOpcodes overwrites it on
        /// every call, so one instance serves one address at a time.
        /// </summary>
        private ulong Address;

        /// <summary>
        /// A one-element array whose only item is null, so failures give callers a single null
        /// entry rather than an empty sequence.
        /// </summary>
        private readonly IEnumerable<IObjectBase> iEnErrorReturn = new IObjectBase[1];

        #endregion

        #region Constructor

        public OpcodeGenerator(IList args)
        {
            Container Handle = (Container)args[0];
            Container Flags = (Container)args[1];

            Initialize(Handle, Flags);
        }

        #endregion

        #region generator initialization

        public void Initialize(Container Handle, Container Flags)
        {
            Access = Handle.Get<Access>();

            // The handle's entry under each name wins; the data aspect is asked only when the
            // handle returns null.
            this.iDatClientAddress = Handle.Get<IDataAccessor<ulong>>("Address") ?? ((IAccessorAccess)Access.DataAspect).GetDataAccessor<ulong>("Address");
            this.iDatClientAddressEnd = Handle.Get<IDataAccessor<ulong>>("AddressEnd") ?? ((IAccessorAccess)Access.DataAspect).GetDataAccessor<ulong>("AddressEnd");
            this.iDatClientContent = Handle.Get<IDataAccessor<IList<byte>>>("Content") ?? ((IAccessorAccess)Access.DataAspect).GetDataAccessor<IList<byte>>("Content");

            IRelationAccessor iClientMemory = Handle.Get<IRelationAccessor>("torneTec_EIF_Datahandler_Memory");

            // The memory relation is registered under the segmentable id in a clone of the handle
            // rather than in the handle itself.
            Container ContainerSegmentable = Handle.Clone();
            ContainerSegmentable.Add("torneTec_EIF_Segmentable", typeof(IRelationAccessor), iClientMemory);

            // The first lambda reads the Address field whenever the accessor calls it, not the
            // value held at construction; the second lambda always returns true.
            this.iRelMemory = ((IAccessorAccess)this.Access.DataAspect).GetRelationAccessor("torneTec_EIF_Segmentable", ContainerSegmentable, new Func<ulong>(() => { return Address; }), new Func<bool>(() => { return true; }), Flags);

            // The fallback generator is requested with the handle and the flags, unlike the
            // accessors above.
            this.iGenOpcode = Handle.Get<IGenerator<IObjectBase>>("torneTec_EIF_Opcode") ?? ((IAccessorAccess)Access.DataAspect).GetGenerator<IObjectBase>("torneTec_EIF_Opcode", Handle, Flags);
        }

        #endregion

        #region overrides

        /// <summary>
        /// Generates multiple opcode instances.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public override IEnumerable<IObjectBase> GenerateMultiple1(int n, IList args)
        {
            // The preset is the index of the matching entry in ParameterSets: 0 for a lone ulong
            // and 1 for a ulong followed by an IList<ulong>.
            int preset = ArgumentParser.CheckArgumentSchema(args, ParameterSets);

            switch (preset)
            {
                case 0:
                    // With only an address, an empty breakpoint list is used; for example, args
                    // {0x1000UL} gives preset 0 and calls GenerateOpcodes(n, 0x1000, empty list).
                    return GenerateOpcodes(n, (ulong)args[0], new List<ulong>());

                case 1:
                    return GenerateOpcodes(n, (ulong)args[0], (IList<ulong>)args[1]);
            }

            // Any other result, a negative preset included, falls out of the switch, and args go
            // unchanged to the opcode generator.
            return iGenOpcode.GenerateMultiple1(n, args);
        }
        
        #endregion

        #region generating functions

        public IEnumerable<IObjectBase> GenerateOpcodes(int Count, ulong address, IList<ulong> BreakPoints)
        {
            // This assignment has to come before TopNodes is read, or the relation would work with
            // the address from the previous call.
            this.Address = address;

            List<IObjectBase> OpcodeContainers = new List<IObjectBase>(iRelMemory.TopNodes);

            // Zero matching containers and more than one both count as failure.
            if (1 != OpcodeContainers.Count)
            {
                // return explicit specified error object if auto-applied model information can't be found
                return iEnErrorReturn;
            }

            IObjectBase OpcodeContainer = OpcodeContainers[0];

            ulong iOffset;
            // If GetOffset reports failure, the error sequence is returned; on success, iOffset
            // holds the offset that is passed on below.
            if (!Segmentable.GetOffset(OpcodeContainer, iDatClientAddress, iDatClientAddressEnd, address, out iOffset))
            {
                return iEnErrorReturn;
            }

            // The opcode generator receives the count, the absolute address, the container's
            // content bytes, the offset within them and the breakpoints, in that order.
            return iGenOpcode.GenerateMultiple(Count, address, iDatClientContent.GetValue(OpcodeContainer), iOffset, BreakPoints);
        }
        #endregion

        #region signature sets

        /// <summary>
        /// The order of these entries fixes the preset numbers that the switch in GenerateMultiple1
        /// tests, so reordering them changes which case runs.
        /// </summary>
        private static Type[][] ParameterSets = new Type[][]{ new Type[]{ typeof(ulong) },
                                                              new Type[]{ typeof(ulong), typeof(IList<ulong>) } };
        #endregion

        /// <summary>
        /// Gets the strong id of the generator.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Matches the provider id that Generators uses to create this class.
            return "torneTec_EIF_Datahandler_Opcode";
        }
    }
}
