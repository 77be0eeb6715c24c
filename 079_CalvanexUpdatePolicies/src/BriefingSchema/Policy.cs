/*
 * A policy named BriefingSchema, whose base ModifyStructure runs this fixed embedded SQL resource
 * instead of a name built from a version pair.
 */
using Calvanex.Core.Update;

namespace Calvanex.UpdatePolicies.BriefingSchema
{
    [NamedPolicy("BriefingSchema")]
    public class Policy : PolicyBase
    {
        protected override string GetMigrationScriptName()
        {
            return "Calvanex.UpdatePolicies.BriefingSchema.MigrationScript.sql";
        }
    }
}
