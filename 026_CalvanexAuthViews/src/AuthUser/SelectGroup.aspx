<%@ Page Language="C#" Inherits="Calvanex.Auth.Views.AuthUser.SelectGroupPage" MasterPageFile="/Views/Shared/AuthUser2.master" %>
<asp:Content ContentPlaceHolderID="Calvanex_Head" ID="head" runat="server">
    <% Page.Title = Calvanex.I18N.Calvanex.Auth.LoginSystemTitle; %>
    <% Platform.RenderExtensions("/virtual-scroll");  %>
</asp:Content>
<asp:Content ContentPlaceHolderID="Calvanex_Css" ID="css" runat="server">
    <style>
        .virtual-scroll {
            width: 100% !important;
        }

        #auth-container {
            min-width: 1024px;
        }

        #scrolling-group input.search-input::placeholder {
            font-style: normal;
            color: #919399;
        }

        .login-button-container-m {
            display: none;
            position: absolute;
            z-index: 90;
            width: 100%;
            padding: 0px 16px 16px 16px;
            bottom: 0px;
        }

        .background-m {
            display: none;
        }

        .calvanex-auth-by-select-group-container .search-icon {
            background-position: center center;
            background-repeat: no-repeat;
        }

        scroll-item .scroll-radio .unchecked {
            background-image: var(--icon-radiobutton-unchecked);
        }

        scroll-item .scroll-radio .checked {
            background-image: var(--icon-radiobutton-checked);
        }

        scroll-item:focus-within .scroll-radio .unchecked {
            background-image: var(--scroll-radio-checked-background-image-focus, url('data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMjAiIGhlaWdodD0iMjAiIHZpZXdCb3g9IjAgMCAyMCAyMCIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj4KPHBhdGggZD0iTTEwIDFDMTQuOTcwNiAxIDE5IDUuMDI5NDQgMTkgMTBDMTkgMTQuOTcwNiAxNC45NzA2IDE5IDEwIDE5QzUuMDI5NDQgMTkgMSAxNC45NzA2IDEgMTBDMSA1LjAyOTQ0IDUuMDI5NDQgMSAxMCAxWiIgZmlsbD0id2hpdGUiIHN0cm9rZT0iIzFBNTI4MyIgc3Ryb2tlLXdpZHRoPSIyIiBzdHJva2UtbWl0ZXJsaW1pdD0iMTAiLz4KPC9zdmc+Cg=='));
        }

        scroll-item:focus-within .scroll-radio .checked {
            background-image: var(--scroll-radio-unchecked-background-image-focus, url('data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMjAiIGhlaWdodD0iMjAiIHZpZXdCb3g9IjAgMCAyMCAyMCIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj4KPHBhdGggZD0iTTEwIDFDMTQuOTcwNiAxIDE5IDUuMDI5NDQgMTkgMTBDMTkgMTQuOTcwNiAxNC45NzA2IDE5IDEwIDE5QzUuMDI5NDQgMTkgMSAxNC45NzA2IDEgMTBDMSA1LjAyOTQ0IDUuMDI5NDQgMSAxMCAxWiIgZmlsbD0id2hpdGUiIHN0cm9rZT0iIzFBNTI4MyIgc3Ryb2tlLXdpZHRoPSIyIiBzdHJva2UtbWl0ZXJsaW1pdD0iMTAiLz4KPHBhdGggZD0iTTkuOTk5OTkgMTMuMzMzM0MxMS44NDA5IDEzLjMzMzMgMTMuMzMzMyAxMS44NDEgMTMuMzMzMyAxMEMxMy4zMzMzIDguMTU5MDUgMTEuODQwOSA2LjY2NjY3IDkuOTk5OTkgNi42NjY2N0M4LjE1OTA0IDYuNjY2NjcgNi42NjY2NiA4LjE1OTA1IDYuNjY2NjYgMTBDNi42NjY2NiAxMS44NDEgOC4xNTkwNCAxMy4zMzMzIDkuOTk5OTkgMTMuMzMzM1oiIGZpbGw9IiMxQTUyODMiLz4KPC9zdmc+Cg=='));            
        }

        .show-selected:focus-within .scroll-checkbox .unchecked,
        .show-selected:focus-visible .scroll-checkbox .unchecked
        {
            mask-image: var(--icon-checkbox-unchecked);
            mask-size: 20px;
            outline: none;
            background-color: var(--color-icon-primary--focus) !important;
            mask-repeat: no-repeat;
        }

        .show-selected:focus-within .scroll-checkbox .checked,
        .show-selected:focus-visible .scroll-checkbox .checked
        {
            mask-image: var(--icon-checkbox-checked);
            mask-size: 20px;
            outline: none;
            background-color: var(--color-icon-primary--focus) !important;
            mask-repeat: no-repeat;
        }

        dropdown .drowdown-current-level {
            outline: none;
        }

        dropdown .drowdown-levels:focus-within .dropdown-text {
            color: var(--color-text-primary--focus);
        }

        @media screen and (max-width: 961px) {
            .header-main-container {
                height: 60px;
            }

            .header-main-container a.logo-enterprise,
            .header-main-container a.logo-calvanex {
                height: 100%;
                background-size: 80% 80%;
                background-position: left -25px center;
            }

            .col-8.px-0 {
                height: 100%;
                flex: none;
                max-width: none;
            }

            #auth-container {
                min-width: 300px;
            }

            .calvanex-auth-by-select-root-container,
            .col.px-0,
            .calvanex-auth-by-select-main-container,
            .calvanex-auth-by-select-group-main-container {
                height: 100%;
            }

            #calvanex-auth-by-select-group-container {
                padding-top: 18px;
                margin-top: 0;
                margin-right: 0;
                border-top: 0;
                border-bottom: 0;
            }

            .calvanex-auth-by-select-group-container .search-scroll {
                padding-bottom: 8px !important;
            }

            .calvanex-auth-by-select-group-container .buttons {
                padding-top: 0px !important;
            }

            .calvanex-auth-by-select-group-container .selected-button {
                padding-top: 0px !important;
            }

            .calvanex-auth-by-select-group-container .scroll-item {
                border-bottom: 1px dashed #2D89DC;
                font-size: 15px;
                color: #212529;
            }

            #auth-container .row.align-items-center {
                margin-left: 0;
                margin-right: 0;
            }

            .calvanex-auth-by-select-root-container .auth-header.row {
                padding-top: 8px;
                margin-top: 0;
                margin-left: 16px;
                margin-right: 0;
            }

            .calvanex-auth-by-select-form-left-side {
                height: 100%;
                width: 100%;
                margin-bottom: 10px;
                box-shadow: none;
                background-image: none;
            }

            #learning-icon {
                display: none;
            }

            .calvanex-learning-container-title {
                font-size: 22px;
                color: #212529;
            }

            .calvanex-auth-by-select-learning-container {
                position: relative;
                padding-top: 0;
                padding-left: 0;
            }

            #scrolling-group input.search-input {
                height: 36px;
                border-radius: 4px;
                padding: 9px 130px 9px 9px;
            }

            #scrolling-group .search-icon {
                height: 16px;
                width: 16px;
                mask-size: 16px;
            }

            #scrolling-group .search-input {
                border: solid 1px #919399 !important;
            }

            #scrolling-group {
                display: block;
                height: 100%;
            }

            div.calvanex-auth-by-select-form-right-side {
                height: 100%;
                width: 100%;
                margin-top: 0;
                background-color: inherit;
                box-shadow: none;
                border: none;
            }

            div.calvanex-auth-by-select-main-container {
                margin-top: 0;
                margin-left: 0;
            }

            .calvanex-auth-title {
                font-family: Roboto;
                font-size: 20px;
                font-weight: 500;
                color: #212529;
            }

            .calvanex-auth-by-select-group {
                margin-top: 0;
                font-family: Roboto;
                font-weight: 500;
                color: #212529;
                font-size: 15px;
                padding-top: 20px;
                text-align: left;
            }

            div.calvanex-auth-by-select-group-main-container {
                margin-right: 0;
            }

            button.calvanex-auth-by-select-group-login-button {
                width: 100%;
                height: 36px;
                margin-top: 0;
                float: none;
                font-size: 12px;
            }

            .virtual-scroll-buttons > table > tr:first-child {
                display: flex;
                flex-direction: column;
                align-items: flex-start;
            }

            .virtual-scroll-buttons .sorted-by {
                margin-left: 0;
                padding-left: 0;
            }

            .calvanex-auth-users-background {
                height: calc(100% - 112px) !important;
                background: transparent;
                z-index: 100;
            }

            /* Works on Chrome, Edge, and Safari */
            .calvanex-auth-users-background::-webkit-scrollbar {
                width: 12px; /* width of the entire scrollbar */
            }

            .calvanex-auth-users-background::-webkit-scrollbar-thumb {
                background-color: #2d89dc; /* color of the scroll thumb */
                border-radius: 20px; /* roundness of the scroll thumb */
                border: 3px solid rgba(255, 255, 255, 1);  /* creates padding around scroll thumb */
            }

            /* Works on Firefox */
            .calvanex-auth-users-background {
                scrollbar-width: thin;
                scrollbar-color: #2d89dc #fff;
            }

            .login-button-container {
                display: none;
            }

            .login-button-container-m {
                display: block;
            }

            .background-m {
                display: block;
                position: absolute;
                width: 100%;
                height: calc(100% - 60px) !important;
                background-image: var(--icon-background-exam-mobile);
                background-size: cover;
                background-position: center;
            }

            .auth-form.row {
                width: 100%;
                padding-top: 20px;
                padding-left: 16px;
                padding-right: 16px;
                flex-direction: column;
                text-align: center;
                margin-right: auto;
                margin-left: auto;
            }

            .dropdown-container .dropdown-label,
            .dropdown-container .dropdown-text,
            .selected-button .virtual-scroll-btn-text {
                font-size: 13px !important;
                font-weight: 500;
            }

            .dropdown-container .dropdown-label {
                color: #212529;
            }

            .calvanex-auth-users-form-input-error-title {
                font-size: 13px;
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

            .calvanex-auth-by-select-root-container {
                display: flex;
                flex-direction: column;
            }

            .calvanex-auth-by-select-root-container .auth-form.row {
                flex: 1;
            }

            .calvanex-auth-by-select-group-main-container {
                display: flex;
                flex-direction: column;
            }

            .calvanex-auth-by-select-group-main-container .calvanex-auth-by-select-group-container {
                flex: 1;
            }

            .oks-virtual-scroll {
                display: flex !important;
                flex-direction: column;
            }

            .oks-virtual-scroll .oks-virtual-scroll__viewport {
                height: auto !important;
                flex: 1;
                flex-basis: 150px;
            }

            .pointer,
            .scroll-row,
            .scroll-item,
            .virtual-container {
                width: auto;
            }

            .pointer {
                word-wrap: break-word;
            }

            .scroll-table {
                display: block !important;
            }

            #auth-container > div {
                align-items: flex-start !important;
            }

            #auth-container-body {
                height: calc(100% - 20px);
            }

            .oks-scroll-item {
                border-bottom: 1px dashed #2D89DC !important;
            }

            .dropdown-context {
                height: 26px !important;
            }

            .oks-scroll-item-expand-toddle-icon {
                width: 24px !important;
                height: 24px !important;
                mask-size: 24px !important;
            }
            .oks-virtual-scroll-toolbar__button-btn:has(.oks-virtual-scroll-toolbar__button-icon) {
                font-size: 13px !important;
            }
            .drowdown-menu-item {
                font-size: 15px !important;
            }
        }
    </style>

</asp:Content>

<asp:Content ContentPlaceHolderID="Calvanex_Content" ID="content" runat="server">
    <% Html.EnableClientValidation(); %>

    <% using (Html.BeginForm("SelectGroup", "Auth", FormMethod.Post, new
        {
            id = "select-group-form",
            @class = "calvanex-auth-users-background",
            autocomplete = "off"
        }))
       {%>
        <%: Html.Hidden("returnUrl") %>
        <%: Html.HiddenFor(m => m.GroupId, new { id = "GroupId" }) %>

        <div id="auth-container" class="container-fluid h-100 px-0">
            <div class="row align-items-center h-100 w-100">
                <div class="col-1 col-xl-2 px-0"></div>
                <div id="auth-container-body" class="col-12 col-xl-8 px-0">
                    <div class="container-fluid px-0 calvanex-auth-by-select-root-container">
                        <div class="auth-header row">
                            <a href="/" class="calvanex-blue-back-to-main-button">
                                <div class="icon"></div>
                                <span class="label"><%= Auth.ToModeSelection %></span>
                            </a>
                        </div>
                        <div class="auth-form row">
                            <div class="col-auto px-0">
                                <div class="calvanex-auth-by-select-form-left-side">
                                    <div class="calvanex-auth-by-select-learning-container">
                                        <div id="learning-icon"></div>
                                        <span id="learning-title" class="calvanex-learning-container-title"></span>
                                    </div>
                                </div>
                            </div>
                            <div class="col px-0 calvanex-auth-by-select-col-right-side">
                                <div id="trapTab" class="calvanex-auth-by-select-form-right-side">
                                    <div class="calvanex-auth-by-select-main-container">
                                        <div class="calvanex-auth-by-select-group-main-container">
                                            <div class="calvanex-auth-title"><%= Auth.Authorization %></div>
                                        
                                            <div class="calvanex-auth-by-select-group"><%= Auth.RegistrationGroupSelect %></div>

                                            <div id="calvanex-auth-by-select-group-container" class="calvanex-auth-by-select-group-container">
                                                <calvanex-virtual-scroll
                                                    id="scrolling-group"
                                                    with-disabled-selection="false"
                                                    with-disabled-selection-style="false"
                                                    selection-type="radio"
                                                    init-depth="0"
                                                    scroll-top-offset="80">
                                                </calvanex-virtual-scroll>
                                            </div>

                                            <div class="login-button-container">
                                                <button id="btnContinue" class="calvanex-auth-by-select-group-login-button auth-submit-button" type="submit" tabindex="0"><%= Auth.Continue %></button>
                                                <div tabindex="0" style="height: 0px" onfocus="$('.search-input').focus()"></div>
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

        <script type="text/javascript">
            window.__CURRENT_LOCALE__ = '<%= CultureInfo.CurrentUICulture.Name %>';

            document.addEventListener('DOMContentLoaded', function () {
                if (window.calvanexLocalizationService && window.__CURRENT_LOCALE__) {
                    window.calvanexLocalizationService.use(window.__CURRENT_LOCALE__);
                }
            });
        </script>

        <script>
            $(function () {

                if ($('#returnUrl').val() === '/Prepare') {
                    $('#learning-title').append('<%= Auth.PreparationMode %>');
                    $('#learning-icon').addClass('calvanex-preparation-icon');
                } else if ($('#returnUrl').val() === '/Exam') {
                    $('#learning-title').append('<%= Auth.ExamMode %>');
                        $('#learning-icon').addClass('calvanex-exam-icon');
                    }

                var vsFilterView = $('#scrolling-group')[0];
                $.post('/Admin/GroupsTreeData/GetGroupsVirtualTreeForAuth', {}, function (response) {
                    vsFilterView.raw = response;
                });

                var $form = $('form.calvanex-auth-users-background');
                $form.on('submit', function (e) {
                    var groupsVirtualList = $('#scrolling-group')[0];
                    var selected = groupsVirtualList.selectedNodes;
                    if (selected.length === 0) {
                        e.preventDefault();
                        $.Calvanex.showNewWarning('<%= Auth.ChooseGroup %>');
                        return;
                    }

                    $("#GroupId").val(selected[0].id);
                });

                $('.login-button-container-m .calvanex-auth-by-select-group-login-button').click(function (e) {
                    $form.trigger('submit');
                });

                disableButton(true);

                var groupsVirtualList = $('#scrolling-group')[0];
                groupsVirtualList.addEventListener('selectedChange', function (e) {
                    var selected = e.detail;

                    if (selected.length > 0)
                        disableButton(false);
                    else
                        disableButton(true);
                });

                $('#scrolling-group .search-input').on('keydown', function (e) {
                    if (e.shiftKey && e.keyCode === $.ui.keyCode.TAB) {
                        if ($('#btnContinue').prop("disabled")) {
                            if ($('.virtual-container')[0].childNodes.length > 1) {
                                $('.virtual-container')[0].childNodes[0].focus();
                            }
                            else {
                                var chkShowSelected = $('#scrolling-group .scroll-checkbox .pointer')[0];
                                if (chkShowSelected)
                                    chkShowSelected.focus();
                            }
                        }
                        e.preventDefault();
                    }
                });

                $.Calvanex.captureTabKey($('#trapTab'));
            });

            function disableButton(value) {
                var button = $('button');
                if (value)
                    button.addClass('calvanex-modern-button-disabled').attr("disabled", true);
                else 
                    button.removeClass('calvanex-modern-button-disabled').attr("disabled", false);
            }
        </script>
    <% } %>
    <div class="login-button-container-m">
        <button class="calvanex-auth-by-select-group-login-button"><%= Auth.Continue %></button>
    </div>
    <div class="background-m"></div>

    <% if (Model.DisplayVirtualKeyboard) { Html.RenderPartial("AuthKeyboard"); } %>
</asp:Content>
