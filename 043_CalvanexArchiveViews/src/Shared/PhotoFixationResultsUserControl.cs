/*
 * Emits a fixed block of styles, a knockout template that lists the photos in ExamPhotoFixationUrl
 * with their TimestampStr captions, and two jQuery functions that swap visibility between
 * #main-tab and #photo-results-tab. It has no model type and no render method: __BuildControlTree
 * adds the whole markup as a single LiteralControl, so the output is the same on every request.
 */
#pragma warning disable 1591

namespace Calvanex.Archive.Views.Shared {
    
    public class PhotoFixationResultsUserControl : System.Web.Mvc.ViewUserControl {
        
        private static bool __initialized;
        
        private static object __stringResource;

        /// <summary>
        /// Static backing store for AutoHandlers, shared by every instance.
        /// </summary>
        private static int __autoHandlers;

        public PhotoFixationResultsUserControl() {
            // Ties the instance to its .ascx virtual path, which the control uses when resolving
            // paths relative to itself; the static flag below is set only once.
            this.AppRelativeVirtualPath = "~/Views/Shared/PhotoFixationResults.ascx";
            if ((__initialized == false)) {
                __initialized = true;
            }
        }
        
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Direct cast: a profile object of another type throws InvalidCastException.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// No render delegate is set here, so the control's default rendering writes its child
        /// controls, and the one literal added below is its whole output.
        /// </summary>
        private void __BuildControlTree(PhotoFixationResultsUserControl __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
#line 1 "PLATFORM/TestingPlatform.Archive.Views/Shared/PhotoFixationResults.ascx"
// The foreach binding repeats photo-results-template once per item, and each item must expose Url
// and TimestampStr. showPhotoTab is the function that ProtocolInfo's photo button calls;
// showMainTab reverses it.
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<style>\r\n    .photo-block {\r\n        display: inline-block;\r\n        margin: 20px;\r\n    }\r\n\r\n    .photo-block > img {\r\n        height: 151px;\r\n    }\r\n\r\n    .photo-block > span {\r\n        font-size: 13px;\r\n        font-family: Roboto;\r\n        display: block;\r\n        margin-top: 10px;\r\n        text-align: center;\r\n    }\r\n        \r\n    .return-block {\r\n        display: table;\r\n        cursor: pointer;\r\n    }\r\n\r\n    .return-block span {\r\n        color: #2d89dc;\r\n        font-size: 11px;\r\n        display: table-cell;\r\n        vertical-align: middle;\r\n        font-family: Roboto;\r\n    }\r\n</style>\r\n\r\n<div data-bind=\"template: {name: \'photo-results-template\', foreach: ExamPhotoFixationUrl}\"></div>\r\n\r\n<script type=\"text/html\" id=\"photo-results-template\">\r\n    <div class=\"photo-block\">\r\n        <img data-bind=\"attr: { src: $data.Url }\"/>\r\n        <span data-bind=\"text: $data.TimestampStr\"></span>\r\n    </div>\r\n</script>\r\n\r\n<script>\r\n    function showPhotoTab() {\r\n        $(\'#main-tab\').hide();\r\n        $(\'#photo-results-tab\').show();\r\n    }\r\n\r\n    function showMainTab() {\r\n        $(\'#photo-results-tab\').hide();\r\n        $(\'#main-tab\').show();\r\n    }\r\n</script>\r\n"));

#line default
#line hidden
        }
        
        protected override void FrameworkInitialize() {
            // The base runs first, then the string-resource pointer is set, then the literal child
            // is added.
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
