using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    public class EventTests
    {
        [Fact]
        public void AnEventReachesItsListenersAndNotAfterRemoval()
        {
            var got = new List<string>();
            OnGameEvent listener = (sender, evt) => got.Add(evt._TAG + " from " + sender);
            GameEventDispatcher.addListener("TestEvent", listener);
            GameEventDispatcher.dispatcherEvent("a", new GameEvent("TestEvent"));
            GameEventDispatcher.dispatcherEvent("b", new GameEvent("OtherEvent"));
            GameEventDispatcher.removeListener("TestEvent", listener);
            GameEventDispatcher.dispatcherEvent("c", new GameEvent("TestEvent"));
            Assert.Equal(new[] { "TestEvent from a" }, got);
        }

        [Fact]
        public void AListenerRemovingItselfDuringDispatchLetsTheOthersRun()
        {
            int first = 0, second = 0;
            OnGameEvent a = null;
            a = (s, e) => { first++; GameEventDispatcher.removeListener("SelfRemove", a); };
            OnGameEvent b = (s, e) => second++;
            GameEventDispatcher.addListener("SelfRemove", a);
            GameEventDispatcher.addListener("SelfRemove", b);
            GameEventDispatcher.dispatcherEvent(null, new GameEvent("SelfRemove"));
            GameEventDispatcher.dispatcherEvent(null, new GameEvent("SelfRemove"));
            GameEventDispatcher.removeListener("SelfRemove", b);
            Assert.Equal(1, first);
            Assert.Equal(2, second);
        }

        [Fact]
        public void AListenerRemovingItselfAndDispatchingAnotherEventLetsTheOthersRun()
        {
            int first = 0, second = 0;
            OnGameEvent a = null;
            a = (s, e) => { first++; GameEventDispatcher.removeListener("Outer", a); GameEventDispatcher.dispatcherEvent(null, new GameEvent("Inner")); };
            OnGameEvent b = (s, e) => second++;
            GameEventDispatcher.addListener("Outer", a);
            GameEventDispatcher.addListener("Outer", b);
            GameEventDispatcher.dispatcherEvent(null, new GameEvent("Outer"));
            GameEventDispatcher.removeListener("Outer", b);
            Assert.Equal(1, first);
            Assert.Equal(1, second);
        }
    }
}
