/*
 * Cools the cryofocuser by holding the cryo valve open until the reading drops below the focusing
 * temperature plus 10. It then closes the valve and ends the step.
 */
namespace Ralsavel.Modules.E7032Process.Steps {
    using Belrador.Instruments.AutoSamplers.Rotary.Enums;
    using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
    using Ralsavel.Models;
    using Ralsavel.Modules.E7032Process.Parameters;

    internal sealed class S02_CoolCryofocuser : E7032StepBase
    {
        public S02_CoolCryofocuser(CoreBase core, E7032Parameters parameters)
            : base(core, parameters, "2")
        {
        }

        protected override bool Finish()
        {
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
            if (!SetStreamValveAndGetSuccess(E7032Positions.Position15)) return;

            // E7032Process adds this step only when the method uses the cryofocuser; if this flag
            // is false anyway, the step ends at once.
            if (Parameters.Method.IsUseCryofocuser)
            {
                // With a focusing temperature of -50, the valve stays open at a reading of -40 and
                // closes at -40.5.
                if (TemperatureZones.Cryofocuser.Value >= Parameters.Method.FocusingTemperature + 10.0)
                {
                    SetStatusByTemperature("Cooling Cryofocuser",
                        TemperatureZones.Cryofocuser.Value,
                        Parameters.Method.FocusingTemperature);
                    Valves.CryoValve = true;

                    return;
                }
                Valves.CryoValve = false;
            }

            StopTimer();
        }
    }
}
