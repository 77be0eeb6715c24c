/*
 * Serves stored question images over HTTP. It finds the row that matches the question, version and
 * name, then returns its Base64 data decoded to bytes with the stored MIME type.
 */
using Microsoft.AspNetCore.Mvc;
using Calvanex.Exam.Domain.Entities;
using Calvanex.Exam.Domain.Repositories;
using Microsoft.EntityFrameworkCore;

namespace Calvanex.Exam.Controllers;

[Route("[controller]")]
[ApiController]
public class QuestionImagesController : ControllerBase
{
    private readonly IRepository<QuestionImage, int> _repository;

    public QuestionImagesController(IRepository<QuestionImage, int> repository)
    {
        _repository = repository;
    }

    [Route("{questionId}/{version}/{*path}")]
    public async Task<IActionResult> QuestionImage(Guid questionId, int version, string path)
    {
        // The catch-all {*path} lets a name contain slashes, such as "img/a.png". If rows repeat,
        // the highest Id wins. If nothing matches, FirstAsync throws InvalidOperationException.
        var exam = await _repository.GetAll().AsNoTracking().Where(e => e.QuestionId == questionId && e.Version == version && e.Name == path).OrderByDescending(e => e.Id).FirstAsync();
        return File(Convert.FromBase64String(exam.Data), exam.Mime);
    }
}
