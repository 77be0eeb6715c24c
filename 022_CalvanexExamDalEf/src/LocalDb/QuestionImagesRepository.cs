/*
 * Stores question images that the database does not yet hold. It first loads the distinct
 * QuestionId, Version, Mime and Name combinations already present. Then, on the context's own
 * connection, it runs one parameterized INSERT for each incoming image whose combination is
 * missing. These raw commands bypass the change tracker, so no entities are tracked and no
 * SaveChanges is needed.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Npgsql.PostgresTypes;
using Calvanex.Exam.Domain.Entities;
using Calvanex.Exam.Domain.Repositories;

namespace Calvanex.Exam.Dal.Ef.LocalDb;

public class QuestionImagesRepository: IQuestionImagesRepository
{
    private CalvanexExamLocalDbContext _context;

    public QuestionImagesRepository(CalvanexExamLocalDbContext context)
    {
        _context = context;
    }

    public async System.Threading.Tasks.Task SaveQuestionImagesifNeededAsync(ICollection<QuestionImage> questionImages)
    {
        // Only the key columns are projected, so image data is never loaded. The anonymous-type
        // key compares by value across all four members, which the ContainsKey lookup below relies
        // on.
        var set = await _context.Set<QuestionImage>().Select(e => new
            {
                e.QuestionId,
                e.Version,
                e.Mime,
                e.Name
            }).Distinct()
            .ToDictionaryAsync(e => e).ConfigureAwait(false);
        
        // Opening the connection explicitly keeps it open across every insert in the loop.
        await _context.Database.OpenConnectionAsync().ConfigureAwait(false);
        var connection = _context.Database.GetDbConnection();
        await using var command = connection.CreateCommand();

        foreach (var questionImage
                 in questionImages.Where(e => !set.ContainsKey(new { e.QuestionId, e.Version, e.Mime, e.Name })))
        {
            // One command object is reused for every image. Clearing its parameters on each pass
            // keeps the previous image's values from being added again.
            command.CommandText = GetInserSql();
            command.Parameters.Clear();
            AddParameter(command, "questionId", questionImage.QuestionId);
            AddParameter(command, "version", questionImage.Version);
            AddParameter(command, "mime", questionImage.Mime ?? string.Empty);
            AddParameter(command, "data", questionImage.Data ?? string.Empty);
            AddParameter(command, "name", questionImage.Name ?? string.Empty);
            await command.ExecuteNonQueryAsync().ConfigureAwait(false);
        }
    }

    private string GetInserSql()
    {
        return @"INSERT INTO olimpexam.""QuestionImages"" (""QuestionId"", ""Version"", ""Mime"", ""Data"", ""Name"")
               VALUES (@questionId, @version, @mime, @data, @name)";
    }

    private static void AddParameter(DbCommand command, string name, object value)
    {
        var parameter = command.CreateParameter();
        parameter.ParameterName = name;
        parameter.Value = value;
        command.Parameters.Add(parameter);
    }
}
