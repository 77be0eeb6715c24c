using System;
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    /// <summary>
    /// UpdateTrainings(null) does not compile, because null fits both overloads. Call it with no
    /// argument or with a typed null.
    /// </summary>
    public interface ICatalogueManager
    {
        /// <summary>
        /// Raised once for each initialized material, with the Course or Normative entity in the
        /// args.
        /// </summary>
        event EventHandler<MaterialInitializedEventArgs<Course>> CourseInitialized;
        event EventHandler<MaterialInitializedEventArgs<Normative>> NormativeInitialized;
        void InitializePredefinedBranches();

        /// <summary>
        /// Синхронизирует каталог с модельные данными.
        /// </summary>
        /// <param name="cat">Каталог курсов и тренингов из внешних данных.</param>
        /// <param name="needToRemoveOldTraingBranches">
        /// Удалить вытесненный материал, имеющий статус тренинга.
        /// </param>
        bool ActualizeCatalogue(Entities.Catalogue cat, bool needToRemoveOldTraingBranches);

        /// <summary>
        /// Обновляет курсы в каталоге из внешних ресурсов.
        /// </summary>
        /// <param name="coursesUpdatedResultOfDefaultNode">
        /// Не null, если надо осуществить загрузку данных с результатом результата выполнения метода
        /// многоузлового обновления курсов.
        /// </param>
        /// <returns>
        /// Массив структур CatalogueUpdateResult с данными о новогенный и установленных курсах.
        /// null значения ставятся, если курсы не были найдены.
        /// </returns>
        CatalogueUpdateResult[] UpdateCourses(IEnumerable<CatalogueUpdateResult> coursesUpdatedResultOfDefaultNode = null);

        /// <summary>
        /// Обновляет нормативы в каталоге из внешних ресурсов.
        /// </summary>
        /// <param name="normativesUpdatedResultOfDefaultNode">
        /// Не null, если надо осуществить загрузку данных с результатом результата выполнения метода
        /// многоузлового обновления нормативов.
        /// </param>
        /// <returns>
        /// Массив структур CatalogueUpdateResult с данными о новогенный и установленных нормативах.
        /// null значения ставятся, если нормативы не были найдены.
        /// </returns>
        CatalogueUpdateResult[] UpdateNormatives(IEnumerable<CatalogueUpdateResult> normativesUpdatedResultOfDefaultNode = null);

        /// <summary>
        /// Обновляет тренинги в каталоге из внешних ресурсов.
        /// </summary>
        /// <param name="coursesUpdatedResultOfDefaultNode">
        /// Не null, если надо осуществить загрузку данных с результатом результата выполнения метода
        /// многоузлового обновления тренингов.
        /// </param>
        /// <returns>
        /// Массив структур CatalogueUpdateResult с данными о новогенный и установленных тренингах.
        /// null значения ставятся, если тренинги не были найдены.
        /// </returns>
        CatalogueUpdateResult[] UpdateTrainings(IEnumerable<CatalogueUpdateResult> coursesUpdatedResultOfDefaultNode = null);

        /// <summary>
        /// Takes the MaterialUpdateState sequence that FormUpdateCoursesData yields, and returns a
        /// LinkedList rather than an array.
        /// </summary>
        LinkedList<CatalogueUpdateResult> UpdateCourses(
            IEnumerable<MaterialUpdateState> materialUpdateStates,
            string userLoginRequestUpdate,
            bool calledWithMaterialsSource);

        /// <summary>
        /// Pairs with FormUpdateTrainingData in the same way that the state-based UpdateCourses
        /// pairs with FormUpdateCoursesData.
        /// </summary>
        LinkedList<CatalogueUpdateResult> UpdateTrainings(IEnumerable<MaterialUpdateState> materialUpdateStates);

        /// <summary>
        /// The results come back as an array, like the optional-argument update overloads.
        /// </summary>
        CatalogueUpdateResult[] InitializeMaterials(MaterialType types, bool provideOnly);

        (IEnumerable<MaterialUpdateState> materialStates, IEnumerable<CatalogueUpdateResult> results)
            FormUpdateCoursesData(HashSet<Guid> materials);

        (IEnumerable<MaterialUpdateState> materialUpdateStates, IEnumerable<CatalogueUpdateResult> results)
            FormUpdateTrainingData(HashSet<Guid> materials);
    }
}
