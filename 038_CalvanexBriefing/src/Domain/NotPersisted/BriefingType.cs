namespace Calvanex.Briefing.Domain.NotPersisted {
    /// <summary>
    /// Статусы прохождения инструктажа
    /// </summary>
    public enum BriefingType {
        /// <summary>
        /// Первичный инструктаж. 
        /// При приеме на работу нового сотрудника  или при переходе работника из другого подразделения.
        /// Проводится два раза: первый раз - при приеме работника на работу на все виды работ, второй раз - непосредственно на рабочем месте.
        /// </summary>
        Primary = 0,

        General = Primary,

        /// <summary>
        /// Повторный инструктаж. 
        /// Через полгода после первичного инструктажа или при переходе работника на работу из одного структурного подразделения в другое, а также при появлении новых опасных и вредных факторов.
        /// </summary>
        Repeated = 1,

        /// <summary>
        /// Плановый инструктаж. 
        /// Проводится не реже одного раза в полугодие.
        /// </summary>
        Scheduled = 2,

        /// <summary>
        /// Внеплановый инструктаж. 
        /// Проводится при введении в действие новых или переработанных инструкций,
        /// изменении технологических процессов, замене или модернизации оборудования и т.п.
        /// </summary>
        Directed = 3,

        /// <summary>
        /// Целевой инструктаж.
        /// </summary>
        Unscheduled = 4,

        UnscheduledInstructionSet = 5,

        DirectedInstructionSet = 6,

        /// <summary>
        /// Target switch
        /// </summary>
        Preshift = 7,
        /// <summary>
        /// Unscheduled briefing with test
        /// </summary>
        UnscheduledInstructionSetWithTest = 8,

        /// <summary>
        /// The kinds the worker's briefing dialogs post as BriefingType: by profession, by chosen
        /// instructions, by chosen instructions with an examination, directed by chosen instructions.
        /// </summary>
        Profession,
        Instruction,
        Examination,
        DirectedByInstructions
    }
}
