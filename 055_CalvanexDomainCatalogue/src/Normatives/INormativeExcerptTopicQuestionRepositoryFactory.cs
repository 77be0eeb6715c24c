/*
 * Builds an INormativeExcerptTopicQuestionRepository for the topic given by an int id.
 */
namespace Calvanex.Domain.Catalogue.Normatives
{
    public interface INormativeExcerptTopicQuestionRepositoryFactory
    {
        INormativeExcerptTopicQuestionRepository Create(int topicId);
    }
}
