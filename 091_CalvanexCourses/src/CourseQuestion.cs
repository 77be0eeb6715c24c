/*
 * Models a test question: text, help, answer type, answers, images, tags, main image, and the
 * topic it belongs to. The stub constructor copies the package data. When a topics provider is
 * given, it links the topic through CourseTopicProxy built from the stub's topic id, the
 * question's version and that provider. The other constructors take a topic object directly.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Courses
{
    using Stubs;

    public class CourseQuestion: UniqueObject, IQuestion
    {
        public CourseQuestion(QuestionStub question, ICourseMemberProvider<CourseTopic> topics): base(question.Id, question.Version)
        {
            this.Text = question.Text;
            this.Help = question.Help;
            this.AnswerType = question.AnswerType;
            this.Answers = question.Answers;
            this.Images = question.Images;
            this.Tags = question.Tags;
            this.QuestionMainImg = question.QuestionMainImg;
            // Without a topics provider, Topic stays null.
            if (topics != null)
                this.Topic = new CourseTopicProxy(question.Topic, question.Version, topics);
        }

        public CourseQuestion(Guid guid, int version, CourseTopic topic, string text, string help, CourseAnswerType answerType, CourseQuestionAnswer[] answers, IDictionary<string, string> images):base(guid, version)
        {
            this.Topic = topic;
            this.Text = text;
            this.Help = help;
            this.AnswerType = answerType;
            this.Answers = answers;
            this.Images = images;
        }

        /// <summary>
        /// Creates a question in code under a new Guid at version 0; Tags and QuestionMainImg stay
        /// null on this path.
        /// </summary>
        public CourseQuestion(CourseTopic topic, string text, string help, CourseAnswerType answerType, CourseQuestionAnswer[] answers, IDictionary<string, string> images)
            : this(Guid.NewGuid(), 0, topic, text, help, answerType, answers, images)
        {
        }

        /// <summary>
        /// Runs the constructor above, then sets the main image; only this path and the stub path
        /// fill QuestionMainImg.
        /// </summary>
        public CourseQuestion(CourseTopic topic, string text, string help, string mainImg, CourseAnswerType answerType, CourseQuestionAnswer[] answers, IDictionary<string, string> images)
            : this(topic, text, help, answerType, answers, images)
        {
            this.QuestionMainImg = mainImg;
        }

        public virtual string Text { get; protected set; }
        public virtual string Help { get; protected set; }
        public virtual CourseAnswerType AnswerType { get; protected set; }
        public virtual CourseQuestionAnswer[] Answers { get; protected set; }
        public virtual CourseTopic Topic { get; private set; }
        public IDictionary<string, string> Images { get; private set; }
        public string[] Tags { get; internal set; }
        public string QuestionMainImg { get; private set; }
    }
}
