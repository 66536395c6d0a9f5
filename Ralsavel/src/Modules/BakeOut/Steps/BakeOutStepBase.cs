/*
 * Base for bake-out steps, typed on the bake-out parameters, that exposes their temperatures copy
 * as a shortcut for derived steps.
 */
using Ralsavel.Infrastructure.Models.Steps.Base;
using Ralsavel.Models;
using Ralsavel.Modules.BakeOut.Parameters;
using Ralsavel.Modules.Temperatures;

namespace Ralsavel.Modules.BakeOut.Steps
{
    internal abstract class BakeOutStepBase : StepBase<BakeOutParameters>
    {
        internal BakeOutStepBase(CoreBase core, BakeOutParameters parameters, string name) : base(core, parameters, name)
        {
        }

        protected TemperaturesModel TemperaturesModel => Parameters.TemperaturesModel;
    }
}
