/*
 * With the cryofocuser in use, this step starts the GC and holds the inject gas valve open for the
 * injection duration. Without the cryofocuser, it ends as soon as both valves are set.
 */
namespace Ralsavel.Modules.E7032Process.Steps {
    using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
    using Ralsavel.Models;
    using Ralsavel.Modules.E7032Process.Parameters;

    internal sealed class S07_Inject : E7032StepBase
    {
        public S07_Inject(CoreBase core, E7032Parameters parameters)
            : base(core, parameters, "7")
        {
        }

        protected override bool Finish()
        {
            // Finish stops the GC and turns off every valve.
            GCController.StopGC();
            Valves.TurnOffAllValves();

            return base.Finish();
        }

        protected override bool Start()
        {
            ResetValveCounters();
            return base.Start();
        }

        protected override void Tick()
        {
            if (!SetLoopValveAndGetSuccess(Instrument7032D.LoopValvePositions.Position1)) return;
            if (!SetStreamValveAndGetSuccess(Parameters.N2FlushPosition)) return;
            if (Parameters.Method.IsUseCryofocuser)
            {
                if (Elapsed.TotalMinutes < Parameters.Method.InjectionDuration)
                {
                    StartGC();
                    Valves.InjectGasValve = true;
                    SetStatus($"Injecting from Focuser {Elapsed.TotalMinutes:N2} ({Parameters.Method.InjectionDuration:N2})");

                    return;
                }

                // The inject valve closes on the tick where the duration has passed, just before
                // the timer stops.
                Valves.InjectGasValve = false;
            }
            
            StopTimer();
        }
    }
}
