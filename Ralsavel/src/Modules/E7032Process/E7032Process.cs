/*
 * Runs one sequence item on the 7032 instrument as a chain of timed steps that all share one
 * E7032Parameters object built from the item's method. It checks the method name and
 * communication, builds the parameters and publishes the step list. It then runs the steps in a
 * fixed order through PerformWork. Optional steps are left out when the method or configuration
 * turns them off, and after the first failed step every later step is skipped. The returned flag
 * is true when the item was cancelled, and SequenceProcess uses it to stop the run.
 */
namespace Ralsavel.Modules.E7032Process {
    using System;
    using Belrador.Common.Globalization.Dictionaries;
    using Belrador.Common.Modules.Process;
    using Ralsavel.Infrastructure.Models.Steps;
    using Ralsavel.Models;
    using Ralsavel.Modules.E7032Process.Parameters;
    using Ralsavel.Modules.E7032Process.Steps;
    using Ralsavel.Modules.Method;
    using Ralsavel.Modules.Sequence;
    using Prism.Events;

    internal sealed class E7032Process : ProcessBase
    {
        private readonly Core _Core;

        internal E7032Process(IEventAggregator eventAggregator, Core core)
            : base(eventAggregator)
        {
            _Core = core;
        }

        /// <summary>
        /// A null or empty method name throws with the method validation message, which leaves
        /// PerformProcess before any step runs.
        /// </summary>
        private bool IsMethodValid(SequenceItem item)
        {
            if (!String.IsNullOrEmpty(item.MethodName))
            {
                return true;
            }
            else
            {
                throw new Exception(ErrorDictionary.GetErrorMessage(ErrorDictionary.Keys.Err_ValidatingMethod));
            }
        }

        protected override bool PerformProcess(object arg)
        {
            var isCancelled = false;

            SetStatus(String.Empty);
            SetError(String.Empty);

            // The argument must be a SequenceItem; any other type fails the cast with an
            // exception.
            var item = (SequenceItem)arg;

            if (!IsMethodValid(item))
                isCancelled = true;

            // Without communication no step can run, so the item is cancelled with an error.
            if (!_Core.IsTestMode && !_Core.IsCommunicating)
            {
                SetError(ErrorDictionary.GetErrorMessage(ErrorDictionary.Keys.err_7032_NotCommunicatingWith));
                return true;
            }

            // Loading the method can throw, and that happens before the step list is published.
            var sharedParameters = CreateParameters(item);

            PublishStepItems(E7032StepItemsFactory.Create(), 0);

            // Each step runs only while nothing has failed; a false result from PerformWork marks
            // the item cancelled, and every later step is skipped.
            if (!isCancelled)
                if (!PerformWork(new S01_WaitingForGCReady(_Core, sharedParameters)))
                    isCancelled = true;

            // Cooling runs only when the method asks for the cryofocuser and the configuration
            // also enables it.
            if (sharedParameters.Method.IsUseCryofocuser && sharedParameters.Configuration.IsCryofocuserEnabled)
            {
                if (!isCancelled)
                    if (!PerformWork(new S02_CoolCryofocuser(_Core, sharedParameters)))
                        isCancelled = true;
            }
            // A duration of zero or less leaves the step out; the same rule holds for the transfer
            // and flush steps below.
            if (sharedParameters.Method.IntStdFlushDuration > 0.0)
            {
                if (!isCancelled)
                if (!PerformWork(new S03_IntStdFlush(_Core, sharedParameters)))
                    isCancelled = true;
            }
            if (sharedParameters.Method.IntStdTransferDuration > 0.0)
            {
                if (!isCancelled)
                if (!PerformWork(new S04_IntStdTransfer(_Core, sharedParameters)))
                    isCancelled = true;
            }
            if (sharedParameters.Method.SampleFlushDuration > 0.0)
            {
                if (!isCancelled)
                if (!PerformWork(new S05_SampleFlush(_Core, sharedParameters)))
                    isCancelled = true;
            }
            if (sharedParameters.Method.SampleTransferDuration > 0.0)
            {
                if (!isCancelled)
                if (!PerformWork(new S06_SampleTransfer(_Core, sharedParameters)))
                    isCancelled = true;
            }
            // Injection and the inlet flush have no switch and always run unless an earlier step
            // failed.
            if (!isCancelled)
                if (!PerformWork(new S07_Inject(_Core, sharedParameters)))
                    isCancelled = true;
            if (!isCancelled)
                if (!PerformWork(new S08_InletFlush(_Core, sharedParameters)))
                    isCancelled = true;

            sharedParameters = null;

            CleanUp(isCancelled);

            return isCancelled;
        }

        private void CleanUp(bool isCancelled)
        {
            CleanUp();
        }

        /// <summary>
        /// Builds the shared parameters from the core's configuration and temperature models and
        /// from the method file named by the item. A load failure throws with the view model's file
        /// error message. The method model is read from the view model after loading, so the steps
        /// see the loaded method values.
        /// </summary>
        private E7032Parameters CreateParameters(SequenceItem item)
        {
            var configurationModel = _Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel();
            var temperaturesModel = _Core.Temperatures.ShallowCloneOfUnderLyingModel();
            var methodViewModel = new MethodViewModel(configurationModel);

            if (!methodViewModel.LoadFromPath(item.MethodName))
                throw new Exception(methodViewModel.FileErrorMessage);

            return new E7032Parameters(configurationModel, ProcessStatusPublisher, temperaturesModel, item)
            {
                Method = methodViewModel.ShallowCloneOfUnderLyingModel()
            };
        }
    }
}
