using System;
using System.IO;
using Calvanex.Courses;
using Calvanex.Courses.Package;

namespace Calvanex.Briefing.Incidents
{
    /// <summary>
    /// An incident package (.eap) as read by <see cref="EapIncidentFacade"/>: its pages, info and source file.
    /// </summary>
    public interface IIncidentFacade : IUnique, IDisposable
    {
        PackageDirectory IncidentDirectory { get; }

        MaterialInfo IncidentInfo { get; }

        IncidentPageReference[] Pages { get; }

        string FileName { get; }

        Stream OpenSourceStream();
    }
}
