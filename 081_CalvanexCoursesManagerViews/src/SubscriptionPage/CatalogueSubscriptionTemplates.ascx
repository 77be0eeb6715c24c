<%@ Control Language="C#" Inherits="Calvanex.CoursesManager.Views.SubscriptionPage.CatalogueSubscriptionTemplatesUserControl" %>
<script id="defaultMaterialNameTemplate" type="text/html">
	<span data-bind="text: code"></span>&nbsp;<span data-bind="text: name"></span>
</script>

<script id="materialTemplate" type="text/html">
	<li class="material-li" data-bind="visible: visible">
		<div class="major-container material-block">
			<div class="course-content-container">
				<div class="course-content container-fluid">
					<div class="row material-info-container">
						<div class="col col-exam-area material-info-part">
							<div class="const-text"><%= Calvanex.I18N.Calvanex.Exam.ExamArea %></div>
							<div class="value-text" data-bind="text: examArea"> </div>
						</div>
						<div class="col col-course-code material-info-part">
							<div class="const-text"><%= Calvanex.I18N.Calvanex.Exam.CourseCode %></div>
							<div class="value-text" data-bind="html: code"></div>
						</div>
						<!-- ko if: $data.hasOwnProperty('size') -->
							<div class="col col-preliminary-exam material-info-part">
								<div class="const-text"><%= Calvanex.I18N.Calvanex.Courses.CourseSize %></div>
								<div class="value-text" data-bind="html: size"></div>
							</div>
						<!-- /ko -->
						<!-- ko if: $data.hasOwnProperty('pregenerationDateFormated') -->
							<div class="col col-preliminary-exam material-info-part">
								<div class="const-text"><%= Calvanex.I18N.Calvanex.Courses.UpdateDate %></div>
								<div class="value-text" data-bind="html: pregenerationDateFormated"></div>
							</div>
						<!-- /ko -->
						<div class="col col-preliminary-exam material-info-part">
							<!-- ko if: $data.hasOwnProperty('downloadDate') -->
								<div class="const-text"><%= Calvanex.I18N.Calvanex.Courses.DownloadDate %></div>
								<div class="value-text" data-bind="html: downloadDate"></div>
							<!-- /ko -->
						</div>
					</div>
					<div class="row">
						<div class="col col-course-name">
							<div class="const-text"><%= Calvanex.I18N.Calvanex.Exam.CourseName %></div>
							<div class="value-text" data-bind="html: name"></div>
						</div>
					</div>
				</div>
				<div class="button-container">
					<p>
                    <!-- ko if: $data.enabled -->
					<a data-bind="click: toCourseClick" class="btn calvanex-btn material-link">
						<%= Calvanex.I18N.Calvanex.Exam.Choose %>
					</a>
                    <!-- /ko -->
                    <!-- ko ifnot: $data.enabled -->
					<a class="btn calvanex-btn disabled">
						<%= Calvanex.I18N.Calvanex.Exam.Choose %>
					</a>
                    <!-- /ko -->
					</p>
				</div>
			</div>
		</div>
	</li>
</script>	

<script id="nodeTemplate" type="text/html">
	<div class="course-block" data-bind="visible: visible">
		<div class="block-header">
			<table>
				<tr>
					<td rowspan="2"><div class="calvanex-icon" data-bind="css: { 'chevron-down': expanded(), 'chevron-right': !expanded() }, click: $root.toggleExpand"></div></td>
					<!-- ko if: useCustomIcon -->
						<td rowspan="2"><div class="calvanex-icon" data-bind="style: { backgroundImage : 'url(\'GetIcon/' + IconFileName + '\')' }"></div></td>					
					<!-- /ko -->
					<!-- ko ifnot: useCustomIcon -->
						<td rowspan="2"><div data-bind="attr: { 'class': branchImgClasses }"></div></td>
					<!-- /ko -->
					<td><div class="col block-name" data-bind="text: name, click: $root.toggleExpand"></div></td>
				</tr>
				<tr>
					<td><div class="col exam-count" data-bind="text: examCountStr, css: { 'expanded-block': expanded() }"></div></td>
				</tr>
			</table>
		</div>

		<div class="course-body" data-bind="visible: expanded">
			<!-- ko ifnot: dynamicContent -->
				<ul data-bind="template: { name: template, foreach: templateData }" class="material-container"></ul>
			<!-- /ko -->
		</div>
	</div>
</script>

<script id="nodeAndMaterialTemplate" type="text/html">
	<!-- ko if: $data.hasOwnProperty('examArea') -->
	<li class="material-li" data-bind="visible: visible">
		<div class="major-container material-block">
			<div class="course-content-container">
				<div class="course-content container-fluid">
					<div class="row material-info-container">
						<div class="col col-exam-area material-info-part">
							<div class="const-text"><%= Calvanex.I18N.Calvanex.Exam.ExamArea %></div>
							<div class="value-text" data-bind="text: examArea"> </div>
						</div>
						<div class="col col-course-code material-info-part">
							<div class="const-text"><%= Calvanex.I18N.Calvanex.Exam.CourseCode %></div>
							<div class="value-text" data-bind="html: code"></div>
						</div>
						<!-- ko if: $data.hasOwnProperty('size') -->
							<div class="col col-preliminary-exam material-info-part">
								<div class="const-text"><%= Calvanex.I18N.Calvanex.Courses.CourseSize %></div>
								<div class="value-text" data-bind="html: size"></div>
							</div>
						<!-- /ko -->
						<!-- ko if: $data.hasOwnProperty('pregenerationDateFormated') -->
							<div class="col col-preliminary-exam material-info-part">
								<div class="const-text"><%= Calvanex.I18N.Calvanex.Courses.UpdateDate %></div>
								<div class="value-text" data-bind="html: pregenerationDateFormated"></div>
							</div>
						<!-- /ko -->
						<div class="col col-preliminary-exam material-info-part">
							<!-- ko if: $data.hasOwnProperty('downloadDate') -->
								<div class="const-text"><%= Calvanex.I18N.Calvanex.Courses.DownloadDate %></div>
								<div class="value-text" data-bind="html: downloadDate"></div>
							<!-- /ko -->
						</div>
					</div>
					<div class="row">
						<div class="col col-course-name">
							<div class="const-text"><%= Calvanex.I18N.Calvanex.Exam.CourseName %></div>
							<div class="value-text" data-bind="html: name"></div>
						</div>
					</div>
				</div>
				<div class="button-container">
					<p>
                    <!-- ko if: $data.enabled -->
					<a data-bind="click: toCourseClick" class="btn calvanex-btn material-link">
						<%= Calvanex.I18N.Calvanex.Exam.Choose %>
					</a>
                    <!-- /ko -->
                    <!-- ko ifnot: $data.enabled -->
					<a class="btn calvanex-btn disabled">
						<%= Calvanex.I18N.Calvanex.Exam.Choose %>
					</a>
                    <!-- /ko -->
					</p>
				</div>
			</div>
		</div>
	</li>
	<!-- /ko -->
	<!-- ko ifnot: $data.hasOwnProperty('examArea') -->
	<div class="course-block" data-bind="visible: visible">
		<div class="block-header">
			<table>
				<tr>
					<td rowspan="2"><div class="calvanex-icon" data-bind="css: { 'chevron-down': expanded(), 'chevron-right': !expanded() }, click: $root.toggleExpand"></div></td>
					<!-- ko if: useCustomIcon -->
						<td rowspan="2"><div class="calvanex-icon" data-bind="style: { backgroundImage : 'url(\'GetIcon/' + IconFileName + '\')' }"></div></td>					
					<!-- /ko -->
					<!-- ko ifnot: useCustomIcon -->
						<td rowspan="2"><div data-bind="attr: { 'class': branchImgClasses }"></div></td>
					<!-- /ko -->
					<td><div class="col block-name" data-bind="text: name, click: $root.toggleExpand"></div></td>
				</tr>
				<tr>
					<td><div class="col exam-count" data-bind="text: examCountStr, css: { 'expanded-block': expanded() }"></div></td>
				</tr>
			</table>
		</div>

		<div class="course-body" data-bind="visible: expanded">
			<!-- ko ifnot: dynamicContent -->
				<ul data-bind="template: { name: template, foreach: templateData }" class="material-container"></ul>
			<!-- /ko -->
		</div>
	</div>
	<!-- /ko -->
</script>
