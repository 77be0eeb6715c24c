/*
 * Renders the shared error view inside the PopupWithoutToken master page, turning the
 * HandleErrorInfo model into an error code, a message, optional instructions and a list of links
 * the user can follow. The constructor builds the file dependency list once per application
 * domain. FrameworkInitialize then sets the master page, registers a content template whose render
 * delegate writes the body, and attaches those dependencies. At render time RenderBodyContent
 * picks the code and message by exception type, writes inline responsive styles and the HTML
 * table, and adds an activation link only for a NotActivatedException that is neither of the two
 * HTTP exception types.
 */
namespace Calvanex.Views.Shared {
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Profile;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using JALNOTIX.Core;
using Calvanex;
using Calvanex.Core.Mvc;
using Calvanex.Core.Mvc.Security;
using Calvanex.UI.Helpers;
using HttpException = System.Web.HttpException;
using ErrorText = Calvanex.I18N.Calvanex.Error;

/// <summary>
/// A view page typed on HandleErrorInfo. IRequiresSessionState gives the page read and write access
/// to session state during the request, and IHttpHandler lets the page itself serve the request.
/// </summary>
public class ErrorPage : Calvanex.Core.Mvc.CalvanexViewPage<System.Web.Mvc.HandleErrorInfo>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
{
    /// <summary>
    /// Newline plus indentation written after the opening ul tag and after each list item, so the
    /// generated markup keeps one item per line. It changes only whitespace in the HTML source, not
    /// how the page looks.
    /// </summary>
    private const string OptionSeparator = "\n                            ";

    /// <summary>
    /// Inline stylesheet written into the body on every render. The base rule hides the element
    /// with id calvanex-header-simple, and four media blocks show it and restyle the error table
    /// for small screens. A 320 by 568 viewport matches the first block, 375 by 812 matches the
    /// third (width 322 to 429, height 642 to 927), 812 by 375 matches the fourth, and a 1280 by
    /// 800 window matches none, so that header stays hidden. A viewport of at most 321 by 321
    /// matches both of the first two blocks, and the later block wins wherever their rules
    /// conflict.
    /// </summary>
    private const string PageStyles = @"<style>
        #calvanex-header-simple {
                position: absolute;
                top: 0;
                width: 100%;
                display: none;
            }

        @media (max-width: 321px) and (max-height: 641px){
            html {
                height: 100%;
            }

            body {
                margin: 0;
                padding: 0;
                font-family: Roboto;
                min-width: 0;
                max-width: 320px;
                height: 100%;
            }

            .wrapper {
                height: 100%;
                display: flex;
                flex-direction: column;
                justify-content: center;
                padding-top: 60px;
            }

            #calvanex-header-simple {
                position: absolute;
                top: 0;
                width: 100%;
                display: block;
            }

            #error {
                margin-top: 0px;
                margin-left: 0px;
                font-family: Roboto;
                max-width: 320px;
                max-height: 640px;
                min-height: 100px;
            }

            #error tr td {
                display: block;
                text-align: center;
            }

             #error tr td h2{
                width: 262px;
                max-height: 200px;
                margin: 0;
                overflow: auto;
                font-family: Roboto;
                font-size: 12px;
                font-weight: 500;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

             #error tr td h3{
                width: 262px;
                margin: 42px 0 25px 0;
                font-family: Roboto;
                font-size: 11px;
                font-weight: normal;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

            #error .error-options {
                width: 262px;
                margin: 0;
                padding-left: 0;
                font-family: Roboto;
                font-size: 11px;
                font-weight: normal;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

            .error-img img {
                width: 101px;
            }

            .error-img {
                width: 100% !important;
                padding-right: 0 !important;
            }

            #error .error-title {
                width: 100%;
                height: 39px;
                font-family: Roboto;
                font-size: 30px;
                font-weight: bold;
                font-stretch: normal;
                font-style: normal;
                line-height: normal;
                letter-spacing: 0.3px;
                color: #2d89dc;
                padding: 0;
                margin-left: 0;
                text-transform: uppercase;
                margin: 20px 0 0 0;
            }

            .error-code-title {
                margin-top: -10px !important;
            }

            #error .error-code {
                width: 100%;
                height: 92px;
                font-family: Roboto;
                font-size: 77px;
                font-weight: bold;
                font-stretch: normal;
                font-style: normal;
                line-height: normal;
                letter-spacing: 0.77px;
                color: #2d89dc;
                margin-left: 0;
            }

            #error a {
                color: #2d89dc;
                font-size: 12px;
            }

            .error-content {
                padding-bottom: 0;
                padding-top: 20px;
            }
        }

        @media (max-width: 641px) and (max-height: 321px){
            html {
                height: 100%;
            }

            body {
                margin: 0;
                padding: 0;
                font-family: Roboto;
                min-width: 0;
                max-width: 640px;
                height: 100%;
            }

            .wrapper {
                height: 100%;
                display: flex;
                flex-direction: column;
                justify-content: center;
                padding-top: 60px;
            }

            #calvanex-header-simple {
                position: absolute;
                top: 0;
                width: 100%;
                display: block;
            }

            #error {
                margin-top: 0px;
                margin-left: 0px;
                font-family: Roboto;
                max-width: 640px;
                max-height: 320px;
                min-height: 100px;
            }

            #error tr td {
                text-align: center;
            }

             #error tr td h2{
                width: 262px;
                max-height: 200px;
                margin: 0;
                overflow: auto;
                font-family: Roboto;
                font-size: 12px;
                font-weight: 500;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

             #error tr td h3{
                width: 262px;
                margin: 42px 0 23px 0;
                font-family: Roboto;
                font-size: 11px;
                font-weight: normal;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

            #error .error-options {
                width: 262px;
                margin: 0;
                padding-left: 0;
                font-family: Roboto;
                font-size: 11px;
                font-weight: normal;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

            .error-img img {
                width: 101px;
            }

            .error-img {
                width: 43% !important;
                padding-right: 0 !important;
            }

            .error-code-title {
                margin-top: -10px !important;
            }

            #error .error-title {
                width: 100%;
                height: 39px;
                font-family: Roboto;
                font-size: 30px;
                font-weight: bold;
                font-stretch: normal;
                font-style: normal;
                line-height: normal;
                letter-spacing: 0.3px;
                color: #2d89dc;
                padding: 0;
                margin-left: 0;
                text-transform: uppercase;
                margin: 20px 0 0 0;
            }

            #error .error-code {
                width: 100%;
                height: 92px;
                font-family: Roboto;
                font-size: 77px;
                font-weight: bold;
                font-stretch: normal;
                font-style: normal;
                line-height: normal;
                letter-spacing: 0.77px;
                color: #2d89dc;
                margin-left: 0;
            }

            #error a {
                color: #2d89dc;
                font-size: 12px;
            }

            .error-content {
                padding-bottom: 0;
                padding-top: 20px;
            }
        }

        @media (max-width: 429px) and (max-height: 927px) and (min-width: 322px) and (min-height: 642px){
            html {
                height: 100%;
            }

            body {
                margin: 0;
                padding: 0;
                font-family: Roboto;
                min-width: 0;
                max-width: 428px;
                height: 100%;
            }

            #calvanex-header-simple {
                position: absolute;
                top: 0;
                width: 100%;
                display: block;
            }

            .wrapper {
                height: 100%;
                display: flex;
                flex-direction: column;
                justify-content: center;
                padding-top: 60px;
            }

            #error {
                margin-top: 0px;
                margin-left: 0px;
                font-family: Roboto;
                max-width: 428px;
                max-height: 926px;
                min-height: 100px;
            }

            #error tr td {
                display: block;
                text-align: center;
            }

             #error tr td h2{
                width: 262px;
                max-height: 200px;
                margin: 20px 0 0 0;
                overflow: auto;
                font-family: Roboto;
                font-size: 12px;
                font-weight: 500;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

             #error tr td h3{
                width: 262px;
                margin: 50px 0 25px 0;
                font-family: Roboto;
                font-size: 11px;
                font-weight: normal;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

            #error .error-options {
                width: 262px;
                margin: 0;
                padding-left: 0;
                font-family: Roboto;
                font-size: 11px;
                font-weight: normal;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

            .error-img img {
                width: 186px;
            }

            .warning-message-content img {
                width: 250px;
                padding: 20px 0;
            }

            .error-img {
                width: 100% !important;
                padding-right: 0 !important;
            }

            #error .error-title {
                width: 100%;
                height: 39px;
                font-family: Roboto;
                font-size: 49px;
                font-weight: bold;
                font-stretch: normal;
                font-style: normal;
                line-height: 0.37;
                letter-spacing: normal;
                color: #2d89dc;
                padding: 0;
                margin-left: 0;
                margin: 50px 0 35px 0;
            }

            #error .error-code {
                width: 100%;
                height: 102px;
                font-family: Roboto;
                font-size: 106px;
                font-weight: bold;
                font-stretch: normal;
                font-style: normal;
                line-height: normal;
                letter-spacing: 0.77px;
                line-height: 0.17;
                color: #2d89dc;
                margin-left: 0;
            }

            #error a {
                color: #2d89dc;
                font-size: 12px;
            }

            .error-content {
                padding-bottom: 0;
                padding-top: 20px;
            }
        }

        @media (max-width: 927px) and (max-height: 428px) and (min-width: 642px) and (min-height: 322px){
            html {
                height: 100%;
            }

            body {
                margin: 0;
                padding: 0;
                font-family: Roboto;
                min-width: 0;
                max-width: 926px;
                height: 100%;
            }

            .wrapper {
                height: 100%;
                display: flex;
                flex-direction: column;
                justify-content: center;
                padding-top: 60px;
            }

            #calvanex-header-simple {
                position: absolute;
                top: 0;
                width: 100%;
                display: block;
            }

            #error {
                margin-top: 0px;
                margin-left: 0px;
                font-family: Roboto;
                max-width: 926px;
                max-height: 427px;
                min-height: 100px;
            }

            #error tr td {
                text-align: center;
            }

             #error tr td h2{
                width: 262px;
                max-height: 200px;
                margin: 0;
                overflow: auto;
                font-family: Roboto;
                font-size: 12px;
                font-weight: 500;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

             #error tr td h3{
                width: 262px;
                margin: 50px 0 23px 0;
                font-family: Roboto;
                font-size: 11px;
                font-weight: normal;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

            #error .error-options {
                width: 262px;
                margin: 0;
                padding-left: 0;
                font-family: Roboto;
                font-size: 11px;
                font-weight: normal;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

            .error-img img {
                width: 123px;
            }

            .error-img {
                width: 43% !important;
                padding-right: 0 !important;
                text-align: center;
            }

            #error .error-title {
                width: 100%;
                height: 39px;
                font-family: Roboto;
                font-size: 34px;
                font-weight: bold;
                font-stretch: normal;
                font-style: normal;
                line-height: 0.53;
                letter-spacing: 0.3px;
                color: #2d89dc;
                padding: 0;
                margin: 30px 0 15px 0;
            }

            #error .error-code {
                width: 100%;
                height: 102px;
                font-family: Roboto;
                font-size: 76px;
                font-weight: bold;
                font-stretch: normal;
                font-style: normal;
                line-height: 0.24;
                letter-spacing: 0.77px;
                color: #2d89dc;
                margin-left: 0;
            }

            #error a {
                color: #2d89dc;
                font-size: 12px;
            }

            .error-content {
                padding-bottom: 0;
                padding-top: 20px;
            }

            .warning-message-content img {
                width: 250px;
                padding: 20px 0;
            }
        }

    </style>";

    /// <summary>
    /// Set by the first constructor call so that later instances skip rebuilding the dependency
    /// list. Because it is static, one flag covers every instance in the application domain.
    /// </summary>
    private static bool initialized;
    /// <summary>
    /// Dependency object built from the master page and view paths, computed once and handed to
    /// each instance in FrameworkInitialize.
    /// </summary>
    private static object fileDependencies;
    /// <summary>
    /// Backing store for AutoHandlers. It is static, so a value set through one instance is seen by
    /// all instances.
    /// </summary>
    private static int autoHandlers;

    public ErrorPage()
    {
        // The view's own app-relative path. It is set on every instance, unlike the dependency
        // list, which is built only once.
        AppRelativeVirtualPath = "~/Views/Shared/Error.aspx";
        if (!initialized)
        {
            // Lists the same master page that BuildControlTree assigns, plus this view, and wraps
            // both paths into one dependency object.
            fileDependencies = GetWrappedFileDependencies(new[]
            {
                "/Views/Shared/PopupWithoutToken.master",
                "~/Views/Shared/Error.aspx"
            });
            // Set only after fileDependencies is assigned, so a later instance that skips this
            // block finds the field already filled.
            initialized = true;
        }
    }

    /// <summary>
    /// Get and set go straight to the static field, so the value is shared across requests rather
    /// than held per page object.
    /// </summary>
    [Obsolete]
    protected override int AutoHandlers
    {
        get { return autoHandlers; }
        set { autoHandlers = value; }
    }

    /// <summary>
    /// Shortcut to the application object that serves the current request context.
    /// </summary>
    protected System.Web.HttpApplication ApplicationInstance => Context.ApplicationInstance;
    /// <summary>
    /// Direct cast: it throws InvalidCastException if the configured profile is not a
    /// DefaultProfile, and yields null when Context.Profile is null.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile => (System.Web.Profile.DefaultProfile)Context.Profile;

    /// <summary>
    /// HTML-encodes text before it enters the markup. Every string taken from the model or the
    /// resources passes through here, but the hrefs given to WriteOption do not.
    /// </summary>
    private static string Encode(string value)
    {
        return HttpUtility.HtmlEncode(value);
    }

    private void BuildControlTree()
    {
        // The master page must be set before content templates are added. "Calvanex_Body" must
        // match a ContentPlaceHolder ID in that master.
        MasterPageFile = "/Views/Shared/PopupWithoutToken.master";
        // Called here so the page culture is set up during framework initialization, before
        // rendering reads the localized ErrorText strings.
        InitializeCulture();
        AddContentTemplate("Calvanex_Body", new CompiledTemplateBuilder(BuildBodyControl));
    }

    /// <summary>
    /// Content template callback. Instead of adding child controls, it gives the container a
    /// delegate, so RenderBodyContent writes the body directly when the placeholder renders.
    /// </summary>
    private void BuildBodyControl(Control control)
    {
        control.SetRenderMethodDelegate(RenderBodyContent);
    }

    /// <summary>
    /// Writes one list item: the encoded lead text, a space, then a link whose encoded text ends in
    /// an escaped double arrow. The href is written as given, so callers must pass a URL, path or
    /// javascript: expression that is already in final form.
    /// </summary>
    private static void WriteOption(HtmlTextWriter output, string text, string href, string linkText)
    {
        output.Write(string.Concat(
            "<li>", Encode(text),
            " <a href=\"", href, "\">",
            Encode(linkText), " &gt;&gt;</a></li>", OptionSeparator));
    }

    /// <summary>
    /// Renders the body into the master's Calvanex_Body placeholder. It writes the header extension
    /// and the styles, derives the code, message, instructions and activation flag from the model,
    /// then writes the table and the option list, in that order.
    /// </summary>
    private void RenderBodyContent(HtmlTextWriter output, Control container)
    {
        output.Write("\n     ");
        // Renders the extensions registered for the simple-header layout point through the
        // platform helper. This call takes no output writer, and the direct cast throws if
        // Platform is not a PlatformHelper.
        PlatformExtensions.RenderExtensions((PlatformHelper)Platform, "/calvanex/layout/simple-header");
        output.Write(PageStyles);
        output.Write("\n\n    ");

        // Defaults used when there is no model: the page then shows code 500 with the localized
        // generic message, no instructions and no activation link.
        string errorCode = "500";
        string errorMessage = ErrorText.Error500Message;
        string instructions = null;
        bool notActivated = false;

        // A null model keeps the defaults. Otherwise the model is read only through its Exception
        // property.
        if (Model != null)
        {
            // Both casts use as, so a null or unrelated exception makes each variable null and
            // falls through to the last branch.
            var calvanexException = Model.Exception as Calvanex.Exceptions.CalvanexHttpException;
            var httpException = Model.Exception as HttpException;

            // The Calvanex type is checked first, so an object that is both types shows its Calvanex
            // code, message and instructions. Only this type supplies instructions.
            if (calvanexException != null)
            {
                // The code is shown as the exception supplies it; it is a string, so it need not
                // be numeric.
                errorCode = calvanexException.CalvanexCode;
                errorMessage = calvanexException.Message;
                instructions = calvanexException.Instructions;
            }
            else if (httpException != null)
            {
                // Uses the numeric HTTP status: a 404 HttpException, for example, shows "404" with
                // its own message instead of the generic one.
                errorCode = httpException.GetHttpCode().ToString();
                errorMessage = httpException.Message;
            }
            else
            {
                // Other exceptions keep code 500 and append their message to the localized text.
                // An exception whose message is "Timeout" shows the generic 500 message, a colon
                // and a space, then "Timeout". A model whose Exception is null shows the generic
                // message alone.
                if (Model.Exception != null)
                    errorMessage = string.Format("{0}: {1}", errorMessage, Model.Exception.Message);

                // The activation link depends on this flag, which is set only in this branch. It
                // appears only for a NotActivatedException that is neither a CalvanexHttpException
                // nor an HttpException.
                notActivated = Model.Exception is NotActivatedException;
            }
        }

        // Writes the image-and-heading cell and the start of the content cell. The image's alt
        // attribute is the encoded title followed directly by the encoded code, and the code
        // appears again in a span with the error-code class. Url.Content resolves the image path
        // against the application root.
        output.Write(string.Concat(
            "<center>\n        <table id=\"error\">\n            <tbody>\n                <tr>\n                    <td class=\"error-img\">\n                        <img src=\"",
            Encode(Url.Content("~/Content/Images/alternative-error.svg")),
            "\" alt=\"",
            Encode(ErrorText.ErrorTitle),
            Encode(errorCode),
            "\" />\n                        <h1>\n                            <span class=\"error-title\">",
            Encode(ErrorText.ErrorTitle),
            "</span>\n                        </h1>\n                        <h1 class=\"error-code-title\">\n                            <span class=\"error-code\">",
            Encode(errorCode),
            "</span>\n                        </h1>\n                    </td>\n                    <td class=\"error-content\">\n                        <h2>",
            Encode(errorMessage),
            "</h2>\n                        "));

        // Instructions are written only when they contain a non-whitespace character, so null,
        // empty and blank strings add nothing. Only the CalvanexHttpException branch can set them.
        if (!string.IsNullOrWhiteSpace(instructions))
        {
            // Instructions sit in a block with a fixed width of 500 pixels, set inline rather than
            // through the stylesheet above.
            output.Write("<div style=\"width: 500px;\">" + Encode(instructions) + "</div>\n                        ");
        }

        // Opens the option list. The items below are written in this order: the activation link if
        // there is one, then the previous page, then the main page.
        output.Write("<h3>" + Encode(ErrorText.YouCan) + "</h3>\n                        <ul class=\"error-options\">" + OptionSeparator);

        // Written before the other options, so the activation link leads the list when it appears.
        if (notActivated)
        {
            // Url.Action builds the path to the Generate action on GenerateBinding in the Admin
            // area from the current route table.
            WriteOption(output, ErrorText.Goto,
                Url.Action("Generate", "GenerateBinding", new { area = "Admin" }),
                ErrorText.OnActivationPage);
        }

        // Runs history.go(-1) in the browser, going back one step in the history rather than to a
        // fixed URL.
        WriteOption(output, ErrorText.Return, "javascript:history.go(-1);", ErrorText.OnPreviousPage);
        // The root path "/" is written as is and is not resolved against the application path,
        // unlike the image URL above.
        WriteOption(output, ErrorText.Return, "/", ErrorText.OnMainPage);

        // Closes the list, cell, row, table and center element opened by the earlier writes; any
        // change to the opening markup must be matched here.
        output.Write("</ul>\n                    </td>\n                </tr>\n            </tbody>\n        </table>\n    </center>\n");
    }

    /// <summary>
    /// Runs as the page is created, in this order: base setup, then the control tree with its
    /// master page and template, then the dependencies, then request validation.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        BuildControlTree();
        // Attaches the dependency object built once in the constructor; every page object receives
        // the same instance.
        AddWrappedFileDependencies(fileDependencies);
        // Turns on request validation, so the request's form, query string and cookies are checked
        // for potentially dangerous input when they are first read during this request.
        Request.ValidateInput();
    }

    /// <summary>
    /// Returns the same constant on every call, whatever the instance state.
    /// </summary>
    public override int GetTypeHashCode()
    {
        return 1377678204;
    }
}
}
