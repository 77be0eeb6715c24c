/*
 * Nested master page for course screens: it uses Admin.master as its own master, fills five of the
 * admin master's content areas, and in four of them exposes its own placeholders,
 * Calvanex_Courses_Head, _Js, _Css and _Content, for content pages. The constructor registers
 * those placeholder names, and FrameworkInitialize then runs __BuildControlTree, which sets
 * MasterPageFile and registers one template builder for each admin area. When the admin master
 * builds an area, the matching builder creates the courses placeholder and fills it from
 * ContentTemplates, the content page's templates keyed by placeholder ID. The head area also sets
 * the page title, and the sidebar area renders sub-navigation instead of a placeholder.
 */
namespace Calvanex.Views.Shared {
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.UI;
    using Calvanex.UI.Helpers;

public class CoursesMasterPage : Calvanex.Core.Mvc.CalvanexViewMasterPage {
    private static bool __initialized;
    private static object __stringResource;
    private static int __autoHandlers;
    /// <summary>
    /// Each placeholder field is assigned when its builder runs, so it stays null until the admin
    /// master builds the matching content area.
    /// </summary>
    protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Courses_Head;
    /// <summary>
    /// Each template field holds what the content page supplied for that placeholder, or null when
    /// it supplied nothing.
    /// </summary>
    private System.Web.UI.ITemplate __Template_Calvanex_Courses_Head;
    protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Courses_Js;
    private System.Web.UI.ITemplate __Template_Calvanex_Courses_Js;
    protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Courses_Css;
    private System.Web.UI.ITemplate __Template_Calvanex_Courses_Css;
    protected System.Web.UI.WebControls.ContentPlaceHolder Calvanex_Courses_Content;
    private System.Web.UI.ITemplate __Template_Calvanex_Courses_Content;
    public CoursesMasterPage() {
        this.AppRelativeVirtualPath = "~/Views/Shared/Courses.master";
        if ((__initialized == false)) {
            __initialized = true;
        }
        // Registers the four placeholder IDs, written in lower case, as the areas content pages of
        // this master may fill.
        System.Collections.IList __contentPlaceHolders = this.ContentPlaceHolders;

            __contentPlaceHolders.Add("calvanex_courses_head");
            __contentPlaceHolders.Add("calvanex_courses_js");
            __contentPlaceHolders.Add("calvanex_courses_css");
            __contentPlaceHolders.Add("calvanex_courses_content");
    }
    /// <summary>
    /// Marked obsolete, so code that uses it gets a warning; the value lives in a static field
    /// shared by all instances.
    /// </summary>
    [System.ObsoleteAttribute()]
    protected override int AutoHandlers {
        get {
            return __autoHandlers;
        }
        set {
            __autoHandlers = value;
        }
    }
    /// <summary>
    /// Reads the HttpApplication from Context at call time, so a current request is required.
    /// </summary>
    protected System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// TemplateInstance.Single declares that the template is built once, and TemplateContainer
    /// names MasterPage as its container type. Whenever ContentTemplates is not null, the matching
    /// builder replaces the value set here with its lookup result, even when that result is null.
    /// </summary>
    [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
    [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
    public virtual System.Web.UI.ITemplate Template_Calvanex_Courses_Head {
        get {
            return __Template_Calvanex_Courses_Head;
        }
        set {
            __Template_Calvanex_Courses_Head = value;
        }
    }
    [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
    [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
    public virtual System.Web.UI.ITemplate Template_Calvanex_Courses_Js {
        get {
            return __Template_Calvanex_Courses_Js;
        }
        set {
            __Template_Calvanex_Courses_Js = value;
        }
    }
    [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
    [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
    public virtual System.Web.UI.ITemplate Template_Calvanex_Courses_Css {
        get {
            return __Template_Calvanex_Courses_Css;
        }
        set {
            __Template_Calvanex_Courses_Css = value;
        }
    }
    [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
    [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
    public virtual System.Web.UI.ITemplate Template_Calvanex_Courses_Content {
        get {
            return __Template_Calvanex_Courses_Content;
        }
        set {
            __Template_Calvanex_Courses_Content = value;
        }
    }
    /// <summary>
    /// Gives null for a missing profile and throws InvalidCastException if the profile is not a
    /// DefaultProfile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    /// <summary>
    /// Setting MasterPageFile makes this page content for Admin.master, so the names passed to
    /// AddContentTemplate below are resolved as placeholder IDs of that master.
    /// </summary>
    private void __BuildControlTree(CoursesMasterPage __ctrl) {
        ((System.Web.UI.MasterPage)(__ctrl)).MasterPageFile = "~/Views/Shared/Admin.master";

        this.AddContentTemplate("Calvanex_Admin_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_20)));
        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

        // These newline literals join this master's own Controls collection and are not part of
        // any content area.
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
        this.AddContentTemplate("Calvanex_Admin_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_21)));

        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
        this.AddContentTemplate("Calvanex_Admin_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_22)));

        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
        this.AddContentTemplate("Calvanex_Admin_Sidebar", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_23)));

        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
        this.AddContentTemplate("Calvanex_Admin_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_24)));
    }
    /// <summary>
    /// As a render delegate, this method replaces the container's default child rendering, so only
    /// what it writes appears. Page.Title is set to the localized CoursesLink text just before the
    /// placeholder renders. Controls[0] is the Calvanex_Courses_Head placeholder, because
    /// __BuildControl__bctrl_20 adds it as the container's only child.
    /// </summary>
    private void __Render__bctrl_20(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
        __output.Write("\n    ");
        Page.Title = Calvanex.I18N.Calvanex.Admin.CoursesLink;
        parameterContainer.Controls[0].RenderControl(__output);
        __output.Write("\n");
    }
    /// <summary>
    /// The placeholder is built before it is appended, because that builder is what assigns the
    /// Calvanex_Courses_Head field that the next step reads.
    /// </summary>
    private void __BuildControl__bctrl_20(System.Web.UI.Control __ctrl) {
        this.__BuildControl_Calvanex_Courses_Head();
        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

        __parser.AddParsedSubObject(this.Calvanex_Courses_Head);
        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_20));
    }
    /// <summary>
    /// Creates the head placeholder, stores it in its field, ties it to this master through
    /// TemplateControl and gives it the ID that content pages target.
    /// </summary>
    private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Courses_Head() {
        System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();

        this.Calvanex_Courses_Head = __ctrl;

        __ctrl.TemplateControl = this;
        __ctrl.ID = "Calvanex_Courses_Head";
        // ContentTemplates is null when no content page supplied templates; in that case the field
        // keeps any value set through Template_Calvanex_Courses_Head.
        if ((this.ContentTemplates != null)) {
            this.__Template_Calvanex_Courses_Head = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Courses_Head"]));
        }
        // With no template the placeholder stays empty, so a content page may leave this area out.
        if ((this.__Template_Calvanex_Courses_Head != null)) {
            this.__Template_Calvanex_Courses_Head.InstantiateIn(__ctrl);
        }
        return __ctrl;
    }
    /// <summary>
    /// This builder sets no render delegate, so the whitespace literals and the placeholder render
    /// in the order they were added.
    /// </summary>
    private void __BuildControl__bctrl_21(System.Web.UI.Control __ctrl) {
        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
        this.__BuildControl_Calvanex_Courses_Js();

        __parser.AddParsedSubObject(this.Calvanex_Courses_Js);

        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
    }
    /// <summary>
    /// Same steps as the head placeholder, for Calvanex_Courses_Js: store the field, set the ID,
    /// look up the content template by that ID, and fill the placeholder only when a template is
    /// found.
    /// </summary>
    private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Courses_Js() {
        System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();

        this.Calvanex_Courses_Js = __ctrl;

        __ctrl.TemplateControl = this;
        __ctrl.ID = "Calvanex_Courses_Js";
        if ((this.ContentTemplates != null)) {
            this.__Template_Calvanex_Courses_Js = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Courses_Js"]));
        }
        if ((this.__Template_Calvanex_Courses_Js != null)) {
            this.__Template_Calvanex_Courses_Js.InstantiateIn(__ctrl);
        }
        return __ctrl;
    }
    /// <summary>
    /// Wraps the Calvanex_Courses_Css placeholder in whitespace literals inside the admin Css area;
    /// it renders by default, in the order added.
    /// </summary>
    private void __BuildControl__bctrl_22(System.Web.UI.Control __ctrl) {
        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
        this.__BuildControl_Calvanex_Courses_Css();

        __parser.AddParsedSubObject(this.Calvanex_Courses_Css);

        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
    }
    /// <summary>
    /// A missing ContentTemplates collection or a missing Calvanex_Courses_Css entry leaves this
    /// placeholder with no children.
    /// </summary>
    private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Courses_Css() {
        System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();

        this.Calvanex_Courses_Css = __ctrl;

        __ctrl.TemplateControl = this;
        __ctrl.ID = "Calvanex_Courses_Css";
        if ((this.ContentTemplates != null)) {
            this.__Template_Calvanex_Courses_Css = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Courses_Css"]));
        }
        if ((this.__Template_Calvanex_Courses_Css != null)) {
            this.__Template_Calvanex_Courses_Css.InstantiateIn(__ctrl);
        }
        return __ctrl;
    }
    /// <summary>
    /// __output writes only the leading whitespace; everything else in the sidebar must come from
    /// RenderSubNavigation, which receives the admin navigation path.
    /// </summary>
    private void __Render__bctrl_23(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
        __output.Write("\n    ");
        this.Platform.RenderSubNavigation("/admin/layout/navigation");
    }
    /// <summary>
    /// The sidebar area gets no child controls, only this render delegate, so this master offers no
    /// placeholder for sidebar content.
    /// </summary>
    private void __BuildControl__bctrl_23(System.Web.UI.Control __ctrl) {
        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_23));
    }
    /// <summary>
    /// Fills the admin Content area with the Calvanex_Courses_Content placeholder between
    /// whitespace literals, so a content page's main body ends up inside the admin layout.
    /// </summary>
    private void __BuildControl__bctrl_24(System.Web.UI.Control __ctrl) {
        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    "));
        this.__BuildControl_Calvanex_Courses_Content();

        __parser.AddParsedSubObject(this.Calvanex_Courses_Content);

        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
    }
    /// <summary>
    /// Builds the main content placeholder the same way as the others, and leaves it empty when the
    /// content page supplied no Calvanex_Courses_Content template.
    /// </summary>
    private System.Web.UI.WebControls.ContentPlaceHolder __BuildControl_Calvanex_Courses_Content() {
        System.Web.UI.WebControls.ContentPlaceHolder __ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();

        this.Calvanex_Courses_Content = __ctrl;

        __ctrl.TemplateControl = this;
        __ctrl.ID = "Calvanex_Courses_Content";
        if ((this.ContentTemplates != null)) {
            this.__Template_Calvanex_Courses_Content = ((System.Web.UI.ITemplate)(this.ContentTemplates["Calvanex_Courses_Content"]));
        }
        if ((this.__Template_Calvanex_Courses_Content != null)) {
            this.__Template_Calvanex_Courses_Content.InstantiateIn(__ctrl);
        }
        return __ctrl;
    }
    /// <summary>
    /// The base setup runs first, then the string resource pointer is set, then the tree is built,
    /// so the master file and the content builders are registered before the admin master uses
    /// them.
    /// </summary>
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.SetStringResourcePointer(__stringResource, 0);
        this.__BuildControlTree(this);
    }
    /// <summary>
    /// Empty static constructor; the static fields keep their defaults until instance code changes
    /// them.
    /// </summary>
    static CoursesMasterPage() {
    }
}
}
