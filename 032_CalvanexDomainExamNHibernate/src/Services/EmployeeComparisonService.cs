/*
 * Compares two cached employee records field group by field group and returns a pair of anonymous
 * objects, one per employee, with the same shape. A property holds that employee's value only
 * where the group differs and is null where it matches. Name, surname and third name are treated
 * as one full-name group. Company name and INN are checked separately but reported together under
 * Company. Citizenship is compared by its raw value and translated to a display name through
 * CitizenshipService only when it differs.
 */
using System.Linq;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Services
{
    public static class EmployeeComparisonService
    {
        /// <summary>
        /// The first tuple item always describes employee1 and the second employee2.
        /// </summary>
        public static (object emp1Dif, object emp2Dif) GetDifferencesBetweenEmployees(
            CachedEmployeeSchema employee1,
            CachedEmployeeSchema employee2,
            ICitizenshipListProvider citizenshipListProvider)
        {
            bool isFullNameDif = false;
            bool isSnilsDif = false;
            bool isCompanyNameDif = false;
            bool isINNDif = false;
            bool isPositionsDif = false;
            bool isCitizenshipDif = false;
            bool isIdentificationNumberDif = false;
            // Any differing part marks the whole name: with the same Name but different Surname,
            // both results carry FullName, Surname and ThirdName.
            if (employee1.Name != employee2.Name || employee1.Surname != employee2.Surname ||
                employee1.ThirdName != employee2.ThirdName)
            {
                isFullNameDif = true;
            }

            if (employee1.Snils != employee2.Snils)
            {
                isSnilsDif = true;
            }

            // The null-conditional access makes a missing company compare as a null name. Two
            // employees without a company match, but one without and one with a named company
            // differ.
            if (employee1.CompanyMapped?.Name != employee2.CompanyMapped?.Name)
            {
                isCompanyNameDif = true;
            }

            // Checked apart from the name, so a change in INN alone fills only Company.INN and
            // leaves Company.Name null.
            if (employee1.CompanyMapped?.INN != employee2.CompanyMapped?.INN)
            {
                isINNDif = true;
            }

            // Positions are compared by name only, as sorted lists, so repeated names must match in
            // number too.
            if (employee1.PositionsListMapped.Count != employee2.PositionsListMapped.Count ||
                !employee1.PositionsListMapped.Select(p => p.Name).OrderBy(n => n, System.StringComparer.Ordinal)
                    .SequenceEqual(employee2.PositionsListMapped.Select(p => p.Name).OrderBy(n => n, System.StringComparer.Ordinal)))
            {
                // SequenceEqual compares the sorted names with default string equality, so names
                // differing only in case count as different. The Count check short-circuits before
                // any sorting.
                isPositionsDif = true;
            }

            // Raw citizenship values are compared; the provider is consulted only when building
            // the output.
            if (employee1.Citizenship != employee2.Citizenship)
            {
                isCitizenshipDif = true;
            }

            if (employee1.IdentificationNumber != employee2.IdentificationNumber)
            {
                isIdentificationNumberDif = true;
            }

            // Company is a nested object built when either company field differs; otherwise it is
            // null. Positions are returned in each employee's original order rather than sorted,
            // as a deferred Select over that employee's list.
            return (
                new
                {
                    FullName = isFullNameDif ? employee1.Name : null,
                    Surname = isFullNameDif ? employee1.Surname : null,
                    ThirdName = isFullNameDif ? employee1.ThirdName : null,
                    Snils = isSnilsDif ? employee1.Snils : null,
                    Company = (isCompanyNameDif || isINNDif)
                        ? new
                        {
                            Name = isCompanyNameDif ? employee1.CompanyMapped?.Name : null,
                            INN = isINNDif ? employee1.CompanyMapped?.INN : null
                        }
                        : null,
                    Positions = isPositionsDif ? employee1.PositionsListMapped.Select(x => x.Name) : null,
                    Citizenship = isCitizenshipDif ? CitizenshipService.GetCitizenshipName(citizenshipListProvider,
                        employee1.Citizenship) : null,
                    IdentificationNumber = isIdentificationNumberDif ? employee1.IdentificationNumber : null
                },
                new
                {
                    FullName = isFullNameDif ? employee2.Name : null,
                    Surname = isFullNameDif ? employee2.Surname : null,
                    ThirdName = isFullNameDif ? employee2.ThirdName : null,
                    Snils = isSnilsDif ? employee2.Snils : null,
                    Company = (isCompanyNameDif || isINNDif)
                        ? new
                        {
                            Name = isCompanyNameDif ? employee2.CompanyMapped?.Name : null,
                            INN = isINNDif ? employee2.CompanyMapped?.INN : null
                        }
                        : null,
                    Positions = isPositionsDif ? employee2.PositionsListMapped.Select(x => x.Name) : null,
                    Citizenship = isCitizenshipDif ? CitizenshipService.GetCitizenshipName(citizenshipListProvider,
                        employee2.Citizenship) : null,
                    IdentificationNumber = isIdentificationNumberDif ? employee2.IdentificationNumber : null
                }
            );
        }
    }
}
