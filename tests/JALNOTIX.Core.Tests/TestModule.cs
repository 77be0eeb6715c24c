using System;
using System.Collections.Generic;
using FluentNHibernate.Mapping;

namespace JALNOTIX.Core.Tests
{
    // The types of the small test module: its runner, the types its manifest binds and an entity.

    public class TestModuleRunner : IModuleRunner
    {
        public const string RunKey = "JALNOTIX.Core.Tests::Run";

        public void Run(IModule module, IDictionary<string, string> moduleParams)
        {
            AppDomain.CurrentDomain.SetData(RunKey, new object[] { module, moduleParams });
        }
    }

    public interface IClock
    {
        DateTime Now { get; }
    }

    public class FixedClock : IClock
    {
        public DateTime Now { get { return new DateTime(2020, 1, 2); } }
    }

    public class Greeter
    {
        public IClock Clock { get; set; }
    }

    public interface INoteStore
    {
    }

    public class NoteStore : INoteStore
    {
    }

    public class TestNote
    {
        public virtual int Id { get; set; }
        public virtual string Text { get; set; }
    }

    public class TestNoteMap : ClassMap<TestNote>
    {
        public TestNoteMap()
        {
            Id(x => x.Id).GeneratedBy.Native();
            Map(x => x.Text);
        }
    }
}
