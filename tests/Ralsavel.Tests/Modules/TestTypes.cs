using Belrador.Common.Modules.Process;
using Belrador.Common.Modules.Timers;
using Prism.Events;
using System;
using System.Threading;

namespace Ralsavel.Tests.Modules
{
    /// <summary>
    /// A step whose tick runs the given action; it records what ran.
    /// </summary>
    internal sealed class TestStep : TimerBase
    {
        private readonly Action<TestStep> _OnTick;

        public TestStep(IProcessStatusPublisher publisher, Action<TestStep> onTick) : base(publisher, 10)
        {
            _OnTick = onTick;
            UniqueId = "T";
        }

        public bool IsFinished { get; private set; }

        /// <summary>
        /// Set once the step has ticked; tests wait on it before commanding the process.
        /// </summary>
        public ManualResetEventSlim Ticked { get; } = new ManualResetEventSlim();

        public void Done() => StopTimer();

        protected override bool Finish()
        {
            IsFinished = true;
            return base.Finish();
        }

        protected override void Tick()
        {
            Ticked.Set();
            _OnTick?.Invoke(this);
        }
    }

    /// <summary>
    /// A process whose run is the given body; it exposes the protected step calls.
    /// </summary>
    internal sealed class TestProcess : ProcessBase
    {
        private readonly Func<TestProcess, bool> _Body;

        public TestProcess(IEventAggregator eventAggregator, string name, Func<TestProcess, bool> body) : base(eventAggregator, name, "Group")
        {
            _Body = body;
            Completed += (s, e) => Done.Set();
        }

        public ManualResetEventSlim Done { get; } = new ManualResetEventSlim();

        public TestStep NewStep(Action<TestStep> onTick) => new TestStep(ProcessStatusPublisher, onTick);

        public bool Run(TimerBase step) => PerformWork(step);

        public bool RunSubProcess(ProcessBase process) => StartSubProcess(process, null);

        /// <summary>
        /// Starts through the Start command and waits until the run has completed.
        /// </summary>
        public void StartAndWait()
        {
            StartCommand.Execute(null);
            Wait(Done);
        }

        public static void Wait(ManualResetEventSlim handle)
        {
            if (!handle.Wait(5000)) throw new TimeoutException();
        }

        /// <summary>
        /// Polls until the condition holds; throws after five seconds.
        /// </summary>
        public static void WaitUntil(Func<bool> condition)
        {
            var deadline = DateTime.Now.AddSeconds(5);
            while (!condition())
            {
                if (DateTime.Now > deadline) throw new TimeoutException();
                Thread.Sleep(5);
            }
        }

        protected override bool PerformProcess(object arg) => _Body(this);
    }
}
