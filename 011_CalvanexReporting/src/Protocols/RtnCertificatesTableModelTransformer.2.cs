/*
 * Builds the values for a certificate table covering every employee with attempts in a protocol.
 * Attempts are loaded by id, grouped per employee, and rendered as numbered rows that list each
 * material code with a passed or not-passed word. The protocol number, date and company are added
 * beside the rows.
 */
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.I18N.Reporting;
using Calvanex.Reporting.Orl;
using JALNOTIX.Core.Data;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Reporting.Protocols
{
	public class RtnCertificatesTableModelTransformer : IModelTransformer
	{
		public class MetaEmployee
		{
			public MetaEmployee(int number, string fullName, string company, string position, IEnumerable<string> attempts)
			{
				Number = number;
				FullName = fullName;
				Company = company;
				Position = position;
				// Each entry is joined with "; ", for example "A - Passed; B.1 - NotPassed" before
				// localization of the words.
				Attempts = string.Join("; ", attempts);
			}

			public int Number { get; private set; }
			public string FullName { get; private set; }
			public string Company { get; private set; }
			public string Position { get; private set; }
			public string Attempts { get; private set; }
		}

		public OrlModel Transform(OrlModel orlModel)
		{
			if (orlModel.ProtocolModel == null) return null;

			var attemptIds = orlModel.ProtocolModel.Attempts;
			// The query is deferred. It runs only when AsEnumerable is enumerated inside the
			// initializer, and grouping then happens in memory.
			var attempts = Repository.Of<Attempt>().Where(a => attemptIds.Contains(a.Id));

			var areaCodeComparer = new AreaCodeComparer();

			return new OrlModel
				{
					Values =
						{
							{
								"Employees",
								attempts.AsEnumerable()
										.GroupBy(a => a.Employee)
											.Select((g, i) => new MetaEmployee(
													i + 1,
													string.Join(" ", new[] { g.Key.Surname, g.Key.Name, g.Key.GivenName }),
													System.Convert.ToString(g.Key.Company),
													System.Convert.ToString(g.Key.Appointment),

													g.Where(a => a.Material.AreaCode != null)
														.OrderBy(a => a.Material.AreaCode, areaCodeComparer)
														.Select(a => string.Format("{0} - {1}",
																				   a.Material.AreaCode,
																				   a.Passed ? Words.Passed : Words.NotPassed)))).ToList()
							},

							{ "Number", orlModel.ProtocolModel.Number },
							{ "Date", orlModel.ProtocolModel.Date },
							{ "Company", orlModel.ProtocolModel.Company },
						}
				};
		}
	}
}
