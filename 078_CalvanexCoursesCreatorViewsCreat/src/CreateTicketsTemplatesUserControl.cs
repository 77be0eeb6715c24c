/*
 * Holds a client-side template for a topic row's percentage cells, rendered as a script block of
 * type text/html so the browser does not run or show it. FrameworkInitialize first runs the base
 * setup, then sets the string resource pointer, and then adds the template text as a parsed
 * literal child. The standard control rendering writes that child out later. Each input's name is
 * built from the row's Index(), so the posted fields form an indexed Topics list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Profile;
using Calvanex;

namespace Calvanex.CoursesCreator.Views.CreateCourse
{
    public class CreateTicketsTemplatesUserControl : System.Web.Mvc.ViewUserControl
    {

        #region Initialize Code Block

        /// <summary>
        /// Static, so it is shared by every instance: it turns true on the first construction and
        /// stays true afterwards.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        private static int __autoHandlers;

        public CreateTicketsTemplatesUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/CreateCourse/CreateTicketsTemplates.ascx";
            if ((__initialized == false))
            {
                __initialized = true;
            }
        }

        /// <summary>
        /// Backed by a static field, so a value set through one instance is seen by all of them.
        /// </summary>
        [System.Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return __autoHandlers;
            }

            set
            {
                __autoHandlers = value;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        #endregion

        #region Code Block Methods

        private void __BuildControlTree(CreateTicketsTemplatesUserControl __ctrl)
        {
            System.Web.UI.IParserAccessor __parser;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // If a row's Index() returns 2, the inputs are named Topics[2].Id and
            // Topics[2].Percent, which MVC's default binder collects into a list.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<script id=\"percent-template\" type=\"text/html\">\n\t<input type=\"hidden\" data-bind=\"\n    value: Id,\n    attr: { name: \'Topics[\' + $data.Index() + \'].Id\' }\" />\t\n\t\n\t<input type=\"text\" class=\"percentage\" data-bind=\"\n    value: Percent,\n    attr: { name: \'Topics[\' + $data.Index() + \'].Percent\' }\" />\t\n</script>"));
        }

        /// <summary>
        /// The literal must be added here, before rendering, or the template would not appear in
        /// the output.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }

        #endregion
    }
}
