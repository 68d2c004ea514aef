/*
 * Builds opcode definition objects from an XML description and registers them through relation
 * accessors taken from a service container. Generate turns the Config endianness into bit-handling
 * flags on a cloned flags container. It then resolves providers, accessors and generators, taking
 * a container entry first and a data-aspect lookup otherwise. Next it processes
 * Globals/ActionPrepare, Format, Code and Sequence children in that order, so formats are added
 * before any Code entry looks one up by name. The XML overloads of GenerateFormat and GenerateInfo
 * only pull strings out through XMLImporter schemas and delegate to string-based overloads, which
 * evaluate mask and code expressions with a function processor and turn them into byte masks.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.EIF.Action;
using torneTec.EIF.Dataobject.Definitions.Opcode;
using torneTec.EIF.Container;
using torneTec.EIF.XmlImporter;
using torneTec.EIF.Tools.Dataaspect;
using TorneTec.Hbc.Data;

namespace torneTec.EIF.Datahandler.Opcode.Functions
{
    /// <summary>
    /// All members except ToString are static, so the class is used as a set of factory functions
    /// and needs no instance state.
    /// </summary>
    public class OpcodeInfo
    {
        /// <summary>
        /// Schema for the Config element: only the Endian value, read as an attribute, which
        /// Generate maps to bit-order flags.
        /// </summary>
        private static XMLImporter.XMLImportSchema[] torneTec_EIF_Opcode_ConfigType = new XMLImporter.XMLImportSchema[]
        {
                new XMLImporter.XMLImportSchema("Endian", XMLImporter.XMLNodeImportType.Attribute)
        };

        /// <summary>
        /// Schema for a Format element: Name, Mask and Size are child elements, and the XML
        /// GenerateFormat overload reads the first value of each.
        /// </summary>
        private static XMLImporter.XMLImportSchema[] torneTec_EIF_Opcode_FormatType = new XMLImporter.XMLImportSchema[]
        {
                new XMLImporter.XMLImportSchema("Name", XMLImporter.XMLNodeImportType.Element),
                new XMLImporter.XMLImportSchema("Mask", XMLImporter.XMLNodeImportType.Element),
                new XMLImporter.XMLImportSchema("Size", XMLImporter.XMLNodeImportType.Element)
        };

        /// <summary>
        /// Schema for a Format's Actions element; Generate is given an empty-string third argument
        /// while Prepare is given none, and GenerateFormat reads index 0 of both.
        /// </summary>
        private static XMLImporter.XMLImportSchema[] torneTec_EIF_Opcode_Format_ActionsType = new XMLImporter.XMLImportSchema[]
        {
                new XMLImporter.XMLImportSchema("Prepare", XMLImporter.XMLNodeImportType.Element),
                new XMLImporter.XMLImportSchema("Generate", XMLImporter.XMLNodeImportType.Element, "")
        };

        /// <summary>
        /// Schema for a Code element: the opcode name, the name of the Format it uses to get its
        /// bit width, and the Code expression that gives its mask value.
        /// </summary>
        private static XMLImporter.XMLImportSchema[] torneTec_EIF_Opcode_CodeType = new XMLImporter.XMLImportSchema[]
        {
                new XMLImporter.XMLImportSchema("Name", XMLImporter.XMLNodeImportType.Element),
                new XMLImporter.XMLImportSchema("FormatName", XMLImporter.XMLNodeImportType.Element),
                new XMLImporter.XMLImportSchema("Code", XMLImporter.XMLNodeImportType.Element)
        };

        /// <summary>
        /// Flags is imported with the Elements type, so it yields a list of every Flags entry, and
        /// GenerateInfo ORs each recognised one into the opcode flags.
        /// </summary>
        private static XMLImporter.XMLImportSchema[] torneTec_EIF_Opcode_FlagsType = new XMLImporter.XMLImportSchema[]
        {
                new XMLImporter.XMLImportSchema("Flags", XMLImporter.XMLNodeImportType.Elements, "")
        };

        /// <summary>
        /// Schema for a Code element's Actions: all six action strings are declared with an
        /// empty-string third argument, and GenerateInfo passes index 0 of each to the info
        /// generator.
        /// </summary>
        private static XMLImporter.XMLImportSchema[] torneTec_EIF_Opcode_ActionsType = new XMLImporter.XMLImportSchema[]
        {
                new XMLImporter.XMLImportSchema("Prepare", XMLImporter.XMLNodeImportType.Element, ""),
                new XMLImporter.XMLImportSchema("Execute", XMLImporter.XMLNodeImportType.Element, ""),
                new XMLImporter.XMLImportSchema("Post", XMLImporter.XMLNodeImportType.Element, ""),
                new XMLImporter.XMLImportSchema("Skip", XMLImporter.XMLNodeImportType.Element, ""),
                new XMLImporter.XMLImportSchema("Generate", XMLImporter.XMLNodeImportType.Element, ""),
                new XMLImporter.XMLImportSchema("Validate", XMLImporter.XMLNodeImportType.Element, "")
        };

        /// <summary>
        /// Schema for the optional Sequence child of a Code element; Name is read as a single
        /// value, while the whole Arguments list is passed on as the sequence arguments.
        /// </summary>
        private static XMLImporter.XMLImportSchema[] torneTec_EIF_Opcode_SequenceType = new XMLImporter.XMLImportSchema[]
        {
            new XMLImporter.XMLImportSchema("Name", XMLImporter.XMLNodeImportType.Element, null),
            new XMLImporter.XMLImportSchema("Arguments", XMLImporter.XMLNodeImportType.Element, null)
        };

        private static XMLImporter.XMLImportSchema[] torneTec_EIF_ParameterType = new XMLImporter.XMLImportSchema[]
        {
            new XMLImporter.XMLImportSchema("name", XMLImporter.XMLNodeImportType.Element, null),
            new XMLImporter.XMLImportSchema("type", XMLImporter.XMLNodeImportType.Element, null)
        };


        #region Public Functions
        /// <summary>
        /// Takes an xml element which contains the code section of an opcode and returns an opcode object.
        /// </summary>
        public static IObjectBase Generate(Container.Container Handle, XmlElement XmlElement, Container.Container Flags)
        {
            //get Config xml node
            var xConfig = (XmlElement)XmlElement.SelectSingleNode("Config");
            // The first Endian value picks the byte order; any value other than the exact strings
            // Little or Big leaves baseFlags as read from the container.
            Dictionary<string, List<string>> sectionConfig = XMLImporter.GetXMLContent(xConfig,
                                    torneTec_EIF_Opcode_ConfigType);

            // Starting from the BitHandler.Flags already in the container means the endianness
            // bits are added to any existing bits rather than replacing them.
            BitHandler.Flags baseFlags = Flags.Get<BitHandler.Flags>();
            switch (sectionConfig["Endian"][0])
            {
                case "Little":
                    // Little endian sets LSBFirst, big endian sets MSBFirst; both add MSBOrder.
                    baseFlags |= BitHandler.Flags.LSBFirst | BitHandler.Flags.MSBOrder;
                    break;
                case "Big":
                    baseFlags |= BitHandler.Flags.MSBFirst | BitHandler.Flags.MSBOrder;
                    break;
                default:
                    break;
            }

            // Cloning before adding leaves the caller's flags container unchanged; from here on
            // Flags refers to the clone, so every generator lookup below and every GenerateFormat
            // and GenerateInfo call gets the endian bits.
            Flags = Flags.Clone().Add(baseFlags);

            Access dataAccess = Handle.Get<Access>();
            // Each provider is the named container entry if present, otherwise the container's
            // unnamed IObjectBase, so with no named entries all four providers are the same
            // object.
            IObjectBase infoProvider = Handle.Get<IObjectBase>("torneTec_EIF_Opcode_InfoProvider") ?? Handle.Get<IObjectBase>();
            IObjectBase formatProvider = Handle.Get<IObjectBase>("torneTec_EIF_Opcode_FormatProvider") ?? Handle.Get<IObjectBase>();
            IObjectBase actionPrepareProvider = Handle.Get<IObjectBase>("torneTec_EIF_Opcode_ActionPrepareProvider") ??
                                                    Handle.Get<IObjectBase>();
            IObjectBase sequenceProvider = Handle.Get<IObjectBase>("torneTec_EIF_Opcode_SequenceProvider") ??
                                                    Handle.Get<IObjectBase>();

            // Each accessor is looked up in the container under the same key later passed to the
            // data aspect, so a caller can supply its own accessor instead of the one the data
            // aspect would create.
            IRelationAccessor infoAdminAccessor = Handle.Get<IRelationAccessor>("torneTec_EIF_Opcode_Info") ??
                                                    dataAccess.DataAspect.GetRelationAccessor("torneTec_EIF_Opcode_Info", Handle);
            IRelationAccessor formatAdminAccessor = Handle.Get<IRelationAccessor>("torneTec_EIF_Opcode_Format") ??
                                                    dataAccess.DataAspect.GetRelationAccessor("torneTec_EIF_Opcode_Format", Handle);
            IRelationAccessor actionprepareAdminAccessor = Handle.Get<IRelationAccessor>("torneTec_EIF_Opcode_Action_Prepare") ??
                                                    dataAccess.DataAspect.GetRelationAccessor("torneTec_EIF_Opcode_Action_Prepare", Handle);
            IRelationAccessor sequenceAdminAccessor = Handle.Get<IRelationAccessor>("torneTec_EIF_Opcode_Sequence_Info") ??
                                                        dataAccess.DataAspect.GetRelationAccessor("torneTec_EIF_Opcode_Sequence_Info",
                                                        Handle);

            // The generators are created with the endian-aware Flags and the Handle, so Generate
            // calls on them below need only the XML input.
            IGenerator<IObjectBase> generatorSequence = Handle.Get<IGenerator<IObjectBase>>("torneTec_EIF_Datahandler_Opcode_Sequence_Info") ??
                                                        dataAccess.DataAspect.GetGenerator<IObjectBase>(
                                                            "torneTec_EIF_Datahandler_Opcode_Sequence_Info", Handle, Flags);
            IGenerator<IObjectBase> generatorActions = Handle.Get<IGenerator<IObjectBase>>("torneTec_EIF_Datahandler_Opcode_Action") ??
                                                            dataAccess.DataAspect.GetGenerator<IObjectBase>(
                                                                "torneTec_EIF_Datahandler_Opcode_Action", Handle, Flags);

            // The clone carries the resolved accessors and providers under the keys GenerateInfo
            // looks up, so formats and codes are resolved against the same accessor instances the
            // loops below add to.
            Container.Container c = Handle.Clone();
            c.Add("torneTec_EIF_Opcode_Info", typeof (IRelationAccessor), infoAdminAccessor);
            c.Add("torneTec_EIF_Opcode_Format", typeof (IRelationAccessor), formatAdminAccessor);
            c.Add("torneTec_EIF_Opcode_InfoProvider", typeof (IObjectBase), infoProvider);
            c.Add("torneTec_EIF_Opcode_FormatProvider", typeof (IObjectBase), formatProvider);

            // All Globals/ActionPrepare nodes are generated in one call and added before any
            // Format or Code is processed.
            IEnumerable<IObjectBase> actgenerals = generatorActions.GenerateMultiple(0, XmlElement.SelectNodes("Globals/ActionPrepare"));
            actionprepareAdminAccessor.Add(actgenerals, actionPrepareProvider);

            //Formatblock with formatinfos used in opcodeblock!
            foreach (XmlElement f in XmlElement.SelectNodes("Format"))
            {
                // Each Format element is turned into a format object using the prepared container
                // and endian flags, then added under the format provider.
                IObjectBase format = GenerateFormat(c, f, Flags);
                formatAdminAccessor.Add(format, formatProvider );
            }

            //loop trough command sections and tasks
            foreach (XmlElement fs in XmlElement.SelectNodes("Code"))
            {
                // Each Code element becomes an opcode info object; GenerateInfo finds its format
                // by name through the format accessor placed in c.
                IObjectBase info = GenerateInfo(c, fs, Flags);
                infoAdminAccessor.Add(info, infoProvider);
            }

            foreach (XmlElement se in XmlElement.SelectNodes("Sequence"))
            {
                // Sequences are generated from the raw element and added under the sequence
                // provider, after all formats and codes.
                IObjectBase sequenceObject = generatorSequence.Generate(se);
                sequenceAdminAccessor.Add(sequenceObject,sequenceProvider);
            }
            // The result is the provider that the Code entries were added under, not a newly
            // created object.
            return infoProvider;
        }

        /// <summary>
        /// Reads Name, Mask and Size plus the Actions/Prepare and Actions/Generate values, and
        /// passes the first value of each to the string-based overload.
        /// </summary>
        public static IObjectBase GenerateFormat(Container.Container handle, XmlElement xElement, Container.Container flags)
        {
            Dictionary<string, List<string>> sectionConfig = XMLImporter.GetXMLContent(xElement, torneTec_EIF_Opcode_FormatType);
            var xActions = (XmlElement)xElement.SelectSingleNode("Actions");
            Dictionary<string, List<string>> sectionActions = XMLImporter.GetXMLContent(xActions,
                                                                                        torneTec_EIF_Opcode_Format_ActionsType);
            return GenerateFormat(handle, sectionConfig["Name"][0], sectionConfig["Mask"][0], sectionConfig["Size"][0],
                                  sectionActions["Prepare"][0],
                                  sectionActions["Generate"][0],
                                  flags);
        }

        /// <summary>
        /// Evaluates the Mask and SizeBits expressions, converts the mask to bytes over the given
        /// bit width and hands the result to the format generator.
        /// </summary>
        public static IObjectBase GenerateFormat(Container.Container handle, string Name, string Mask, string SizeBits, string ActionPrepare, string ActionGenerate, Container.Container flags)
        {
            Access dataaccess = handle.Get<Access>();
            #region FunctionProcessor
            // Initialize function processor or get from container
            IFFunctionProcessor functionProcessor = handle.Get<IFFunctionProcessor>();
            // A function processor in the container takes priority; otherwise a new
            // FunctionProcessorStandard2 evaluates the expressions.
            if (functionProcessor == null)
                functionProcessor = new FunctionProcessorStandard2();
            #endregion
            // The format generator comes from the container or the data aspect; unlike in
            // Generate, no handle or flags are passed to the data-aspect lookup here.
            IGenerator<IObjectBase> admin = handle.Get<IGenerator<IObjectBase>>("torneTec_EIF_Opcode_Format") ?? dataaccess.DataAspect.GetGenerator<IObjectBase>("torneTec_EIF_Opcode_Format");
            // The bit-handling flags, including the endian bits added in Generate, decide the byte
            // order ConvertValueU produces.
            BitHandler.Flags hflags = flags.Get<BitHandler.Flags>();

            // Mask and size are both action expressions, not literal numbers, so they are run
            // through the function processor before use.
            ulong mask = (ulong)Action.Action.ProcessAction(functionProcessor, Mask);
            ulong bitsize = (ulong)Action.Action.ProcessAction(functionProcessor, SizeBits);
            // ConvertValueU gets the width as a uint; for example, a size of 16 gives a mask laid
            // out over 16 bits in the order set by hflags.
            IList<byte> absoluteMask = new List<byte>(BitHandler.ConvertValueU(mask, 0, 0, (uint)bitsize, hflags));

            // The size is narrowed to a byte here, so only its low 8 bits are stored: a size of
            // 260 would be stored as 4 while the mask was built over 260 bits.
            return admin.Generate(Name,
                                  absoluteMask,
                                  (byte)bitsize,
                                  ActionPrepare,
                                  ActionGenerate);
        }

        /// <summary>
        /// Pulls every value of one Code element out of the XML, builds its flags and parameter
        /// list, and delegates to the string-based GenerateInfo.
        /// </summary>
        public static IObjectBase GenerateInfo(Container.Container handle, XmlElement xElement, Container.Container flags)
        {
            Access dataaccess = handle.Get<Access>();
            // The parameter generator is taken from the container or the data aspect and is called
            // once per Parameter element.
            IGenerator<IObjectBase> parameterAdmin = handle.Get<IGenerator<IObjectBase>>("torneTec_EIF_Opcode_Parameter") ??
                            dataaccess.DataAspect.GetGenerator<IObjectBase>("torneTec_EIF_Opcode_Parameter");

            Dictionary<string, List<string>> sectionConfig = XMLImporter.GetXMLContent(xElement, torneTec_EIF_Opcode_CodeType);

            var xActions = (XmlElement)xElement.SelectSingleNode("Actions");
            Dictionary<string, List<string>> sectionActions = XMLImporter.GetXMLContent(xActions, torneTec_EIF_Opcode_ActionsType);

            // The Flags schema is applied to the Code element itself, so each Flags child of Code
            // contributes one string.
            Dictionary<string, List<string>> sectionFlags = XMLImporter.GetXMLContent(xElement, torneTec_EIF_Opcode_FlagsType);
            // These are the opcode Flags from the container, a different type from
            // BitHandler.Flags; recognised names are ORed on top of them.
            Flags OpcodeFlags = flags.Get<Flags>();
            foreach (string flag in sectionFlags["Flags"])
            {
                // Matching is exact and case-sensitive, and unknown names fall through without
                // error; for example, BranchRelative and Conditional add BranchRelative and
                // ExecutionConditional to the base value.
                switch (flag)
                {
                    case "BranchRelative":
                        OpcodeFlags |= Flags.BranchRelative;
                        break;
                    case "BranchAbsolute":
                        // The XML name BranchAbsolute maps to the enum member spelled
                        // BranchAbsolut, and the Read/WriteAbsolute names likewise map to members
                        // ending in Absolut.
                        OpcodeFlags |= Flags.BranchAbsolut;
                        break;
                    case "Linked":
                        OpcodeFlags |= Flags.ExecutionLinked;
                        break;
                    case "Stack":
                        OpcodeFlags |= Flags.ExecutionStack;
                        break;
                    case "ReadRelative":
                        OpcodeFlags |= Flags.AddressRead;
                        break;
                    case "ReadAbsolute":
                        OpcodeFlags |= Flags.AddressReadAbsolut;
                        break;
                    case "WriteRelative":
                        OpcodeFlags |= Flags.AddressWrite;
                        break;
                    case "WriteAbsolute":
                        OpcodeFlags |= Flags.AddressWriteAbsolut;
                        break;
                    case "Conditional":
                        OpcodeFlags |= Flags.ExecutionConditional;
                        break;
                    case "Return":
                        OpcodeFlags |= Flags.ExecutionReturn;
                        break;
                    case "Event":
                        OpcodeFlags |= Flags.ExecutionEvent;
                        break;
                    case "Nop":
                        OpcodeFlags |= Flags.ExecutionNop;
                        break;
                    case "Moveable":
                        OpcodeFlags |= Flags.Moveable;
                        break;
                    case "Regenerateable":
                        OpcodeFlags |= Flags.Regenerateable;
                        break;
                    case "Replaceable":
                        OpcodeFlags |= Flags.Replaceable;
                        break;
                }
            }

            // Sequence is optional; when it is absent, the sequence name and arguments stay null
            // and are passed on as null.
            var xSequence = (XmlElement)xElement.SelectSingleNode("Sequence");
            string sequenceName = null;
            IList<string> sequenceArguments = null;
            if (xSequence != null)
            {
                Dictionary<string, List<string>> sectionSequence = XMLImporter.GetXMLContent(xSequence, torneTec_EIF_Opcode_SequenceType);
                sequenceName = sectionSequence["Name"][0];
                sequenceArguments = sectionSequence["Arguments"];
            }

            IList<IObjectBase> paraList = new List<IObjectBase>();


            // Parameters are read from the name and type attributes of each Parameter element, in
            // document order; if an attribute is missing, GetNamedItem returns null and reading
            // Value throws.
            foreach (XmlElement x in xElement.SelectNodes("Parameter"))
            {
                string pName = x.Attributes.GetNamedItem("name").Value;
                string pType = x.Attributes.GetNamedItem("type").Value;

                paraList.Add(parameterAdmin.Generate(pName, pType));
            }

            // The first value of each imported field is used, and the Format's Size is not read
            // here: the string overload gets the bit width from the named format.
            return GenerateInfo(handle,
                                               sectionConfig["Name"][0],
                                               sectionConfig["FormatName"][0],
                                               sectionConfig["Code"][0],
                                               sectionActions["Prepare"][0],
                                               sectionActions["Execute"][0],
                                               sectionActions["Post"][0],
                                               sectionActions["Skip"][0],
                                               sectionActions["Generate"][0],
                                               sectionActions["Validate"][0],
                                               OpcodeFlags,
                                               sequenceName,
                                               sequenceArguments,
                                               paraList,
                                               flags);
        }
            
        /// <summary>
        /// Finds the named format to learn its bit width, evaluates Code into a mask of that width,
        /// and generates the info object with all actions, flags, sequence data and parameters.
        /// </summary>
        public static IObjectBase GenerateInfo(Container.Container handle,
                                                 string Name,
                                                 string FormatName,
                                                 string Code,
                                                 string ActionPrepare,
                                                 string ActionExecute,
                                                 string ActionPost,
                                                 string ActionSkip,
                                                 string ActionGenerate,
                                                 string ActionValidate,
                                                 Flags OpcodeFlags,
                                                 string SequenceName,
                                                 IList<string> SequenceArguments,
                                                 IList<IObjectBase> Parameter,
                                                 Container.Container flags)
        {
            #region Base Parameters
            // Two Access objects are used: the unnamed one supplies generators and accessors,
            // while the one stored as DataKernel supplies the Size and Name data accessors.
            Access dataaccess = handle.Get<Access>();
            var rootData = handle.Get<Access>("DataKernel");

            IObjectBase infoProvider = handle.Get<IObjectBase>();
            // The format provider is the root whose children are searched for the named format
            // below.
            IObjectBase formatProvider = handle.Get<IObjectBase>("torneTec_EIF_Opcode_FormatProvider") ?? handle.Get<IObjectBase>();
            IGenerator<IObjectBase> infoAdmin = handle.Get<IGenerator<IObjectBase>>("torneTec_EIF_Opcode_Info") ?? dataaccess.DataAspect.GetGenerator<IObjectBase>("torneTec_EIF_Opcode_Info");
            #endregion

            #region FunctionProcessor
            // Initialize function processor or get from container
            IFFunctionProcessor functionProcessor = handle.Get<IFFunctionProcessor>();
            if (functionProcessor == null)
                functionProcessor = new FunctionProcessorStandard2();
            #endregion

            #region Format
            // Generate places this accessor in the container it passes in, so the same accessor
            // that received the formats is used for the lookup.
            IRelationAccessor formatAdminAccessor = handle.Get<IRelationAccessor>("torneTec_EIF_Opcode_Format") ??
                                                    dataaccess.DataAspect.GetRelationAccessor("torneTec_EIF_Opcode_Format", handle);
            #endregion

            #region pass the required parameters for generating Format List
            // Size is read from the found format object and gives the opcode mask its width.
            IDataAccessor<byte> accSize = rootData.DataAspect.
                                        GetDataAccessor<byte>("Size");
            // The cloned container holds temporary registrations for the name lookup and is
            // disposed in the finally block, so they never reach the caller's container.
            Container.Container c = handle.Clone();
            try
            {
                // The format accessor and the Name data accessor are registered under the keys the
                // Nameable relation accessor lookup is given, with FormatName as its argument.
                c.Add("torneTec_EIF_Nameable", formatAdminAccessor);
                c.Add("Name", typeof(IDataAccessor<string>), rootData.DataAspect.GetDataAccessor<string>("Name"));
                #endregion

                #region generate the format list
                BitHandler.Flags hflags = flags.Get<BitHandler.Flags>();
                IRelationAccessor adminAccessorFormat = dataaccess.DataAspect.GetRelationAccessor("torneTec_EIF_Nameable", c, FormatName, flags);
                // The relation accessor is cast to a forest and the format provider's children are
                // enumerated; only the first result is used.
                IEnumerable<IObjectBase> formats = ((IForest<IObjectBase>)adminAccessorFormat).Children(formatProvider);
                // If no format matches FormatName, indexing the empty list throws
                // ArgumentOutOfRangeException; if several match, the first one wins.
                IObjectBase format = new List<IObjectBase>(formats)[0];

                // Calculate format mask
                uint bitsize = accSize.GetValue(format);
                // The Code expression is evaluated like a format mask; for example, a Code of 5
                // with a format Size of 16 gives ConvertValueU(5, 0, 0, 16, hflags), a 16-bit mask
                // in the flags' byte order.
                ulong mask = (ulong)Action.Action.ProcessAction(functionProcessor, Code);
                IList<byte> absoluteMask = new List<byte>(BitHandler.ConvertValueU(mask, 0, 0, bitsize, hflags));
                #endregion

                // The two empty strings fill the arguments between ActionPost and ActionSkip, and
                // both the format name and the format object are passed.
                return infoAdmin.Generate(Name,
                                                      absoluteMask,
                                                      OpcodeFlags,
                                                      FormatName,
                                                      ActionPrepare,
                                                      ActionExecute,
                                                      ActionPost,
                                                      "",
                                                      "", 
                                                      ActionSkip,
                                                      ActionGenerate,
                                                      ActionValidate,
                                                      format,
                                                      SequenceName,
                                                      SequenceArguments,
                                                      Parameter);
            }
            finally { if (c != null)((IDisposable)c).Dispose(); }
        }

        #endregion

        /// <summary>
        /// Returns a fixed identifier string that does not depend on any instance state.
        /// </summary>
        public override string ToString()
        {
            return "torneTec_EIF_Datahandler_Opcode_Functions";
        }
    }
}
