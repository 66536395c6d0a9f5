/*
 * Checks that a step which throws in its tick, or never stops before its timeout, returns false
 * from DoWork, runs Finish, is marked errored, and publishes text naming the cause.
 */
using Belrador.Common.Modules.ApplicationStatus.Publishers;
using System;
using Xunit;

namespace Ralsavel.Tests.Modules
{
    public class TimerBaseTests
    {
        [Theory]
        [InlineData(false, "broken")]
        [InlineData(true, "timed out")]
        public void StepThatThrowsOrTimesOutFailsAndPublishesItsError(bool timesOut, string expectedError)
        {
            // The publisher is built with a null aggregator; the test reads its Error directly.
            var publisher = new ProcessStatusPublisher(null, "P", "G");
            // In the timeout case the tick does nothing and never calls Done, so only the timeout
            // of 0.001 minutes (60 ms) ends the step.
            var step = new TestStep(publisher, s => { if (!timesOut) throw new InvalidOperationException("broken"); })
            {
                TimeOutMinutes = 0.001
            };

            Assert.False(step.DoWork());
            Assert.True(step.IsFinished);
            Assert.True(step.IsErrored);
            Assert.Contains(expectedError, publisher.Error);
        }
    }
}
