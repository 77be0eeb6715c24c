/*
 * Tracks whether one instruction module of a preparation theme is passed. Pass and Reset set and
 * clear that flag. IdComparer matches modules by InstructionModuleId, so collections and set
 * operations can tell the same module apart from its pass state.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.Entities {
    public class PrepareThemeInstructionModule {
        public Guid InstructionModuleId { get; set; }

        public bool IsPassed { get; set; }

        public string Link { get; set; }

        public static IEqualityComparer<PrepareThemeInstructionModule> IdComparer { get; } 
            = new InstructionModuleIdEqualityComparer();
        
        public void Pass() {
            IsPassed = true;
        }

        public void Reset() {
            IsPassed = false;
        }

        #region Comparers

        private sealed class InstructionModuleIdEqualityComparer : IEqualityComparer<PrepareThemeInstructionModule> {
            public bool Equals(PrepareThemeInstructionModule x, PrepareThemeInstructionModule y) {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                // Instances of different runtime types never match, even with the same
                // InstructionModuleId.
                if (x.GetType() != y.GetType()) return false;
                return x.InstructionModuleId.Equals(y.InstructionModuleId);
            }

            /// <summary>
            /// Hashes only the id, so objects that Equals matches always share a hash.
            /// </summary>
            public int GetHashCode(PrepareThemeInstructionModule obj) {
                return obj.InstructionModuleId.GetHashCode();
            }
        }

        #endregion
    }
}
