/*
 * Checks BasicThreadCollection.KillAll against fake threads. Each fake registers itself on
 * construction, counts the Kill calls it gets, and either removes itself or refuses.
 */
using Xunit;

namespace FendaLin.Basic.Tests
{
    public class BasicThreadCollectionTests
    {
        private class FakeThread : IBasicThread
        {
            private readonly BasicThreadCollection _collection;
            private readonly bool _stops;
            public int Kills;

            public FakeThread(BasicThreadCollection collection, bool stops)
            {
                _collection = collection;
                _stops = stops;
                collection.AddBasicThread(this);
            }

            public IBasicThreadCollection BasicThreadCollection => _collection;
            public bool InKill => false;
            public bool IsAlive => true;

            /// <summary>
            /// A thread that stops removes itself from the collection before reporting success,
            /// which is the order KillAll relies on.
            /// </summary>
            public bool Kill()
            {
                Kills++;
                if (_stops)
                    _collection.RemoveBasicThread(this);
                return _stops;
            }
        }

        [Fact]
        public void KillAll_KillsEveryThreadThatRemovesItself()
        {
            var collection = new BasicThreadCollection();
            var threads = new[] { new FakeThread(collection, true), new FakeThread(collection, true), new FakeThread(collection, true) };

            Assert.True(collection.KillAll());
            Assert.Empty(collection);
            Assert.All(threads, t => Assert.Equal(1, t.Kills));
        }

        [Fact]
        public void KillAll_StopsAtAThreadThatRefuses()
        {
            var collection = new BasicThreadCollection();
            var first = new FakeThread(collection, true);
            var refusing = new FakeThread(collection, false);
            var last = new FakeThread(collection, true);

            // KillAll walks from the end: last is killed, then refusing stops the walk, so first
            // is never asked, and first and refusing remain for a count of 2.
            Assert.False(collection.KillAll());
            Assert.Equal(1, last.Kills);
            Assert.Equal(1, refusing.Kills);
            Assert.Equal(0, first.Kills);
            Assert.Equal(2, collection.Count);
        }
    }
}
