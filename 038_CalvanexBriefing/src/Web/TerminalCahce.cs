/*
 * In-memory index of terminals keyed by binding key. Init loads it from the repository, and
 * AddOrUpdate and DeleteById keep it current, so the request filters can look terminals up without
 * a database query. Terminals with a null or empty binding key are never stored. Lookups by key
 * are direct, while updates and deletes find the entry by terminal Id through a linear scan, since
 * the key itself may have changed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Web
{
    public static class TerminalCache
    {
        /// <summary>
        /// Concurrency level scales with processor count, e.g. 8 cores gives 32, and initial
        /// capacity is 3000 entries.
        /// </summary>
        private static ConcurrentDictionary<string, CachedTerminal> _terminalCache
            = new ConcurrentDictionary<string, CachedTerminal>(Environment.ProcessorCount * 4, 3000);


        public static void Init()
        {
            var managedTerminals = Repository.Of<Terminal>().GetAll();

            foreach (var terminal in managedTerminals)
            {
                if (!String.IsNullOrEmpty(terminal.BindingKey))
                {
                    // When two terminals share a binding key, TryAdd keeps the first one.
                    _terminalCache.TryAdd(terminal.BindingKey, MapTerminalToCache(terminal));
                }
            }
        }


        public static CachedTerminal GetCachedTerminal(string bindingKey)
        {
            CachedTerminal cachedTerminal = null;
            // A null key returns null, because ConcurrentDictionary rejects null keys.
            if (bindingKey != null)
            {
                _terminalCache.TryGetValue(bindingKey, out cachedTerminal);
            }
            return cachedTerminal;
        }

        public static void AddOrUpdate(Terminal terminal)
        {
            // A default KeyValuePair has a null Value, which signals that no entry has this Id.
            var cachedTerminal = _terminalCache.FirstOrDefault(c => c.Value.Id == terminal.Id);

            if (cachedTerminal.Value == null)
            {
                if (!String.IsNullOrEmpty(terminal.BindingKey))
                {
                    _terminalCache.TryAdd(terminal.BindingKey, MapTerminalToCache(terminal));
                }
            }
            else
            {
                // Same key: TryUpdate replaces the entry only if it is still the instance just
                // read, otherwise nothing changes.
                if (cachedTerminal.Key == terminal.BindingKey)
                {
                    _terminalCache.TryUpdate(cachedTerminal.Key, MapTerminalToCache(terminal), cachedTerminal.Value);
                }
                else
                {
                    // Key changed: the old entry is dropped, then the terminal is re-added under
                    // its new key unless that key is empty.
                    _terminalCache.TryRemove(cachedTerminal.Key, out _);
                    if (!String.IsNullOrEmpty(terminal.BindingKey))
                    {
                        _terminalCache.TryAdd(terminal.BindingKey, MapTerminalToCache(terminal));
                    }
                }
            }
        }

        public static CachedTerminal DeleteById(int id)
        {
            CachedTerminal removedTerminal = null;

            // Returns the removed snapshot, or null when no entry had this Id.
            var cachedTerminal = _terminalCache.FirstOrDefault(c => c.Value.Id == id);
            if (cachedTerminal.Value != null)
            {
                _terminalCache.TryRemove(cachedTerminal.Key, out removedTerminal);
            }

            return removedTerminal;
        }

        public static bool Any(Func<CachedTerminal, bool> func)
        {
            // Evaluates the predicate over the entries present during enumeration, stopping at the
            // first match.
            return _terminalCache.Any(kv => func(kv.Value));
        }

        /// <summary>
        /// Builds a new snapshot holding only the fields the request filters read.
        /// </summary>
        private static CachedTerminal MapTerminalToCache(Terminal terminal)
        {
            return new CachedTerminal
            {
                Id = terminal.Id,
                BindingKey = terminal.BindingKey,
                Type = terminal.Type,
                IsStartingFromPreshiftBriefing = terminal.IsStartingFromPreshiftBriefing,
                RegistrationKey = terminal.RegistrationKey,
                AllowLoginFromMobile = terminal.AllowLoginFromMobile
            };
        }
    }

    /// <summary>
    /// Cached terminal settings; AddOrUpdate replaces the instance instead of changing it in place.
    /// </summary>
    public class CachedTerminal
    {
        public int Id { get; set; }
        public string BindingKey { get; set; }
        public TerminalType Type { get; set; }
        public bool IsStartingFromPreshiftBriefing { get; set; }
        public Guid? RegistrationKey { get; set; }
        public bool AllowLoginFromMobile { get; set; }
    }
}
