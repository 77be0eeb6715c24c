/*
 * Renders a photo capture step for the view model's attempt inside the master page's
 * Calvanex_Content placeholder. It writes a hidden form that posts the attempt id, evidence,
 * reason and return URL. It then writes desktop and mobile layouts, each with a camera area and
 * take, retake and continue buttons, followed by a script that drives them. FrameworkInitialize
 * builds the control tree, which registers a template whose only job is to attach
 * __Render__bctrl_16 as the render delegate, so all markup is written at render time. Static
 * fields hold state shared by every instance, and the first constructor run fills the file
 * dependency list.
 */
#pragma warning disable 1591

namespace Calvanex.Auth.Views.AuthUser
{
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Calvanex.Auth.ViewModels;
    using Calvanex.Core.Mvc;
    using System.Web.Mvc.Html;
    
    
    /// <summary>
    /// IRequiresSessionState gives the handler read-write session access, and IHttpHandler lets the
    /// page serve requests directly.
    /// </summary>
    public class PhotoFixationPage : CalvanexViewPage <PhotoFixationViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by all instances; once true, later constructors skip rebuilding
        /// the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Handed to SetStringResourcePointer with offset 0 in FrameworkInitialize; no member of
        /// this class assigns it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of the master page and view paths, built in the constructor and added to
        /// each instance in FrameworkInitialize, so a change to either file makes the page
        /// recompile.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Backing store for AutoHandlers; because it is static, a value set through one instance
        /// is seen by all.
        /// </summary>
        private static int @__autoHandlers;

        public PhotoFixationPage() {
            // The virtual path is per instance, so it is set on every construction, while the
            // shared dependency array is built only while __initialized is false.
            this.AppRelativeVirtualPath = "~/Views/AuthUser/PhotoFixation.aspx";
            if ((@__initialized == false)) {
                // Two entries: the master page path exactly as MasterPageFile gives it, and the
                // app-relative path of this view.
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/AuthUser2.master";
                dependencies[1] = "~/Views/AuthUser/PhotoFixation.aspx";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
        }
        /// <summary>
        /// Overrides the base property so that it reads and writes the shared static field instead
        /// of per-instance state.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Shortcut to the HttpApplication that is serving the current request.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Casts the context profile to DefaultProfile; the cast throws InvalidCastException if a
        /// different profile type is configured.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// The master page is set first so that the Calvanex_Content template below fills the
        /// master's placeholder of that name.
        /// </summary>
        private void @__BuildControlTree(Calvanex.Auth.Views.AuthUser.PhotoFixationPage @__ctrl) {
            this.MasterPageFile = "/Views/Shared/AuthUser2.master";
            this.InitializeCulture();
            // The builder creates no controls itself. It calls __BuildControl__bctrl_16 on the
            // content container, which only attaches the render delegate.
            this.AddContentTemplate("Calvanex_Content", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl_16));
            // Adds the trailing whitespace as a literal child of the page itself, outside the
            // content template.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
"));
        }
        
        private void @__Render__bctrl_16(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            // The desktop camera box is fixed at 240 by 303 pixels, matching the sizes the script
            // passes to the webcam widget; rules under the 961px media query restyle the mobile
            // layout.
            @__output.Write(@"
    <style>
        #camera-container {
            width: 240px;
            height: 303px;
            margin: auto;
        }
        video {
            object-fit: cover;
            box-shadow: 0 4px 34px 0 rgba(0, 0, 0, 0.25);
        }
        .calvanex-auth-by-select-group {
            margin-bottom: 20px;
            font-weight: 500;
        }
        .login-button-container {
            margin-top: 30px;
            text-align: right;
            padding-right: 34px;
        }
        #take-snapshot-btn {
            margin: 0 20px 0 0;
            width: 170px;
        }
        #retake-snapshot-btn {
            margin: 0 20px 0 0;
            width: 194px;
        }
        #continue-btn {
            margin: 0;
            width: 157px;
        }
        #continue-btn:disabled, #take-snapshot-btn:disabled {
            background-color: #eceff1;
            color: #90a4ae;
            border: 1px solid #90a4ae;
        }
        .calvanex-auth-users-background {
            background-image: none;
        }

        @media screen and (max-width: 961px) {
            #auth-container {
                position: absolute;
                width: 100%;
                top: 60px;
                bottom: 0;
            }

            #auth-container .row.align-items-center {
                margin-left: 0;
                margin-right: 0;
            }

            #auth-container > div {
                align-items: flex-start !important;
            }	

            .calvanex-auth-by-select-root-container {
                display: flex;
                flex-direction: column;
            }

            .calvanex-auth-by-select-root-container, .col.px-0, .calvanex-auth-by-select-main-container, .calvanex-auth-by-select-group-main-container {
                height: 100%;
            }

            .calvanex-auth-by-select-root-container .auth-header.row {
                padding-top: 8px;
                margin-top: 0;
                margin-left: 16px;
                margin-right: 16px;
            }

            .calvanex-auth-by-select-root-container .auth-form.row {
                flex: 1;
            }

            .auth-form.row {
                width: 100%;
                padding: 20px 16px;
                flex-direction: column;
                text-align: center;
                margin-right: auto;
                margin-left: auto;
                margin-top: auto;
                margin-bottom: auto;
            }

            .calvanex-blue-back-to-main-button {
                background-image: none;
                align-items: center;
                gap: 8px;
                display: inline-flex;
            }

            .calvanex-blue-back-to-main-button span.label {
                font-size: 15px;
                margin-left: 0;
            }

            .calvanex-blue-back-to-main-button div.icon {
                margin-left: 0;
                min-width: 24px;
                height: 24px;
                display: block;
                mask-image: var(--icon-back-to-button-mobile);
                mask-size: 24px;
                mask-repeat: no-repeat;
                mask-position: center;
                background-color: var(--color-icon-primary);
            }

            .photo-fixation-title-container {
                height: 67px;
                display: flex;
                flex-direction: column;
                align-items: center;
                padding: 0px;
                margin-bottom: 16px;
                gap: 5px;
            }

            .calvanex-auth-title {
                width: 288px;
                height: 26px;
                font-family: Roboto;
                font-weight: 500;
                font-size: 22px;
                line-height: normal;
                letter-spacing: 0px;
                text-align: center;
                color: var(--color-text-black);
            }

            .calvanex-auth-by-select-group {
                width: 288px;
                height: 36px;
                margin-top: 0;
                margin-bottom: 0;
                opacity: 1;
                font-family: Roboto;
                font-weight: 400;
                font-size: 13px;
                line-height: 18px;
                letter-spacing: 0px;
                text-align: center;
                color: var(--color-text-gray);
            }

            .mobile-button-container {
                display: flex;
                flex-direction: column;
                text-align: center;
                margin-top: 20px;
                gap: 20px;
            }

            #mobile-continue-btn:disabled, #mobile-take-snapshot-btn:disabled {
                color: var(--color-text-gray);
                border: 1px solid var(--color-border-disabled);
            }

            .calvanex-button-alternative {
                width: 100%;
                height: 36px;
                margin: 0;
                padding: 8px 16px;
                align-items: center;
                border-radius: 4px;
                flex: 1 0 0;
                text-align: center;
                font-family: Roboto;
                font-size: 12px;
                font-style: normal;
                font-weight: 400;
                line-height: 16px;
                text-transform: uppercase;
            }

            #mobile-camera-container {
                flex-direction: column;
                justify-content: center;
                align-items: center;
                gap: 12px;
                border: 0px !important;
                border-radius: 8px !important;
                background-color: #F8F9FA;
            }
        }
    </style>
    ");
            // Enables client-side validation metadata for the helpers rendered after this call.
            this.Html.EnableClientValidation();
            // Posts to SavePhotoEvidenceToAttempt on the Test controller in the Exam area; the id
            // save-photo-form is what the script's continue handler submits.
            using (Html.BeginForm("SavePhotoEvidenceToAttempt", "Test", new {
                    Area = "Exam"
                }, System.Web.Mvc.FormMethod.Post, new {
                    id = "save-photo-form",
                    autocomplete = "off"
                })) {
                // Only hidden fields sit inside the form, and the visible buttons are outside it,
                // so clicking a button never submits by itself; only the continue handler posts.
                @__output.Write(this.Html.HiddenFor(m => m.AttemptId));
                @__output.Write("\n        ");
                // The explicit id evidence ties this field to the script: OnCameraUpload writes
                // the uploaded file name here, and getSaveService reads it back for the replace
                // parameter.
                @__output.Write(this.Html.HiddenFor(m => m.Evidence, new {
                            id = "evidence"
                        }));
                @__output.Write("\n        ");
                @__output.Write(this.Html.HiddenFor(m => m.Reason));
                @__output.Write("\n        ");
                @__output.Write(this.Html.HiddenFor(m => m.ReturnUrl));
                @__output.Write("\n    ");
            }
            // Desktop layout; the script hides it on mobile devices, and the script also fills
            // learning-title and learning-icon, which start empty.
            @__output.Write("<div class=\"show-desktop\">\n        <div class=\"calvanex-auth-users-background\">\n            <div class=\"container h-100\">\n                <div class=\"row align-items-center h-100 form-container\">\n         " +
                    "           <div class=\"container calvanex-auth-users-container\">\n                    " +
                    "        <div class=\"row auth-form container_m\">\n                                <div" +
                    " class=\"col-auto px-0\">\n                                    <div class=\"calvanex-au" +
                    "th-users-form-left-side\">\n                                        <div class=\"o" +
                    "limp-learning-container\">\n                                            <div id=" +
                    "\"learning-icon\"></div>\n                                            <span id=\"le" +
                    "arning-title\" class=\"calvanex-learning-container-title\"></span>\n                    " +
                    "                    </div>\n                                    </div>\n            " +
                    "                    </div>\n                                <div class=\"col-auto" +
                    " px-0\">\n                                    <div class=\"calvanex-auth-users-form-rig" +
                    "ht-side\">\n                                        <div class=\"calvanex-auth-users-fo" +
                    "rm-main\">\n                                            <div class=\"calvanex-auth-titl" +
                    "e\">");
            // The title and hint are written twice from the same resource properties, once for the
            // desktop block and once for the mobile block.
            @__output.Write(Calvanex.I18N.Calvanex.Auth.PhotoFixation);
            @__output.Write(@"</div>

                                            <div class=""calvanex-auth-by-select-group"">");
            @__output.Write(Calvanex.I18N.Calvanex.Auth.TakePhotoHint);
            @__output.Write(@"</div>

                                            <div id=""camera-container""></div>

                                            <div class=""login-button-container"">
                                                <button id=""take-snapshot-btn"" class=""btn calvanex-button-alternative"">");
            // These desktop ids (take-snapshot-btn, retake-snapshot-btn, continue-btn) are the
            // ones the script binds when the device isn't mobile.
            @__output.Write(Calvanex.I18N.Calvanex.Auth.TakePhoto);
            @__output.Write("</button>\n                                                <button id=\"retake-s" +
                    "napshot-btn\" class=\"btn calvanex-button-alternative calvanex-btn-outline-blue\">");
            @__output.Write(Calvanex.I18N.Calvanex.Auth.RetakePhoto);
            @__output.Write("</button>\n                                                <button id=\"conti" +
                    "nue-btn\" class=\"btn calvanex-button-alternative\">");
            @__output.Write(Calvanex.I18N.Calvanex.Auth.Continue);
            // The mobile block starts with d-none and is shown only by the script on a mobile
            // device; its back link goes to the site root.
            @__output.Write(@"</button>
                                            </div>
                                        </div>
                                    </div>
                                </div>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
        </div>
    </div>

    <div class=""show-mobile d-none"">
        <div id=""auth-container"">
            <div class=""row align-items-center"">
                <div class=""col-12 col-xl-8 px-0"">
                    <div class=""calvanex-auth-by-select-root-container"">
                        <div class=""auth-header row"">
                            <a href=""/"" class=""calvanex-blue-back-to-main-button"">
                                <div class=""icon""></div>
                                <span class=""label"">");
            @__output.Write(Calvanex.I18N.Calvanex.Auth.ToModeSelection);
            @__output.Write(@"</span>
                            </a>
                        </div>
                        <div class=""auth-form row"">
                            <div class=""col-auto px-0"">
                                <div class=""photo-fixation-title-container"">
                                    <div class=""calvanex-auth-title"">");
            @__output.Write(Calvanex.I18N.Calvanex.Auth.PhotoFixation);
            @__output.Write(@"</div>
                                    <div class=""calvanex-auth-by-select-group"">");
            @__output.Write(Calvanex.I18N.Calvanex.Auth.TakePhotoHint);
            @__output.Write(@"</div>
                                </div>

                                <div id=""mobile-camera-container""></div>

                                <div class=""mobile-button-container"">
                                    <button id=""mobile-take-snapshot-btn"" class=""btn calvanex-button-alternative"">");
            // Mobile buttons use the desktop ids prefixed with mobile-, so the script can pick one
            // set and bind the same handlers to whichever it chose.
            @__output.Write(Calvanex.I18N.Calvanex.Auth.TakePhoto);
            @__output.Write("</button>\n                                    <button id=\"mobile-retake-s" +
                    "napshot-btn\" class=\"btn calvanex-button-alternative calvanex-btn-outline-blue\">");
            @__output.Write(Calvanex.I18N.Calvanex.Auth.RetakePhoto);
            @__output.Write("</button>\n                                    <button id=\"mobile-continu" +
                    "e-btn\" class=\"btn calvanex-button-alternative\">");
            @__output.Write(Calvanex.I18N.Calvanex.Auth.Continue);
            // At document ready the script picks one layout and shows it while hiding the other.
            // In both cases it hides retake and disables continue and take until the camera
            // reports live. It then stores the chosen container and buttons in variables that
            // every later handler uses.
            @__output.Write(@"</button>
                                </div>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
        </div>
    </div>

    <script>
        $(function () {
            var viewportHeight = $(window).height();
            var camera_width = null;
            var camera_height = null;
            var camera;
            var take_snapshot_btn;
            var retake_snapshot_btn;
            var continue_btn;

            if ($.Calvanex.isMobileDevice()) {
                $('.show-desktop').addClass('d-none');
                $('.show-mobile').removeClass('d-none');
                $('#mobile-retake-snapshot-btn').hide();
                $('#mobile-continue-btn, #mobile-take-snapshot-btn').prop('disabled', true);
                camera = $('#mobile-camera-container');
                take_snapshot_btn = $('#mobile-take-snapshot-btn');
                retake_snapshot_btn = $('#mobile-retake-snapshot-btn');
                continue_btn = $('#mobile-continue-btn');
            } else {
                $('.show-mobile').addClass('d-none');
                $('.show-desktop').removeClass('d-none');
                $('#learning-title').append('");
            // Inserted into a single-quoted script literal that appends the title text to
            // learning-title.
            @__output.Write(Calvanex.I18N.Calvanex.Auth.PhotoFixation);
            // On mobile the camera width follows the container, and the height is the window
            // height minus 334, so an 800px window gives 466px. Desktop uses a fixed 240 by 303.
            // Going live enables take snapshot and clears the border. A camera error enables
            // continue, so the form can still post with evidence unchanged. An upload stores the
            // file name in evidence and enables continue. When the widget reports a previously
            // cancelled photo, the save URL gets ?replace= plus the current evidence value.
            @__output.Write(@"');
                $('#learning-icon').addClass('calvanex-photo-fixation-icon');
                $('#retake-snapshot-btn').hide();
                $('#continue-btn, #take-snapshot-btn').prop('disabled', true);
                camera = $('#camera-container');
                take_snapshot_btn = $('#take-snapshot-btn');
                retake_snapshot_btn = $('#retake-snapshot-btn');
                continue_btn = $('#continue-btn');
            }

            if ($.Calvanex.isMobileDevice()) {
                const height_header_plus_bottom = 334;
                camera_width = camera.width();
                camera_height = viewportHeight - height_header_plus_bottom;
            }
            else {
                camera_width = 240;
                camera_height = 303;
            }

            var authWebcam = camera.olimpwebcam({
                onCameraLive: function () {
                    take_snapshot_btn.prop('disabled', false);
                    camera.css(""border"", ""none"");
                },
                onCameraError: function () {
                    continue_btn.prop('disabled', false);
                    camera
                        .css(""border"", ""1px solid #90a4ae"")
                        .css(""border-radius"", ""5px"")
                },
                OnCameraUpload: function (filename) {
                    $('#evidence').val(filename);
                    continue_btn.prop('disabled', false);
                },
                getSaveService: function (container) {
                    var url = '/BriefingIntro/Auth/MakePhoto',
                        replace = container.wasPreviouslyCancelled();

                    if (replace) {
                        url += '?replace=' + $('#evidence').val();
                    }

                    return url;
                },
                camNotFoundMessage: """);
            // Written inside a double-quoted script literal as the widget's message when no camera
            // is found.
            @__output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.CameraNotFound);
            // Take snapshot hides itself and shows an enabled retake. On mobile it first sets the
            // rotation from whether the container is taller than it is wide, then calls makePhoto.
            // Retake hides itself, calls cancelPhoto, shows take again and disables continue until
            // the next upload or camera error. Continue only submits save-photo-form.
            @__output.Write(@""",
                camera_width: camera_width,
                camera_height: camera_height
            }).data('ui-olimpwebcam');

            take_snapshot_btn.on('click', function () {
                var self = $(this);
                self.hide();
                retake_snapshot_btn.show().prop('disabled', false);

                if ($.Calvanex.isMobileDevice())
                    authWebcam.setRotation(camera.height() > camera.width());

                authWebcam.makePhoto();
            });

            retake_snapshot_btn.on('click', function () {
                var self = $(this);
                self.hide();
                authWebcam.cancelPhoto();
                take_snapshot_btn.show();
                continue_btn.prop('disabled', true);
            });

            continue_btn.on('click', function () {
                $('#save-photo-form').submit();
            });
        });
    </script>
");
        }
        
        /// <summary>
        /// Runs when the template is instantiated in the master's placeholder; it adds no child
        /// controls, so the container's output is exactly what __Render__bctrl_16 writes.
        /// </summary>
        private void @__BuildControl__bctrl_16(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_16));
        }
        /// <summary>
        /// Order matters: the control tree sets MasterPageFile and registers the content template,
        /// and file dependencies and input validation are applied after it.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // Marks the request's form, query string and cookie collections for validation, so
            // input that looks dangerous throws when one of those collections is first read.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value that identifies this page type to the framework.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1626675298;
        }
    }
}
#pragma warning restore 1591
