/*
 * Wraps OpcodeAction.Generate as a generator that returns action objects, resolving the inner
 * action generator once from the handle container. The constructor that takes a container list
 * calls Initialize at once. The parameterless constructor leaves both fields unset, so Initialize
 * must run before any Generate call. Generate1 keeps only the first produced action, while
 * GenerateMultiple1 returns the whole list.
 */
using TorneTec.Hbc.Data;
using System;
using System.Collections;
using System.Collections.Generic;

using torneTec.EIF.Datahandler.Function;
using torneTec.EIF.Tools;

namespace torneTec.EIF.Datahandler.Opcode.Generators
{
    using torneTec.EIF.Container;

    public class ActionGenerator : GeneratorBase<IObjectBase> 
    {
        #region Elements
        private Access Access;
        private IGenerator<IObjectBase> iGenAction;
        #endregion

        #region Constructors
        public ActionGenerator()
        {
        }
        /// <summary>
        /// args[0] must be the handle container and args[1] the flags container; the casts throw
        /// InvalidCastException otherwise.
        /// </summary>
        public ActionGenerator(IList args)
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

            // A generator already registered in the handle container wins; only when that lookup
            // yields null is one obtained from the data aspect, which receives both containers.
            iGenAction = Handle.Get<IGenerator<IObjectBase>>(OpcodeDefines.torneTec_EIF_Opcode_Action) ??
                Access.DataAspect.GetGenerator<IObjectBase>(OpcodeDefines.torneTec_EIF_Opcode_Action, Handle, Flags);
            
        }

        public IObjectBase Generate1(IList args)
        {
            List<IObjectBase> returnList = OpcodeAction.Generate(
                //ParameterSet:
                args, 
                //Generators
                iGenAction);

            // An empty result maps to null; when there are several results, only the first is
            // returned.
            if (returnList.Count == 0)
                return null;

            return returnList[0];
        }

        public override IEnumerable<IObjectBase> GenerateMultiple1(int n, IList args)
        {
            return OpcodeAction.Generate(
                //ParameterSet	
                args, 
                //Generators	
                iGenAction);
        }
        #endregion
        #endregion

        public override string ToString()
        {
            return OpcodeDefines.torneTec_EIF_Datahandler_Opcode_Action;
        }

    }
}
