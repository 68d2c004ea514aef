namespace torneTec.EIF.Datahandler.Opcode.Generators
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;
    using TorneTec.Hbc.Data;
    using TorneTec.Hbc.Data.Helpers.Generator;
    using TorneTec.Hbc.Data.Management;
    using torneTec.EIF.Datahandler.Opcode.Functions;
    using torneTec.EIF.Tools;
    using torneTec.EIF.Container;

    /// <summary>
    /// Class for generating instances of opcode info objects
    /// </summary>
    [Generator ("torneTec_EIF_Datahandler_Opcode_Info")]
    public class InfoGenerator : GeneratorBase<IObjectBase>
    {
        Access dataKernel;
        Access dataManagement;
        IObjectBase follower, parent;

        Container Handle;

        IRelationAccessor iRelClientdSPACEEIFOpcodeInfo;
        IRelationAccessor iRelClientdSPACEEIFOpcodeFormat;

        IGenerator<IObjectBase> iGenClientdSPACEEIFOpcodeInfo;
        IGenerator<IObjectBase> iGenClientdSPACEEIFOpcodeFormat;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="dataKernel"></param>
        /// <param name="dataManagement"></param>
        /// <param name="parent"></param>
        /// <param name="follower"></param>
        public InfoGenerator(Access dataKernel, Access dataManagement, IObjectBase parent, IObjectBase follower)
        {
            this.dataKernel = dataKernel;
            this.dataManagement = dataManagement;

            this.follower = follower;
            this.parent = parent;

            InitAccessors();
        }

        public InfoGenerator(IInitializationInfo initInfo)
        {
            this.dataKernel = initInfo.BaseAccess;
            this.dataManagement = initInfo.Access;

            InitAccessors();
        }

        /// <summary>
        /// Init the data accessors
        /// </summary>
        private void InitAccessors()
        {
            // The handle carries the management access unnamed and the kernel access under
            // "DataKernel". Accessors resolved from it depend on both entries.
            Handle = new Container("torneTec_EIF_Opcode_Info", "Handle handling opcode info generator");
            Handle.Add<Access>(dataManagement);
            Handle.Add<Access>("DataKernel", dataKernel);

            // These are resolved once at construction, so later changes to dataManagement do not
            // affect this instance.
            iRelClientdSPACEEIFOpcodeInfo = dataManagement.DataAspect.GetRelationAccessor("torneTec_EIF_Opcode_Info", Handle);
            iRelClientdSPACEEIFOpcodeFormat = dataManagement.DataAspect.GetRelationAccessor("torneTec_EIF_Opcode_Format", Handle);

            iGenClientdSPACEEIFOpcodeInfo = dataManagement.DataAspect.GetGenerator<IObjectBase>("torneTec_EIF_Opcode_Info");
            iGenClientdSPACEEIFOpcodeFormat = dataManagement.DataAspect.GetGenerator<IObjectBase>("torneTec_EIF_Opcode_Format");

        }

        #region New Allocation System

        /// <summary>
        /// Returns null for any argument list that does not match the single supported three-item
        /// schema.
        /// </summary>
        public IObjectBase Generate1(IList args)
        {
            // check the argument list based on the supported argument sets
            int preset = ArgumentParser.CheckArgumentSchema(args, ParameterSets);

            // A negative preset means no schema matched. This is logged to the console only.
            if (0 > preset)
            {
                // debug support 
                Console.WriteLine("{0}: Detected generator call with invalid parameter set", "torneTec_EIF_Datahandler_Opcode_Info");
                return null;
            }

            Container Flags = null;
            XmlElement Data = null;
            // This local hides the Handle field built in InitAccessors. The generated info uses
            // the caller's handle.
            Container Handle = null;

            switch (preset)
            {
                // based on the found parameter set
                case 0: //three parameter opcode info extraction generator call

                    // The argument order is fixed by ParameterSets: the handle, then the XML data,
                    // then the flags.
                    Handle = (Container)args[0];
                    Data = (XmlElement)args[1];
                    Flags = (Container)args[2];

                    break;
                // Only preset 0 exists now. Any new entry in ParameterSets also needs a case here.
                default:
                    return null;
            }

            return OpcodeInfo.Generate(Handle, Data, Flags);
        }

        /// <summary>
        /// Gets the strong id of the generator.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "torneTec_EIF_Datahandler_Opcode_Info";
        }

        /// <summary>
        /// Generates multiple instances of opcode info based on found argument list
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public override IEnumerable<IObjectBase> GenerateMultiple1(int n, IList args)
        {
            List<IObjectBase> ConfigInfos = new List<IObjectBase>();

            // The same args are evaluated n times, so each entry is produced independently. An
            // invalid schema yields n nulls, and n ≤ 0 yields an empty list.
            for (int i = 0; i < n; i++)
            {
                ConfigInfos.Add(Generate1(args));
            }

            return ConfigInfos;
        }

        #endregion

        #region signature sets

        /// <summary>
        /// There is only one accepted shape, (Container, XmlElement, Container); its index 0 is the
        /// case handled in Generate1.
        /// </summary>
        private static Type[][] ParameterSets = new Type[][]{ new Type[]{ typeof(Container), typeof(XmlElement), typeof(Container)},
                                                        };
        #endregion
    }
}
