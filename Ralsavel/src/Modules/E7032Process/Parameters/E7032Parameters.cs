/*
 * Holds the values every 7032 step shares for one item: configuration, status publisher,
 * temperatures, the item itself and the N2 flush stream position.
 */
namespace Ralsavel.Modules.E7032Process.Parameters {
    using Belrador.Common.Modules.Process;
    using Belrador.Instruments.AutoSamplers.Rotary.Enums;
    using Ralsavel.Infrastructure.Models.Steps.Base;
    using Ralsavel.Modules.Configuration;
    using Ralsavel.Modules.Method;
    using Ralsavel.Modules.Sequence;
    using Ralsavel.Modules.Temperatures;

    internal sealed class E7032Parameters : ParametersBase<MethodModel>
    {
        internal E7032Parameters(IConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher, ITemperaturesModel temperatures, SequenceItem sequenceItem)
            : base(configuration, processStatusPublisher)
        {
            Temperatures = temperatures;
            SequenceItem = sequenceItem;

            // An item whose three-way valve state is true flushes through Position31; any other
            // state uses Position15.
            var valveState = E7032PositionsConverter.GetThreeWayValveState(SequenceItem.Position);
            N2FlushPosition = valveState == true ? E7032Positions.Position31 : E7032Positions.Position15;
        }

        internal ITemperaturesModel Temperatures { get; }
        internal SequenceItem SequenceItem { get; }
        internal E7032Positions N2FlushPosition { get; }
    }
}
