/*
 * Keeps a per-thread stack of conversion contexts, each with its own id and Funq container. Create
 * pushes a new context and Dispose pops it and disposes its container, so contexts should be
 * disposed in reverse order of creation.
 */
using System;
using Funq;

namespace Calvanex.Logic.Converters
{
    /// <summary>
    /// Conversion context that is current on the thread that created it until it is disposed;
    /// converters reach each other through Current (AttemptsMapper.ResolveAndConvert).
    /// </summary>
    public sealed class ThreadStaticConversionContext : IConversionContext
    {
        /// <summary>
        /// Separate per thread and null until Create runs on that thread, so Current throws before
        /// then.
        /// </summary>
        [ThreadStatic]
        private static ThreadStaticConversionContext _current;

        private readonly ThreadStaticConversionContext _previous;

        private ThreadStaticConversionContext()
        {
            Id = Guid.NewGuid();
            Container = new Container();
            // Captured before Create overwrites _current, so Dispose can restore the outer
            // context.
            _previous = _current;
        }

        public static ThreadStaticConversionContext Current
        {
            get
            {
                if (_current == null)
                    throw new InvalidOperationException("No conversion context is current on this thread.");

                return _current;
            }
        }

        public static ThreadStaticConversionContext Create()
        {
            var context = new ThreadStaticConversionContext();
            _current = context;
            return context;
        }

        public Guid Id { get; private set; }

        public Container Container { get; private set; }

        public void Dispose()
        {
            // Out-of-order disposal leaves _current unchanged.
            if (_current == this)
                _current = _previous;

            Container.Dispose();
        }
    }
}
