<%@ Control 
    Language="C#"
    AutoEventWireup="true"
    Inherits="Calvanex.Exam.Views.Home.CoursesListUserControl"
    Debug="true"
    %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="ServiceStack.Text" %>
<%@ Import Namespace="Calvanex.Core.Extensions" %>
<%@ Import Namespace="Calvanex.UI.Mvc" %>
<%@ Import Namespace="Calvanex.Exam.Views.Home" %>

<% Html.RenderPartial("CatalogueNewTemplates"); %>
<div id="courses-tree">
    <div class="catalogue-header container-fluid px-0">
        <div class="row title-row">
            <div class="col-8 align-self-end">
                    <span class="catalogue-header-text"><%= Calvanex.I18N.Calvanex.Exam.SelectCourse %></span>
                </div>
            <div class="col-4">
                <div class="search-container">
                    <div class="input-group">
                        <input type="text"
                               class ="form-control search-control"
                               placeholder="<%= Calvanex.I18N.Calvanex.Exam.CourseSearchTooltip %>" 
                               aria-label="placeholder"
                               data-bind="value: searchPattern, valueUpdate:'afterkeydown'">
                        <input type="text" class="custom-autocomplete-off">
                        <div class="input-group-append">
                            <div class="bi bi-search" data-bind="click: searchBtnClick"></div>
                        </div>
                    </div>
                </div>
            </div>
        </div>
        <hr>
        <div class="row align-items-end">
            <div class="col">
                <div  class="expand-box">
                    <a class="expand-btn btn text sort-options"
                        data-bind="
                            click: function() { toggleAllExpand(!allExpanded()) },
                            attr: { 'class': allExpandedClass },
                            text: allExpandedText"> 
                    </a>
                </div>
            </div>
        </div>
    </div>
    <div class="catalogue-body">
        <ul id="MaterialsCatalogue" 
            class="catalogue without-checkboxes" 
            data-bind="template: { name: 'nodeTemplate', foreach: nodes, templateEngine: $root.templateEngine, afterRender: hideSpinerForTree  }">
        </ul>
    </div>
</div>

<script type="text/javascript">
    var spinerExamTreeContainer = $('#courses-tree').find(".catalogue-body").first();

    function hideSpinerForTree() {
        $.Calvanex.hideSpinner(spinerExamTreeContainer);
    }

    function checkActivationCode(callback) {
        var activationCode = $('#activation-code').val();
        $.post('<%= Url.Action("CheckActivationCode") %>', '&activationCode=' + activationCode, function (res) {
            if (res)
                callback()
            else
                $.Calvanex.showWarning('<%= Calvanex.I18N.Calvanex.Exam.WrongMaterialCode %>');
        });
    }

    function beforeClose(material, callback) {
        if (!material || !material.isActivationCodeRequired || material.examReadiness === "PreliminaryRequired" || material.locked()) {
            callback();
            return;
        }

        var isCodeNull;

        $.post('<%= Url.Action("IsCodeNull") %>', function (res) {
            if (res) {
                $('.calvanex-modal-ok-btn').removeClass('calvanex-modern-button-disabled');
                isCodeNull = true;
            }
        });

        var activationCode = $('#activation-code');

        activationCode.val('');

        activationCode.off('keyup').on('keyup', function (e) {
            var key = e.which;

            if (!isCodeNull) {
                if (activationCode.val())
                    $('.calvanex-modal-ok-btn').removeClass('calvanex-modern-button-disabled');
                else
                    $('.calvanex-modal-ok-btn').addClass('calvanex-modern-button-disabled');
            }

            if (key === 13)
                checkActivationCode(callback);
        });

        var runExamButton = material.runExamButton;

        $('#check-profile').olimpdialog({
            alternativeView: true,
            autoOpen: true,
            width: 522,
            title: '<%= Calvanex.I18N.Calvanex.Exam.MaterialActivationDialogTitle %>',
            resizable: false,
            modal: true,
            onClose: function () {
                if (runExamButton)
                    $(runExamButton).removeClass('disabled');
            },
            buttons: {
                'Cansel': {
                    text: '<%= Calvanex.I18N.PlatformShared.Cancel %>',
                    class: 'calvanex-modal-cancel-btn',
                    click: function () {
                        if (runExamButton)
                            $(runExamButton).removeClass('disabled');
                        $(this).olimpdialog('close');
                    }
                },
                'Ok': {
                    text: '<%= Calvanex.I18N.Calvanex.Exam.StartExam %>',
                    class: 'calvanex-modal-ok-btn calvanex-modern-button-disabled',
                    id: 'calvanex-modal-ok-btn',
                    click: function () {
                        checkActivationCode(callback);
                    }
                }
            }
            });
    }

    $(function () {
        var element = $('#courses-tree'), viewModel = null;

        $.Calvanex.showSpinner(spinerExamTreeContainer);
        $.post('<%= Url.Action("GetCourse", new { id = Model.ConcreteEmployeeId }) %>', function (json) {
            var passed;
            if ('<%= Model.PassedMaterials != null && (Model.PassedMaterials.PassedMaterials.Any() || Model.PassedMaterials.PreliminaryPassedMaterials.Any()) %>' === 'True' ? true : false) {
                passed = <%= JsonSerializer.SerializeToString(Model.PassedMaterials).Replace("<", "\\u003c") %>;
            }

            var emptyMessage = '';

            <% if (Model.PassedMaterials != null && Model.PassedMaterials.PassedMaterials.Any()) { %>
            emptyMessage = '<%= Calvanex.I18N.Calvanex.Exam.AllMaterialsPassed %>';
            <% } %>
            
            if (json.totalProfilesCourseCount == 0) {
                emptyMessage = '<%= Calvanex.I18N.Calvanex.Exam.NoCoursesInProfile %>'
            } else if (json.locked) {
                emptyMessage = '<%= Calvanex.I18N.Calvanex.Exam.NeedPassedPreparationAdditionalEventMessage %>';
            } else {
                var resourceMessage = '<%= Calvanex.I18N.Calvanex.Exam.NoCoursesInProfileUsePrepareOrAskTeacher %>';
                var startLinkIdx = resourceMessage.indexOf('{0}');
                var endLinkIdx = resourceMessage.indexOf('{1}');

                var linkText = resourceMessage.substring(startLinkIdx + 3, endLinkIdx);

                var link = $('<a onClick="enterPreparation()" style="color:#2d89dc;cursor:pointer;">');
                link.append(linkText);

                var messageElem = $('<span>'); 

                messageElem.append(resourceMessage.substring(0, startLinkIdx));
                messageElem.append(link);
                messageElem.append(resourceMessage.substring(endLinkIdx + 3));

                emptyMessage = messageElem.html();
            }

            var requiredCoursesCodes = [];
            if ('<%= Model.RequiredCoursesCodes!= null && Model.RequiredCoursesCodes.Any() %>' === 'True' ? true : false) {
                requiredCoursesCodes = <%= JsonSerializer.SerializeToString(Model.RequiredCoursesCodes).Replace("<", "\\u003c") %>;
            }

            requiredCoursesCodes = $(json.courseCodesWitoutVersion).filter(requiredCoursesCodes).toArray();

            var passedCourseCodesWithoutVersion = [];
            if ('<%= Model.PassedCourseCodesWithoutVersion != null && Model.PassedCourseCodesWithoutVersion.Any() %>' === 'True' ? true : false)
            {
                passedCourseCodesWithoutVersion = <%= JsonSerializer.SerializeToString(Model.PassedCourseCodesWithoutVersion).Replace("<", "\\u003c") %>;
            }

            viewModel = new MaterialsTree(
                element,
                json,
                {
                    id: 'MaterialsCatalogue',
                    checkboxes: false,
                    passed: passed,
                    requiredCoursesCodes: requiredCoursesCodes,
                    materialsLink: '<%= Url.Action("Test", new { official = "Test", id = Model.ConcreteEmployeeId }) + "&useQuestionsPlayer=true&materialId={id}{preliminaryPlaceHolder}&isUnscheduled={isUnscheduled}" %>',
                    examResultLink: '<%= Url.Action("Result", new { official = "Test" }) + "?attemptId={id}" %>',
                    checkExceededAttemptsLink: '<%= Url.Action("CheckExceededAttempts", new { official = "Test", id = Model.ConcreteEmployeeId }) + "&materialId={guid}" %>',
                    passedComparisonField: 'guid',
                    emptyMessage: emptyMessage,
                    onlyRootExpandedByDefault: true,
                    beforeClose: beforeClose,
                    passedCourseCodesWithoutVersion: passedCourseCodesWithoutVersion
                });
            element.data('viewModel', viewModel);
            ko.applyBindings(viewModel, element[0]);

            if (json.nodes.length == 0)
                hideSpinerForTree();
        }, 'json');
    });

    function enterPreparation() {
        $.ajax({
            type: "POST",
            url: '<%= Url.Action("Logout", "Home", new { area = "Exam" }) %>',
            success: function () {
                window.location.href = '/Prepare';
            }
        });
    }
</script>
<div id="check-profile">
    <% if (!string.IsNullOrWhiteSpace(Model.ProfileActivationMessage)) { %><div id="check-profile-message" class="check-profile-message"><%: Model.ProfileActivationMessage %></div>
    <% } %><div class="calvanex-input">
        <p class="calvanex-lable"><%= Calvanex.I18N.Calvanex.Exam.MaterialActivationCode %></p>
         <input type="password" id="activation-code" class="activation-code"/>
    </div>
</div>

<style>
    html, body {
        height: 100%;
        width: 100%;
        margin: 0;
    }

    body {
        min-width: 900px;
        padding-right: 0!important;
    }

    div.wrapper{
        height: 100%;
        display: flex;
        flex-flow: column;
    }

    .main-div {
        position: absolute;
        top: 140px;
        bottom: 0;
        width: 100%; 
        overflow-y: auto;
        background-color: #fdfdfd;
        padding: 20px 0 0 0!important;
    }

    #courses-tree {
        min-width: 650px;
    }
    
    #head{
        padding-left: 0!important;
    }

    hr {
        margin-top: 12px;
        margin-bottom: 27px;
    }

    input.form-control.search-control::-ms-clear {
        display: none;
    }

    .search-container input.search-control::placeholder {
        font-style: normal;
    }

    @media screen and (max-width: 961px) {
        body {
            min-width: 320px;    
        }

        #main {
            top: 195px;
        }

        .main-div {
            padding-top: 26px;
        }

        #courses-tree {
            min-width: auto;
        }

        #head ul.sub-navbar-list {
            padding-right: 0 !important;
            padding-left: 0 !important;
            flex-direction: column;
        }

        ul.sub-navbar-list li {
            width: 100%;
        }

        .sub-navbar-item-select {
            border-bottom: 0;
        }
        
        .sub-navbar-item.previous-page-item {
            padding-bottom: 16px;
            background-color: #fff;
        }

        .sub-navbar-item.sub-navbar-item-select {
            padding-top: 6px;
            padding-bottom: 6px;
        }

        .sub-navbar-link {
            border-left: 0;
            margin-top: 0;
            margin-bottom: 0;
        }

        ul.sub-navbar-list .sub-navbar-item-select a {
            height: 100%;
            font-family: Roboto;
            font-size: 16px;
            font-weight: 500;
            color: #37474f;
        }

        ul.sub-navbar-list .previous-page-item a {
            padding-left: 16px;
            margin-top: 9px;
            font-size: 13px;
        }

        #courses-tree .row.title-row {
            flex-direction: column-reverse;
        }

        .main-content-div {
            width: 100%;
        }

        .row.title-row .col-8 {
            max-width: none;
        }

        .row.title-row .col-4 {
            max-width: none;
            align-self: center;
        }

        .material-container {
            padding-left: 3%;
        }

        .row.material-info-container {
            padding-bottom: 20px;
            flex-wrap: wrap;
        }

        .col.material-info-part {
            min-width: fit-content;
            margin-bottom: 10px;
        }

        .col.material-info-part.col-preliminary-exam {
            margin-bottom: 0;
        }

        .catalogue li {
            min-width: auto !important;
        }

        .major-container.material-block {
            padding: 5px;
        }

        .previous-page-icon {
            margin-right: 9px;
            margin-top: 0;
        }

        .search-container {
            height: 48px;
            margin-bottom: 18px;
            border: solid 1px #ccc;
            box-shadow: none;
            border-radius: 8px;
        }

        .catalogue-header {
            padding-bottom: 23px;
        }

        .search-container .search-control {
            height: 46px;
            border-radius: 4px;
        }

        .bi.bi-search {
            margin-top: 2px;
        }

        .catalogue-header-text {
            font-size: 24px;
            font-weight: 500;
            color: #37475f;
        }

        ul.catalogue.without-checkboxes .block-name {
            font-family: Roboto;
            font-size: 18px;
            font-weight: normal;
            color: #37475f;
        }

        ul.material-container div.course-block div.block-name {
            font-family: Roboto;
            font-size: 16px;
            font-weight: normal;
            color: #37475f;
        }

        hr {
            margin-top: 10px;
            margin-bottom: 10px;
        }

        .block-header {
            border-bottom: dashed 1px #2d89dc;
        }

        .major-container.material-block {
            padding: 20px;
        }

        .course-content-container {
            display: flex;
        }

        .course-content {
            width: 583px;
            margin-right: 0;
            margin-left: 0;
            padding: 0;
        }

        .course-content-container .button-container {
            width: auto;
            padding-top: 0;
            margin-top: 0;
            margin-left: 12px;
            border-top: none;
            border-left: 1px solid #eceff1;
            display: flex;
            align-items: center;
        }

        .button-container p {
            margin-top: 0;
            margin-bottom: 0;
        }

        .btn.calvanex-btn.material-link {
            width: 220px;
            height: 50px;
            margin-top: 0;
            padding-top: 12px;
            margin-left: 50px;
            margin-right: 35px;
            font-size: 16px;
        }   

        .col.material-info-part .const-text,
        .col.material-info-part .value-text,
        .col-course-name .const-text {
            font-family: Roboto;
            font-size: 13px;
            font-weight: 500;
        }

        .col-course-name .value-text {
             font-family: Roboto;
             font-size: 18px;
             font-weight: 500;
        }

        .calvanex-dialog-alternative .calvanex-dialog-title {
            font-size: 18px !important;
        }

        .calvanex-dialog-alternative div, .calvanex-lable {
             font-size: 16px !important;
        }

        .activation-code {
            border-radius: 4px;
            width: 100%;
            height: 56px
        }

        .calvanex-button-alternative {
            width: 100%;
            min-width: 180px;
            height: 50px;
            border-radius: 4px;
            font-size: 16px !important;
            margin: 0;
        }

        .calvanex-dialog-alternative .calvanex-dialog-buttonpane .calvanex-modal-ok-btn {   
            border-radius: 4px;
            margin: 0;
            height: 50px;
        }

        .calvanex-dialog-alternative .calvanex-dialog-buttonpane .calvanex-modal-cancel-btn,
        .calvanex-dialog-alternative .calvanex-dialog-buttonpane .calvanex-btn-outline-red {
            margin-right: 28px;
        }

        .calvanex-dialog-alternative {
            width: 100% !important;
            top: 80px !important;
            padding: 18px;
        }

        .calvanex-dialog-alternative .calvanex-dialog-buttonpane {
            display: flex;
            justify-content: space-between;
        }

        .search-container input.search-control::placeholder {
            font-size: 13px;
        }

        .expand-btn.btn.btn-chevron-up,
        .expand-btn.btn.btn-chevron-down {
            font-style: normal;
            font-size: 13px;
        }

        .col.exam-count {
            font-size: 12px;
        }
    }

    @media screen and (max-width: 427px), screen and (max-width: 641px) and (orientation: landscape) {
        
        .calvanex-dialog-alternative .calvanex-dialog-title {
            font-size: 16px !important;
        }

        .calvanex-dialog-alternative div, .calvanex-lable {
             font-size: 12px !important;
        }

        .calvanex-button-alternative {
            height: 36px;
            min-width: 130px;
            width: 100%;
            font-size: 12px !important;
        }

        .calvanex-dialog-alternative .calvanex-dialog-buttonpane .calvanex-modal-ok-btn,
        .activation-code {
            height: 36px
        }

        .calvanex-dialog-alternative .calvanex-dialog-buttonpane .calvanex-modal-cancel-btn,
        .calvanex-dialog-alternative .calvanex-dialog-buttonpane .calvanex-btn-outline-red {
            margin-right: 22px;
        }

        .calvanex-dialog-alternative {
            top: 60px !important;
        }
    }

    @media screen and (max-width: 641px) {
        #main {
            top: 175px;
            overflow-x: hidden;
        }

        .search-container {
            height: 43px;
        }

        .search-container .search-control {
            height: 40px;
            border-radius: 4px;
        }

        .bi.bi-search {
            margin-top: 0;
        }

        .course-content-container {
            flex-direction: column;   
        }

        .course-content {
            width: 100%;
        }

        .material-info-container {
            padding-bottom: 23px;
        }

        .catalogue-header-text {
            font-family: Roboto;
            font-size: 20px;
            font-weight: 500;
            color: #37475f;
        }

        ul.catalogue.without-checkboxes .block-name {
            font-family: Roboto;
            font-size: 16px;
            font-weight: normal;
            color: #37475f;
        }

        ul.material-container div.course-block div.block-name {
            font-family: Roboto;
            font-size: 13px;
            font-weight: normal;
            color: #37475f;
        }

        .col-course-name .const-text,
        .col.material-info-part .value-text,
        .col.material-info-part .const-text {
            font-family: Roboto;
            font-size: 11px;
            font-weight: 500;
        }

        .col-course-name .value-text {
             font-family: Roboto;
             font-size: 14px;
             font-weight: 500;
        }

        .course-content-container .button-container {
            width: 100%;
            padding-top: 30px;
            margin-top: 30px;
            margin-left: 0;
            border-top: 1px solid rgba(0, 0, 0, 0.08);
            border-left: none;
            justify-content: center;
        }

        .button-container p {
            margin-bottom: 0;
        }

        .btn.calvanex-btn.material-link {
            width: 170px;
            height: 36px;
            margin-top: 0;
            padding-top: 8px;
            font-family: Roboto;
            font-size: 12px;
            font-weight: normal;
        }

        ul.sub-navbar-list .sub-navbar-item-select a {
            font-size: 14px;
        }

        .search-container input.search-control::placeholder {
            font-size: 13px;
        }

        .expand-btn.btn.btn-chevron-up,
        .expand-btn.btn.btn-chevron-down {
            font-style: normal;
            font-size: 12px;
        }

        .col.exam-count {
            font-size: 10px;
        }
    }

    @media screen and (max-width: 429px) {
        #main {
            top: 195px;
        }

        .search-container {
            height: 48px;
            border-radius: 8px;
        }

        .search-container .search-control {
            height: 46px;
        }

        .bi.bi-search {
            margin-top: 2px;
        }

        .course-content-container {
            flex-direction: column;   
        }

        .course-content {
            width: 100%;
        }

        .course-content-container .button-container {
            padding-top: 20px;
            margin-top: 20px;
            border-top: 1px solid rgba(0, 0, 0, 0.08);
            border-left: none;
        }

        .catalogue-header-text {
            font-family: Roboto;
            font-size: 24px;
            font-weight: 500;
            color: #37475f;
        }

        ul.catalogue.without-checkboxes .block-name {
            font-family: Roboto;
            font-size: 18px;
            font-weight: normal;
            color: #37475f;
        }

        ul.material-container div.course-block div.block-name {
            font-family: Roboto;
            font-size: 16px;
            font-weight: normal;
            color: #37475f;
        }

        .material-info-container {
            padding-bottom: 8px;
            justify-content: space-between;
        }

        .col.material-info-part {
            padding-bottom: 10px;
            min-width: fit-content;
            flex-grow: 0;
        }

        .col.material-info-part .const-text,
        .col.material-info-part .value-text,
        .col-course-name .const-text {
            font-family: Roboto;
            font-size: 13px;
            font-weight: 500;
        }

        .col-course-name .value-text {
             font-family: Roboto;
             font-size: 18px;
             font-weight: 500;
        }

        ul.sub-navbar-list .previous-page-item a {
            font-size: 13px;
        }
        
        .col.exam-count {
            font-size: 12px;
        }

        .button-container .btn.calvanex-btn.material-link {
            width: 220px;
            height: 50px;
            padding-top: 0;
            padding-bottom: 0;
            display: flex;
            align-items: center;
            justify-content: center;
            font-size: 16px;
        }

        ul.sub-navbar-list .sub-navbar-item-select a {
            font-size: 16px;
        }
    }

    @media screen and (max-width: 321px) {
        #main {
            top: 175px;
        }

        .search-container {
            height: 43px;
        }

        .search-container .search-control {
            height: 40px;
            border-radius: 4px;
        }

        .bi.bi-search {
            margin-top: 0;
        }

        .catalogue-header-text {
            font-family: Roboto;
            font-size: 20px;
            font-weight: 500;
            color: #37475f;
        }

        ul.catalogue.without-checkboxes .block-name {
            font-family: Roboto;
            font-size: 16px;
            font-weight: normal;
            color: #37475f;
        }

        ul.material-container div.course-block div.block-name {
            font-family: Roboto;
            font-size: 13px;
            font-weight: normal;
            color: #37475f;
        }

        .col.material-info-part .const-text,
        .col-course-name .const-text {
            font-family: Roboto;
            font-size: 11px;
            font-weight: 500;
        }

        .col.material-info-part .value-text {
            font-size: 13px;
        }

        .col-course-name .value-text {
             font-family: Roboto;
             font-size: 14px;
             font-weight: 500;
        }

        ul.sub-navbar-list .sub-navbar-item-select a {
            font-size: 16px;
        }

        ul.sub-navbar-list .previous-page-item a {
            font-size: 12px;
        }

        .expand-btn.btn.btn-chevron-up, .expand-btn.btn.btn-chevron-down {
            font-style: normal;
            font-size: 12px;
        }

        .col.exam-count {
            font-size: 10px;
        }

        .button-container .btn.calvanex-btn.material-link {
            width: 170px;
            height: 36px;
            font-size: 12px;
        }
    }
</style>
