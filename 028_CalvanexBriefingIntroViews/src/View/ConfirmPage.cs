/*
 * Renders the briefing confirmation step inside the BriefingIntroUser master page from a
 * ConfirmViewModel. The constructor prepares the file dependency list once for the type.
 * FrameworkInitialize then builds the control tree, which registers a content template whose
 * render delegate writes every piece of markup. The output holds two POST forms of hidden fields,
 * a camera or no-camera block chosen by DisableCamera, and a script. That script unlocks the
 * "learnt" checkbox and the submit button, records the photo file name and learnt flag into the
 * finish form's hidden inputs, and submits that form.
 */
namespace Calvanex.Briefing.Intro.Views.View
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;

    using Calvanex.Briefing.Intro.ViewModels;
    using Calvanex.Core.Mvc;

    using BriefingIntroStrings = global::Calvanex.I18N.Calvanex.BriefingIntro;

    /// <summary>
    /// Implementing IRequiresSessionState gives the page read/write access to session state while
    /// it handles the request.
    /// </summary>
    public class ConfirmPage : CalvanexViewPage<ConfirmViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Static, so it is shared by every instance of the page type; once set, later
        /// constructions skip rebuilding the dependency list.
        /// </summary>
        private static bool __initialized;
        
        private static object __stringResource;
        
        /// <summary>
        /// Filled by the first constructor run and attached to each instance in
        /// FrameworkInitialize, which runs after construction, so it is already set when read.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Static backing store, so a value set through AutoHandlers on one instance is seen by
        /// every instance.
        /// </summary>
        private static int __autoHandlers;

        public ConfirmPage()
        {
            // Set on each instance, outside the one-time block, so every page object knows its own
            // virtual path.
            this.AppRelativeVirtualPath = "~/Views/View/Confirm.aspx";
            if (!__initialized)
            {
                // Two entries: the master page and this view's own file.
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/BriefingIntroUser.master";
                dependencies[1] = "~/Views/View/Confirm.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after __fileDependencies is assigned, so a constructor that sees the
                // flag also finds the wrapped list.
                __initialized = true;
            }
        }

#pragma warning disable 618

        [Obsolete]
        protected override int AutoHandlers
        {
            set
            {
                __autoHandlers = value;
            }
            get
            {
                return __autoHandlers;
            }
        }

#pragma warning restore 618

        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // Hard cast: it throws InvalidCastException if the context profile is of another
                // type.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void __BuildControlTree(ConfirmPage __ctrl)
        {
            // The master page has to be set before content templates are added, because the
            // content placeholder ID below must exist in that master.
            this.MasterPageFile = "/Views/Shared/BriefingIntroUser.master";

            // Applies culture settings before rendering, which is when the localized
            // BriefingIntroStrings values are read.
            this.InitializeCulture();

            // Maps the master's "Calvanex_BriefingIntroUser_Content" placeholder to a template
            // whose container renders through __Render__bctrl_28.
            this.AddContentTemplate("Calvanex_BriefingIntroUser_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_28)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n\n"));
        }

        /// <summary>
        /// Writes the whole content area straight to the writer in document order; Model and Html
        /// are read as it runs.
        /// </summary>
        private void __Render__bctrl_28(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    \n    ");

            // Turned on before the forms open, so the form helpers below can emit client
            // validation data.
            this.Html.EnableClientValidation();

            __output.Write("<div id=\"briefing-intro-confirm-container\" class=\"briefing-intro-container\">\n" +
                    "        ");
            // Posts back to View/Index, carrying the employee, briefing, link and login
            // identifiers as hidden fields.
            using (System.Web.Mvc.Html.FormExtensions.BeginForm(
                this.Html, 
                "Index", 
                "View", 
                System.Web.Mvc.FormMethod.Post, 
                new {@class="again-form", autocomplete="off"})) {

                __output.Write(Html.HiddenFor(m => m.EmployeeId));
                __output.Write("\n            ");
                __output.Write(Html.HiddenFor(m => m.BriefingId));
                __output.Write("\n            ");
                __output.Write(Html.HiddenFor(m => m.BriefingLink));
                __output.Write("\n            ");
                __output.Write(Html.HiddenFor(m => m.LoginId));
                __output.Write("\n        ");
            }
            // This is the form the script submits when confirm-submit is clicked; it posts to
            // View/Finish.
            using (System.Web.Mvc.Html.FormExtensions.BeginForm(
                this.Html, 
                "Finish", 
                "View", 
                System.Web.Mvc.FormMethod.Post, 
                new {@class="finish-form", autocomplete="off"})) {

                __output.Write(Html.HiddenFor(m => m.EmployeeId));
                __output.Write("\n            ");
                __output.Write(Html.HiddenFor(m => m.BriefingId));
                __output.Write("\n            ");
                __output.Write(Html.HiddenFor(m => m.LoginId));
                __output.Write("\n            ");
                // The explicit id "evidence" is what the script uses to store the uploaded photo
                // file name and to build the replace URL.
                __output.Write(Html.HiddenFor(m => m.Evidence, new { id = "evidence" }));
                __output.Write("\n            ");
                // The explicit id "is-learnt" is read by isBriefingLearnt and written by the
                // checkbox handler, so the posted IsLearnt reflects the user's toggle.
                __output.Write(Html.HiddenFor(m => m.IsLearnt, new { id = "is-learnt" }));
                __output.Write("\n            ");
                __output.Write(Html.HiddenFor(m => m.AlternativeCourceName));
                __output.Write("\n            ");
                __output.Write(Html.HiddenFor(m => m.DisableCamera));
                __output.Write("\n            ");
                __output.Write(Html.HiddenFor(m => m.BriefingBeginDate));
                __output.Write("\n        ");
            }
            __output.Write("<h1>");
            __output.Write(BriefingIntroStrings.Common.ConfirmTitle);
            __output.Write("</h1>\n        \n        \n        ");

            // Camera mode: shows the webcam area, the snapshot buttons, a tip, the checkbox and
            // the submit button.
            if (!Model.DisableCamera)
            {
                __output.Write("<div id=\"auth-camera-container\"></div>\n\n        <div class=\"buttons-panel " +
                        "text-center\">\n            <button id=\"take-snapshot\" class=\"btn calvanex-button" +
                        "-alternative\">");
                __output.Write(BriefingIntroStrings.Auth.TakeSnapshot);
                __output.Write("</button>\n            <button id=\"cancel-snapshot\" class=\"btn calvanex-button" +
                        "-alternative\">");
                __output.Write(BriefingIntroStrings.Auth.CancelSnapshot);
                __output.Write("</button>\n        </div>\n\n        <div class=\"tip briefing-confirm-tip" +
                        "\">");
                __output.Write(BriefingIntroStrings.Common.ConfirmTip);
                __output.Write("</div>\n\n        <div class=\"buttons-panel text-center\">\n            <!--" +
                        " TODO: move this into wrapper/widget -->\n            <div id=\"briefing-confirm-" +
                        "speudocheckbox\" class=\"briefing-intro-checkbox\">\n                <div class=" +
                        "\"briefing-checkbox-splitter\">\n                    <div class=\"briefing-checkbo" +
                        "x-checker calvanex-checkbox-unchecked\"></div>\n                    <div class=\"bri" +
                        "efing-checkbox-text\">");
                __output.Write(BriefingIntroStrings.Common.IsLearnt);
                // confirm-submit starts disabled; the script enables it only once the learnt flag
                // is true and the other conditions are met.
                __output.Write("</div>\n                </div>\n            </div>\n        </div>\n\n " +
                        "       <div class=\"buttons-panel text-center\">\n            <button id=\"confir" +
                        "m-submit\" disabled=\"disabled\" class=\"btn calvanex-button-alternative\">");
                __output.Write(BriefingIntroStrings.Common.DoConfirm);
                __output.Write("</button>\n        </div>\n        ");
            }
            // Closes the main container, so the no-camera block below is written outside it.
            __output.Write("</div>\n    ");

            // No-camera mode: only the checkbox and a disabled submit button; the script enables
            // the checkbox straight away in this case.
            if (Model.DisableCamera)
            {
                __output.Write("<div>\n        <div class=\"buttons-panel\">\n            <!-- TODO: move this" +
                        " into wrapper/widget -->\n            <div id=\"briefing-confirm-speudocheckbox\" " +
                        "class=\"briefing-intro-checkbox\">\n                <div class=\"briefing-checkbox" +
                        "-splitter\">\n                    <div class=\"briefing-checkbox-checker calvanex-ch" +
                        "eckbox-unchecked\"></div>\n                    <div class=\"briefing-checkbox-tex" +
                        "t\">");
                __output.Write(BriefingIntroStrings.Common.IsLearnt);
                __output.Write("</div>\n                </div>\n            </div>\n        </div>\n        <" +
                        "div class=\"buttons-panel text-center\">\n            <button id=\"confirm-submit" +
                        "\" disabled=\"disabled\" class=\"btn calvanex-button-alternative\">");
                __output.Write(BriefingIntroStrings.Common.DoConfirm);
                __output.Write("</button>\n        </div>\n    </div>\n    ");
            }
            // isBriefingLearnt accepts true, "true" and "True" because the field can hold either
            // form. HiddenFor writes a C# bool as "True", while the click handler's val(true)
            // stores "true".
            __output.Write("<script type=\"text/javascript\">\n        function isBriefingLearnt() {\n            var le" +
                    "arntValue = $(\'#is-learnt\').val();\n            return learntValue === true || lea" +
                    "rntValue === \"true\" || learntValue === \"True\";\n        }\n\n        $(function " +
                    "() {\n\n            if (\'");
            // A C# bool prints as "True" or "False", so the script's comparison with 'False'
            // chooses the camera branch exactly when DisableCamera is false.
            __output.Write(Model.DisableCamera);
            // In camera mode the snapshot buttons and checkbox start disabled and cancel is
            // hidden. A live camera enables taking a snapshot. A camera error enables the checkbox
            // instead. An upload stores the returned file name in #evidence, enables the checkbox,
            // and enables submit if learnt is already set. After a cancel, getSaveService adds
            // ?replace= with the current evidence value so the next upload names the earlier file.
            __output.Write("\' === \'False\') {\n                $(\'#take-snapshot, #cancel-snapshot, #briefin" +
                    "g-confirm-speudocheckbox\').disable();\n                $(\'#cancel-snapshot\').hid" +
                    "e();\n\n                var authWebcam = $(\'#auth-camera-container\').briefingwebca" +
                    "m({\n                    onCameraError: function () {\n                        $(\'" +
                    "#briefing-confirm-speudocheckbox\').enable();\n                        $(\'#take-sna" +
                    "pshot\').disable();\n                    },\n                    onCameraLive: fu" +
                    "nction () {\n                        $(\'#take-snapshot\').enable();\n             " +
                    "       },\n                    OnCameraUpload: function (filename) {\n              " +
                    "          $(\'#evidence\').val(filename);\n\n                        $(\'#briefing-c" +
                    "onfirm-speudocheckbox\').enable();\n\n                        if (isBriefingLearnt(" +
                    ")) {\n                            $(\'#confirm-submit\').enable();\n                " +
                    "        }\n                    },\n                    getSaveService: function (" +
                    "container) {\n                        var url = \'/BriefingIntro/Auth/MakePhoto\'," +
                    "\n                            replace = container.wasPreviouslyCancelled();\n\n   " +
                    "                     if (replace) {\n                            url += \'?replace=" +
                    "\' + $(\'#evidence\').val();\n                        }\n\n                        r" +
                    "eturn url;\n                    },\n                    camNotFoundMessage: \"");
            __output.Write(BriefingIntroStrings.Auth.CameraNotFound);
            // Cancel hides itself, cancels the photo, and disables the checkbox and submit until a
            // new snapshot is taken. The checkbox handler flips the checked and unchecked classes
            // and writes true or false into #is-learnt. It then sets submit's disabled state to
            // the opposite of isBriefingLearnt().
            __output.Write("\"\n                }).data(\'ui-briefingwebcam\');\n\n                $(\'#take-snap" +
                    "shot\').on(\'click\', function () {\n                    var self = $(this);\n       " +
                    "             self.hide();\n\n                    $(\'#cancel-snapshot\').show().enab" +
                    "le();\n\n                    authWebcam.makePhoto();\n                });\n\n     " +
                    "           $(\'#cancel-snapshot\').on(\'click\', function () {\n                    var s" +
                    "elf = $(this);\n                    self.hide();\n\n                    authWebcam.can" +
                    "celPhoto();\n\n                    $(\'#briefing-confirm-speudocheckbox\').disable();\n  " +
                    "                  $(\'#confirm-submit\').disable();\n                    $(\'#take-snap" +
                    "shot\').show();\n                });\n            } else {\n                $(\'#brie" +
                    "fing-confirm-speudocheckbox\').enable();\n            }\n\n            $(\'#briefing-" +
                    "confirm-speudocheckbox\').on(\'click\', function () {\n                var element =" +
                    " $(this),\n                    learntInput = $(\'#is-learnt\');\n\n                var " +
                    "checker = element.find(\'.briefing-checkbox-checker\');\n\n                if (checke" +
                    "r.hasClass(\'calvanex-checkbox-unchecked\')) {\n                    checker.removeClass(\'" +
                    "calvanex-checkbox-unchecked\');\n                    checker.addClass(\'calvanex-checkbox-c" +
                    "hecked\');\n\n                    element.addClass(\'selected\');\n\n                   " +
                    " learntInput.val(true);\n                } else if (checker.hasClass(\'calvanex-checkbo" +
                    "x-checked\')) {\n                    checker.removeClass(\'calvanex-checkbox-checked\');\n  " +
                    "                  checker.addClass(\'calvanex-checkbox-unchecked\');\n\n                  " +
                    "  element.removeClass(\'selected\');\n\n                    learntInput.val(false);" +
                    "\n                }\n\n                $(\'#confirm-submit\').prop(\'disabled\', !isBrief" +
                    "ingLearnt());\n            });\n\n            $(\'#confirm-submit\').on(\'click\', fun" +
                    "ction () {\n                $(\'.finish-form\').submit();\n            });\n        })" +
                    "\n    </script>\n");
        }

        /// <summary>
        /// Called by the template builder with the content container; it makes the container render
        /// through __Render__bctrl_28 instead of through child controls.
        /// </summary>
        private void __BuildControl__bctrl_28(System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_28));
        }

        /// <summary>
        /// Order matters: the base setup runs first, then the control tree and master page are
        /// built, then the dependencies prepared in the constructor are attached. Last, request
        /// validation is switched on for the form, query string and cookie values read later.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed constant for this page type, different from the one DisabledPage
        /// returns.
        /// </summary>
        public override int GetTypeHashCode()
        {
            return 423281845;
        }
    }
}
