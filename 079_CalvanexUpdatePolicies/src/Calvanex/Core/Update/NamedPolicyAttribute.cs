/*
 * Tags a policy class, at most once, with a single name string; the BriefingSchema policy carries
 * it and no version pair.
 */
using System;

namespace Calvanex.Core.Update
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class NamedPolicyAttribute : Attribute
    {
        public NamedPolicyAttribute(string policyName)
        {
            PolicyName = policyName;
        }

        public string PolicyName { get; private set; }
    }
}
