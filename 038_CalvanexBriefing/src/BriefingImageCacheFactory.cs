/*
 * Rewrites inline base64 data URIs in HTML text into links to images stored in a repository.
 * GetTextWithImagesReplacedFromCache scans for each src="data:...;base64,..." attribute and passes
 * the MIME type and payload to GetCachedImage. It then splices in a /CachedImages/{id}?{hash}
 * source. GetCachedImage deduplicates by MD5 hash plus byte length and saves only images it has
 * not seen. FormTestQuestion applies the rewrite to a question's text, its main image and every
 * answer text.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using JALNOTIX.Core.Data;
using System.Web;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;

namespace Calvanex.Briefing
{
    public class BriefingImageCacheFactory
    {
        private readonly IRepository<CachedImage, int> _cachedImagesRepo;

        public BriefingImageCacheFactory(IRepository<CachedImage, int> cachedImagesRepo)
        {
            _cachedImagesRepo = cachedImagesRepo;
        }

        public string GetTextWithImagesReplacedFromCache(string text)
        {
            const string dataBlockStart = "src=\"data:";

            if (String.IsNullOrEmpty(text))
            {
                return text;
            }

            var sb = new StringBuilder();
            int lastIndex = 0;
            int dataBlockStartIndex = text.IndexOf(dataBlockStart);
            while (dataBlockStartIndex >= 0)
            {
                // The block ends at the first quote after the prefix, so everything up to that
                // quote is treated as the URI.
                int dataBlockEndIndex = text.IndexOf("\"", dataBlockStartIndex + dataBlockStart.Length);
                if (dataBlockEndIndex < 0)
                {
                    // An unclosed attribute stops the scan. If anything was rewritten before it,
                    // the rest of the text is copied as is after the loop; otherwise the original
                    // text is returned.
                    break;
                }

                sb.Append(text, lastIndex, dataBlockStartIndex - lastIndex);

                dataBlockStartIndex += dataBlockStart.Length;
                // The ";base64," marker is searched for only inside this attribute, so a marker in
                // a later attribute is not picked up.
                var mimeTypeBlockEndIndex = text.IndexOf(";base64,", dataBlockStartIndex, dataBlockEndIndex - dataBlockStartIndex, StringComparison.Ordinal);
                if (mimeTypeBlockEndIndex < 0)
                {
                    // A data URI that is not base64 is copied unchanged, including its closing
                    // quote, and the scan resumes after it.
                    var unchangedBlockStartIndex = dataBlockStartIndex - dataBlockStart.Length;
                    sb.Append(text, unchangedBlockStartIndex, dataBlockEndIndex + 1 - unchangedBlockStartIndex);
                    lastIndex = dataBlockEndIndex + 1;
                    dataBlockStartIndex = text.IndexOf(dataBlockStart, lastIndex);
                    continue;
                }
                var mimeType = text.Substring(dataBlockStartIndex, mimeTypeBlockEndIndex - dataBlockStartIndex);
                // This skips the eight characters of ";base64,". For
                // src="data:image/png;base64,AAAA" the MIME type is "image/png" and the payload is
                // "AAAA".
                mimeTypeBlockEndIndex += 8;

                var base64Content = text.Substring(mimeTypeBlockEndIndex, dataBlockEndIndex - mimeTypeBlockEndIndex);

                var image = GetCachedImage(mimeType, base64Content);
                if (image == null)
                {
                    // не удалось сгенерировать изображение из переданных в параметрах данных
                    var originalBlockStartIndex = dataBlockStartIndex - dataBlockStart.Length;
                    sb.Append(text, originalBlockStartIndex, dataBlockEndIndex + 1 - originalBlockStartIndex);
                }
                else
                {
                    // The hash is URL-encoded because base64 text may contain '+', '/' and '='.
                    sb.Append(String.Format("src=\"/CachedImages/{0}?{1}\"", image.Id, HttpUtility.UrlEncode(image.Hash)));
                }

                lastIndex = dataBlockEndIndex + 1;
                dataBlockStartIndex = text.IndexOf(dataBlockStart, lastIndex);
            }

            // lastIndex stays 0 only when no block was processed. In that case sb is empty and the
            // original string is returned unchanged below.
            if (lastIndex > 0)
            {
                sb.Append(text, lastIndex, text.Length - lastIndex);
            }

            return sb.Length > 0 ? sb.ToString() : text;
        }

        /// <summary>
        /// Создает вариант теста с заменёнными изображениями на ссылки
        /// </summary>
        /// <param name="question">Вопрос теста, картинки будут заменены на ссылки</param>
        /// <returns>Экземпляр созданного вопроса</returns>
        public TestQuestion FormTestQuestion(BriefingQuestion question)
        {
            return new TestQuestion
            {
                Content = GetTextWithImagesReplacedFromCache(question.GetText()),
                QuestionMainImg = GetTextWithImagesReplacedFromCache(question.QuestionMainImg),
                IsAnswered = false,
                Id = question.Id,
                AnswerType = question.AnswerType,
                Answers = question.Answers.Select(a => new Answer
                {
                    Number = a.Number,
                    GetText = GetTextWithImagesReplacedFromCache(a.GetText()),
                    IsCorrect = a.IsCorrect
                }).ToList()
            };
        }

        private CachedImage GetCachedImage(string mimeType, string base64content)
        {
            byte[] bytes = null;
            try
            {
                // A decoding exception is swallowed, which leaves bytes null, so the caller keeps
                // the original attribute.
                bytes = Convert.FromBase64String(base64content);
            }
            catch
            {
            }

            if (bytes == null || bytes.Length == 0)
            {
                return null;
            }

            string hash;
            using (var md5 = MD5.Create())
            {
                // The MD5 digest is stored as base64 text, and the lookup below also requires an
                // equal byte length.
                hash = Convert.ToBase64String(md5.ComputeHash(bytes));
            }

            // выборка сделана в два этапа, так как после присваивания Hash, у объекта pendingChanges становится непустым,
            // и дальнейшая выборка объектов внутри FirsyOrDefault вернет неверные значения
            var image = _cachedImagesRepo.Where(i => i.Hash == hash && i.Length == bytes.Length)
                    .Select(i => new CachedImage { Id = i.Id, Hash = i.Hash }).FirstOrDefault();

            // An image that already exists comes back with only Id and Hash set, which is all the
            // caller reads.
            if (image == null)
            {
                image = new CachedImage { Data = bytes, Hash = hash, Length = bytes.Length, Mime = mimeType };
                _cachedImagesRepo.Save(image);
            }

            return image;
        }
    }
}
