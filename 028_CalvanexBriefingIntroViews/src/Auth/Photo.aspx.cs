/*
 * Renders the photo step of the briefing intro sign-in as a content page inside the
 * BriefingIntroUser master, filling one placeholder with markup and another with script. The
 * markup holds two forms: a GET form that carries LoginId back to ResetLoginAndBackToIndex, and a
 * POST form whose hidden LoginId, EmployeeId and Evidence fields go to
 * AddWorkerCredentialsAndRedirectToBriefings. The script drives a webcam widget, writes the
 * uploaded photo's file name into the Evidence field, and enables or disables the buttons as the
 * camera reports its state.
 */
namespace Calvanex.Briefing.Intro.Views.Auth
{
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using Calvanex.Briefing.Intro.ViewModels;
    using Calvanex.Core.Mvc;
    using Calvanex.I18N;

    /// <summary>
    /// Typed to CreatePhotoViewModel so the HiddenFor lambdas can bind its LoginId, EmployeeId and
    /// Evidence values.
    /// </summary>
    public class PhotoPage : CalvanexViewPage<CreatePhotoViewModel>
    {
        /// <summary>
        /// The placeholder names passed to AddContentTemplate have to exist in this master, or the
        /// content has nowhere to go.
        /// </summary>
        private const string MasterPage = "/Views/Shared/BriefingIntroUser.master";

        public PhotoPage()
        {
            AppRelativeVirtualPath = "~/Views/Auth/Photo.aspx";
        }

        protected override void FrameworkInitialize()
        {
            // ValidateInput makes later reads of form, query string and cookie values get checked
            // for potentially dangerous input.
            base.FrameworkInitialize();
            BuildControlTree();
            Request.ValidateInput();
        }

        private void BuildControlTree()
        {
            // The master page must be assigned before PreInit ends, and setting it during
            // framework initialization does that.
            MasterPageFile = MasterPage;
            InitializeCulture();

            // The builder runs BuildContent only when the master's placeholder instantiates the
            // template.
            AddContentTemplate("Calvanex_BriefingIntroUser_Content", new CompiledTemplateBuilder(BuildContent));
            ((IParserAccessor)this).AddParsedSubObject(new LiteralControl("\t\n\n"));
            AddContentTemplate("Calvanex_BriefingIntroUser_Js", new CompiledTemplateBuilder(BuildScripts));
        }

        private void BuildContent(Control container)
        {
            // The container then renders through RenderContent and not through child controls.
            container.SetRenderMethodDelegate(RenderContent);
        }

        private void BuildScripts(Control container)
        {
            container.SetRenderMethodDelegate(RenderScripts);
        }

        private void RenderContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    \n    ");
            // Turned on before either form opens, so the forms are rendered with client validation
            // enabled.
            Html.EnableClientValidation();

            output.Write("<div id=\"briefing-intro-auth-container\" class=\"briefing-intro-container\">\n        <h1>");
            output.Write(global::Calvanex.I18N.Calvanex.BriefingIntro.Auth.RegistrationTitle);
            output.Write("</h1>\n        <div class=\"tip\">");
            output.Write(global::Calvanex.I18N.Calvanex.BriefingIntro.Auth.Evidence);
            output.Write("</div>\n        \n        <div id=\"auth-camera-container\"></div>\n            \n        <div class=\"text-center\">\n            ");

            // Disposing the form writes its closing tag, so the hidden field is written inside the
            // using block to land within the form.
            using (Html.BeginForm("ResetLoginAndBackToIndex", "Auth", FormMethod.Get, new { id = "back-to-index-form", autocomplete = "off" }))
            {
                output.Write(Html.HiddenFor(m => m.LoginId));
                output.Write("\n            ");
            }

            using (Html.BeginForm("AddWorkerCredentialsAndRedirectToBriefings", "Auth", FormMethod.Post, new { id = "add-worker-form", autocomplete = "off" }))
            {
                output.Write(Html.HiddenFor(m => m.LoginId));
                output.Write("\n                ");
                output.Write(Html.HiddenFor(m => m.EmployeeId));
                output.Write("\n                ");
                // The explicit id "evidence" is what the script's selector targets when it stores
                // the uploaded file name.
                output.Write(Html.HiddenFor(m => m.Evidence, new { id = "evidence" }));
                output.Write("\n            ");
            }

            // These buttons sit outside both forms and submit them only through the script's click
            // handlers.
            output.Write("<button id=\"cancel-photo\" class=\"btn calvanex-button-alternative calvanex-btn-outline-blue\">");
            output.Write(global::Calvanex.I18N.Calvanex.BriefingIntro.Auth.CancelPhoto);
            output.Write("</button>\n            <button id=\"cancel-snapshot\" class=\"btn calvanex-button-alternative\">");
            output.Write(global::Calvanex.I18N.Calvanex.BriefingIntro.Auth.CancelSnapshot);
            output.Write("</button>\n            <button id=\"take-snapshot\" class=\"btn calvanex-button-alternative\">");
            output.Write(global::Calvanex.I18N.Calvanex.BriefingIntro.Auth.TakeSnapshot);
            output.Write("</button>\n            <button id=\"submit\" class=\"btn calvanex-button-alternative\">");
            output.Write(global::Calvanex.I18N.Calvanex.BriefingIntro.Auth.Continue);
            output.Write("</button>\n        </div>\n    </div>\n\n");
        }

        private void RenderScripts(HtmlTextWriter output, Control container)
        {
            // Only cancel-photo starts enabled: take-snapshot waits for onCameraLive, and submit
            // waits for an upload or a camera error, so a camera error lets the user continue with
            // Evidence empty. After a cancelled snapshot, a stored Evidence of a.jpg makes the
            // save URL /BriefingIntro/Auth/MakePhoto?replace=a.jpg.
            output.Write("\n    \n    <script type=\"text/javascript\">\n\n        $(function () {\n            $('#submit, #take-snapshot, #cancel-snapshot').prop('disabled', true);\n\n            $('#cancel-snapshot').hide();\n\n            var authWebcam = $('#auth-camera-container').briefingwebcam({\n                onCameraLive: function() {\n                    $('#take-snapshot').prop('disabled', false);\n                },\n                onCameraError: function() {\n                    $('#submit').prop('disabled', false);\n                },\n                OnCameraUpload: function(filename) {\n                    $('#evidence').val(filename);\n                    $('#submit').prop('disabled', false);\n                },\n                getSaveService: function(container) {\n                    var url = '/BriefingIntro/Auth/MakePhoto',\n                        replace = container.wasPreviouslyCancelled();\n\n                    if (replace) {\n                        url += '?replace=' + $('#evidence').val();\n                    }\n\n                    return url;\n                },\n                camNotFoundMessage: \"");
            // The widget shows this localized text when no camera is found.
            output.Write(global::Calvanex.I18N.Calvanex.BriefingIntro.Auth.CameraNotFound);
            // Cancelling a snapshot disables submit again until a new upload re-enables it, so a
            // discarded photo can't be posted.
            output.Write("\"\n            }).data('ui-briefingwebcam');\n\n            $('#take-snapshot').on('click', function () {\n                var self = $(this);\n                self.hide();\n\n                $('#cancel-snapshot').show().prop('disabled', false);\n\n                authWebcam.makePhoto();\n            });\n\n            $('#cancel-snapshot').on('click', function () {\n                var self = $(this);\n                self.hide();\n\n                authWebcam.cancelPhoto();\n\n                $('#submit').prop('disabled', true);\n                $('#take-snapshot').show();\n            });\n\n            $('#submit').on('click', function () {\n                $('#add-worker-form').submit();\n            });\n\n            $('#cancel-photo').on('click', function () {\n                $('#back-to-index-form').submit();\n            });\n        });\n\n    </script>\n");
        }
    }
}
