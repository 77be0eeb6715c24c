/*
 * Tracks, per login, whether an employee is idle, in preparation or in an exam, in one
 * process-wide concurrent dictionary shared by every instance. CheckActivityState claims a state
 * with compare-and-swap updates so concurrent requests cannot both switch a login, and Release
 * puts the login back to None.
 */
using System;
using System.Collections.Concurrent;
using Microsoft.AspNetCore.Mvc;

namespace Calvanex.Web.Controllers.Users
{
    public class EmployeeActivity
    {
        private static readonly ConcurrentDictionary<string, EmployeeState> EmployeeStates;

        static EmployeeActivity()
        {
            EmployeeStates = new ConcurrentDictionary<string, EmployeeState>(
                concurrencyLevel: 4 * Environment.ProcessorCount,
                capacity: 1000
            );
        }

        public bool CheckActivityState(string login, EmployeeState newState)
        {
            if (string.IsNullOrWhiteSpace(login)) 
                return true;

            if (EmployeeStates.TryGetValue(login, out var currentState))
            {
                // A claim succeeds only from None or the same state, and only if no other thread
                // changed the entry since it was read; Exam over Preparation returns false.
                return (currentState == EmployeeState.None || currentState == newState) &&
                       EmployeeStates.TryUpdate(login, newState, currentState);
            }

            // If another thread added the login first, TryAdd fails and the call retries against
            // the stored value.
            return EmployeeStates.TryAdd(login, newState) || CheckActivityState(login, newState);
        }

        public void Release(string login)
        {
            if (string.IsNullOrWhiteSpace(login)) 
                return;

            EmployeeStates.AddOrUpdate(login,
                updateValueFactory: (l, currState) => EmployeeState.None, addValue: EmployeeState.None);
        }

        public enum EmployeeState
        {
            None = 0, Preparation = 1, Exam = 2
        }

        public class ActivityRequest
        {
            public string Login { get; set; }

            public string Action { get; set; }
        }
    }
}
