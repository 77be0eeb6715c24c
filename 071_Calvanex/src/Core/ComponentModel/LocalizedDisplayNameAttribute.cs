/*
 * Supplies a display name that can come from a public static string property of a resource type.
 * The name is read once and cached. If no resource type or name is set, or no matching property
 * exists, it falls back to the name given to the constructor.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace Calvanex.Core.ComponentModel
{
    /// <summary>
    /// Represents a localized display name attribute.
    /// </summary>
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        /// <summary>
        /// Cached result, where null means not yet resolved. Once it is set, later changes to
        /// DisplayNameResourceType or DisplayNameResourceName have no effect. If the resource
        /// property returns null, the lookup runs again on the next read.
        /// </summary>
        private string _displayName;

        #region Ctors

        public LocalizedDisplayNameAttribute()
            : base()
        { }

        public LocalizedDisplayNameAttribute(string name)
            : base(name)
        { }

        #endregion
        #region Attributes

        public Type DisplayNameResourceType { get; set; }
        public string DisplayNameResourceName { get; set; }

        public override string DisplayName
        {
            get
            {
                if (_displayName == null)
                {
                    if (DisplayNameResourceType == null || DisplayNameResourceName == null)
                    {
                        _displayName = base.DisplayName;
                    }
                    else
                    {
                        // Only a public static property with exactly this name is found.
                        PropertyInfo prop = DisplayNameResourceType.GetProperty(DisplayNameResourceName, BindingFlags.Static | BindingFlags.Public);
                        _displayName = (prop == null) ? base.DisplayName : (string)prop.GetValue(null, null);
                    }
                }

                return _displayName;
            }
        }

        #endregion
    }
}
