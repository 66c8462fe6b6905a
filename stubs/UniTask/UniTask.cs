// Stand-in for Cysharp UniTask (not served by NuGet here): UniTask.Delay waits on the player loop's virtual clock.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public readonly struct UniTask
    {
        private readonly TimeSpan _delay;

        private UniTask(TimeSpan delay)
        {
            _delay = delay;
        }

        public static UniTask Delay(TimeSpan delayTimeSpan) => new UniTask(delayTimeSpan);

        public Awaiter GetAwaiter() => new Awaiter(_delay);

        public readonly struct Awaiter : INotifyCompletion
        {
            private readonly TimeSpan _delay;

            public Awaiter(TimeSpan delay)
            {
                _delay = delay;
            }

            public bool IsCompleted => false;

            public void OnCompleted(Action continuation) => PlayerLoop.Schedule(_delay, continuation);

            /// <summary>
            /// Empty here. Real UniTask's GetResult rethrows a cancellation or failure of the
            /// awaited delay.
            /// </summary>
            public void GetResult()
            {
            }
        }
    }
}
