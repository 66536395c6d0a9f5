/*
 * Checks that processes in the same group exclude one another, using TestProcess instances that
 * all pass the group name "Group". Each test starts one process, waits with WaitForStep until it
 * is inside a step, checks that another process cannot start, and then stops the first one to free
 * the group.
 */
using Prism.Events;
using Xunit;

namespace Ralsavel.Tests.Modules
{
    public class ProcessBaseTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own aggregator.
        /// </summary>
        private readonly EventAggregator _EventAggregator = new EventAggregator();

        [Fact]
        public void WhileOneProcessOfTheGroupIsBusyTheOthersCannotStart()
        {
            TestStep step = null;
            // The step is built with no tick action, so it never finishes by itself and keeps the
            // process busy until StopCommand.
            var busy = new TestProcess(_EventAggregator, "Busy", p => p.Run(step = p.NewStep(null)));
            bool otherRan = false;
            var other = new TestProcess(_EventAggregator, "Other", p => otherRan = true);

            busy.StartCommand.Execute(null);
            WaitForStep(() => step);

            Assert.True(busy.IsBusy);
            Assert.False(other.StartCommand.CanExecute(null));
            // Executing a command that cannot execute does not run the body, so Done is still
            // unset after 100.
            other.StartCommand.Execute(null);
            Assert.False(other.Done.Wait(100));
            Assert.False(otherRan);

            busy.StopCommand.Execute(null);
            // The group frees up only after the stopped process has wound down, so the test polls
            // before starting the other process.
            TestProcess.WaitUntil(() => other.StartCommand.CanExecute(null));
            other.StartAndWait();
            Assert.True(otherRan);
        }

        [Fact]
        public void SubProcessEndingDoesNotFreeTheGroupWhileItsParentRuns()
        {
            TestStep parentStep = null;
            // The child's step ends on its first tick, so the child finishes before the parent's
            // own step starts.
            var child = new TestProcess(_EventAggregator, "ShortChild", p => p.Run(p.NewStep(s => s.Done())));
            var parent = new TestProcess(_EventAggregator, "LongParent", p =>
            {
                p.RunSubProcess(child);
                return p.Run(parentStep = p.NewStep(null));
            });
            var other = new TestProcess(_EventAggregator, "Waiting", p => true);

            parent.StartCommand.Execute(null);
            WaitForStep(() => parentStep);

            // The child is no longer busy, but the group stays blocked as long as the parent runs.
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
            // The step is assigned on the process thread, so the test first polls until it exists
            // and then waits up to five seconds for its first tick.
            TestProcess.WaitUntil(() => step() != null);
            TestProcess.Wait(step().Ticked);
        }
    }
}
