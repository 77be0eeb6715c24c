/*
 * Checks whether an employee exists and adds or removes named positions (appointments) on that
 * employee. Each handler opens its own unit of work. The two Post handlers load the employee
 * through a helper that throws when the id is unknown, so nothing is committed in that case.
 * Position names are compared with the employee's current appointments ignoring case, and changes
 * are committed once at the end of each handler.
 */
namespace Calvanex.Service.Implementation.EmployeeService {
    using System;
    using System.Linq;

    using JALNOTIX.Core.Data;
    using JALNOTIX.Core.ServiceStack.Service;
    using Calvanex.Domain.LearningCenter.Entities;
    using Calvanex.Service.Contract.EmployeeService;
    using Calvanex.Service.Contract.EmployeeService.Exists;
    using Calvanex.Service.Contract.EmployeeService.Position;

    public class EmployeeService : DataServiceBase, IEmployeeExists, IEmployeeAddPosition, IEmployeeRemovePositions {
        public EmployeeService(
            IUnitOfWorkFactory unitOfWorkFactory,
            IRepositoryFactory repositoryFactory
        ) : base(unitOfWorkFactory, repositoryFactory) { }

        /// <summary>
        /// This handler only reads, so its unit of work is disposed without Commit.
        /// </summary>
        public EmployeeExistsResponse Get(EmployeeExists request) {
            using (UnitOfWork.Create()) {
                return new EmployeeExistsResponse {
                    Exists =
                        RepositoryFactory
                            .CreateFor<Employee, Guid>()
                            .Any(e => e.Id == request.EmployeeId)
                };
            }
        }

        /// <summary>
        /// Throws instead of returning null, so callers can use the result directly. The exception
        /// leaves the caller's using block before Commit is reached.
        /// </summary>
        private Employee GetEmployeeById(IRepository<Employee, Guid> employeeRepo, Guid employeeId) {
            var employee = employeeRepo.GetById(employeeId);
            if (employee == null)
                throw new InvalidOperationException("Employee doesn't exist");

            return employee;
        }

        public AddEmployeePositionResponse Post(AddEmployeePosition request) {
            using (var uow = UnitOfWork.Create()) {
                var empRepo = RepositoryFactory.CreateFor<Employee, Guid>();
                var employee = GetEmployeeById(empRepo, request.EmployeeId);

                // A position already held, matched ignoring case, returns Skipped without
                // committing, so adding "nurse" to an employee holding "Nurse" changes nothing.
                if (employee.Appointments.Any(a => a.Name.Equals(request.Position, StringComparison.OrdinalIgnoreCase))) {
                    return new AddEmployeePositionResponse {
                        Result = EmployeePositionState.Skipped
                    };
                }

                var appointmentRepo = RepositoryFactory.CreateFor<Appointment, int>();
                // The shared appointment is looked up by name with ==, unlike the ignore-case
                // check above. When none is found, a new active, non-private appointment with the
                // requested name is saved before it is linked.
                var appointmentLink =
                    appointmentRepo
                        .FirstOrDefault(a => a.Name == request.Position);

                if (appointmentLink == null) {
                    appointmentLink = new Appointment {
                        IsActive = true,
                        IsPrivate = false,
                        Name = request.Position
                    };
                    appointmentRepo.Save(appointmentLink);
                }
                employee.AddAppointment(appointmentLink);

                // A single Commit persists the new link together with any newly created
                // appointment.
                uow.Commit();
            }

            return new AddEmployeePositionResponse {
                Result = EmployeePositionState.Success
            };
        }

        public RemoveEmployeePositionsResponse Post(RemoveEmployeePositions request) {
            // A null or empty Positions returns an empty result without loading the employee, so
            // an unknown EmployeeId goes unreported in that case.
            if ((request.Positions == null) || (request.Positions.Length == 0)) {
                return new RemoveEmployeePositionsResponse {
                    Results = new EmployeePositionState[0]
                };
            }

            using (var uow = UnitOfWork.Create()) {
                var empRepo = RepositoryFactory.CreateFor<Employee, Guid>();
                var employee = GetEmployeeById(empRepo, request.EmployeeId);

                // Results is indexed like Positions, so Results[i] reports the outcome for
                // Positions[i].
                var response = new RemoveEmployeePositionsResponse {
                    Results = new EmployeePositionState[request.Positions.Length]
                };

                for (var i = 0; i < request.Positions.Length; i++) {
                    var appointment = 
                        employee
                            .Appointments
                            .FirstOrDefault(a => a.Name.Equals(request.Positions[i], StringComparison.OrdinalIgnoreCase));
                    // Both sides of the association are removed. A position repeated in the
                    // request is reported as Skipped the second time: Positions ["Nurse", "NURSE"]
                    // for an employee holding "Nurse" gives [Removed, Skipped].
                    if (appointment != null) {
                        employee.Appointments.Remove(appointment);
                        appointment.Employees.Remove(employee);
                        response.Results[i] = EmployeePositionState.Removed;
                    } else {
                        response.Results[i] = EmployeePositionState.Skipped;
                    }
                }
                
                uow.Commit();

                return response;
            }
        }
    }
}
