/*
 * Builds and registers the view model for each view, in an order set by their dependencies. The
 * configuration and sequence view models are reused from core, and the override entry is the
 * OverrideSettings singleton. The rest are created here, some loading their default file before
 * they are registered. Diagnostics, pressurize and backflush are created before the display view
 * model, which takes all three.
 */
using Belrador.Common.Modules.Navigation.Maps;
using Ralsavel.Infrastructure.Enums;
using Ralsavel.Models;
using Ralsavel.Models.Instruments;
using Ralsavel.Modules.Backflush;
using Ralsavel.Modules.Backflush.Process;
using Ralsavel.Modules.Diagnostics;
using Ralsavel.Modules.Display;
using Ralsavel.Modules.Method;
using Ralsavel.Modules.Override;
using Ralsavel.Modules.Pressurize;
using Ralsavel.Modules.Pressurize.Process;
using Ralsavel.Modules.Temperatures;
using Ralsavel.Modules.TwoWayValveCalibration;
using Ralsavel.Modules.UnicardCalibration;
using Prism.Events;

namespace Ralsavel.Navigation
{
    internal sealed class ViewModelMap : ViewModelMapBase<Views>
    {
        /// <summary>
        /// Pressurize and backflush view models take their process from the builder's process map,
        /// so it must be built first.
        /// </summary>
        internal ViewModelMap(IEventAggregator eventAggregator, Instrument instrument, Core core, ProcessMap processMap)
        {
            // These three entries reuse existing instances instead of creating new ones.
            AddMapItem(Views.Configuration, core.ConfigurationViewModel);
            AddMapItem(Views.Override, OverrideSettings.Current);
            AddMapItem(Views.Sequence, core.SequenceViewModel);

            // Each consumer gets its own shallow clone of the configuration model; four separate
            // clones are made in this constructor.
            var methodViewModel = new MethodViewModel(core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel());
            // The default file is loaded before registration, so the view model is filled before
            // its view first appears.
            methodViewModel.LoadDefaultFile();
            AddMapItem(Views.Method, methodViewModel);

            var temperaturesViewModel = new TemperaturesViewModel(eventAggregator);
            temperaturesViewModel.LoadDefaultFile();
            AddMapItem(Views.Temperatures, temperaturesViewModel);

            // The same diagnostics instance is both registered here and passed to the display view
            // model below.
            var diagnosticsViewModel = new DiagnosticsViewModel(eventAggregator, instrument);
            AddMapItem(Views.Diagnostics, diagnosticsViewModel);

            // Both process lookups need the ProcessMap to be fully built.
            var pressurizeViewModel = new PressurizeViewModel(eventAggregator, processMap.GetProcess<PressurizeProcess>());
            AddMapItem(Views.Pressurize, pressurizeViewModel);

            var backflushViewModel = new BackflushViewModel(eventAggregator, processMap.GetProcess<BackflushProcess>(), core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel());
            AddMapItem(Views.Backflush, backflushViewModel);

            // This must follow the three view models it takes, or it could not be built.
            var displayViewModel = new TabDisplayViewModel(eventAggregator, core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(), diagnosticsViewModel, pressurizeViewModel, backflushViewModel);
            AddMapItem(Views.Display, displayViewModel);

            // The calibration view model reads the cryofocuser flag once from its clone when it is
            // constructed.
            var unicardCalibrationViewModel = new UnicardCalibrationViewModel(eventAggregator, instrument, core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel());
            AddMapItem(Views.UnicardCalibration, unicardCalibrationViewModel);

            // Unlike the others, this view model is given core itself rather than a configuration
            // clone.
            var twoWayValveCalibrationViewModel = new TwoWayValveCalibrationViewModel(eventAggregator, core);
            AddMapItem(Views.TwoWayRotaryValveCalibration, twoWayValveCalibrationViewModel);
        }
    }
}
