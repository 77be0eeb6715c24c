using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using Npgsql;
using Calvanex.Core;
using Calvanex.Core.Update;
using Calvanex.I18N.Domain;
using Calvanex.Reporting;
using Calvanex.UpdatePolicies._5_3_6_to_5_3_9;
using Calvanex.UpdatePolicies.From_5_3_3_To_5_3_5;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using ServiceStack.OrmLite;
using ServiceStack.Text;

namespace Calvanex.UpdatePolicies.From_5_3_6_To_5_3_9
{
  [Policy(from: "5.3.6", to: "5.3.9", priority: 16, CatalogueSchemaVersion = 26, ExamSchemaVersion = 43)]
  public class Policy : PolicyBase
  {
    public Policy(IDbConnectionFactory connectionFactory) : base(connectionFactory)
    {
    }

    public override void ModifyServicesStores(IModule module)
    {
      using (NpgsqlConnection conn = PostgreSQLConnectionService.GetNpgsqlConnection())
      {
        conn.Open();
        // Commit is the last step, so if the script throws, Commit is never reached and disposing
        // the uncommitted transaction rolls the script's changes back.
        using (NpgsqlTransaction tran = conn.BeginTransaction(IsolationLevel.Serializable))
        {
          this.ChangeCalvanexAuthStore(conn);
          tran.Commit();
        }
      }
    }

    public override void ModifyConfigApplicationSettings(IModule module)
    {
      // The three nginx edits run in this order: an itranings block is passed along with the
      // current scorms location header, then the block opening with that header is deleted, then a
      // scorms block is passed along with the "location / {" line. Both new blocks widen the
      // matched extensions from mp4|flv|mp3 to mp4|flv|mp3|wav|ogg|swf|bin.
      this.AddBlockAfterBlockDeleteOld(new[]
      {
        "	location ~* /!/itranings.ecp/(\\d+)/*.*/(.*\\.(mp4|flv|mp3|wav|ogg|swf|bin))$ {",
        "		root video;",
        "		proxy_pass {node_hostname};",
        "		try_files /$1/$2 @fallback;",
        "		error_log  logs/error.log  error;",
        "		flv;",
        "		mp4;",
        "		mp4_buffer_size       64k;",
        "		mp4_max_buffer_size   128k;",
        "	}"
      }, "location ~* /!/scorms.ecp/(\\d+)/*.*/(.*\\.(mp4|flv|mp3))$ {", CalvanexPaths.Default.NginxNodeConfTemplate);

      // Deletes by the old, narrower header. The widened scorms header added next differs in its
      // extension list, so it does not match this string.
      this.DeleteBlock("location ~* /!/scorms.ecp/(\\d+)/*.*/(.*\\.(mp4|flv|mp3))$ {", CalvanexPaths.Default.NginxNodeConfTemplate);

      this.AddBlockAfterBlockDeleteOld(new[]
      {
        "	location ~* /!/scorms.ecp/(\\d+)/*.*/(.*\\.(mp4|flv|mp3|wav|ogg|swf|bin))$ {",
        "		root video;",
        "		proxy_pass {node_hostname};",
        "		try_files /$1/$2 @fallback;",
        "		error_log  logs/error.log  error;",
        "		flv;",
        "		mp4;",
        "		mp4_buffer_size       64k;",
        "		mp4_max_buffer_size   128k;",
        "	}",
      }, "location / {", CalvanexPaths.Default.NginxNodeConfTemplate);

      // The MVC upgrade reads and saves the web.config in the module's location folder, writing a
      // backup first.
      UpMvcInConfig(System.IO.Path.Combine(module.Context.Location, "web.config"));

      // The appsettings.json rewrite is skipped on Windows. Elsewhere a missing or blank file is
      // left untouched.
      if (!Platform.IsWindows)
      {
        string cfgPath = System.IO.Path.Combine(CalvanexPaths.Default.PlatformPaths.Root, "microservices/Calvanex.Auth/appsettings.json");

        if (!System.IO.File.Exists(cfgPath))
          return;

        string originalJson = System.IO.File.ReadAllText(cfgPath);

        if (string.IsNullOrWhiteSpace(originalJson))
          return;

        // This round trip rewrites the file with only the properties CalvanexAuthConfig declares.
        // Keys it lacks are not carried over, and numeric keys absent from the file are written as
        // 0.
        CalvanexAuthConfig authConfig = JsonSerializer.DeserializeFromString<CalvanexAuthConfig>(originalJson);

        string jsonResult = JsonSerializer.SerializeToString(authConfig);

        System.IO.File.WriteAllText(cfgPath, JsvFormatter.Format(jsonResult));
      }
    }
    /// <summary>
    /// Each of the three template edits reads its own files and skips any that are missing or hold
    /// only whitespace.
    /// </summary>
    public override void ModifyNotificationTemplates(IModule module)
    {
      this.ModifyStudyFlowEmployeeNotificationTemplate();
      this.ModifyStudyFlowResponsibleNotificationTemplate();
      this.ModifySupervisorsNotificationTemplate();
    }

    protected override void ModifyExamData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
    {
      // The report insert runs before the early return below, so it is attempted on every run, and
      // its NOT EXISTS guard keeps one Protocol11 row in reports.
      this.TryAddProtocolReport(sessionManager);

      // An existing fields-permissions row marks the conversion as done, so a rerun stops here and
      // the legacy rows are not read again.
      if (Sql.ExecuteScalar<long>("SELECT COUNT(*) FROM setting WHERE Id = 'calvanex/briefing-intro/fields-permissions'", sessionManager) > 0)
        return;

      // Reads through the session manager's own connection and returns only the four legacy
      // is-...-required rows. A missing row just yields no match in the lookups below.
      var briefingIntroSettingsRepo = new DisconnectedBriefingIntroSettingsRepository(new NativeDbConnectionBasedOnExternalSessionManager(sessionManager));

      var existedSettings = briefingIntroSettingsRepo.GetAll().ToList();
      var resultPermissionsSettings = new BriefingIntroFieldsSettings();
      // Each legacy flag maps onto one field. "True" in any case gives NotDisplay=false,
      // NotEdit=false, IsRequired=true. "false", a missing row or unparsable text gives
      // NotDisplay=true, NotEdit=true, IsRequired=false.
      string stringValue = existedSettings.FirstOrDefault(x => x.Id == "calvanex/briefing-intro/is-company-name-required")?.Value;
      bool boolValue = ParseStringToBool(stringValue);
      resultPermissionsSettings.Company.NotDisplay = !boolValue;
      resultPermissionsSettings.Company.NotEdit = !boolValue;
      resultPermissionsSettings.Company.IsRequired = boolValue;
      stringValue = existedSettings.FirstOrDefault(x => x.Id == "calvanex/briefing-intro/is-appointment-name-required")?.Value;
      boolValue = ParseStringToBool(stringValue);
      resultPermissionsSettings.Appointment.NotDisplay = !boolValue;
      resultPermissionsSettings.Appointment.NotEdit = !boolValue;
      resultPermissionsSettings.Appointment.IsRequired = boolValue;
      stringValue = existedSettings.FirstOrDefault(x => x.Id == "calvanex/briefing-intro/is-subdivision-name-required")?.Value;
      boolValue = ParseStringToBool(stringValue);
      resultPermissionsSettings.Subdivision.NotDisplay = !boolValue;
      resultPermissionsSettings.Subdivision.NotEdit = !boolValue;
      resultPermissionsSettings.Subdivision.IsRequired = boolValue;
      stringValue = existedSettings.FirstOrDefault(x => x.Id == "calvanex/briefing-intro/is-number-required")?.Value;
      boolValue = ParseStringToBool(stringValue);
      resultPermissionsSettings.Number.NotDisplay = !boolValue;
      resultPermissionsSettings.Number.NotEdit = !boolValue;
      resultPermissionsSettings.Number.IsRequired = boolValue;

      string resultPermissionsSettingsValue;

      // The scope from JsConfigScopeFactory.Make is disposed right after this one call, so
      // whatever serializer settings it applies do not outlast it.
      using (JsConfigScopeFactory.Make())
      {
        resultPermissionsSettingsValue = JsonSerializer.SerializeToString(resultPermissionsSettings);
      }

      // Doubling single quotes keeps the JSON inside the quoted SQL literal below: a value a'b is
      // written as a''b and stored as a'b.
      string safePermissionsSettingsValue = resultPermissionsSettingsValue?.Replace("'", "''");

      // Stored under the new id with type System.String, so the whole JSON text is one string
      // setting.
      Sql.ExecuteNonQuery($"INSERT INTO setting (id, \"type\", value) VALUES('calvanex/briefing-intro/fields-permissions', 'System.String', '{safePermissionsSettingsValue}');", sessionManager);
    }

    private void TryAddProtocolReport(ISessionManager sessionManager)
    {
      Sql.ExecuteNonQuery(GetInsertReportSql(ReportNames.Protocol11, "Protocol11.xml", ReportType.Xlsx), sessionManager);
    }

    /// <summary>
    /// Builds an insert-if-absent statement keyed on report name. The Guid is new on every call,
    /// but WHERE NOT EXISTS makes a second run with the same name insert nothing. Quotes in the
    /// name and path are doubled for the literals, the report type goes in as its enum integer, and
    /// the row is flagged as a user template.
    /// </summary>
    private static string GetInsertReportSql(string name, string templatePath, ReportType reportType)
    {
      string safeName = name?.Replace("'", "''");
      string safeTemplatePath = templatePath?.Replace("'", "''");

      return $@"INSERT INTO reports(guid, name, reporttype, templatepath, isusertemplate)
                SELECT '{Guid.NewGuid()}', '{safeName}', {(int)reportType}, '{safeTemplatePath}', 'true' WHERE NOT EXISTS(SELECT 1 FROM reports WHERE name = '{safeName}');";
    }

    /// <summary>
    /// Runs the "CalvanexAuth" migration script on the caller's connection. Opening the connection
    /// and owning the transaction are left to the caller.
    /// </summary>
    private void ChangeCalvanexAuthStore(IDbConnection conn)
    {
      using (IDbCommand command = conn.CreateCommand())
      {
        command.CommandText = GetMigrationScript("CalvanexAuth");
        command.ExecuteNonQuery();
      }
    }
    private static void UpMvcInConfig(string filePath)
    {
      XDocument document = XDocument.Load(filePath);
      IEnumerable<XElement> assemblies = document.Element("configuration").Element("system.web").Element("compilation").Descendants("assemblies");

      XElement mvcAssemblyEl = assemblies.Elements().FirstOrDefault(el => (string)el.Attribute("assembly") == "System.Web.Mvc, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
      XElement runtimeEl = document.Element("configuration").Element("runtime");
      XElement appSettingsEl = document.Element("configuration").Element("appSettings");

      if (mvcAssemblyEl == null || runtimeEl != null || appSettingsEl != null)
        return;

      // The unchanged document is saved to the backup path before any edit, so the original
      // remains even if a later step throws.
      document.Save(PolicyBase.GetBackupConfigPath(filePath));

      // assemblyBinding and its children carry the urn:schemas-microsoft-com:asm.v1 namespace,
      // which .NET requires to read them as binding redirects. The runtime element itself stays
      // unqualified.
      XNamespace ns = "urn:schemas-microsoft-com:asm.v1";
      XElement assemblyBinding = new XElement(ns + "assemblyBinding");
      AddDependentAssembly(ns, assemblyBinding, "System.Web.WebPages.Deployment", "0.0.0.0-2.0.0.0", "2.0.0.0");
      AddDependentAssembly(ns, assemblyBinding, "System.Web.WebPages.Razor", "0.0.0.0-2.0.0.0", "2.0.0.0");
      AddDependentAssembly(ns, assemblyBinding, "System.Web.Razor", "0.0.0.0-2.0.0.0", "2.0.0.0");
      AddDependentAssembly(ns, assemblyBinding, "System.Web.WebPages", "0.0.0.0-2.0.0.0", "2.0.0.0");
      AddDependentAssembly(ns, assemblyBinding, "System.Web.Mvc", "0.0.0.0-4.0.0.1", "4.0.0.1");

      runtimeEl = new XElement("runtime");
      runtimeEl.Add(assemblyBinding);

      XElement systemWebEl = document.Element("configuration").Element("system.web");
      // Both new elements go directly before system.web, runtime first, so the result reads
      // runtime, appSettings, system.web.
      systemWebEl.AddBeforeSelf(runtimeEl);

      appSettingsEl = new XElement("appSettings");
      appSettingsEl.Add(XElement.Parse(@"<add key=""webpages:Version"" value=""2.0.0.0"" />"));
      appSettingsEl.Add(XElement.Parse(@"<add key=""PreserveLoginUrl"" value=""true"" />"));

      systemWebEl.AddBeforeSelf(appSettingsEl);

      // Rewrites the matched compilation entry in place, keeping its position in the assemblies
      // list.
      mvcAssemblyEl.SetAttributeValue("assembly", "System.Web.Mvc, Version=4.0.0.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35");

      // Each AddAfterSelf inserts right after the MVC entry and pushes earlier inserts down. The
      // final order is therefore the reverse of the calls: Mvc, Helpers, Razor,
      // WebPages.Deployment, WebPages, WebPages.Razor.
      mvcAssemblyEl.AddAfterSelf(XElement.Parse(@"<add assembly=""System.Web.WebPages.Razor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35""/>"));
      mvcAssemblyEl.AddAfterSelf(XElement.Parse(@"<add assembly=""System.Web.WebPages, Version=2.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35""/>"));
      mvcAssemblyEl.AddAfterSelf(XElement.Parse(@"<add assembly=""System.Web.WebPages.Deployment, Version=2.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35""/>"));
      mvcAssemblyEl.AddAfterSelf(XElement.Parse(@"<add assembly=""System.Web.Razor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35""/>"));

      mvcAssemblyEl.AddAfterSelf(XElement.Parse(@"<add assembly=""System.Web.Helpers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35""/>"));

      var kafkaAssemblyForRemoveEl = assemblies.Elements().FirstOrDefault(el => (string)el.Attribute("assembly") == "Confluent.Kafka, Version=1.0.0.0, Culture=neutral, PublicKeyToken=12c514ca49093d1e");
      if (kafkaAssemblyForRemoveEl != null)
        kafkaAssemblyForRemoveEl.Remove();

      XElement pagesEl = document.Element("configuration").Element("system.web").Element("pages");
      if (pagesEl != null)
      {
        // The three page base types are set to the same MVC version as the compilation entry, and
        // SetAttributeValue adds any of these attributes that pages lacks.
        pagesEl.SetAttributeValue("pageParserFilterType", "System.Web.Mvc.ViewTypeParserFilter, System.Web.Mvc, Version=4.0.0.1, Culture=neutral, PublicKeyToken=31BF3856AD364E35");
        pagesEl.SetAttributeValue("pageBaseType", "System.Web.Mvc.ViewPage, System.Web.Mvc, Version=4.0.0.1, Culture=neutral, PublicKeyToken=31BF3856AD364E35");
        pagesEl.SetAttributeValue("userControlBaseType", "System.Web.Mvc.ViewUserControl, System.Web.Mvc, Version=4.0.0.1, Culture=neutral, PublicKeyToken=31BF3856AD364E35");
      }

      // Only the first controls entry with tagPrefix mvc is updated. A missing pages or controls
      // element yields null and the step is skipped.
      XElement addMvcTagPrefixEl = pagesEl?.Element("controls")?.Descendants("add").FirstOrDefault(el => (string)el.Attribute("tagPrefix") == "mvc");
      if (addMvcTagPrefixEl != null)
        addMvcTagPrefixEl.SetAttributeValue("assembly", "System.Web.Mvc, Version=4.0.0.1, Culture=neutral, PublicKeyToken=31BF3856AD364E35");

      XElement addMvcHttpHandlerEl = document.Element("configuration").Element("system.web").Element("httpHandlers").Descendants("add").FirstOrDefault(el => (string)el.Attribute("path") == "*.mvc");

      if (addMvcHttpHandlerEl != null)
        addMvcHttpHandlerEl.SetAttributeValue("type", "System.Web.Mvc.MvcHttpHandler, System.Web.Mvc, Version=4.0.0.1, Culture=neutral, PublicKeyToken=31BF3856AD364E35");

      document.Save(filePath);
    }

    /// <summary>
    /// Builds one dependentAssembly from an identity and a bindingRedirect. Every call fixes the
    /// public key token and culture, so only the name and versions vary.
    /// </summary>
    private static void AddDependentAssembly(XNamespace ns, XElement root, string name, string oldVersion, string newVersion)
    {
      XElement assemblyIdentity = new XElement(ns + "assemblyIdentity");
      assemblyIdentity.SetAttributeValue("name", name);
      assemblyIdentity.SetAttributeValue("publicKeyToken", "31BF3856AD364E35");
      assemblyIdentity.SetAttributeValue("culture", "neutral");

      XElement bindingRedirect = new XElement(ns + "bindingRedirect");
      bindingRedirect.SetAttributeValue("oldVersion", oldVersion);
      bindingRedirect.SetAttributeValue("newVersion", newVersion);

      XElement dependentAssembly = new XElement(ns + "dependentAssembly", assemblyIdentity, bindingRedirect);
      root.Add(dependentAssembly);
    }
    /// <summary>
    /// bool.TryParse accepts true or false in any letter case. Null, empty or any other text falls
    /// back to false, the same as a literal false.
    /// </summary>
    private bool ParseStringToBool(string str)
    {
      bool boolValue;
      if (bool.TryParse(str, out boolValue))
        return boolValue;
      return false;
    }

    /// <summary>
    /// Returns string.Empty both for a missing file and for one holding only whitespace. Callers
    /// compare with string.Empty to skip such files without writing them.
    /// </summary>
    private string ReadFile(string path)
    {
      if (!System.IO.File.Exists(path))
        return string.Empty;

      string originalText = System.IO.File.ReadAllText(path);

      return !string.IsNullOrWhiteSpace(originalText) ? originalText : string.Empty;
    }

    /// <summary>
    /// String.Replace swaps every occurrence and finds nothing once the new text is in place, so
    /// rerunning leaves the files unchanged. The Russian file drops the greeting comma, rewords two
    /// mobile-app tab references and switches the link placeholder from braces to brackets. The
    /// English file gets only the link change.
    /// </summary>
    private void ModifyStudyFlowEmployeeNotificationTemplate()
    {
      string old;
      string modified;

      string ruText = ReadFile(CalvanexPaths.Default.StudyFlowEmployeeNotificationTemplatesRuFilePath);
      if (ruText != string.Empty)
      {
        old = @"Уважаемый(ая), [employee-personal-name]";
        modified = @"Уважаемый(ая) [employee-personal-name]";
        ruText = ruText.Replace(old, modified);

        old = "Выберите вкладку \"Мобильное приложение\".";
        modified = "Выберите пункт меню \"Загрузить курс в моб. Приложение\".";
        ruText = ruText.Replace(old, modified);

        old = "Следуйте инструкции под QR-кодом во вкладке \"Мобильное приложение\".";
        modified = "Следуйте инструкции под QR-кодом.";
        ruText = ruText.Replace(old, modified);

        old = "<a href=\"{olimpoks-node}\"";
        modified = "<a href=\"[olimpoks-node]\"";
        ruText = ruText.Replace(old, modified);

        System.IO.File.WriteAllText(CalvanexPaths.Default.StudyFlowEmployeeNotificationTemplatesRuFilePath, ruText);
      }

      string enText = ReadFile(CalvanexPaths.Default.StudyFlowEmployeeNotificationTemplatesEnFilePath);
      if (enText != string.Empty)
      {
        old = "<a href=\"{olimpoks-node}\"";
        modified = "<a href=\"[olimpoks-node]\"";
        enText = enText.Replace(old, modified);

        System.IO.File.WriteAllText(CalvanexPaths.Default.StudyFlowEmployeeNotificationTemplatesEnFilePath, enText);
      }
    }
    private void ModifyStudyFlowResponsibleNotificationTemplate()
    {
      string old;
      string modified;
      string[] modifiedBlock;

      string ruText = ReadFile(CalvanexPaths.Default.StudyFlowResponsibleNotificationTemplatesRuFilePath);
      if (ruText != string.Empty)
      {
        // The rename must come first, because the paragraph looked up next already uses
        // [added-employees-count]. The new name does not contain the old token, so repeating the
        // rename changes nothing.
        old = "[employees-count]";
        modified = "[added-employees-count]";
        ruText = ruText.Replace(old, modified);

        // The unadded-count paragraph and its conditional list are added once, after the
        // loaded-count paragraph. The old text must match exactly, including the space before
        // </p>, or no insert happens.
        if (!ruText.Contains("Количество незагруженных пользователей: [unadded-employees-count]"))
        {
          old = @"<p>Количество загруженных пользователей: [added-employees-count] </p>";
          modifiedBlock = new[]
          {
            @"<p>Количество загруженных пользователей: [added-employees-count] </p>",
            @"				<p>Количество незагруженных пользователей: [unadded-employees-count] </p>",
            @"				if-calvanex unadded-employees-exists() {",
            @"					<p>Не удалось загрузить следующих пользователей:</p>",
            @"					<ol>",
            @"						[unadded-employees]",
            @"					</ol>",
            @"				}",
          };
          // Joined with Environment.NewLine, so the inserted lines use the line endings of the
          // machine running the update.
          modified = string.Join(Environment.NewLine, modifiedBlock);
          ruText = ruText.Replace(old, modified);
        }

        // Appends the per-item template for [unadded-employees] after the profile template's end
        // marker, guarded by its begin marker so it is added only once.
        if (!ruText.Contains("-----BEGIN UNADDED-EMPLOYEE TEMPLATE"))
        {
          old = "-----END PROFILE TEMPLATE-----";
          modifiedBlock = new[]
          {
            "-----END PROFILE TEMPLATE-----",
            "-----BEGIN UNADDED-EMPLOYEE TEMPLATE (for [unadded-employees])-----",
            "<li>[unadded-employee-message]</li>",
            "-----END UNADDED-EMPLOYEE TEMPLATE-----",
          };
          modified = string.Join(Environment.NewLine, modifiedBlock);
          ruText = ruText.Replace(old, modified);
        }

        // The file is written back even when no replacement matched.
        System.IO.File.WriteAllText(CalvanexPaths.Default.StudyFlowResponsibleNotificationTemplatesRuFilePath, ruText);
      }

      // The English file goes through the same three steps with English wording and its own
      // containment checks.
      string enText = ReadFile(CalvanexPaths.Default.StudyFlowResponsibleNotificationTemplatesEnFilePath);
      if (enText != string.Empty)
      {
        old = "[employees-count]";
        modified = "[added-employees-count]";
        enText = enText.Replace(old, modified);

        if (!enText.Contains("Number of not loaded employees: [unadded-employees-count]"))
        {
          old = @"<p>Number of loaded employees: [added-employees-count] </p>";
          modifiedBlock = new[]
          {
            @"<p>Number of loaded employees: [added-employees-count] </p>",
            @"				<p>Number of not loaded employees: [unadded-employees-count] </p>",
            @"				if-calvanex unadded-employees-exists() {",
            @"					<p>Failed to load following employees:</p>",
            @"					<ol>",
            @"						[unadded-employees]",
            @"					</ol>",
            @"				}",
          };
          modified = string.Join(Environment.NewLine, modifiedBlock);
          enText = enText.Replace(old, modified);
        }

        if (!enText.Contains("-----BEGIN UNADDED-EMPLOYEE TEMPLATE"))
        {
          old = "-----END PROFILE TEMPLATE-----";
          modifiedBlock = new[]
          {
            "-----END PROFILE TEMPLATE-----",
            "-----BEGIN UNADDED-EMPLOYEE TEMPLATE (for [unadded-employees])-----",
            "<li>[unadded-employee-message]</li>",
            "-----END UNADDED-EMPLOYEE TEMPLATE-----",
          };
          modified = string.Join(Environment.NewLine, modifiedBlock);
          enText = enText.Replace(old, modified);
        }

        System.IO.File.WriteAllText(CalvanexPaths.Default.StudyFlowResponsibleNotificationTemplatesEnFilePath, enText);
      }
    }

    /// <summary>
    /// Only the Russian supervisors template is changed: the colon ending the exam-profiles
    /// sentence becomes a period.
    /// </summary>
    private void ModifySupervisorsNotificationTemplate()
    {
      var rusText = ReadFile(CalvanexPaths.Default.SupervisorsNotificationTemplatesRuFilePath);

      if (rusText == string.Empty)
        return;

      string old = "Информируем Вас о необходимости проведения экзаменов по профилям:";
      string modified = "Информируем Вас о необходимости проведения экзаменов по профилям.";
      rusText = rusText.Replace(old, modified);

      System.IO.File.WriteAllText(CalvanexPaths.Default.SupervisorsNotificationTemplatesRuFilePath, rusText);
    }
  }
}
