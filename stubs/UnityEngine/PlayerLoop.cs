// Stand-in for Unity's player loop and clock (Unity engine): a virtual clock, no real waiting, no threads.
// The start and the tests run it until nothing is pending. An exception thrown in a callback or in an
// async void method is written to the log as "exception: ...", as Unity's console shows it.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private static readonly SortedDictionary<(TimeSpan due, long order), Action> Pending =
            new SortedDictionary<(TimeSpan due, long order), Action>();

        private static readonly LoopContext Context = new LoopContext();
        private static long _order;

        /// <summary>Virtual time since the scene started.</summary>
        private static TimeSpan Now { get; set; }

        public static void Reset()
        {
            Pending.Clear();
            Now = TimeSpan.Zero;
            SynchronizationContext.SetSynchronizationContext(Context);
        }

        /// <summary>Runs the action once the virtual clock has gone on by delay.</summary>
        public static void Schedule(TimeSpan delay, Action action)
        {
            Pending.Add((Now + delay, _order++), action);
        }

        /// <summary>Runs every pending action, in time order, until nothing is pending.</summary>
        public static void RunUntilIdle() => RunUntil(TimeSpan.MaxValue);

        /// <summary>Runs the clock on by span, and what falls due in it.</summary>
        public static void RunFor(TimeSpan span)
        {
            RunUntil(Now + span);
            Now += span;
        }

        private static void RunUntil(TimeSpan end)
        {
            SynchronizationContext.SetSynchronizationContext(Context);
            while (Pending.Count > 0)
            {
                using var first = Pending.GetEnumerator();
                first.MoveNext();
                var (key, action) = (first.Current.Key, first.Current.Value);
                if (key.due > end) return;
                Pending.Remove(key);
                Now = key.due;
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.Log("exception: " + e.Message);
                }
            }
        }

        /// <summary>Continuations and async void exceptions come back on the player loop.</summary>
        private sealed class LoopContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Schedule(TimeSpan.Zero, () => d(state));

            public override void Send(SendOrPostCallback d, object state) => d(state);
        }
    }
}
