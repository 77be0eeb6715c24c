/*
 * Reads node data straight through the service's repositories, built on options from ExamService,
 * without going through HTTP. The profile test copies the Calvanex table layouts into a new Node3
 * schema and seeds profile 7 there with another material. The same profile id then gives different
 * names and materials depending on the node name passed. The god-mode test adds a catalogue node
 * with NULL params and expects false for it, for the fixture's node and for an id with no row.
 */
using Calvanex.Exam.Dal.Ef.CalvanexCatalogue;
using Calvanex.Exam.Dal.Ef.CalvanexDb;
using Xunit;

namespace Calvanex.Exam.Tests;

/// <summary>
/// The node's data as the service's repositories read it: a node's profiles from the schema of
/// the node asked, and a node's params from the catalogue.
/// </summary>
[Collection(ExamServiceCollection.Name)]
public class NodeDataReadingTests
{
    [Fact]
    public async Task Profile_IsReadFromTheSchemaOfEachNodeAsked()
    {
        var otherMaterialId = Guid.NewGuid();
        // CREATE TABLE ... LIKE copies the columns but not the rows, so Node3 holds only the two
        // inserted rows. The positional VALUES follow the column order of Calvanex.profile.
        ExamService.Scalar(
            """
            CREATE SCHEMA "Node3";
            CREATE TABLE "Node3".profile (LIKE "Calvanex".profile);
            CREATE TABLE "Node3".profilecourse (LIKE "Calvanex".profilecourse);
            CREATE TABLE "Node3".additionalevent (LIKE "Calvanex".additionalevent);
            CREATE TABLE "Node3".additionalevent___profile (LIKE "Calvanex".additionalevent___profile);
            CREATE TABLE "Node3".additionaleventresults (LIKE "Calvanex".additionaleventresults);
            INSERT INTO "Node3".profile VALUES (7, 'Profile of Node3', false, false, NULL);
            INSERT INTO "Node3".profilecourse VALUES (7, @material);
            """, ("material", otherMaterialId));
        var repository = new ProfileRepository(ExamService.Options<CalvanexNodeDbContext>());

        // The same profile 7 gives the fixture's material for the Calvanex node and the new
        // material for Node3.
        Assert.Equal(new[] { ExamService.MaterialId }, await repository.GetMaterialIdsAsync(7, ExamService.NodeName));
        Assert.Equal(new[] { otherMaterialId }, await repository.GetMaterialIdsAsync(7, "Node3"));

        var calvanex = await repository.GetFlatProfileAsync(7, Guid.NewGuid(), ExamService.NodeName);
        var node3 = await repository.GetFlatProfileAsync(7, Guid.NewGuid(), "Node3");
        Assert.Equal("Profile", calvanex.Name);
        Assert.Equal("Profile of Node3", node3.Name);
        // Node3's MaterialIds come from its own profilecourse row, not from the Calvanex schema.
        Assert.Equal(new[] { otherMaterialId }, node3.MaterialIds);
    }

    [Fact]
    public async Task GodMode_IsOffForANodeWithoutParams()
    {
        var nodeWithoutParams = Guid.NewGuid();
        ExamService.Scalar("""INSERT INTO "CalvanexCatalogue".nodes (id, name, params) VALUES (@id, 'Node4', NULL)""",
            ("id", nodeWithoutParams));

        await using var context = new CalvanexCatalogueDbContext(ExamService.Options<CalvanexCatalogueDbContext>());
        var repository = new NodeRepository(context);

        Assert.False(await repository.HasGodModeAsync(ExamService.NodeId));
        Assert.False(await repository.HasGodModeAsync(nodeWithoutParams));
        // A Guid with no node row also yields false rather than throwing.
        Assert.False(await repository.HasGodModeAsync(Guid.NewGuid()));
    }
}
