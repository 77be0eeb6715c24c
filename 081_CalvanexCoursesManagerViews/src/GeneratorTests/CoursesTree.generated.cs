/*
 * Renders a modal course-selection dialog: a div holding a catalogue tree, the tree's
 * initialization script, and a script that configures the dialog with localized title and button
 * labels. FrameworkInitialize registers __RenderTree as the render delegate, so all output comes
 * from that method. The Select button reads the checked materials from the tree's viewModel,
 * passes them to onMaterialSelected, and closes the dialog.
 */
#pragma warning disable 1591

namespace Calvanex.CoursesManager.Views.GeneratorTests
{
    public partial class CoursesTreeUserControl : System.Web.Mvc.ViewUserControl
    {
        #region Design-time constructor
        /// <summary>
        /// Static, so it is shared by every instance; the first constructor call sets it.
        /// </summary>
        static bool __initialized;
        
        public CoursesTreeUserControl()
        {
            
            // Ties this class to its markup path under the application root.
            this.AppRelativeVirtualPath = "~/Views/GeneratorTests/CoursesTree.ascx";
            
            if ((!__initialized))
            {
                __initialized = true;
            }
        }
        #endregion
        #region External pointers
        /// <summary>
        /// Passed to SetStringResourcePointer with offset 0 during FrameworkInitialize.
        /// </summary>
        static object @__stringResource;
        #endregion
        #region Overrides
        [System.Obsolete()]
        protected override int AutoHandlers
        {
            get
            {
                // Backed by a static field, so every instance sees the same value.
                return @__autoHandlers;
            }
            set
            {
                @__autoHandlers = value;
            }
        }
        #endregion
        #region Design-time properties
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // Throws InvalidCastException if the context profile is not a DefaultProfile.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        #endregion
        #region Control tree
        static int __autoHandlers;
        
        private void @__RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("<div id=\"tree-dialog\">\n\t");
            	
						// Deferred rendering keeps the tree's script out of the div; it is emitted
						// after the div closes.
						Calvanex.UI.LearningCenter.Helpers.CatalogueHelpers.Catalogue(Html,
							new Calvanex.UI.LearningCenter.Helpers.CatalogueOptions {
								Id = "courses-tree",
								CheckBoxesValue = "guid",
								DeferredInitializationScriptRendering = true,
							});
					
            __output.Write("</div>\n\n");
            	
						// The id must match the one given to Catalogue above.
						Calvanex.UI.LearningCenter.Helpers.CatalogueHelpers.CatalogueInitializationScript(Html, "courses-tree");
					
            // autoOpen false keeps the dialog hidden until a page script opens it.
            __output.Write("<script type=\"text/javascript\">\n$(function() {\n\t$(\'#tree-dialog\').olimpdialog({ \n        autoOpen: false, \n\t\tdraggable: false, \n\t\tresizable: false, \n\t\tmodal: true, \n\t\twidth: \'70%\', \t\t\t\n\t\tfixedHeight: 0.7,\n\t\ttitle: \'");
            __output.Write(Calvanex.I18N.Calvanex.Courses.CourseSelection);
            __output.Write("\',\n\t\tbuttons: {\n\t\t    \'");
            __output.Write(Calvanex.I18N.Calvanex.Courses.SelectBtn);
            __output.Write("\': function() {\n\t\t        var materials = $(\'#courses-tree\').data(\'viewModel\').getSelectedMaterials();\n                onMaterialSelected(materials);\n\n\t\t\t\t$(this).olimpdialog(\'close\');\n            },\n\t\t\t\'");
            __output.Write(Calvanex.I18N.Calvanex.Courses.CancelBtn);
            __output.Write("\': function() { $(this).olimpdialog(\'close\') }\n        }\n    });\n})\n</script>");
        }
        
        private void @__BuildControlTree(Calvanex.CoursesManager.Views.GeneratorTests.CoursesTreeUserControl @__ctrl)
        {
            // Output is produced by __RenderTree rather than by child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(@__RenderTree));
        }
        
        protected override void FrameworkInitialize()
        {
            // Base initialization runs before the render delegate is registered.
            base.FrameworkInitialize();
            SetStringResourcePointer(@__stringResource, 0);
            @__BuildControlTree(this);
        }

        #endregion
    }
}
#pragma warning restore 1591
