/*
 * Drives StepStatusViewModel only through Prism events: one publish adds the 7032 step list and
 * three more change statuses, then the test reads the result back from StepItems.
 */
using Belrador.Common.Modules.StepStatus.Enums;
using Belrador.Common.Modules.StepStatus.Events;
using Prism.Events;
using Ralsavel.Common.Modules.StepStatus.ViewModels;
using Ralsavel.Infrastructure.Models.Steps;
using System.Linq;
using Xunit;

namespace Ralsavel.Tests.App
{
    public class StepStatusTests
    {
        [Fact]
        public void StepStatus_ListsThePublishedSteps_AndMarksTheStepWhoseIdMatchesAsText()
        {
            var eventAggregator = new EventAggregator();
            // The view model hears publishes made after it is built, so creating it before
            // publishing is required.
            var stepStatus = new StepStatusViewModel(eventAggregator);

            eventAggregator.GetEvent<StepItemsAddedEvent>().Publish(new StepItemsAddedEventArgs(E7032StepItemsFactory.Create()));
            // No status is passed here, and the second item ends up Running.
            eventAggregator.GetEvent<StepChangedEvent>().Publish(new StepChangedEventArgs("1"));
            eventAggregator.GetEvent<StepChangedEvent>().Publish(new StepChangedEventArgs("0", StepStatusTypes.Finished));
            // The id "02" is matched as text, so it finds no item and the third step keeps the
            // default status.
            eventAggregator.GetEvent<StepChangedEvent>().Publish(new StepChangedEventArgs("02", StepStatusTypes.Finished));

            Assert.Equal(9, stepStatus.StepItems.Count);
            Assert.Equal("Flushing Inlets", stepStatus.StepItems.Last().Name);
            Assert.Equal(StepStatusTypes.Finished, stepStatus.StepItems[0].Status);
            Assert.Equal(StepStatusTypes.Running, stepStatus.StepItems[1].Status);
            Assert.Equal(default(StepStatusTypes), stepStatus.StepItems[2].Status);
        }
    }
}
