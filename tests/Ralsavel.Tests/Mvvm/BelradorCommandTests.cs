/*
 * Checks BelradorCommand's Disable and Enable against its predicate, the thread Execute runs on,
 * and what Execute does after Dispose.
 */
using Belrador.MVVM.Commands;
using System.Threading;
using Xunit;

namespace Ralsavel.Tests.Mvvm
{
    public class BelradorCommandTests
    {
        [Fact]
        public void DisableAndEnableRaiseCanExecuteChangedAndOverrideThePredicate()
        {
            bool allowed = true;
            var command = new BelradorCommand(_ => { }, _ => allowed);
            int raised = 0;
            command.CanExecuteChanged += (s, e) => raised++;

            // Disable raises CanExecuteChanged once and makes CanExecute false even though the
            // predicate still allows it.
            command.Disable();
            Assert.Equal(1, raised);
            Assert.False(command.CanExecute(null));

            command.Enable();
            Assert.Equal(2, raised);
            Assert.True(command.CanExecute(null));

            // After Enable, the predicate decides again.
            allowed = false;
            Assert.False(command.CanExecute(null));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ExecuteRunsOnTheCallerThreadOnlyWhenAskedTo(bool runOnCallerThread)
        {
            int caller = Thread.CurrentThread.ManagedThreadId;
            int runner = 0;
            using (var done = new ManualResetEventSlim())
            {
                // The second argument chooses whether the action runs on the calling thread. When
                // it does not, the test waits on done before comparing thread ids.
                var command = new BelradorCommand(p => { runner = Thread.CurrentThread.ManagedThreadId; done.Set(); }, runOnCallerThread);

                command.Execute(null);

                Assert.True(done.Wait(5000));
                Assert.Equal(runOnCallerThread, runner == caller);
            }
        }

        [Fact]
        public void DisposedCommandDoesNothing()
        {
            int runs = 0;
            var command = new BelradorCommand(_ => runs++);
            // After Dispose, Execute does not run the action.
            command.Dispose();

            command.Execute(null);

            Assert.Equal(0, runs);
        }
    }
}
