/*
 * Renders the splash menu page as content inside the Splash master, filling its scripts, CSS and
 * body regions. FrameworkInitialize builds the tree, which registers one content template per
 * region. Each template only attaches a render delegate, so each region's markup is written
 * straight to the output when it renders. The body reads URLs and flags from the SplashViewModel
 * to decide which buttons appear. Both scripts call controller actions through URLs resolved with
 * Url.Action. The first instance caches file dependencies in a static field, and every instance
 * reattaches them.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.SessionState;
using System.Web.UI;
using Calvanex.Briefing.UI;
using Calvanex.Core.Mvc;
using Calvanex.UI.Helpers;
namespace Calvanex.Splash.Views.Splash {
    /// <summary>
    /// IRequiresSessionState gives requests for this page read-write session access.
    /// </summary>
    public class IndexPage : CalvanexViewPage<ViewModels.SplashViewModel>, IRequiresSessionState, IHttpHandler {
/// <summary>
/// Only the first instance builds the dependency list on the master and page files; later instances
/// reuse the cached static value.
/// </summary>
public IndexPage() {
    this.AppRelativeVirtualPath = "~/Views/Splash/Index.aspx";
    if (!__initialized) {
        string[] dependencies = new string[2];
        dependencies[0] = "/Views/Shared/Splash.master";
        dependencies[1] = "~/Views/Splash/Index.aspx";
        __fileDependencies = this.GetWrappedFileDependencies(dependencies);
        __initialized = true;
    }
}

public override global::System.Int32 GetTypeHashCode() {
    return 398476810;
}

[global::System.ObsoleteAttribute()]
protected override int AutoHandlers {
    get {
        return global::Calvanex.Splash.Views.Splash.IndexPage.__autoHandlers;
    }
    set {
        global::Calvanex.Splash.Views.Splash.IndexPage.__autoHandlers = value;
    }
}
protected HttpApplication ApplicationInstance {
    get {
        return ((HttpApplication)(this.Context.ApplicationInstance));
    }
}

protected global::System.Web.Profile.DefaultProfile Profile {
    get {
        return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
    }
}

// Control Tree Construction
private void __BuildControlTree(global::Calvanex.Splash.Views.Splash.IndexPage __ctrl) {
    // The Splash master has four placeholders, but only the scripts, CSS and body regions get
    // templates below, so its head placeholder renders empty.
    __ctrl.MasterPageFile = "/Views/Shared/Splash.master";
    // Culture settings are applied here, before any region is built or rendered.
    this.InitializeCulture();
    // Template names must match the master's placeholder IDs, because the master looks each one up
    // by that key.
    this.AddContentTemplate("Briefing_Splash_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_6)));
    global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
    __parser.AddParsedSubObject(new LiteralControl("\n\n"));
    this.AddContentTemplate("Briefing_Splash_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_7)));
    __parser.AddParsedSubObject(new LiteralControl("\n\n"));
    this.AddContentTemplate("Briefing_Splash_Body", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_8)));
}

/// <summary>
/// Writes the scripts region. On document ready, the script creates #qrcode inside
/// #modal-window-body; ShowQrCode depends on that element existing. Clicking a QR icon that is not
/// inside a .disabled-button posts BindingKey as pinCode to GetQrCode. On success, the returned
/// text is drawn as a 250 by 250 QR code with high error correction, and #background is shown.
/// </summary>
private void __Render__bctrl_6(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
__output.Write(@"
    <script>

        function ShowQrCode(e) {

            var qrcode = document.getElementById(""qrcode"");
            $(qrcode).html('');

            new QRCode(qrcode, {
                text: e,
                width: 250,
                height: 250,
                colorDark: ""#0966b9"",
                colorLight: ""#ffffff"",
                correctLevel: QRCode.CorrectLevel.H
            });

            pasteTitle('QR-code для подключения терминала на мобильном устройстве');

            $(""#background"").css('display', '');
        }

        $(function () {
            $('.briefing-button:not(.disabled-button) .qrcode-button-icon').click(function (e) {
                e.preventDefault();
                $.post('");
// Given only an action name, Url.Action resolves against the current controller.
__output.Write(Url.Action("GetQrCode"));
__output.Write("\', { pinCode: \'");
__output.Write(this.Model.BindingKey);
__output.Write(@"' }, function (result) {
                    if (result.success) {
                        ShowQrCode(result.data);
                    }
                });
            });

            var qrBody = $(""<div>"").addClass(""modal-body text-center"");
            qrBody.append($(""<div>"").attr(""id"", ""qrcode""));
            $(""#modal-window-body"").html(qrBody);
        });
    </script>
");
}

/// <summary>
/// Attaches a render delegate instead of building child controls, so __Render__bctrl_6 produces
/// this region's output at render time.
/// </summary>
private void __BuildControl__bctrl_6(System.Web.UI.Control __ctrl) {
    __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_6));
}

/// <summary>
/// Calls Platform.RenderExtensions for the splash CSS path and then for its overrides path, in that
/// order, before an inline rule that fixes both QR icon classes at 42 by 75 pixels.
/// </summary>
private void __Render__bctrl_7(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
__output.Write("\n    ");
this.Platform.RenderExtensions("/briefing/splash/css");
this.Platform.RenderExtensions("/briefing/splash/css/overrides");
__output.Write(@"<style>
        .qrcode-button-icon, .qrcode-icon-disabled {
            width: 42px !important;
            height: 75px !important;
        }
    </style>
");
}

/// <summary>
/// Same delegate pattern as the scripts region, for the CSS region.
/// </summary>
private void __BuildControl__bctrl_7(System.Web.UI.Control __ctrl) {
    __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_7));
}

/// <summary>
/// Writes the body from top to bottom: the banner and modal partial, the static graphics, the
/// settings link, the button forms, then the warnings script. Model flags gate parts of it:
/// NotShowPreshiftBriefing hides the preshift link, WithQrCode adds the QR button, AllowGroupExam
/// adds the group button, EnableCalvanexOKSBriefingIntegration adds an extra form, and
/// DontShowTrafficLight drops the warnings script.
/// </summary>
private void __Render__bctrl_8(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
__output.Write("\n    ");
this.Html.TryRenderSubscriptionBanner(false);
this.Html.RenderPartial("BriefingModalWindow");
__output.Write(@"<div class=""splash-page"">
        <div class=""graphics"">
            <div id=""bg-titul""></div>
            <div id=""bg-titul-gradient""></div>
            <div id=""main-logo""></div>
        </div>
        <div id=""settings"">
            <a href=""");
__output.Write(this.Model.SettingsUrl);
__output.Write("\" title=\"Управление системой\">\n                ");
this.Html.BriefingButton("<img src=\"/Content/Images/_briefing-settings-icon.png\" class=\"briefing-button-image\"></img>");
__output.Write("</a>\n        </div>\n        ");
if (!this.Model.NotShowPreshiftBriefing) {
__output.Write("<div id=\"preshift-briefing\">\n            <a href=\"");
__output.Write(this.Model.PreshiftBriefingUrl);
__output.Write("\" title=\"Предсменный инструктаж\">\n                ");
this.Html.BriefingButton("<img src=\"/Content/Images/preshift-briefing-splash-icon.png\" class=\"briefing-button-image\"></img>");
__output.Write("</a>\n        </div>\n        ");
}
__output.Write(@"<div id=""areas"" class=""container"">
            <div class=""center-block button-container"">
                <form action=""");
__output.Write(this.Model.PersonalBriefingUrl);
__output.Write(@""" method=""get"">
                    <div class=""button-row"">
                        <div class=""text-center"">
                            ");
// The personal and group buttons share one GET form posting to PersonalBriefingUrl; each submit is
// given its own Destination value.
this.Html.BriefingSubmit("Персональный инструктаж", new {Destination = "PersonalBriefing"});
__output.Write("</div>\n                        ");
// The QR icon written here is what the scripts region binds its GetQrCode click handler to.
if (this.Model.WithQrCode) {
__output.Write(@"<div class=""briefing-button qrcode-button"">
                            <div class=""briefing-button-main"">
                                <div class=""qrcode-container""><div class=""qrcode-button-icon""></div></div>
                            </div>
                        </div>
                        ");
}
__output.Write("</div>\n                    ");
if (this.Model.AllowGroupExam) {
__output.Write(@"<div class=""text-center"">
                            ");
this.Html.BriefingSubmit("Групповой инструктаж", new {Destination = "GroupBriefing"});
__output.Write("</div>\n                    ");
}
__output.Write(@"</form>

                <form action=""");
__output.Write(this.Model.SelfControlUrl);
__output.Write(@""" method=""get"">
                    <div class=""text-center"">
                        ");
this.Html.BriefingSubmit("Самоподготовка", new {Destination = "Prepare"});
__output.Write(@"</div>
                </form>

                <form action=""");
__output.Write(this.Model.ScheduleBrifingUrl);
__output.Write(@""" method=""get"">
                    <div class=""text-center"" id=""scheduleButtonContainer"">
                        ");
// The id scheduleButtonContainer is the element the warnings script attaches its overdue and
// upcoming badges to.
this.Html.BriefingSubmit("<span>График проведения инструктажей</span>", new {Destination = "ScheduleObserver"});
__output.Write(@"</div>
                </form>
                
                <form action=""");
__output.Write(this.Model.ScheduleFamiliarizationUrl);
__output.Write("\" method=\"get\">\n                    ");
// Unlike the other forms, this one carries Destination in a hidden field rather than passing it to
// BriefingSubmit.
this.Html.RenderHidden("Destination", "AdvertObserver");
// The id advertButtonContainer is the element the warnings script attaches its upcoming advert
// badge to.
__output.Write("<div class=\"text-center\" id=\"advertButtonContainer\">\n                        ");
this.Html.BriefingSubmit("<span>График ознакомления</span>");
__output.Write("</div>\n                </form>\n\n                ");
if (this.Model.EnableCalvanexOKSBriefingIntegration) {
__output.Write("<form action=\"");
__output.Write(this.Model.CalvanexOKSBriefingIntegrationUri);
__output.Write("\" method=\"get\">\n                    <div class=\"text-center\">\n                        ");
// The button label comes from the model instead of a fixed string.
this.Html.BriefingSubmit(this.Model.CalvanexOKSBriefingIntegrationButtonText);
__output.Write("</div>\n                </form>\n                ");
}
__output.Write("</div>\n        </div>\n    </div>\n    <script type=\"text/javascript\">\n        ");
// When shown, the script posts to GetWarnings and adds a badge for each truthy count. Overdue
// counts get a red badge and upcoming counts a yellow badge, both on the schedule button; upcoming
// adverts get a yellow badge on the advert button. A count of 0 or a missing count is falsy in
// JavaScript, so it adds no badge.
if (!this.Model.DontShowTrafficLight) {
__output.Write("\n        $(function () {\n            function addNotifyCounter(count, notifyClass, appendToElementId, title) {\n                $(\'<div />\').addClass(notifyClass)\n                    .append($(\'<div />\').addClass(\"notify-inner\").text(count).attr(\"title\", title))\n                    .appendTo(\"#\" + appendToElementId + \" .briefing-button-text\");\n            }\n\n            $.post(\'");
__output.Write(this.Url.Action("GetWarnings"));
__output.Write("\', null, function(response) {\n                if (response) {\n                    if (response.OverdueCount) {\n                        addNotifyCounter(response.OverdueCount, \"notify notify-red\", \"scheduleButtonContainer\", \"");
__output.Write(I18N.Splash.NotificationOverdueItemsCount);
__output.Write("\");\n                    }\n\n                    if (response.UpcomingCount) {\n                        addNotifyCounter(\n                            response.UpcomingCount,\n                            \"notify notify-yellow\",\n                            \"scheduleButtonContainer\",\n                            \"");
// The tooltip is formatted on the server. If DaysBeforeBriefingAllowed is 3, the template's {0}
// becomes 3, and that text is fixed at render time.
__output.Write(string.Format(I18N.Splash.NotificationUpcomingItemsCountTemplate, Calvanex.Briefing.BriefingApplication.DaysBeforeBriefingAllowed));
__output.Write("\"\n                            );\n                    }\n\n                    if (response.UpcomingAdverts) {\n                        addNotifyCounter(response.UpcomingAdverts, \"notify notify-yellow\", \"advertButtonContainer\", \"");
__output.Write(I18N.Splash.NotificationUpcomingAdvertsCount);
__output.Write("\");\n                    }\n                }\n            });\n        });\n        ");
}
__output.Write("\n    </script>\n");
}

/// <summary>
/// Same delegate pattern, for the body region.
/// </summary>
private void __BuildControl__bctrl_8(System.Web.UI.Control __ctrl) {
    __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_8));
}
/// <summary>
/// Follows the master's order, then attaches the dependencies the constructor cached in
/// __fileDependencies.
/// </summary>
protected override void FrameworkInitialize() {
    base.FrameworkInitialize();
    this.SetStringResourcePointer(global::Calvanex.Splash.Views.Splash.IndexPage.@__stringResource, 0);
    this.__BuildControlTree(this);
    this.AddWrappedFileDependencies(global::Calvanex.Splash.Views.Splash.IndexPage.@__fileDependencies);
}
/// <summary>
/// These statics are shared by all instances of this page type.
/// </summary>
private static bool __initialized;
private static object __stringResource;
private static object __fileDependencies;
private static int __autoHandlers;
    }
}
