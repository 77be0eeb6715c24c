/*
 * Renders the form for restoring from a stored backup as an MVC view user control typed to
 * BackupRestoreViewModel. FrameworkInitialize registers __RenderTree as the render delegate
 * through __BuildControlTree, so rendering writes the markup directly to the output writer. That
 * markup has a labelled dropdown of the model's BackupFolders bound to SelectedBackup, a restore
 * button and a jQuery script. On click the script asks for confirmation and posts the selection to
 * Backup/Restore by AJAX. On success it polls Service/GetState and calls logout once the service
 * reports it is alive.
 */
namespace Calvanex.ServerManagement.Views.Backup
{
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Caching;
    using System;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Linq.Expressions;
    using System.Web.Mvc;
    using System.Web.Routing;
    using System.Web.Mvc.Ajax;
    using System.Security.Principal;
    using System.Web.Mvc.Html;
    using Calvanex.ServerManagement.ViewModels;

    
    #line 1 "..\\..\\Backup\\Restore.ascx"
    using Calvanex.UI.Mvc.MenuPanel;
    
    #line default
    #line hidden
    
    
    #line 2 "..\\..\\Backup\\Restore.ascx"
    using Calvanex.UI.Mvc.Views;
    
    #line default
    #line hidden
    
    
    #line 3 "..\\..\\Backup\\Restore.ascx"
    using Calvanex.UI.Mvc.Views.TaskBar.Interop;
    
    #line default
    #line hidden
    
    
    #line 4 "..\\..\\Backup\\Restore.ascx"
    using Calvanex.UI.Mvc.Extensions;
    
    #line default
    #line hidden
    
    ///<summary>
    ///Представление формы восстановления базы данных из хранимой резервной копии.
    ///</summary>
    public class RestoreUserControl : System.Web.Mvc.ViewUserControl<Calvanex.ServerManagement.ViewModels.BackupRestoreViewModel>
    {
        
        /// <summary>
        /// Static, so it is shared by every instance; the constructor sets it on the first
        /// construction and nothing shown reads it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Static handle that FrameworkInitialize hands to SetStringResourcePointer with offset 0.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers, so a value set through one instance is seen by
        /// all instances.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// Sets the control's app-relative virtual path to the Restore.ascx view location before
        /// any rendering happens.
        /// </summary>
        public RestoreUserControl()
        {
            ((System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/Views/Backup/Restore.ascx";
            // Only the first construction flips the flag; later constructions skip this block.
            if ((global::Calvanex.ServerManagement.Views.Backup.RestoreUserControl.@__initialized == false))
            {
                global::Calvanex.ServerManagement.Views.Backup.RestoreUserControl.@__initialized = true;
            }
        }
        
        /// <summary>
        /// The override keeps no per-instance state: get and set both go to the static field.
        /// </summary>
        [System.Obsolete()]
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
        
        /// <summary>
        /// Gets ApplicationInstance.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                // Reads through Context, so it needs a live HTTP context.
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Gets Profile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // The cast throws InvalidCastException if the context's profile is not a
                // DefaultProfile.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes the whole view in document order: literal markup interleaved with localized
        /// labels, HTML helpers and URLs built by Url.Action.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control @parameterContainer)
        {
            @__output.Write("<div id=\"restoreform\" class=\"block\">\r\n    <table class=\"form-table\">\r\n" +
                    "\t    <tr class=\"first last\">\r\n\t\t    <th>");
            
            #line 16 "..\\..\\Backup\\Restore.ascx"
                           // Localized caption for the backup-path row.
                           @__output.Write(Calvanex.ServerManagement.I18N.Backup.PathBackUpFile);
            
            #line default
            #line hidden
            @__output.Write("</th>\r\n\t\t    <td>\r\n\t\t\t    ");
            
            #line 18 "..\\..\\Backup\\Restore.ascx"
             // The using block lets the helper close the form when the block ends; the form posts
             // to the Restore action of the Backup controller with id restore-form.
             using (Html.BeginForm("Restore", "Backup", FormMethod.Post, new {id = "restore-form"}))
                { 

            
            #line default
            #line hidden
            @__output.Write("<div class=\"calvanex-validation-error\">");
            
            #line 21 "..\\..\\Backup\\Restore.ascx"
                                                         // Shows any ModelState validation error recorded for
                                                         // SelectedBackup.
                                                         @__output.Write(Html.ValidationMessageFor(@m => @m.SelectedBackup));
            
            #line default
            #line hidden
            @__output.Write("</div>\r\n\t\t\t\t    ");
            
            #line 22 "..\\..\\Backup\\Restore.ascx"
                // Options come from Model.BackupFolders; the id backup-file-name is the element
                // the script reads when it posts the selection.
                @__output.Write(Html.DropDownListFor(@m => @m.SelectedBackup, this.Model.BackupFolders, new {id = "backup-file-name"})); 
            
            #line default
            #line hidden
            @__output.Write("\r\n\t\t\t    ");
            
            #line 23 "..\\..\\Backup\\Restore.ascx"
                }

            
            #line default
            #line hidden
            // The button is written after the form block has closed, so a click is handled by the
            // script's AJAX call rather than by submitting the form.
            @__output.Write("</td>\r\n\t    </tr>\r\n    </table>\r\n</div>\r\n<button id=\"restore-button\" type=\"submit\">");
            
            #line 27 "..\\..\\Backup\\Restore.ascx"
                                                            @__output.Write(Calvanex.ServerManagement.I18N.Backup.BackupRestoreButtonLabel);
            
            #line default
            #line hidden
            @__output.Write("</button>\r\n\r\n<script type=\"text/javascript\">\r\n    $(function () {\r\n\r\n        fu" +
                    "nction CheckServerState() {\r\n            setInterval(function () {\r\n\t       " +
                    "     $.ajax({\r\n\t                url: \'");
            
            #line 33 "..\\..\\Backup\\Restore.ascx"
                      // Writes the GetState URL into the script, where the polling function posts
                      // to it.
                      @__output.Write(Url.Action("GetState", "Service", new { Url = "" }));
            
            #line default
            #line hidden
            // CheckServerState posts every 2 seconds; logout runs when a response has IsAlive
            // true. The click handler returns early if the user cancels the confirmation,
            // otherwise it shows the loader before posting.
            @__output.Write("\',\r\n\t                success: function (state) {\r\n                        if (state.I" +
                    "sAlive === true)\r\n                            logout();\r\n\t                }" +
                    ",\r\n\t                dataType: \'json\',\r\n\t                type: \'POST\',\r\n\t" +
                    "                global: false\r\n\t            });\r\n            }, 2000);\r\n       " +
                    " }\r\n\r\n\t    $(\'.form-table select\').combobox();\t\r\n\t    $(\"#restore-button\").olimpbut" +
                    "ton().click(function () {\r\n\t\r\n\t\t    if (!confirm(\'Будет произведено восстанов" +
                    "ление из резервной копии. Продолжить?\'))\r\n\t\t\t    return;\r\n\t\r\n\t\t    $.Calvanex.showLoa" +
                    "der();\r\n\t        $.ajax({\r\n                url: \'");
            
            #line 59 "..\\..\\Backup\\Restore.ascx"
                  // Target of the AJAX restore request, which sends only SelectedBackup taken from
                  // the dropdown.
                  @__output.Write(Url.Action("Restore", "Backup"));
            
            #line default
            #line hidden
            // When a response has errorMessage, the message is shown and the loader hidden.
            // Otherwise polling starts after a 5 second delay, so the first state check comes
            // about 7 seconds after success. global:false keeps jQuery's global AJAX handlers from
            // firing for these requests.
            @__output.Write("\',\r\n\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t    if (data.errorMessage) {\r\n\t\t" +
                    "\t        $.Calvanex.showError(data.errorMessage);\r\n\t\t\t\t        $.Calvanex.hideLoade" +
                    "r();\r\n\t\t\t\t    }\r\n\t\t\t\t\telse\r\n\t\t\t\t\t\tsetTimeout(CheckServerState, 5000);\r\n\t    " +
                    "        },\r\n                data: {\r\n                    SelectedBackup: $(\'#backu" +
                    "p-file-name\').val()\r\n                },\r\n\t            type: \'POST\',\r\n               " +
                    " global: false\r\n\t        });\r\n\t    });\r\n    });\r\n</script>");
        }
        
        private void @__BuildControlTree(global::Calvanex.ServerManagement.Views.Backup.RestoreUserControl @__ctrl)
        {
            // Rendering then goes through __RenderTree rather than through child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        /// <summary>
        /// Runs the base initialization first, then the resource pointer, then the render delegate.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(@__stringResource, 0);
            @__BuildControlTree(this);
        }
        
        static RestoreUserControl()
        {
        }
    }
}
