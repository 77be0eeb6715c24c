/*
 * Gives typed, read-only access to two application-scoped string settings, the exam site's
 * referrer placeholder and its prepare-URI template, through one shared synchronized instance.
 */
namespace Calvanex.Cabinet.Properties {
    
    
    /// <summary>
    ///   The cabinet's application settings (applicationSettings/Calvanex.Cabinet.Properties.Settings): the
    ///   exam site's addresses the exam pages build (no default values in the checkout).
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the settings object so that reads from several threads are
        /// serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Application-scoped settings can't be changed at run time, so each property has only a
        /// getter that reads the stored value by name and casts it to string.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string CalvanexWebExamUrlReferrerPlaceholder {
            get {
                return ((string)(this["CalvanexWebExamUrlReferrerPlaceholder"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string CalvanexWebExamPrepareRelativeUriTemplate {
            get {
                return ((string)(this["CalvanexWebExamPrepareRelativeUriTemplate"]));
            }
        }
    }
}
