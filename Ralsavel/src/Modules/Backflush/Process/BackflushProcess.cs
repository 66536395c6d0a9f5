/*
 * Runs one backflush, using the screen's view model as its method. After validation it snapshots
 * the configuration into BackflushParameters and runs the tedlar bag step. It then runs front and
 * back flush steps position by position, rewriting Parameters.Position before each step. Once any
 * step fails, isCancelled stays true and every later step is skipped, though the loops still
 * finish. The run ends in CleanUp, which hands the instrument back to idle setpoints.
 */
using Belrador.Common.Modules.Process;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Ralsavel.Infrastructure.Constants;
using Ralsavel.Modules.Backflush.Process.Parameters;
using Ralsavel.Modules.Backflush.Process.Steps;
using Ralsavel.Models;
using Prism.Events;
using System;
using System.Linq;

namespace Ralsavel.Modules.Backflush.Process
{
    internal class BackflushProcess : ProcessBase
    {
        private readonly Core _Core;
        public BackflushProcess(IEventAggregator eventAggregator, Core core) : base(eventAggregator)
        {
            _Core = core;
        }

        /// <summary>
        /// Returns true when cancelled. A null argument returns true and an invalid method returns
        /// false, both before CleanUp, so neither restarts idle setpoints. A non-null argument that
        /// is not a BackflushViewModel throws on the cast.
        /// </summary>
        protected override bool PerformProcess(object arg)
        {
            bool isCancelled = false;

            var method = (BackflushViewModel)arg;
            if (method == null)
            {
                isCancelled = true;
                return isCancelled;
            }
            if (!IsMethodValid(method)) return false;

            var param = CreateParameters();
            param.Method = method;

            // Enum.GetValues orders members by underlying value, so the Take calls below pick the
            // lowest-valued matches.
            var allValves = Enum.GetValues(typeof(E7032Positions)).OfType<E7032Positions>();


            if (!isCancelled && !PerformWork(new S01_TedlarBagCheck(_Core, param))) isCancelled = true; 
            // Stamped after the tedlar bag step returns, so the time spent in that step is not
            // included.
            param.ProcessStartTime = DateTime.Now;
            // With both groups selected, the front and back of each inlet are flushed one after
            // the other. Each E7016 position other than Empty and Sample maps to its front
            // position with three-way state false. Positions up to Bag also map to their back
            // position with three-way state true.
            if (param.Method.IsBackflushFrontPositions && param.Method.IsBackflushBackPositions)
            {
                var backFlushPositions = Enum.GetValues(typeof(E7016Positions)).OfType<E7016Positions>().Take(14);
                foreach (var position in backFlushPositions)
                {
                    if (position.Equals(E7016Positions.Empty) || position.Equals(E7016Positions.Sample)) continue;
                    param.Position = E7032PositionsConverter.GetE7032PositionFromE7016PositionAndThreeWayValveState(position, false);
                    if (!isCancelled && !PerformWork(new S02_BackflushFront(_Core, param))) isCancelled = true;

                    if (position > E7016Positions.Bag) continue; //there is no valve 3 back position for valve 1 carousel.
                    param.Position = E7032PositionsConverter.GetE7032PositionFromE7016PositionAndThreeWayValveState(position, true);
                    if (!isCancelled && !PerformWork(new S03_BackflushBack(_Core, param))) isCancelled = true;
                }
            }
            else if (param.Method.IsBackflushFrontPositions)
            {
                // Relies on front member names of E7032Positions starting with "One", and back
                // ones with "Two" below.
                var backFlushPositions = allValves.Where(x => x.ToString().StartsWith("One")).Take(AppConstants.NUM_FRONT_STREAM_POSITIONS);
                foreach (var position in backFlushPositions)
                {
                    param.Position = position;
                    if (!isCancelled && !PerformWork(new S02_BackflushFront(_Core, param))) isCancelled = true;
                }
            }
            else if (param.Method.IsBackflushBackPositions)
            {
                var backFlushPositions = allValves.Where(x => x.ToString().StartsWith("Two")).Take(AppConstants.NUM_BACK_STREAM_POSITIONS);
                foreach (var position in  backFlushPositions)
                {
                    param.Position = position;
                    if (!isCancelled && !PerformWork(new S03_BackflushBack(_Core, param))) isCancelled = true;
                }
            }


            param = null;

            CleanUp(isCancelled);
            return isCancelled;
        }

        private bool IsMethodValid(BackflushViewModel method)
        {
            if(!method.IsBackflushBackPositions && !method.IsBackflushFrontPositions)
            {
                SetStatus("Method Invalid - Please select inlets to backflush");               
                return false;
            }
            // Reads the live configuration view model rather than the snapshot from
            // CreateParameters, and rejects only a value of exactly 0.
            if (_Core.ConfigurationViewModel.BackflushFlushTimePerPosition == 0)
            {
                SetStatus("Configuration Invalid - Flush time per position must be greater than 0");
                return false;
            }
            return true;
        }

        private void CleanUp(bool isCancelled)
        {
            _Core.IdleSetpoints();
            base.CleanUp();
        }
        /// <summary>
        /// The shallow clone fixes the configuration that the steps read for the whole run.
        /// </summary>
        private BackflushParameters CreateParameters()
        {
            var configuration = _Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel();
            return new BackflushParameters(configuration, ProcessStatusPublisher);
        }
    }
}
