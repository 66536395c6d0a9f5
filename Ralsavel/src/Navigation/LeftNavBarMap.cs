/*
 * Builds the left navigation bar for four top-bar sections: the constructor calls one
 * Add…LeftNavGroup method per section. Each method gets a factory for its top-bar button, creates
 * items with it and registers them with AddMapItem. Commands come from processes and view models
 * looked up by type through GetProcess and GetViewModel, so those maps must already hold each
 * requested type. Grouped entries are containers that get their children through AddChildren
 * before being registered. The Create…Navigation helpers register a view navigation entry directly
 * and return its sub-commands, which the caller places under a FILE container.
 */
using Ralsavel.Infrastructure.Enums;
using Ralsavel.Modules.BakeOut;
using Ralsavel.Modules.Configuration;
using Ralsavel.Modules.Diagnostics;
using Ralsavel.Modules.IdleSetpoints.Process;
using Ralsavel.Modules.Method;
using Ralsavel.Modules.Override;
using Ralsavel.Modules.Pressurize;
using Ralsavel.Modules.Sequence;
using Ralsavel.Modules.Sequence.Process;
using Ralsavel.Modules.Temperatures;
using Ralsavel.Modules.TwoWayValveCalibration;
using Ralsavel.Modules.UnicardCalibration;
using Ralsavel.Modules.Backflush;
using Belrador.Common.Modules.Navigation.LeftNavBar.Factory.Parameters;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Map;
using Belrador.Common.Modules.Navigation.Utils;
using System.Collections.Generic;
using Belrador.MVVM.Modules.FileCommands;

namespace Ralsavel.Navigation
{
    internal sealed class LeftNavBarMap : LeftNavBarMapBase<ProcessTypes, Views>
    {
        /// <summary>
        /// The top bar passed to the base is the shared TopNavBarMap.Instance rather than an
        /// argument, and the generic arguments bind the map to this app's ProcessTypes and Views
        /// enums.
        /// </summary>
        internal LeftNavBarMap(ProcessMap processMap, ViewModelMap viewModelMap, Belrador.MVVM.Commands.BelradorCommand clearErrorCommand)
            : base(processMap, viewModelMap, TopNavBarMap.Instance)
        {
            // The groups are added in this fixed order, so the map receives the Sequence items
            // first, then View, Method and Settings; only the View group needs clearErrorCommand.
            AddSequenceLeftNavGroup();
            AddViewLeftNavGroup(clearErrorCommand);
            AddMethodLeftNavGroup();
            AddSettingsLeftNavGroup();
        }

        private void AddMethodLeftNavGroup()
        {
            // Every item made through this factory is attached to the Method top-bar button.
            var factory = GetNewTopNavChildSectionFactory(Belrador.Common.Modules.Navigation.TopNavBar.Enums.TopNavButtonType.Method);

            // A fresh id from the shared pool groups the navigation entries of this section.
            var methodGroupId = GlobalGuidPool.Instance.GetNextUniqueGuid();
            // MethodViewModel is passed below where IFileCommands is expected, so its Load and
            // Save commands become the children of FILE.
            var methodViewModel = GetViewModel<MethodViewModel>();
            var fileMethodItem = factory.CreateItemContainer("FILE");
            var methodItems = new List<ILeftNavBarItemParameters>();
            methodItems.AddRange(CreateMethodMethodNavigation(factory, methodGroupId, methodViewModel));
            // Children are attached before the container is registered, so the FILE container is
            // complete when AddMapItem receives it.
            fileMethodItem.AddChildren(methodItems);
            AddMapItem(fileMethodItem);
        }

        private void AddSequenceLeftNavGroup()
        {
            var factory = GetNewTopNavChildSectionFactory(Belrador.Common.Modules.Navigation.TopNavBar.Enums.TopNavButtonType.Sequence);

            var sequenceGroupId = GlobalGuidPool.Instance.GetNextUniqueGuid();
            // RUN is bound to the sequence process's StartCommand, not to a view-model command,
            // and is registered ahead of the FILE container.
            AddMapItem(factory.CreateSingleLineCommand(GetProcess<SequenceProcess>().StartCommand, "RUN"));

            var fileSequenceItem = factory.CreateItemContainer("FILE");

            var sequenceViewModel = GetViewModel<SequenceViewModel>();
            // Both export entries use the same ExportCommand; only the trailing argument, "pdf" or
            // "xls", tells them apart.
            var sequenceItems = new List<ILeftNavBarItemParameters>
            {
                factory.CreateSubCommand(sequenceViewModel.NewCommand, "New Sequence"),
                factory.CreateSubCommand(sequenceViewModel.LoadCommand, "Load Sequence"),
                factory.CreateSubCommand(sequenceViewModel.SaveCommand, "Save Sequence"),
                factory.CreateSubCommandSeparator(),
                factory.CreateSubCommand(sequenceViewModel.ExportCommand, "Export as PDF","pdf"),
                factory.CreateSubCommand(sequenceViewModel.ExportCommand, "Export as XLS", "xls")
            };
            fileSequenceItem.AddChildren(sequenceItems);
            AddMapItem(fileSequenceItem);

            // These four single-line edit commands are registered between the FILE and ADVANCED
            // containers, in the order written here.
            AddMapItem(factory.CreateSingleLineCommand(sequenceViewModel.CutCommand, "CUT"));
            AddMapItem(factory.CreateSingleLineCommand(sequenceViewModel.CopyCommand, "COPY"));
            AddMapItem(factory.CreateSingleLineCommand(sequenceViewModel.PasteCommand, "PASTE"));
            AddMapItem(factory.CreateSingleLineCommand(sequenceViewModel.FillAndIncrementCommand, "FILL & INC"));

            var advancedSequenceItem = factory.CreateItemContainer("ADVANCED");

            // A separator splits the row edits (Append, Insert, Delete) from the Blank, Queue and
            // Repeat commands.
            var advancedSequenceItems = new List<ILeftNavBarItemParameters>
            {
                factory.CreateSubCommand(sequenceViewModel.AppendCommand, "Append"),
                factory.CreateSubCommand(sequenceViewModel.InsertCommand, "Insert"),
                factory.CreateSubCommand(sequenceViewModel.DeleteCommand, "Delete"),
                factory.CreateSubCommandSeparator(),
                factory.CreateSubCommand(sequenceViewModel.AdvanceBlankCommand, "Blank"),
                factory.CreateSubCommand(sequenceViewModel.AdvanceQueCommand, "Queue"),
                factory.CreateSubCommand(sequenceViewModel.AdvanceRepeatCommand, "Repeat")
            };

            advancedSequenceItem.AddChildren(advancedSequenceItems);
            AddMapItem(advancedSequenceItem);
        }

        private void AddSettingsLeftNavGroup()
        {
            var factory = GetNewTopNavChildSectionFactory(Belrador.Common.Modules.Navigation.TopNavBar.Enums.TopNavButtonType.Settings);

            var settingsGroupId = GlobalGuidPool.Instance.GetNextUniqueGuid();

            var fileSettingsItem = factory.CreateItemContainer("FILE");

            var configurationViewModel = GetViewModel<ConfigurationViewModel>();
            // The override view model is taken from OverrideSettings.Current, not from the
            // view-model map like the other four.
            var overrideViewModel = OverrideSettings.Current;
            var calibrationViewModel = GetViewModel<UnicardCalibrationViewModel>();
            var temperaturesViewModel = GetViewModel<TemperaturesViewModel>();
            // Only the nested RotaryValveCalibrationViewModel is kept, and its SaveDefaultCommand
            // feeds the ROTARY CAL entry.
            var twoWayValveCalibrationViewModel = GetViewModel<TwoWayValveCalibrationViewModel>().RotaryValveCalibrationViewModel;

            // Each helper registers its navigation entry at once and returns its save command. The
            // navigation entries and the FILE children therefore follow the order of these calls,
            // and all of them share settingsGroupId.
            var settingsItems = new List<ILeftNavBarItemParameters>();
            settingsItems.AddRange(CreateSettingsConfigurationNavigation(factory, settingsGroupId, configurationViewModel.SaveDefaultCommand));
            settingsItems.AddRange(CreateSettingsOverrideNavigation(factory, settingsGroupId, overrideViewModel.SaveDefaultCommand));
            settingsItems.AddRange(CreateSettingsUnicardCalibrationNavigation(factory, settingsGroupId, calibrationViewModel.SaveUnicardCalibrationCommand));
            settingsItems.AddRange(CreateSettingsTemperaturesNavigation(factory, settingsGroupId, temperaturesViewModel.SaveDefaultCommand));
            settingsItems.AddRange(CreateTwoWayValveCalibrationNavigation(factory, settingsGroupId, twoWayValveCalibrationViewModel.SaveDefaultCommand));
            fileSettingsItem.AddChildren(settingsItems);
            AddMapItem(fileSettingsItem);
        }

        private void AddViewLeftNavGroup(Belrador.MVVM.Commands.BelradorCommand clearErrorCommand)
        {
            var factory = GetNewTopNavChildSectionFactory(Belrador.Common.Modules.Navigation.TopNavBar.Enums.TopNavButtonType.View);

            var viewToggleGroupId = GlobalGuidPool.Instance.GetNextUniqueGuid();
            // commandGroupId is shared by the Pressurize, Backflush and Diagnostics toggles,
            // linking them as one group.
            var commandGroupId = GlobalGuidPool.Instance.GetNextUniqueGuid();

            // A view toggle pairs a Views value with the view model's own ViewToggleCommand.
            AddMapItem(factory.CreateViewToggleCommand(Views.Pressurize, "PRESSURIZE", GetViewModel<PressurizeViewModel>().ViewToggleCommand, commandGroupId));
            AddMapItem(factory.CreateViewToggleCommand(Views.Backflush, "BACKFLUSH", GetViewModel<BackflushViewModel>().ViewToggleCommand, commandGroupId));
           
            var commandsItem = factory.CreateItemContainer("COMMANDS");

            var idleSetpointsProcess = GetProcess<IdleSetpointsProcess>();
            var bakeoutProcess = GetProcess<BakeOutProcess>();
            var sequenceProcess = GetProcess<SequenceProcess>();

            // The idle and bake-out entries start processes; Clear Error uses the command handed
            // in through the constructor.
            var items = new List<ILeftNavBarItemParameters>
            {
                factory.CreateSubCommand(idleSetpointsProcess.StartCommand, "Set to Idle State"),
                factory.CreateSubCommand(bakeoutProcess.StartCommand, "Bake Out"),
                factory.CreateSubCommandSeparator(),
                factory.CreateSubCommand(clearErrorCommand, "Clear Error")
            };

            commandsItem.AddChildren(items);
            AddMapItem(commandsItem);
            // SKIP and the first STOP act on the sequence process.
            AddMapItem(factory.CreateSingleLineCommand(sequenceProcess.SkipCommand, "SKIP"));

            AddMapItem(factory.CreateSingleLineCommand(sequenceProcess.StopCommand, "STOP"));
            // This second STOP targets the bake-out process, and its multi-line form adds BAKE OUT
            // text so it can be told apart from the sequence STOP.
            AddMapItem(factory.CreateMultiLineCommand(bakeoutProcess.StopCommand, "STOP", "BAKE OUT", null, true));
            AddMapItem(factory.CreateViewToggleCommand(Views.Diagnostics, "DIAGNOSTICS", GetViewModel<DiagnosticsViewModel>().ViewToggleCommand, commandGroupId));
        }

        /// <summary>
        /// Registers a METHODS entry for the Method view and returns Load and Save sub-commands
        /// without registering them; the caller adds them to FILE. Like CONFIGURATION, this entry
        /// passes the extra arguments false, null and true to CreateNavigation.
        /// </summary>
        private IEnumerable<ILeftNavBarItemParameters> CreateMethodMethodNavigation(LeftNavNavigationSectionFactory<Views> parentFactory, System.Guid groupId, IFileCommands commands)
        {
            var navigation = parentFactory.CreateNavigation(Views.Method, groupId, "METHODS", false, null, true);
            AddMapItem(navigation);

            // The child factory is keyed by the new entry's UniqueId, so the sub-commands it makes
            // belong to that entry.
            var factory = GetNewLeftNavChildSectionFactory(navigation.UniqueId);
            var items = new List<ILeftNavBarItemParameters>
            {
                factory.CreateSubCommand(commands.LoadCommand, "Load Method"),
                factory.CreateSubCommand(commands.SaveCommand, "Save Method")
            };
            return items;
        }

        /// <summary>
        /// Same pattern as the method helper, using the three-argument CreateNavigation for the
        /// Temperatures view; it returns one save sub-command.
        /// </summary>
        private IEnumerable<ILeftNavBarItemParameters> CreateSettingsTemperaturesNavigation(LeftNavNavigationSectionFactory<Views> parentFactory, System.Guid groupId, System.Windows.Input.ICommand saveDefaultCommand)
        {
            var navigation = parentFactory.CreateNavigation(Views.Temperatures, groupId, "TEMPERATURES");
            AddMapItem(navigation);

            var factory = GetNewLeftNavChildSectionFactory(navigation.UniqueId);
            var items = new List<ILeftNavBarItemParameters>
            {
                factory.CreateSubCommand(saveDefaultCommand, "Save Temperatures")            
            };
            return items;
        }

        /// <summary>
        /// Builds the ROTARY CAL entry for the TwoWayRotaryValveCalibration view, returning its
        /// save sub-command for the caller's FILE container.
        /// </summary>
        private IEnumerable<ILeftNavBarItemParameters> CreateTwoWayValveCalibrationNavigation(LeftNavNavigationSectionFactory<Views> parentFactory, System.Guid groupId, System.Windows.Input.ICommand saveDefaultCommand)
        {
            var navigation = parentFactory.CreateNavigation(Views.TwoWayRotaryValveCalibration, groupId, "ROTARY CAL");
            AddMapItem(navigation);

            var factory = GetNewLeftNavChildSectionFactory(navigation.UniqueId);
            var items = new List<ILeftNavBarItemParameters>
            {
                factory.CreateSubCommand(saveDefaultCommand, "Save Rotary Valve Calibration")            
            };
            return items;
        }

        /// <summary>
        /// The CONFIGURATION entry passes the same extra arguments as METHODS, unlike the other
        /// settings entries.
        /// </summary>
        private IEnumerable<ILeftNavBarItemParameters> CreateSettingsConfigurationNavigation(LeftNavNavigationSectionFactory<Views> parentFactory, System.Guid groupId, System.Windows.Input.ICommand saveDefaultCommand)
        {
            var navigation = parentFactory.CreateNavigation(Views.Configuration, groupId, "CONFIGURATION", false, null, true);
            AddMapItem(navigation);

            var factory = GetNewLeftNavChildSectionFactory(navigation.UniqueId);
            var items = new List<ILeftNavBarItemParameters>
            {
                factory.CreateSubCommand(saveDefaultCommand, "Save Configuration")            
            };
            return items;
        }

        /// <summary>
        /// Builds the OVERRIDE entry and returns a single Save Override sub-command.
        /// </summary>
        private IEnumerable<ILeftNavBarItemParameters> CreateSettingsOverrideNavigation(LeftNavNavigationSectionFactory<Views> parentFactory, System.Guid groupId, System.Windows.Input.ICommand saveDefaultCommand)
        {
            var navigation = parentFactory.CreateNavigation(Views.Override, groupId, "OVERRIDE");
            AddMapItem(navigation);

            var factory = GetNewLeftNavChildSectionFactory(navigation.UniqueId);
            var items = new List<ILeftNavBarItemParameters>
            {
                factory.CreateSubCommand(saveDefaultCommand, "Save Override")            
            };
            return items;
        }

        /// <summary>
        /// Here the save command is the calibration view model's SaveUnicardCalibrationCommand, not
        /// a SaveDefaultCommand.
        /// </summary>
        private IEnumerable<ILeftNavBarItemParameters> CreateSettingsUnicardCalibrationNavigation(LeftNavNavigationSectionFactory<Views> parentFactory, System.Guid groupId, System.Windows.Input.ICommand saveCommand)
        {
            var navigation = parentFactory.CreateNavigation(Views.UnicardCalibration, groupId, "CALIBRATION");
            AddMapItem(navigation);

            var factory = GetNewLeftNavChildSectionFactory(navigation.UniqueId);
            var items = new List<ILeftNavBarItemParameters>
            {
                factory.CreateSubCommand(saveCommand, "Save Calibration")            
            };
            return items;
        }
    }
}
