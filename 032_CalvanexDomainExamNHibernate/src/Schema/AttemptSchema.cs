using System;
using System.Collections.Generic;
using Calvanex.Domain.Common.Sites;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
	/// Попытка прохождения приватного теста
	/// </summary>	
	public abstract class AttemptSchema : Attempt, IEntity<Guid>
	{
        /// <summary>
        /// Создать новый объект <see cref="AttemptSchema"/>
        /// </summary>
        public AttemptSchema()
		{
			// Both are created so that a new attempt exposes an empty task list and default
			// settings instead of null.
			TasksMapped = new List<AttemptQuestionTaskSchema>();
			Settings = new AttemptSettings();
		}

        /// <summary>
        /// Площадка, на которой проходится попытка
        /// </summary>
        public virtual SiteSchema SiteMapped { get; set; }
        /// <inheritdoc />
        public override Site Site { get {throw new NotSupportedException("Should be overriden in wrapper"); } }

        /// <summary>
        /// Группа
        /// </summary>
        public virtual CachedGroupSchema GroupMapped { get; set; }
        /// <summary>
        /// Read-only view of GroupMapped. To change the group, assign GroupMapped.
        /// </summary>
        public override CachedGroup Group { get { return GroupMapped; } }

		/// <summary>
		/// Тестирование
		/// </summary>
		public virtual CachedCourseSchema TestMapped { get; set; }
        public override CachedCourse Test { get { return TestMapped; } }

		/// <summary>
		/// Задания, выполненные в данной попытке
		/// </summary>
		public virtual IList<AttemptQuestionTaskSchema> TasksMapped { get; set; }
        /// <summary>
        /// Returns the mapped list itself, so changes to TasksMapped are visible through Tasks.
        /// </summary>
        public override IEnumerable<AttemptQuestionTask> Tasks { get { return TasksMapped; } }

        /// <summary>
        /// Проверка проводилась конкретным сотрудником (не сотрудником, под которым проходили проф. сдачу)
        /// </summary>
        public virtual CachedEmployeeSchema EmployeeMapped { get; set; }
        /// <inheritdoc />
        public override CachedEmployee Employee { get { return EmployeeMapped; } }
        /// <summary>
        /// Проверка проводилась конкретным сотрудником <see cref="EmployeeMapped"/> (не сотрудником, под которым проходили проф. сдачу) (Id)
        /// </summary>
        public virtual Guid ConcreteEmployeeId { get; set; }

        /// <summary>
        /// Количество вопросов в прохождении тестирования
        /// </summary>
        public virtual int TasksCount { get; set; }

        /// <summary>
        /// Обозначает, что попытка является удалённой
        /// </summary>
        public virtual bool IsDeleted { get; set; }

        /// <summary>
        /// Тип попытки (только для <see cref="NHRepository"/>)
        /// Заполняется при сохранении попытки в репозиторий, а затем используется для инстанциирования в методе FromSchema-2
        /// </summary>
        public virtual AttemptType AttemptTypeMapped { get; set; }

        /// <inheritdoc />
        public override float? RightAnswersPercent
        {
	        get
	        {
		        // The difference is cast before dividing, so this is floating-point division. For
		        // example, 20 tasks with 5 mistakes give 75. When TasksCount is 0, the result is
		        // NaN or infinity, not null.
		        return ((float?)(TasksCount - MistakesCount) / TasksCount) * 100;
	        }
        }

        
        /// <summary>
        /// Setting a non-Guid value through the non-generic Id throws InvalidCastException.
        /// </summary>
        object IEntity.Id { get { return Id; } set { Id = (Guid)value; } }
    }
}
