using System;
using System.Collections.Generic;

namespace Calvanex.Configuration
{
  /// <summary>
  /// The settings object of type T as Config holds it, observable: Config.Set notifies every
  /// subscriber with the new settings, and Value is always the last ones.
  /// </summary>
  public class ConfigurationProvider<T> : IObservable<T> where T : class
  {
    private readonly List<IObserver<T>> _observers = new List<IObserver<T>>();

    public ConfigurationProvider(T value)
    {
      Value = value;
    }

    public T Value { get; private set; }

    public IDisposable Subscribe(IObserver<T> observer)
    {
      lock (_observers)
        _observers.Add(observer);
      return new Subscription(this, observer);
    }

    public void Notify(T settings)
    {
      Value = settings;
      IObserver<T>[] observers;
      lock (_observers)
        observers = _observers.ToArray();
      foreach (var observer in observers)
        observer.OnNext(settings);
    }

    private class Subscription : IDisposable
    {
      private readonly ConfigurationProvider<T> _provider;
      private readonly IObserver<T> _observer;

      public Subscription(ConfigurationProvider<T> provider, IObserver<T> observer)
      {
        _provider = provider;
        _observer = observer;
      }

      public void Dispose()
      {
        lock (_provider._observers)
          _provider._observers.Remove(_observer);
      }
    }
  }
}
