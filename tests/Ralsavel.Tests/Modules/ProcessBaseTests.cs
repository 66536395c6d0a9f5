using Prism.Events;
using Xunit;

namespace Ralsavel.Tests.Modules
{
    public class ProcessBaseTests
    {
        private readonly EventAggregator _EventAggregator = new EventAggregator();

        [Fact]
        public void StopFailsTheCurrentStepAndRefusesTheLaterSteps()
        {
            TestStep first = null, second = null;
            bool firstResult = true, secondResult = true;
            var process = new TestProcess(_EventAggregator, "Stopped", p =>
            {
                first = p.NewStep(null);
                second = p.NewStep(s => s.Done());
                firstResult = p.Run(first);
                secondResult = p.Run(second);
                return false;
            });

            process.StartCommand.Execute(null);
            WaitForStep(() => first);
            process.StopCommand.Execute(null);
            TestProcess.Wait(process.Done);

            Assert.False(firstResult);
            Assert.True(first.IsFinished);
            Assert.False(secondResult);
            Assert.False(second.IsStarted);
        }

        [Fact]
        public void SkipEndsOnlyTheCurrentStep()
        {
            TestStep first = null, second = null;
            bool firstResult = false, secondResult = false;
            var process = new TestProcess(_EventAggregator, "Skipped", p =>
            {
                first = p.NewStep(null);
                second = p.NewStep(s => { if (s.Ticks == 3) s.Done(); });
                firstResult = p.Run(first);
                secondResult = p.Run(second);
                return false;
            });

            process.StartCommand.Execute(null);
            WaitForStep(() => first);
            process.SkipCommand.Execute(null);
            TestProcess.Wait(process.Done);

            Assert.True(first.IsSkipRun);
            Assert.True(firstResult);
            Assert.True(secondResult);
            Assert.False(second.IsSkipped);
            Assert.Equal(3, second.Ticks);
        }

        [Fact]
        public void SubProcessStepObeysTheParentsStop()
        {
            TestStep childStep = null, laterStep = null;
            bool childResult = true;
            var child = new TestProcess(_EventAggregator, "Child", p =>
            {
                childStep = p.NewStep(null);
                laterStep = p.NewStep(s => s.Done());
                childResult = p.Run(childStep);
                p.Run(laterStep);
                return false;
            });
            var parent = new TestProcess(_EventAggregator, "Parent", p => p.RunSubProcess(child));

            parent.StartCommand.Execute(null);
            WaitForStep(() => childStep);
            parent.StopCommand.Execute(null);
            TestProcess.Wait(parent.Done);

            Assert.False(childResult);
            Assert.True(childStep.IsStopped);
            Assert.False(laterStep.IsStarted);
        }

        [Fact]
        public void WhileOneProcessOfTheGroupIsBusyTheOthersCannotStart()
        {
            TestStep step = null;
            var busy = new TestProcess(_EventAggregator, "Busy", p => p.Run(step = p.NewStep(null)));
            bool otherRan = false;
            var other = new TestProcess(_EventAggregator, "Other", p => otherRan = true);

            busy.StartCommand.Execute(null);
            WaitForStep(() => step);

            Assert.True(busy.IsBusy);
            Assert.False(other.StartCommand.CanExecute(null));
            other.StartCommand.Execute(null);
            Assert.False(other.Done.Wait(100));
            Assert.False(otherRan);

            busy.StopCommand.Execute(null);
            TestProcess.WaitUntil(() => other.StartCommand.CanExecute(null));
            other.StartAndWait();
            Assert.True(otherRan);
        }

        [Fact]
        public void SubProcessEndingDoesNotFreeTheGroupWhileItsParentRuns()
        {
            TestStep parentStep = null;
            var child = new TestProcess(_EventAggregator, "ShortChild", p => p.Run(p.NewStep(s => s.Done())));
            var parent = new TestProcess(_EventAggregator, "LongParent", p =>
            {
                p.RunSubProcess(child);
                return p.Run(parentStep = p.NewStep(null));
            });
            var other = new TestProcess(_EventAggregator, "Waiting", p => true);

            parent.StartCommand.Execute(null);
            WaitForStep(() => parentStep);

            Assert.False(child.IsBusy);
            Assert.False(other.StartCommand.CanExecute(null));

            parent.StopCommand.Execute(null);
            TestProcess.WaitUntil(() => other.StartCommand.CanExecute(null));
        }

        /// <summary>
        /// Waits until the process thread has built the step and the step has ticked.
        /// </summary>
        private static void WaitForStep(System.Func<TestStep> step)
        {
            TestProcess.WaitUntil(() => step() != null);
            TestProcess.Wait(step().Ticked);
        }
    }
}
