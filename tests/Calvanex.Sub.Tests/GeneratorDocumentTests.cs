using System.IO.Compression;
using Calvanex.Package.Contracts.Courses.Tickets;
using Calvanex.Package.Implementation;
using Xunit;

namespace Calvanex.Sub.Tests;

/// <summary>
/// The ticket generator of a course package, as course generation makes it from tickets/*.bgen.
/// </summary>
public class GeneratorDocumentTests
{
    [Fact]
    public async Task Generator_document_gives_the_ticket_rules_and_no_document_no_generator()
    {
        using var ms = new MemoryStream();
        using (var archive = new ZipArchive(ms, ZipArchiveMode.Create, true))
        using (var writer = new StreamWriter(archive.CreateEntry("tickets/PSB1012_.bgen").Open()))
            writer.Write("""
                <generator><params biletcount="5" vprcount="10" errcount="x" kurs="PSB1012" distributiontype="TicketsCountRatio"/>
                <tema nd="1" persent="60"><tags><tag> a </tag><tag> </tag></tags></tema><tema nd="2" persent="40"/></generator>
                """);
        using var read = new ZipArchive(ms, ZipArchiveMode.Read);
        var factory = new DefaultTicketGeneratorFactory(new DefaultGeneratorDocumentParser());

        var document = await new DefaultGeneratorDocumentParser().ParseAsync(read.Entries[0], CancellationToken.None);
        Assert.Equal((5, 10, 0, TopicDistributionType.TicketsCountRatio), (document.TicketsAmount, document.TicketSize, document.ErrorCount, document.TopicDistributionType));
        Assert.Equal(new[] { (1, 60), (2, 40) }, document.Topics.Select(t => (t.Number, t.Percent)));
        Assert.Equal(new[] { "a" }, document.Topics[0].Tags);

        var generator = await factory.MakeAsync(read.Entries[0], CancellationToken.None);
        Assert.Equal("10", generator.GetInfo().Params["QuestionsInTicket"]);
        Assert.Null(await factory.MakeAsync(null, CancellationToken.None));
    }

    [Fact]
    public async Task Fixed_topic_counts_below_the_ticket_size_are_refused()
    {
        using var ms = new MemoryStream();
        using (var archive = new ZipArchive(ms, ZipArchiveMode.Create, true))
        using (var writer = new StreamWriter(archive.CreateEntry("tickets/PSB1012_.bgen").Open()))
            writer.Write("""
                <generator><params biletcount="1" vprcount="3" errcount="0" kurs="PSB1012" distributiontype="TicketsCountRatio"/>
                <tema nd="1" persent="1"/><tema nd="2" persent="1"/></generator>
                """);
        using var read = new ZipArchive(ms, ZipArchiveMode.Read);
        var generator = await new DefaultTicketGeneratorFactory(new DefaultGeneratorDocumentParser()).MakeAsync(read.Entries[0], CancellationToken.None);
        var topics = new[] { new TopicDto { Questions = { Guid.NewGuid(), Guid.NewGuid() } }, new TopicDto { Questions = { Guid.NewGuid(), Guid.NewGuid() } } };

        await Assert.ThrowsAsync<NotEnoughQuestionsException>(() =>
            Task.Run(() => generator.GenerateTickets(topics).ToList()).WaitAsync(TimeSpan.FromSeconds(10)));
    }
}
