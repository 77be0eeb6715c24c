/*
 * Renders the commission page into three content placeholders of the Register master page: styles,
 * a script block and the body. The script builds two knockout models and binds them when the page
 * has loaded. viewModel handles choosing, adding, renaming and deleting a commission and is bound
 * to #commission-block. additionalFieldsModel collapses and expands the order form and is bound to
 * #commission-edit-form. Both models start from Model values written into JavaScript string
 * literals. The body supplies what the script drives: a POST delete form, a GET switch form that
 * reloads Index for another commission, the commissioners table, the Save form around the
 * EditOrder partial and two hidden dialogs. Model.Message with SaveSuccess and Error chooses the
 * notice shown after load.
 */
#pragma warning disable 1591

namespace Calvanex.Activity.Views.Commission
{
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Calvanex.Activity.ViewModels;
    using Calvanex.UI.Helpers;

    /// <summary>
    /// The compiled form of Commission/Index.aspx: the commission picker with its add, rename and
    /// delete actions, the commission's members table and the order that created the commission, in
    /// the Register master page.
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Activity.ViewModels.CommissionViewModel>
    {
        public IndexPage()
        {
            // Ties the compiled page to its markup path, which the runtime uses to resolve it.
            this.AppRelativeVirtualPath = "~/Views/Commission/Index.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Each name passed to AddContentTemplate below must match a content placeholder of
            // this master page, or its template has nowhere to render.
            MasterPageFile = "/Views/Shared/Register.master";
            // Called before any template is built, so resource strings read while rendering follow
            // whatever culture it sets.
            InitializeCulture();
            // Each builder gives its placeholder container a render delegate, so the matching
            // Render_ method writes that placeholder's markup.
            AddContentTemplate("Calvanex_Register_Css", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_Register_Css)));
            AddContentTemplate("Calvanex_Register_Js", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_Register_Js)));
            AddContentTemplate("Calvanex_Register_Content", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_Register_Content)));
            // Turns on request validation, so reading Form, QueryString or Cookies later throws if
            // a value looks like markup.
            Request.ValidateInput();
        }

        private void Render_Calvanex_Register_Css(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            // #commission-edit-form-block starts with this class, so it stays hidden until the
            // script's computed writes an inline display style, which then overrides the class.
            @__output.Write("\n    <style>\n        .hide-elements {\n            display: none;\n        }\n    </style>\n");
        }

        private void Render_Calvanex_Register_Js(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n    ");
            // Only forms begun after this call in the request get client validation metadata.
            Html.EnableClientValidation();
            // defaultCommission is the blank state addCommission restores; Id 0 means a commission
            // that does not exist yet.
            @__output.Write("<script type=\"text/javascript\">\n\t\tvar defaultCommission = { Id: 0, Name: '' };\n\n\t\tviewModel = window.viewModel = {\n\t\t\tcurrentCommissionId: ko.observable('");
            // The id is written inside quotes, so the observable starts as a string. For example,
            // no chosen commission gives '0', which is the value the === '0' checks in
            // deleteCommission and renameCommission compare against.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.CommissionId));
            @__output.Write("'),\n\t\t\tcurrentCommissionName: ko.observable('");
            // HtmlEncode turns quotes into entities, so a name cannot end the JavaScript string
            // early; the observable then holds the encoded text.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.CommissionName));
            // deleteCommission warns and stops when no commission is chosen. Otherwise it opens
            // the confirm modal only if that modal exists and is not already open.
            @__output.Write("'),\n\t\t\teditCommissionId: ko.observable(defaultCommission.Id),\n\t\t\teditCommissionName: ko.observable(defaultCommission.Name),\n\n\t\t\tdeleteCommission: function () {\n\t\t\t\tif (this.currentCommissionId() === '0') {\n\t\t\t\t\t$.Calvanex.showWarning('");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Calvanex.Commission.CommissionNotFound));
            // addCommission resets the edit fields to the blank commission and clears old
            // validation errors. It then configures the dialog's title and buttons before opening
            // it, because options given after opening would not apply to this showing.
            @__output.Write("');\n\t\t\t\t\treturn;\n\t\t\t\t}\n\n\t\t\t\tvar modal = window.calvanexModalService._modals()\n\t\t\t\t\t.find(function (modal) { return modal._id() === \"modalDeleteConfirm\" })\n\t\t\t\tif (modal && !modal._isOpen())\n\t\t\t\t\twindow.calvanexModalService.open(\"modalDeleteConfirm\");\n\t\t\t},\n\t\t\taddCommission: function () {\n\t\t\t\tthis.editCommissionId(defaultCommission.Id);\n\t\t\t\tthis.editCommissionName(defaultCommission.Name);\n\n\t\t\t\tresetValidError();\n\n\t\t\t\t$('#commission-edit-dialog').olimpsyncformdialog({\n\t\t\t\t\ttitle: '");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Calvanex.Commission.NewComissionTitle));
            @__output.Write("',\n\t\t\t\t\tsaveText: '");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Calvanex.Commission.SaveText));
            @__output.Write("',\n\t\t\t\t\tcancelText: '");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Calvanex.Commission.CancelText));
            // renameCommission sets the dialog options first and returns without opening when
            // nothing is chosen. Otherwise it copies the current id and name into the edit fields,
            // so the dialog shows the commission being renamed.
            @__output.Write("',\n\t\t\t\t});\n\n\t\t\t\t$('#commission-edit-dialog').olimpsyncformdialog('open');\n\t\t\t},\n\t\t\trenameCommission: function () {\n                resetValidError();\n\n\t\t\t\t$('#commission-edit-dialog').olimpsyncformdialog(\n\t\t\t\t\t{\n\t\t\t\t\t\ttitle: '");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Calvanex.Commission.EditCommissionTitle));
            @__output.Write("',\n                        saveText: '");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Calvanex.Commission.SaveText));
            @__output.Write("',\n\t                    cancelText: '");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Calvanex.Commission.CancelText));
            @__output.Write("'\n\t\t\t\t\t});\n\n\t\t\t\tif (this.currentCommissionId() === '0') {\n\t\t\t\t\treturn;\n\t\t\t\t}\n\t\t\t\tthis.editCommissionId(this.currentCommissionId());\n\t\t\t\tthis.editCommissionName(this.currentCommissionName());\n\t\t\t\t$('#commission-edit-dialog').olimpsyncformdialog('open');\n\t\t\t}\n\t\t};\n\n\t    viewModel.renameCommissionClass = ko.computed(function () {\n\t        return this.currentCommissionId() !== 0 ? 'icon icon-pencil-active' : 'icon icon-pencil-inactive';\n\t    }, viewModel);\n\n\t    viewModel.deleteCommissionClass = ko.computed(function () {\n\t        return this.currentCommissionId() !== 0 ? 'icon icon-delete-active' : 'icon icon-delete-inactive';\n\t\t}, viewModel);\n\n\t\tvar additionalFieldsModel = {\n            currentCommissionId: ko.observable('");
            // additionalFieldsModel keeps its own copy of the id, because it is bound to a
            // different root than viewModel and cannot read viewModel's observables through its
            // bindings.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.CommissionId));
            @__output.Write("'),\n            createDateText: ko.observable('");
            // CreateDate reaches the page as an already formatted string, so the date is shown
            // exactly as the server wrote it.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.CreateDate));
            // Returning false from the toggle keeps the clicked element's default action from
            // running. toggleOrderFormClass swaps between the visible and hidden-block classes as
            // showOrderForm flips.
            @__output.Write("'),\n\t\t\tshowOrderForm: ko.observable(false),\n            toggleOrderFormCollapse: function () {\n                this.showOrderForm(!this.showOrderForm());\n                return false;\n            },\n\t\t};\n\n        additionalFieldsModel.toggleOrderFormText = ko.computed(function () {\n            return this.showOrderForm() ? '");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Calvanex.Commission.Hide));
            @__output.Write("' : '");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Calvanex.Commission.Show));
            // Inside the load handler, the length check binds the confirm listener only when the
            // wrapper element exists. Confirming submits #delete-commission-form, which posts the
            // hidden CommissionId and CommissionName to DeleteCommission.
            @__output.Write("';\n        }, additionalFieldsModel);\n\n        additionalFieldsModel.toggleOrderFormClass = ko.computed(function () {\n            return this.showOrderForm() ? 'block' : 'block hidden-block';\n        }, additionalFieldsModel);\n\n\n\t\t$(function () {\n            var modalWrapper = $('#modalDeleteConfirmWrapper');\n\n            if (modalWrapper.length > 0) {\n\t\t\t\tmodalWrapper.on('confirm', function (e) {\n                    $('#delete-commission-form').submit();\n                });\n\t\t\t}\n\n\t\t\t");
            // A notice is written only for a non-empty Message. SaveSuccess is checked before
            // Error, so a model with both set shows a success notice. With neither set, the notice
            // is a warning.
            if (!string.IsNullOrEmpty(Model.Message))
            {
                if (Model.SaveSuccess)
                {
                    @__output.Write("\n\t\t\t\t$.Calvanex.showSuccess('");
                    @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.Message));
                    @__output.Write("');\n\t\t\t");
                }
                else if (Model.Error)
                {
                    @__output.Write("\n\t\t\t\t$.Calvanex.showError('");
                    @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.Message));
                    @__output.Write("');\n\t\t\t");
                }
                else
                {
                    @__output.Write("\n\t\t\t\t$.Calvanex.showWarning('");
                    @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.Message));
                    @__output.Write("');\n            ");
                }
            }
            @__output.Write("\n\n");
            // A removal notice needs ShowSuccessRemove without Error. It is scheduled 100 ms after
            // load and, through the 5000 argument, stays for 5000 ms.
            if (Model.ShowSuccessRemove && !Model.Error)
            {
                // The first argument names the calvanex-notify element declared in the body.
                @__output.Write("\n            setTimeout(function () {\n\t\t\t\t$.Calvanex.showMessageNotify(\n\t\t\t\t\t\"success-remove-notify\",\n\t\t\t\t\t\"");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Calvanex.Commission.CommissionSuccessfullyDeleted));
                @__output.Write("\",\n\t\t\t\t\t$.Calvanex.messageNotifyType.success,\n\t\t\t\t\t5000\n\t\t\t\t);\n            }, 100);\n");
            }
            // The mask "99.99.99?99" needs two digits, two digits and two more, and makes the last
            // two optional, so both 01.02.24 and 01.02.2024 fit. The two applyBindings calls use
            // separate roots, so each model only sees the elements under its own root. When the
            // commissioner dialog opens, the role box gets a role lookup.
            @__output.Write("\n\n\t\t\t$('.date-picker').datepicker({ changeMonth: true, changeYear: true }).mask(\"99.99.99?99\");\n\n            setStartPositionForDateInputAfterFocus('.date-picker');\n\n\t\t\tko.applyBindings(viewModel, $('#commission-block')[0]);\n\n            ko.applyBindings(additionalFieldsModel, $('#commission-edit-form')[0]);\n\n\t\t\t$('#edit-dialog').bind('afterApply', function () {\n\t\t\t\tvar self = $(this),\n\t\t\t\t\ttextBox = self.find('#commissioner-role');\n\n\t\t\t\tself.find('#commissioner-role').combobox({\n\t\t\t\t\tsource: function (request, response) {\n\t\t\t\t\t\t$.post('");
            // Url.Action with only an action name resolves against the current controller, so the
            // lookup posts to this page's controller.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Url.Action("LookupRole")));
            @__output.Write("', { filter: request.term }, response);\n\t\t\t\t\t}\n\t\t\t\t});\n\n\t\t\t\tvar isChairman = self.find('#is-chairman').on('click', function () {\n\t\t\t\t\tvar roleName = '");
            // Checking "chairman" fills the role with this fixed text and disables the box.
            // Unchecking clears and enables it. The box's initial disabled state follows the
            // checkbox's current state, read through prop('checked'). After a commissioner is
            // saved, the commissioners table reloads.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Calvanex.I18N.Domain.Commissioner.ChairmanRole));
            // The computed below shows the commissioners block and the order form block only when
            // currentCommissionId is not the string '0'. It reruns on every change of the id.
            @__output.Write("';\n\n\t\t\t\t\tif ($(this).prop('checked')) {\n\t\t\t\t\t\ttextBox.val(roleName).combobox('option', 'disabled', true);\n\t\t\t\t\t} else {\n\t\t\t\t\t\ttextBox.val('').combobox('option', 'disabled', false);\n\t\t\t\t\t}\n\t\t\t\t}).prop('checked');\n\n\t\t\t\ttextBox.combobox('option', 'disabled', isChairman);\n\t\t\t}).bind('afterSubmit', function (ev, data) {\n\t\t\t\t$('#commissioners-table').data('viewModel').reload();\n\t\t\t});\n\n\t\t\t$('#current-commission').combobox();\n\n\t\t\tko.computed(function () {\n\t\t\t\t$('#commissioners-block').css('display', this.currentCommissionId() !== '0' ? 'block' : 'none');\n                $('#commission-edit-form-block').css('display', this.currentCommissionId() !== '0' ? 'block' : 'none'); \n\t\t\t}, window.viewModel);\n\n\n\t\t\t$('#commissions-id').combobox({\n\t\t\t\tsource: function (request, response) {\n\t\t\t\t\t$.post('");
            // The commission picker asks GetCommissions for names matching the typed text.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Url.Action("GetCommissions")));
            // The picker's text box is filled before the subscription is added, so only later name
            // changes trigger it. A change copies the picker's value into currentCommissionId and
            // submits the GET switch form, which reloads Index for that commission. The Save link
            // sits outside #commission-edit-form, so its click submits that form explicitly.
            // resetValidError marks each shown validation error as resolved and then resets the
            // validator, so a reopened dialog starts without old messages.
            @__output.Write("',\n\t\t\t\t\t\t{ filter: request.term },\n\t\t\t\t\t\tresponse\n\t\t\t\t\t);\n\t\t\t\t},\n\t\t\t\tautocompleteWithValue: true\n\t\t\t});\n\n\t\t\tvar combo = $('#commissions-id').data('ui-combobox');\n\t\t\tcombo.textBox.val(viewModel.currentCommissionName());\n\n\t\t\tviewModel.currentCommissionName.subscribe(function () {\n\t\t\t\tviewModel.currentCommissionId(combo.element.val());\n\t\t\t\t$('#switch-commission-form').submit();\n\t\t\t});\n\n\t\t\tvar submitCommissionEditPseudoButton = $('#submit-commission-edit-form');\n\t\t\tsubmitCommissionEditPseudoButton.olimpbutton();\n\t\t\tsubmitCommissionEditPseudoButton.on('click', function () {\n\t\t\t\t$('#commission-edit-form').submit();\n\t\t\t});\n\t\t});\n\n\t\tfunction resetValidError() {\n            var $form = $(\"#commission-edit-dialog form\");\n            var $validator = $form.validate();\n            var $errors = $form.find(\".field-validation-error span\");\n            $errors.each(function () { $validator.settings.success($(this)); });\n            $validator.resetForm();\n        }\n    </script>\n");
        }

        private void Render_Calvanex_Register_Content(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n\t");
            // Written before the calvanex-modal-confirm and calvanex-notify elements that follow.
            Platform.RenderExtensions("/valritia-webcomponents");
            // The modal-id values are the keys the rest of the page looks modals up by.
            // modalDeleteConfirm is the one deleteCommission searches for, and the table's delete
            // action names modalDeleteComissionerConfirm, spelled exactly as here.
            @__output.Write("<calvanex-modal-confirm\n        id=\"modalDeleteConfirmWrapper\"\n        modal-id=\"modalDeleteConfirm\"\n        message=\"");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Calvanex.Commission.DeleteCommissionConfirmMsg));
            @__output.Write("\"\n        optional-message=\"");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.PlatformShared.ConfirmAction));
            @__output.Write("\"\n        locale=\"");
            // Passes the current UI culture's name, so the modal's locale matches the page's
            // resource strings.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(System.Globalization.CultureInfo.CurrentUICulture.Name));
            @__output.Write("\"\n\t\tcancel-button-title=\"");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.PlatformShared.Back));
            @__output.Write("\"\n\t\tconfirm-button-title=\"");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.PlatformShared.Delete));
            @__output.Write("\">\n    </calvanex-modal-confirm>\n\t\n\t<calvanex-modal-confirm\n        id=\"modalDeleteComissionerConfirmWrapper\"\n        modal-id=\"modalDeleteComissionerConfirm\"\n        message=\"");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Calvanex.Commission.DeleteCommissioner));
            @__output.Write("\"\n        optional-message=\"");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.PlatformShared.ConfirmAction));
            @__output.Write("\"\n        locale=\"");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(System.Globalization.CultureInfo.CurrentUICulture.Name));
            @__output.Write("\"\n\t\tcancel-button-title=\"");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.PlatformShared.Back));
            @__output.Write("\"\n\t\tconfirm-button-title=\"");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.PlatformShared.Delete));
            // This notify element is the target of the removal notice in the script and of the
            // table's delete Notification.
            @__output.Write("\">\n    </calvanex-modal-confirm>\n\n\t<calvanex-notify id=\"success-remove-notify\" top=\"20px\" margin=\"0 100px\"></calvanex-notify>\n\n\t<h1>");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Calvanex.Commission.Commissions));
            @__output.Write("</h1>\n\n    <div id=\"commission-block\">\n        ");
            // The delete form holds only hidden fields bound to the current commission; it is
            // submitted from the confirm handler, never by a visible button.
            using (Html.BeginForm("DeleteCommission", "Commission", FormMethod.Post, new{ id = "delete-commission-form", autocomplete="off" } ))
            {
                @__output.Write("\n        ");
                // Html.HiddenFor returns an IHtmlString, which HttpUtility.HtmlEncode(object)
                // writes out as is, so the markup is not encoded twice.
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Html.HiddenFor(m => m.CommissionId, new {data_bind = "value: currentCommissionId"})));
                @__output.Write("\n        ");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Html.HiddenFor(m => m.CommissionName, new {data_bind = "value: currentCommissionName"})));
                @__output.Write("\n        ");
            }
            @__output.Write("\n        ");
            // A GET form, so switching commissions reloads Index with CommissionId in the query
            // string.
            using (Html.BeginForm("Index", "Commission", FormMethod.Get, new {id = "switch-commission-form", @class = "block", autocomplete = "off"}))
            {
                @__output.Write("\n        ");
                // The binding sets the value attribute from currentCommissionId, so the id posted
                // on switching is the one the picker subscription just stored.
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Html.HiddenFor(m => m.CommissionId, new {data_bind = "attr: { 'value': currentCommissionId }"})));
                @__output.Write("\n\n\t\t    <table class=\"form-table\">\n\t\t\t    <tr class=\"first last\">\t\t\n\t\t\t\t    <th><label>");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Calvanex.Commission.SelectCommission));
                @__output.Write(":</label></th>\n\t\t\t\t    <td>\n                        ");
                // This is the #commissions-id input the script turns into the commission picker.
                @__output.Write(System.Web.HttpUtility.HtmlEncode(Html.TextBoxFor(m => m.CommissionName, new { Id = "commissions-id", data_bind = "value: currentCommissionName"})));
                @__output.Write("\n                    </td>\n                    <td style=\"width: 1px;\">\n                        <a data-bind=\"click: addCommission\"\n                            href=\"#\" \n                            class=\"action icon icon-add\" \n                            style=\"margin-left:10px;\" \n                            title=\"");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Calvanex.Commission.AddNewTitile));
                @__output.Write("\">\n                        </a>\n                    </td>\n                    <td style=\"width: 1px;\">\n                        <a data-bind=\"click: renameCommission, attr: { 'class': renameCommissionClass }\"\n                            href=\"#\" \n                            style=\"margin-left:10px;\" \n                            title=\"");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Calvanex.Commission.RenameCommissionTitle));
                @__output.Write("\">\n                        </a>\n                    </td>\n                    <td style=\"width: 1px;\">\n                        <a data-bind=\"click: deleteCommission, attr: { 'class': deleteCommissionClass }\"\n                            href=\"#\" \n                            style=\"margin-left:10px;\" \n                            title=\"");
                @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Calvanex.Commission.DeleteCommissionTitle));
                @__output.Write("\">\n                        </a>\n                    </td>\n\t\t\t    </tr>\t\t\t\t\t\t\n\t\t    </table>\t\n\t    ");
            }
            @__output.Write("<div id =\"commission-edit-dialog\" style=\"display:none;\">\n        ");
            // The dialog sits inside #commission-block, so the partial's bindings resolve against
            // viewModel's edit observables. The empty model only shapes its markup, and the script
            // fills it.
            Html.RenderPartial("EditCommission", new CommissionEditViewModel());
            @__output.Write("</div>  \n    </div>          \n\t\t\t\n    <div id=\"commissioners-block\">\n        <h1>");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.Calvanex.Commission.CommisionMembers));
            @__output.Write("</h1>\n        <div class=\"block\">\t\n\t        ");
            // The table loads rows for the current commission from GetCommissioners, without
            // paging. New rows start with CommissionId preset, editing opens #edit-dialog, and
            // deletion posts the id and fullName taken by getData. In the Notification format
            // string, {{ and }} are literal braces, so the result is a JavaScript object literal
            // with the resource text put in place of {0}.
            Html.Table(new TableOptions
                           {
                               SelectUrl = Url.Action("GetCommissioners", new {commissionId = Model.CommissionId}),
                               Paging = false,
                               Adding = new AddingOptions
                                        {
                                            Text = I18N.Calvanex.Commission.AddText,
                                            New = new
                                                  {
                                                      Id = 0,
                                                      FullName = string.Empty,
                                                      Position = string.Empty,
                                                      IsChairman = false,
                                                      Role = string.Empty,
                                                      CommissionId = Model.CommissionId
                                                  }
                                        },
                               Columns = new[]
                                         {
                                             new ColumnOptions("FullName", I18N.Domain.Commissioner.FullName),
                                             new ColumnOptions("Position", I18N.Domain.Commissioner.Position),
                                             new ColumnOptions("Role", I18N.Domain.Commissioner.Role)
                                         },
                               Actions = new RowAction[]
                                         {
                                             new EditAction("edit-dialog",
                                                            new DialogOptions
                                                            {
                                                                Title = I18N.Calvanex.Commission.EditCommissioner,
                                                                AddingTitle = I18N.Calvanex.Commission.
                                                                    CreateCommissioner
                                                            }),
                                             new DeleteAction(Url.Action("DeleteCommissioner"),
                                                              I18N.Calvanex.Commission.DeleteCommissioner,
                                                              "function getData(row){return {id: row.Id(), fullName: row.FullName()}}")
                                             {
                                                 ConfirmModalId = "modalDeleteComissionerConfirm",
                                                 Notification = string.Format("{{notufyId:\"success-remove-notify\", message: \"{0}\", notifyType: $.Calvanex.messageNotifyType.success,duration: 5000}}", I18N.Calvanex.Appointment.AppointmentSuccessfullyDeleted)
                                             }
                                         }
                           },
                 new {id = "commissioners-table"});
            @__output.Write("</div>\n    </div>\n\n\t<div id=\"commission-edit-form-block\" class=\"hide-elements\">\n\t\t<div>\n\t\t\t");
            // The Save form wraps the EditOrder partial and is submitted by the Save link below
            // it.
            using (Html.BeginForm("Save", "Commission", FormMethod.Post, new{ id = "commission-edit-form", autocomplete="off" }))
            {
                Html.RenderPartial("EditOrder");
            }
            @__output.Write("</div>\n\t\t<div style=\"padding-bottom: 10px;\">\n\t\t\t<a id=\"submit-commission-edit-form\">");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(I18N.PlatformShared.Save));
            @__output.Write("</a>\n\t\t</div>\n\t</div>\n\n    <div id=\"edit-dialog\"  style=\"display: none\">\n\t\t");
            // The commissioner dialog gets the current CommissionId, so commissioners saved from
            // it belong to the shown commission.
            Html.RenderPartial("EditCommissioner", new CommissionerViewModel { CommissionId = Model.CommissionId });
            @__output.Write("</div>\n");
        }
    }
}
#pragma warning restore 1591
