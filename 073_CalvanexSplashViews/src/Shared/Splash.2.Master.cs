/*
 * Builds a nested master page that sits inside the BriefingTouch master and offers content pages
 * four regions: head, CSS, scripts and body. FrameworkInitialize builds the control tree, which
 * sets the outer master file and hands the outer master four content templates. When the outer
 * master instantiates one of those templates, it creates a ContentPlaceHolder between whitespace
 * literals. It then fills that placeholder with the matching template taken from the child page's
 * ContentTemplates. The constructor must run before any of this, because it registers the
 * placeholder names that child content is matched against.
 */
using System.Web;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.UI.Helpers;

namespace Calvanex.Splash.Views.Shared
{
    public class SplashMasterPage : CalvanexViewMasterPage {
/// <summary>
/// Assigned only by __BuildControl_Briefing_Splash_Head, so it stays null until the outer master
/// instantiates the head region.
/// </summary>
protected global::System.Web.UI.WebControls.ContentPlaceHolder Briefing_Splash_Head;
/// <summary>
/// The head builder overwrites this from ContentTemplates whenever that dictionary exists, possibly
/// with null when no page supplied this key, so a value set through the property survives only when
/// ContentTemplates is null.
/// </summary>
[TemplateContainer(typeof(MasterPage))][TemplateInstance(TemplateInstance.Single)]
public virtual ITemplate Template_Briefing_Splash_Head {
    get {
        return this.__Template_Briefing_Splash_Head;
    }
    set {
        this.__Template_Briefing_Splash_Head = value;
    }
}
private ITemplate __Template_Briefing_Splash_Head;
/// <summary>
/// Assigned only when the CSS region is instantiated by __BuildControl_Briefing_Splash_Css.
/// </summary>
protected global::System.Web.UI.WebControls.ContentPlaceHolder Briefing_Splash_Css;
[TemplateContainer(typeof(MasterPage))][TemplateInstance(TemplateInstance.Single)]
public virtual ITemplate Template_Briefing_Splash_Css {
    get {
        return this.__Template_Briefing_Splash_Css;
    }
    set {
        this.__Template_Briefing_Splash_Css = value;
    }
}
private ITemplate __Template_Briefing_Splash_Css;
/// <summary>
/// Assigned only when the scripts region is instantiated by __BuildControl_Briefing_Splash_Js.
/// </summary>
protected global::System.Web.UI.WebControls.ContentPlaceHolder Briefing_Splash_Js;
[TemplateContainer(typeof(MasterPage))][TemplateInstance(TemplateInstance.Single)]
public virtual ITemplate Template_Briefing_Splash_Js {
    get {
        return this.__Template_Briefing_Splash_Js;
    }
    set {
        this.__Template_Briefing_Splash_Js = value;
    }
}
private ITemplate __Template_Briefing_Splash_Js;
/// <summary>
/// Assigned only when the body region is instantiated by __BuildControl_Briefing_Splash_Body.
/// </summary>
protected global::System.Web.UI.WebControls.ContentPlaceHolder Briefing_Splash_Body;
[TemplateContainer(typeof(MasterPage))][TemplateInstance(TemplateInstance.Single)]
public virtual ITemplate Template_Briefing_Splash_Body {
    get {
        return this.__Template_Briefing_Splash_Body;
    }
    set {
        this.__Template_Briefing_Splash_Body = value;
    }
}
private ITemplate __Template_Briefing_Splash_Body;
/// <summary>
/// Registers the four placeholder names this master offers; when the master is applied, a content
/// template naming a placeholder missing from this list is rejected.
/// </summary>
public SplashMasterPage() {
this.AppRelativeVirtualPath = "~/Views/Shared/Splash.master";
if (!__initialized) {
    __initialized = true;
}
var __parameters = this.ContentPlaceHolders;
__parameters.Add("briefing_splash_head");
__parameters.Add("briefing_splash_css");
__parameters.Add("briefing_splash_js");
__parameters.Add("briefing_splash_body");
}
/// <summary>
/// Backed by a static field, so a value set on one instance is seen by every instance of this
/// master.
/// </summary>
[global::System.ObsoleteAttribute()]
protected override int AutoHandlers {
    get {
        return global::Calvanex.Splash.Views.Shared.SplashMasterPage.__autoHandlers;
    }
    set {
        global::Calvanex.Splash.Views.Shared.SplashMasterPage.__autoHandlers = value;
    }
}
protected HttpApplication ApplicationInstance {
    get {
        return this.Context.ApplicationInstance;
    }
}

// Control Tree Construction
private void __BuildControlTree(global::Calvanex.Splash.Views.Shared.SplashMasterPage __ctrl) {
    // Chains this master into the outer master; it has to be set during tree construction, before
    // the framework applies master pages.
    __ctrl.MasterPageFile = "~/Views/Shared/BriefingTouch.master";
     // Only the delegate is stored here; __BuildControl__bctrl_1 runs later, when the outer master
     // instantiates its head region.
     this.AddContentTemplate("Briefing_Head", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_1)));
    global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
    // Whitespace between the regions is kept as literal children in source order.
    __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\n"));
     this.AddContentTemplate("Briefing_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_2)));
    __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
     this.AddContentTemplate("Briefing_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_3)));
    __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
     this.AddContentTemplate("Briefing_Body", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_4)));
}

/// <summary>
/// Fills the outer head region: leading whitespace, the head placeholder, then trailing whitespace.
/// The builder call must come first, because it is what assigns the Briefing_Splash_Head field read
/// on the next line.
/// </summary>
private void __BuildControl__bctrl_1(System.Web.UI.Control __ctrl) {
    global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
    __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t"));
    this.__BuildControl_Briefing_Splash_Head();
    __parser.AddParsedSubObject(this.Briefing_Splash_Head);
    __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n"));
}

/// <summary>
/// Creates the head placeholder, stores it in its field, makes this master its template control,
/// and fills it from the child page's template.
/// </summary>
private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Briefing_Splash_Head() {
    global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
    @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
    this.Briefing_Splash_Head = @__ctrl;
    @__ctrl.TemplateControl = this;
    @__ctrl.ID = "Briefing_Splash_Head";
    // ContentTemplates is null when no content page supplied any templates; in that case the field
    // keeps whatever was set through the property.
    if ((this.ContentTemplates != null)) {
        this.__Template_Briefing_Splash_Head = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Splash_Head"]));
    }
    // With no template for this region, the placeholder is returned empty instead of failing.
    if ((this.__Template_Briefing_Splash_Head != null)) {
        this.__Template_Briefing_Splash_Head.InstantiateIn(@__ctrl);
    }
    return @__ctrl;
}

/// <summary>
/// Same shape as the head region, for the outer CSS region; only the surrounding whitespace
/// differs.
/// </summary>
private void __BuildControl__bctrl_2(System.Web.UI.Control __ctrl) {
    global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
    __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\t"));
    this.__BuildControl_Briefing_Splash_Css();
    __parser.AddParsedSubObject(this.Briefing_Splash_Css);
    __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\t\n"));
}

/// <summary>
/// Same steps as the head builder, keyed on Briefing_Splash_Css.
/// </summary>
private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Briefing_Splash_Css() {
    global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
    @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
    this.Briefing_Splash_Css = @__ctrl;
    @__ctrl.TemplateControl = this;
    @__ctrl.ID = "Briefing_Splash_Css";
    if ((this.ContentTemplates != null)) {
        this.__Template_Briefing_Splash_Css = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Splash_Css"]));
    }
    if ((this.__Template_Briefing_Splash_Css != null)) {
        this.__Template_Briefing_Splash_Css.InstantiateIn(@__ctrl);
    }
    return @__ctrl;
}

/// <summary>
/// Same shape as the head region, for the outer scripts region.
/// </summary>
private void __BuildControl__bctrl_3(System.Web.UI.Control __ctrl) {
    global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
    __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\n\t"));
    this.__BuildControl_Briefing_Splash_Js();
    __parser.AddParsedSubObject(this.Briefing_Splash_Js);
    __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\t\n"));
}

/// <summary>
/// Same steps as the head builder, keyed on Briefing_Splash_Js.
/// </summary>
private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Briefing_Splash_Js() {
    global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
    @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
    this.Briefing_Splash_Js = @__ctrl;
    @__ctrl.TemplateControl = this;
    @__ctrl.ID = "Briefing_Splash_Js";
    if ((this.ContentTemplates != null)) {
        this.__Template_Briefing_Splash_Js = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Splash_Js"]));
    }
    if ((this.__Template_Briefing_Splash_Js != null)) {
        this.__Template_Briefing_Splash_Js.InstantiateIn(@__ctrl);
    }
    return @__ctrl;
}

/// <summary>
/// Same shape as the head region, for the outer body region.
/// </summary>
private void __BuildControl__bctrl_4(System.Web.UI.Control __ctrl) {
    global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
    __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\t\n\t"));
    this.__BuildControl_Briefing_Splash_Body();
    __parser.AddParsedSubObject(this.Briefing_Splash_Body);
    __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\t\t\n"));
}

/// <summary>
/// Same steps as the head builder, keyed on Briefing_Splash_Body.
/// </summary>
private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControl_Briefing_Splash_Body() {
    global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
    @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
    this.Briefing_Splash_Body = @__ctrl;
    @__ctrl.TemplateControl = this;
    @__ctrl.ID = "Briefing_Splash_Body";
    if ((this.ContentTemplates != null)) {
        this.__Template_Briefing_Splash_Body = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["Briefing_Splash_Body"]));
    }
    if ((this.__Template_Briefing_Splash_Body != null)) {
        this.__Template_Briefing_Splash_Body.InstantiateIn(@__ctrl);
    }
    return @__ctrl;
}

/// <summary>
/// The cast throws if the configured profile type is not DefaultProfile.
/// </summary>
protected global::System.Web.Profile.DefaultProfile Profile {
    get {
        return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
    }
}
/// <summary>
/// The order matters. Base initialization comes first, then the string resource pointer, then the
/// tree build, so that MasterPageFile is set before master pages are applied.
/// </summary>
protected override void FrameworkInitialize() {
    base.FrameworkInitialize();
    this.SetStringResourcePointer(global::Calvanex.Splash.Views.Shared.SplashMasterPage.@__stringResource, 0);
    this.__BuildControlTree(this);
}
/// <summary>
/// These statics are shared by all instances of this master.
/// </summary>
private static bool __initialized;
private static object __stringResource;
private static int __autoHandlers;
    }
}
