// Stand-in for UniRx, the Rx library for Unity, which no registry serves: the members that the
// game's scripts call. Delay waits for game time on the engine's frame loop, never on a thread.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }

    public interface IObservable<T>
    {
        void Subscribe(Action<T> onNext);
    }

    public class Subject<T> : IObservable<T>
    {
        private readonly List<Action<T>> _observers = new List<Action<T>>();

        public void Subscribe(Action<T> onNext) => _observers.Add(onNext);

        public void OnNext(T value)
        {
            foreach (var observer in _observers.ToArray())
            {
                observer(value);
            }
        }
    }

    public static class Observable
    {
        public static IObservable<T> Return<T>(T value) => new Source<T>(onNext => onNext(value));

        public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime) =>
            new Source<T>(onNext => source.Subscribe(value => Engine.After((float)dueTime.TotalSeconds, () => onNext(value), null)));

        private class Source<T> : IObservable<T>
        {
            private readonly Action<Action<T>> _subscribe;
            public Source(Action<Action<T>> subscribe) => _subscribe = subscribe;
            public void Subscribe(Action<T> onNext) => _subscribe(onNext);
        }
    }

    public interface IReadOnlyReactiveProperty<T>
    {
        T Value { get; }
    }

    public class BoolReactiveProperty : IReadOnlyReactiveProperty<bool>
    {
        public bool Value { get; set; }
    }
}
