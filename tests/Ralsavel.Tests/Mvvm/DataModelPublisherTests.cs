using Prism.Events;
using System.Collections.Generic;
using Xunit;

namespace Ralsavel.Tests.Mvvm
{
    public class DataModelPublisherTests
    {
        [Fact]
        public void SubscriberFollowsThePublishedModelAndItsChanges()
        {
            var aggregator = new EventAggregator();
            var model = new LevelModel { Level = 2 };
            var publisher = new LevelPub(aggregator);
            var subscriber = new LevelSub(aggregator);
            var rebroadcast = new List<string>();
            publisher.PropertyChanged += (s, e) => rebroadcast.Add(e.PropertyName);
            var changed = new List<string>();
            subscriber.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            publisher.StartPublishing(model);
            Assert.Equal(2, subscriber.Level);

            model.Level = 5;
            Assert.Equal(5, subscriber.Level);
            Assert.Equal(new[] { "Level" }, rebroadcast);
            Assert.Contains("Level", changed);
            Assert.Equal(5, subscriber.ShallowCloneOfUnderLyingModel().Level);
        }

        [Fact]
        public void StopPublishingLeavesSubscribersOnTheLastModel()
        {
            var aggregator = new EventAggregator();
            var model = new LevelModel { Level = 2 };
            var publisher = new LevelPub(aggregator);
            var subscriber = new LevelSub(aggregator);
            publisher.StartPublishing(model);
            publisher.StopPublishing();
            int received = subscriber.Received;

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
            subscriber.Subscribe();

            publisher.StartPublishing(new LevelModel());
            int perPublish = subscriber.Received;
            Assert.Equal(2, perPublish); // one per property: Level and Name

            subscriber.Dispose();
            publisher.RepublishAll();
            Assert.Equal(perPublish, subscriber.Received);
        }
    }
}
