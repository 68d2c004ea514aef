/*
 * Exposes OpcodeSequenceInfo.Generate as a generator that takes one XmlElement and returns the
 * built sequence object. The constructor takes the handle and flags containers from its argument
 * list. Initialize resolves four relation accessors and four generators, each from the handle
 * container first and from the data aspect otherwise. Generate1 checks the argument list against
 * ParameterSets and passes the element and the resolved dependencies to
 * OpcodeSequenceInfo.Generate. It returns null after a console message when the argument list is
 * wrong or the result is null. GenerateMultiple1 repeats Generate1.
 */
using TorneTec.Hbc.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using torneTec.EIF.Datahandler.Opcode.Functions;
using torneTec.EIF.Tools;

namespace torneTec.EIF.Datahandler.Opcode.Generators
{
    using torneTec.EIF.Container;

    public class SequenceInfoGenerator : GeneratorBase<IObjectBase> 
    {
        #region Elements
        private Access Access;
        private IGenerator<IObjectBase> iGenSequence, iGenSubSequence, iGenSubSequenceElement, iGenOpcodeParameter;
        private IRelationAccessor iRelSubSequence, iRelSubSequenceElementPrepare, iRelSubSequenceElementExecute, iRelSubSequenceElementPost;
        #endregion

        #region Constructors
        /// <summary>
        /// args[0] must be the handle container and args[1] the flags container; because Initialize
        /// runs here, the object is ready once constructed.
        /// </summary>
        public SequenceInfoGenerator(IList args)
        {
            Container instanceHandleContainer = (Container)args[0];
            Container instanceFlagsContainer = (Container)args[1];
            Initialize(instanceHandleContainer, instanceFlagsContainer);
        }
        #endregion

        #region Methods
        #region Interface Implementation
        public void Initialize(Container Handle, Container Flags)
        {
            Access = Handle.Get<Access>();
            
            // Each dependency prefers an instance already stored in the handle container under its
            // key, and the data aspect is asked only when that lookup yields null. Relation
            // accessors are requested with the handle container, generators with the key alone.
            iRelSubSequence = Handle.Get<IRelationAccessor>(OpcodeDefines.torneTec_EIF_Opcode_SubSequence) ??
                Access.DataAspect.GetRelationAccessor(OpcodeDefines.torneTec_EIF_Opcode_SubSequence_Info, Handle);

            iRelSubSequenceElementPrepare = Handle.Get<IRelationAccessor>(OpcodeDefines.torneTec_EIF_Opcode_SubSequence_Element_Info_Prepare) ??
                Access.DataAspect.GetRelationAccessor(OpcodeDefines.torneTec_EIF_Opcode_SubSequence_Element_Info_Prepare, Handle);

            iRelSubSequenceElementExecute = Handle.Get<IRelationAccessor>(OpcodeDefines.torneTec_EIF_Opcode_SubSequence_Element_Info_Execute) ??
                Access.DataAspect.GetRelationAccessor(OpcodeDefines.torneTec_EIF_Opcode_SubSequence_Element_Info_Execute, Handle);

            iRelSubSequenceElementPost = Handle.Get<IRelationAccessor>(OpcodeDefines.torneTec_EIF_Opcode_SubSequence_Element_Info_Post) ??
                Access.DataAspect.GetRelationAccessor(OpcodeDefines.torneTec_EIF_Opcode_SubSequence_Element_Info_Post, Handle);

            iGenSequence = Handle.Get<IGenerator<IObjectBase>>(OpcodeDefines.torneTec_EIF_Opcode_Sequence_Info) ??
                Access.DataAspect.GetGenerator<IObjectBase>(OpcodeDefines.torneTec_EIF_Opcode_Sequence_Info);

            iGenSubSequence = Handle.Get<IGenerator<IObjectBase>>(OpcodeDefines.torneTec_EIF_Opcode_SubSequence_Info) ??
                Access.DataAspect.GetGenerator<IObjectBase>(OpcodeDefines.torneTec_EIF_Opcode_SubSequence_Info);

            iGenOpcodeParameter = Handle.Get<IGenerator<IObjectBase>>(OpcodeDefines.torneTec_EIF_Opcode_Parameter) ??
                Access.DataAspect.GetGenerator<IObjectBase>(OpcodeDefines.torneTec_EIF_Opcode_Parameter);

            iGenSubSequenceElement = Handle.Get<IGenerator<IObjectBase>>(OpcodeDefines.torneTec_EIF_Opcode_SubSequence_Element_Info) ??
                Access.DataAspect.GetGenerator<IObjectBase>(OpcodeDefines.torneTec_EIF_Opcode_SubSequence_Element_Info);
        }

        /// <summary>
        /// Only one argument layout is accepted, a single XmlElement, so 0 is the only valid set
        /// number.
        /// </summary>
        private static readonly Type[][] ParameterSets = new Type[][]
        {
            new Type[] {typeof(XmlElement)}
        };

        public IObjectBase Generate1(IList args)
        {
            IObjectBase returnObject = null;
            // A negative result is treated as no matching layout, and the caller gets null plus a
            // console message.
            int setNumber = ArgumentParser.CheckArgumentSchema(args, ParameterSets);
            if (setNumber < 0)
            {
                Console.WriteLine("{0}: Detected generator call with invalid parameter set",
                    OpcodeDefines.torneTec_EIF_Datahandler_Sequence);
                return null;
            }
            XmlElement xmlElement = null;
            switch (setNumber)
            {
                case 0:
                    {
                        xmlElement = (XmlElement)args[0];
                    }
                    break;
                // Any other set number also yields null, which keeps the switch in step with
                // ParameterSets.
                default:
                    {
                        return null;
                    }
            }

            returnObject = OpcodeSequenceInfo.Generate( 
	            xmlElement ,
	            //Relations: 
	            iRelSubSequence ,
	            iRelSubSequenceElementPrepare,
	            iRelSubSequenceElementExecute,
	            iRelSubSequenceElementPost,
	            //Generatoren: 
	            iGenSequence ,
	            iGenSubSequence ,
	            iGenSubSequenceElement,
	            iGenOpcodeParameter);
            // The returned object is whatever the sequence generator produced inside
            // OpcodeSequenceInfo.Generate, so null here means that generator returned null.
            if (returnObject == null)
            {
                Console.WriteLine("{0}: Error in generating new object", OpcodeDefines.torneTec_EIF_Opcode_Sequence);
                return null;
            }

            return returnObject;
        }

        public override IEnumerable<IObjectBase> GenerateMultiple1(int n, IList args)
        {
            List<IObjectBase> returnObject = new List<IObjectBase>();
            // Each pass parses the same XmlElement again, so n passes build n separate sequence
            // objects, each with its own subsequences. A failed pass adds a null entry, and an n
            // of zero or less gives an empty list.
            for (int i = 0; i < n; ++i)
            {
                returnObject.Add(Generate1(args));
            }
            return returnObject;
        }
        #endregion
        #endregion

        public override string ToString()
        {
            return OpcodeDefines.torneTec_EIF_Datahandler_Opcode_Sequence_Info;
        }

    }
}
