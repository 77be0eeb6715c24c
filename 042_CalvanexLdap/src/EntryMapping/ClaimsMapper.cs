/*
 * Rules are gathered through fluent calls that each return the same mapper. EntryMapper later
 * creates a target and runs every rule on it. Each Map overload wraps its arguments and ends in
 * the raw-rule Map, so all rules share one list. The string overloads turn a missing claim into
 * null before the setter runs.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Ldap.EntryMapping
{
    /// <summary>
    /// Maps the claims of a directory entry to a TTarget: each rule names the claim through a field of
    /// the LDAP auth scheme (e.g. s => s.LoginField) and sets one member of the target
    /// (LdapEmployeeConverter). A claim the entry lacks is handed on as null; a rule whose scheme field
    /// is blank is skipped. CreateLdapEntryMapper binds the rules to one scheme.
    /// </summary>
    public class ClaimsMapper<TTarget>
    {
        private readonly List<Action<LdapAuthScheme, IReadOnlyDictionary<string, LdapClaim>, TTarget>> _rules =
            new List<Action<LdapAuthScheme, IReadOnlyDictionary<string, LdapClaim>, TTarget>>();

        /// <summary>
        /// The default factory needs TTarget to have a public parameterless constructor; call Ctor
        /// to supply another way to build it.
        /// </summary>
        private Func<TTarget> _ctor = () => (TTarget)Activator.CreateInstance(typeof(TTarget));

        public ClaimsMapper<TTarget> Ctor(Func<TTarget> ctor)
        {
            // EntryMapper reads _ctor and _rules on every Map call, so a change made here reaches
            // mappers that CreateLdapEntryMapper has already returned.
            _ctor = ctor;
            return this;
        }

        public ClaimsMapper<TTarget> Map(Action<LdapAuthScheme, IReadOnlyDictionary<string, LdapClaim>, TTarget> rule)
        {
            _rules.Add(rule);
            return this;
        }

        public ClaimsMapper<TTarget> Map<TValue>(Func<LdapAuthScheme, string> field, Func<LdapClaim, TValue> convert, Action<TTarget, TValue> set)
        {
            return Map((scheme, claims, target) =>
            {
                string name = field(scheme);
                if (string.IsNullOrWhiteSpace(name))
                {
                    return;
                }

                LdapClaim claim;
                // When the name is absent, TryGetValue leaves claim null, so every convert
                // function must accept null.
                claims.TryGetValue(name, out claim);
                set(target, convert(claim));
            });
        }

        public ClaimsMapper<TTarget> Map<TValue>(Func<LdapAuthScheme, string> field, Func<LdapClaim, TValue> convert, Expression<Func<TTarget, TValue>> member)
        {
            return Map(field, convert, Setter(member));
        }

        public ClaimsMapper<TTarget> Map(Func<LdapAuthScheme, string> field, Action<TTarget, string> set)
        {
            return Map(field, claim => claim == null ? null : claim.StringValue, set);
        }

        public ClaimsMapper<TTarget> Map(Func<LdapAuthScheme, string> field, Expression<Func<TTarget, string>> member)
        {
            return Map(field, Setter(member));
        }

        public ILdapClaimsMapper<TTarget> CreateLdapEntryMapper(LdapAuthScheme scheme)
        {
            return new EntryMapper(this, scheme);
        }

        private static Action<TTarget, TValue> Setter<TValue>(Expression<Func<TTarget, TValue>> member)
        {
            // The cast throws unless the lambda body is a plain member access: x => x.Name passes,
            // but x => x.Name.Trim() fails here, when the rule is registered.
            var memberExpression = (MemberExpression)member.Body;
            var property = memberExpression.Member as PropertyInfo;
            if (property != null)
            {
                return (target, value) => property.SetValue(target, value, null);
            }

            // Any member that is not a property is taken to be a field; otherwise this cast
            // throws.
            var fieldInfo = (FieldInfo)memberExpression.Member;
            return (target, value) => fieldInfo.SetValue(target, value);
        }

        private class EntryMapper : ILdapClaimsMapper<TTarget>
        {
            private readonly ClaimsMapper<TTarget> _mapper;
            private readonly LdapAuthScheme _scheme;

            public EntryMapper(ClaimsMapper<TTarget> mapper, LdapAuthScheme scheme)
            {
                _mapper = mapper;
                _scheme = scheme;
            }

            public TTarget Map(IReadOnlyDictionary<string, LdapClaim> entry)
            {
                var target = _mapper._ctor();
                foreach (var rule in _mapper._rules)
                {
                    // Rules run in the order they were added, so if two rules set the same member,
                    // the later one wins.
                    rule(_scheme, entry, target);
                }

                return target;
            }
        }
    }
}
