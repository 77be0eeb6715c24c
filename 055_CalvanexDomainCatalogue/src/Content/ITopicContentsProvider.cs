/*
 * Builds the contents of one topic of a course; flags choose whether bad foreign links are left
 * out and whether the client is Android Chrome.
 */
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Domain.Catalogue.Content
{
    public interface ITopicContentsProvider
    {
        TopicContents GetContents(
            Course course,
            Topic topic,
            bool excludeBadForeignLinks,
            bool isAndroidChrome = false
            );
    }
}
