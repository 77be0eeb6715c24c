namespace Calvanex.Domain.Catalogue.I18N {

    /// <summary>
    /// Строковый ресурс с возможностью поиска по языку для получения локализованных строк и т.д.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Roles {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		
        internal Roles() {
        }

           [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Domain.Catalogue.I18N.Roles", typeof(Roles).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Локальный администратор&quot;.
        /// </summary>
        public static string Admin {
            get {
                return ResourceManager.GetString("Admin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Менеджер резервного копирования&quot;.
        /// </summary>
        public static string BackupManager {
            get {
                return ResourceManager.GetString("BackupManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Менеджер кластера&quot;.
        /// </summary>
        public static string ClusterAdmin {
            get {
                return ResourceManager.GetString("ClusterAdmin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Технолог кластера&quot;.
        /// </summary>
        public static string ClusterManager {
            get {
                return ResourceManager.GetString("ClusterManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Администратор соревнований&quot;.
        /// </summary>
        public static string CompetitionManager {
            get {
                return ResourceManager.GetString("CompetitionManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Технический специалист АРМ &quot;Подрядчик&quot;.
        /// </summary>
        public static string ContractorTechnicalSpecialist {
            get {
                return ResourceManager.GetString("ContractorTechnicalSpecialist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Создатель курсов&quot;.
        /// </summary>
        public static string CourseCreator {
            get {
                return ResourceManager.GetString("CourseCreator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Назначение сотрудниками себя самих&quot;.
        /// </summary>
        public static string Everyone {
            get {
                return ResourceManager.GetString("Everyone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Планировщик экзаменов&quot;.
        /// </summary>
        public static string ExamPlanner {
            get {
                return ResourceManager.GetString("ExamPlanner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Менеджер глобальной аутентификации&quot;.
        /// </summary>
        public static string GlobalAuthManager {
            get {
                return ResourceManager.GetString("GlobalAuthManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Менеджер аутентификации&quot;.
        /// </summary>
        public static string LdapManager {
            get {
                return ResourceManager.GetString("LdapManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Специалист учебного центра&quot;.
        /// </summary>
        public static string LearningCenterSpecialist {
            get {
                return ResourceManager.GetString("LearningCenterSpecialist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Менеджер LMS-интеграций&quot;.
        /// </summary>
        public static string LmsIntegrationManager {
            get {
                return ResourceManager.GetString("LmsIntegrationManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Менеджер локальных пользователей&quot;.
        /// </summary>
        public static string LocalUserManager {
            get {
                return ResourceManager.GetString("LocalUserManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;АРМ &quot;Подрядчик&quot;&quot;.
        /// </summary>
        public static string ManageSubscription {
            get {
                return ResourceManager.GetString("ManageSubscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Менеджер историй обучения&quot;.
        /// </summary>
        public static string MaterialsManager {
            get {
                return ResourceManager.GetString("MaterialsManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Менеджер полноценных тестов&quot;.
        /// </summary>
        public static string MaterialsSharingManager {
            get {
                return ResourceManager.GetString("MaterialsSharingManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Конструктор отчетов&quot;.
        /// </summary>
        public static string ReportsEditor {
            get {
                return ResourceManager.GetString("ReportsEditor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Ответственный за оценочный инструмент&quot;.
        /// </summary>
        public static string ResponsibleForEvaluationTool {
            get {
                return ResourceManager.GetString("ResponsibleForEvaluationTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Ответственный за обработку результатов тестирования&quot;.
        /// </summary>
        public static string ResponsibleForProcessingTestResults {
            get {
                return ResourceManager.GetString("ResponsibleForProcessingTestResults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Ответственный за проведение тестирований&quot;.
        /// </summary>
        public static string ResponsibleForTesting {
            get {
                return ResourceManager.GetString("ResponsibleForTesting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Редактор результатов обучения&quot;.
        /// </summary>
        public static string ResultsEditor {
            get {
                return ResourceManager.GetString("ResultsEditor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Наблюдатель результатов обучения&quot;.
        /// </summary>
        public static string ResultsViewer {
            get {
                return ResourceManager.GetString("ResultsViewer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Менеджер системы&quot;.
        /// </summary>
        public static string SystemManager {
            get {
                return ResourceManager.GetString("SystemManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;Учитель&quot;.
        /// </summary>
        public static string Teacher {
            get {
                return ResourceManager.GetString("Teacher", resourceCulture);
            }
        }
    }
}
