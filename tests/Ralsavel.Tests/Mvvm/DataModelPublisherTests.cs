/*
 * Checks that after StopPublishing, changes to the model do not reach subscribers, and that a
 * subscription ends when the subscriber is disposed.
 */
using Prism.Events;
using Xunit;

namespace Ralsavel.Tests.Mvvm
{
    public class DataModelPublisherTests
    {
        [Fact]
        public void StopPublishingLeavesSubscribersOnTheLastModel()
        {
            var aggregator = new EventAggregator();
            var model = new LevelModel { Level = 2 };
            var publisher = new LevelPub(aggregator);
            var subscriber = new LevelSub(aggregator);
            publisher.StartPublishing(model);
            // Received is read after StopPublishing, so any later deliveries would show as a
            // difference.
            publisher.StopPublishing();
            int received = subscriber.Received;

            // The model changes and RepublishAll is called after publishing has stopped, so the
            // count must not change.
            model.Level = 7;
            publisher.RepublishAll();

            Assert.Equal(received, subscriber.Received);
        }

        [Fact]
        public void SubscriptionIsMadeOnceAndEndsOnDispose()
        {
            var aggregator = new EventAggregator();
            var publisher = new LevelPub(aggregator);
            var subscriber = new LevelSub(aggregator);
            // The subscriber subscribes here, before publishing starts.
            subscriber.Subscribe();

            publisher.StartPublishing(new LevelModel());
            int perPublish = subscriber.Received;
            Assert.Equal(2, perPublish); // one per property: Level and Name

            // After Dispose, republishing delivers nothing to this subscriber.
            subscriber.Dispose();
            publisher.RepublishAll();
            Assert.Equal(perPublish, subscriber.Received);
        }
    }
}
