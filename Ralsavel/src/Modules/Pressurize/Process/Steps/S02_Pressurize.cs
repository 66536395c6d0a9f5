/*
 * Pressurizes a canister to the method's TargetPsia as a small stage machine driven by Tick. First
 * the pressure stabilizes and the initial psia is recorded. Then the valve stays open until P1
 * reaches the target, and the pressure settles again. Short valve pulses follow until the
 * remaining offset is within the configured allowance, then a final settle runs. _StageStopwatch
 * times each stage and is restarted on every transition that needs a fresh wait. Every tick first
 * checks P1 against the configured maximum pressure.
 */
using Ralsavel.Models;
using Ralsavel.Modules.Pressurize.Process.Parameters;
using System.Diagnostics;

namespace Ralsavel.Modules.Pressurize.Process.Steps
{
    /// <summary>
    /// Represents a step in the internal process method
    /// </summary>
    sealed class S02_Pressurize : PressurizeStepBase
    {
        #region Constructors
        /// <summary>
        /// This is the length of each corrective valve pulse in AdjustingPressure, measured on
        /// _StageStopwatch.
        /// </summary>
        const double MOMENTARY_PRESSURIZATION_DURATION_SECS = 3d;

        readonly Stopwatch _StageStopwatch;

        /// <summary>
        /// Start resets this stage; only the stage methods below advance it.
        /// </summary>
        Stages _CurrentStage;

        /// <summary>
        ///  Default constructor for a step in the internal process method
        /// </summary>
        /// <param name="core">Instance of Core representing the instruments for this automation</param>
        /// <param name="parameters">Instance of PressurizeParameters that contains parameters to be used within this class</param>
        internal S02_Pressurize(Core core, PressurizeParameters parameters) : base(core, parameters, nameof(S02_Pressurize))
        {
            _StageStopwatch = new Stopwatch();
        }

        #endregion Constructors
        #region Methods

        /// <summary>
        /// Start resets the recorded flag so the first stabilization records InitialPsia, and
        /// starts the stage timer that StabilizePressure reads.
        /// </summary>
        protected override bool Start()
        {
            LEDs.IsPressurizingCanister = true;
            _IsInitialPsiaRecorded = false;
            _CurrentStage = Stages.StabilizingPressure;
            _StageStopwatch.Start();
            ClearStatus();
            return base.Start();
        }

        protected override bool Finish()
        {
            Valves.TurnOffAllValves();
            LEDs.IsPressurizingCanister = false;
            return base.Finish();
        }

        protected override void Tick()
        {
            // The overpressure check comes before the stage switch, so it overrides any stage: the
            // valve closes, an error is raised and the stage does not advance.
            if (PressureSensors.P1.Value >= Configuration.MaximumPressure)
            {
                Valves.PressurizeValve = false;
                SetStatus("Error. Pressure is greater than maximum pressure.");
                SetError($"Maximum pressure reached. {Configuration.MaximumPressure} psia.", true);
                return;
            }

            switch (_CurrentStage)
            {
                case Stages.StabilizingPressure: StabilizePressure(); break;
                case Stages.PressurizingCanister: PressurizeCanister(); break;
                case Stages.AdjustingPressure: AdjustPressure(); break;
                case Stages.FinalStabilizating: FinalStabilization(); break;
                case Stages.Complete:
                default:
                    Valves.PressurizeValve = false;
                    // Writing FinalPsia makes the view model recompute Psid as FinalPsia minus
                    // InitialPsia.
                    Parameters.Method.FinalPsia = PressureSensors.P1.Value;
                    StopTimer();
                    break;
            }
        }

        private void StabilizePressure()
        {
            if (_StageStopwatch.Elapsed.Seconds < STABILIZATION_DURATION_SECS)
            {
                SetStatusBySeconds("Stabilizing Pressure", _StageStopwatch.Elapsed.Seconds, STABILIZATION_DURATION_SECS);
                return;
            }

            // Only the first completed stabilization records the baseline, and it goes straight to
            // PressurizingCanister without restarting the stopwatch; PressurizeCanister restarts
            // it when the target is reached.
            if (_IsInitialPsiaRecorded == false)
            {
                RecordInitialPsia();
                _CurrentStage = Stages.PressurizingCanister;
                return;
            }


            SetStatus("Validating Pressure");
            // The offset is positive when pressure is still below target. For example, with target
            // 40, P1 38.5 and AllowedOffset 1, the offset of 1.5 sends the step to
            // AdjustingPressure; with P1 39.5, the offset of 0.5 leads to final stabilization.
            var psiaOffset = Parameters.Method.TargetPsia - PressureSensors.P1.Value;
            _StageStopwatch.Restart();

            if (psiaOffset > Parameters.Configuration.AllowedOffset)
            {
                _CurrentStage = Stages.AdjustingPressure;
            }
            else _CurrentStage = Stages.FinalStabilizating;
        }

        private void PressurizeCanister()
        {
            Valves.PressurizeValve = true;

            // The valve stays open across ticks until P1 reaches TargetPsia, then it closes and
            // the stopwatch restarts so the settle wait begins from zero.
            if (PressureSensors.P1.Value < Parameters.Method.TargetPsia)
            {
                SetStatus($"Pressurizing Canister {PressureSensors.P1.Value.ToString("N2")}({Parameters.Method.TargetPsia.ToString("N2")})");
            }
            else
            {
                Valves.PressurizeValve = false;
                _StageStopwatch.Restart();
                _CurrentStage = Stages.StabilizingPressure;
            }
        }

        private void AdjustPressure()
        {
            Valves.PressurizeValve = true;

            // After the pulse the step returns to StabilizingPressure, which re-validates the
            // offset, so pulses repeat until the pressure is within the allowed offset.
            if (_StageStopwatch.Elapsed.Seconds < MOMENTARY_PRESSURIZATION_DURATION_SECS)
            {
                SetStatus($"Adjusting Pressure {PressureSensors.P1.Value.ToString("N2")}({Parameters.Method.TargetPsia.ToString("N2")})");
            }
            else
            {
                Valves.PressurizeValve = false;
                _StageStopwatch.Restart();
                _CurrentStage = Stages.StabilizingPressure;
            }
        }

        private void FinalStabilization()
        {
            if (_StageStopwatch.Elapsed.Seconds < STABILIZATION_DURATION_SECS)
            {
                SetStatusBySeconds("Final Stabilization", _StageStopwatch.Elapsed.Seconds, STABILIZATION_DURATION_SECS);
                return;
            }
            _CurrentStage = Stages.Complete;
        }

        /// <summary>
        /// The value comes from P1 after the first stabilization, and it is the baseline for the
        /// Psid calculation in the view model.
        /// </summary>
        internal void RecordInitialPsia()
        {
            Parameters.Method.InitialPsia = PressureSensors.P1.Value;
            _IsInitialPsiaRecorded = true;
        }

        #endregion Methods
        #region Classes

        private enum Stages
        {
            StabilizingPressure,
            PressurizingCanister,
            AdjustingPressure,
            FinalStabilizating,
            Complete
        }

        #endregion Classes
    }
}
