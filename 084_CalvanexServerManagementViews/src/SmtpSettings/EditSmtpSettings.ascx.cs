using System.Web.Mvc;
using System.Web.UI.WebControls;
using Calvanex.Core.Mvc;
using Calvanex.UI;
using Calvanex.ServerManagement.ViewModels;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.NonPersisted;
using Constants = Calvanex.I18N.Calvanex.SmtpSettings;

namespace Calvanex.ServerManagement.Views.SmtpSettings
{
    public partial class EditSmtpSettingsUserControl : CalvanexViewUserControl<SmtpSettingsViewModel>
    {
    }
}
