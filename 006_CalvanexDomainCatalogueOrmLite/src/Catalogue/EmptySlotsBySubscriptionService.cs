/*
 * Counts how many course slots of a subscription are still free, given the material codes already
 * held and, optionally, the codes in a new order. The two static tables drive the count. One maps
 * each known material code to the programs that include it. The other maps each program to a
 * numeric type code, and programs with the same code compete for slots together.
 * GetEmptySlotsCount merges the codes from both sources and builds one ProgramMaterialsState per
 * program it touches. It then charges slots per type group and per unknown code, and subtracts
 * them from the total reported by the activation number provider.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;

	/// <summary>
	/// Сервис предоставляет информацию о доступных материалах подписки
	/// </summary>
	public class EmptySlotsBySubscriptionService : IEmptySlotsBySubscriptionService
	{
		/// <summary>
		/// Поставлщик количества доступных мест по подписке
		/// </summary>
		private readonly IActivationNumberProvider _activationNumberProvider;

		/// <summary>
		/// Получает коммерческие материалы
		/// </summary>
		private readonly IComercialMaterialsProvider _materialsProvider;

		/// <summary>
		/// Коды типов программ
		/// </summary>
		private static readonly Dictionary<MaterialProgram, short> ProgramsTypeDict = new Dictionary<MaterialProgram, short>
		{
			{ MaterialProgram.I, 0 },
			{ MaterialProgram.II, 0 },
			{ MaterialProgram.III, 0 },
			{ MaterialProgram.IV, 0 },
			{ MaterialProgram.V, 0 },
			{ MaterialProgram.VI, 0 },
			{ MaterialProgram.VII, 0 },
			{ MaterialProgram.VIII, 0 },
			{ MaterialProgram.IX, 0 },
			{ MaterialProgram.X, 0 },
			{ MaterialProgram.XI, 0 },
			{ MaterialProgram.XII, 0 },
			{ MaterialProgram.IP, 1 },
			{ MaterialProgram.IIP, 1 },
			{ MaterialProgram.IIIP, 2 },
			{ MaterialProgram.IVP, 2 },
			{ MaterialProgram.VP, 2 },
			{ MaterialProgram.IEKG, 3 },
			{ MaterialProgram.IGO, 4 },
			{ MaterialProgram.DPOIAB, 5 }
		};

		/// <summary>
		/// Программы, в состав которых входят материалы, по коду материала
		/// </summary>
		private static readonly Dictionary<string, List<MaterialProgram>> courseProgramsDict = new Dictionary<string, List<MaterialProgram>>
		{
			{
				"ПБ 1549",
				new List<MaterialProgram>
				{
					MaterialProgram.I,
					MaterialProgram.II,
					MaterialProgram.III,
					MaterialProgram.IV,
					MaterialProgram.V,
					MaterialProgram.VI,
					MaterialProgram.VII,
					MaterialProgram.VIII,
					MaterialProgram.IX,
					MaterialProgram.X,
					MaterialProgram.XI,
					MaterialProgram.XII
				}
			},
			{ "ПБО 2029", new List<MaterialProgram> { MaterialProgram.I } },
			{ "ПБ 1550", new List<MaterialProgram> { MaterialProgram.I } },
			{ "ПБ 1551", new List<MaterialProgram> { MaterialProgram.I } },
			{ "ПБ 1552", new List<MaterialProgram> { MaterialProgram.I } },
			{ "ПБ 1553", new List<MaterialProgram> { MaterialProgram.I } },
			{ "ПБ 2047", new List<MaterialProgram> { MaterialProgram.I } },
			{ "ПБ 2048", new List<MaterialProgram> { MaterialProgram.I } },
			{ "ПБИ 1615", new List<MaterialProgram> { MaterialProgram.I } },
			{ "ПБО 2030", new List<MaterialProgram> { MaterialProgram.II } },
			{ "ПБ 1554", new List<MaterialProgram> { MaterialProgram.II } },
			{ "ПБ 1555", new List<MaterialProgram> { MaterialProgram.II } },
			{ "ПБ 1556", new List<MaterialProgram> { MaterialProgram.II } },
			{ "ПБ 1557", new List<MaterialProgram> { MaterialProgram.II } },
			{ "ПБ 1558", new List<MaterialProgram> { MaterialProgram.II } },
			{ "ПБ 2049", new List<MaterialProgram> { MaterialProgram.II } },
			{ "ПБ 2050", new List<MaterialProgram> { MaterialProgram.II } },
			{ "ПБИ 1616", new List<MaterialProgram> { MaterialProgram.II } },
			{ "ПБО 2031", new List<MaterialProgram> { MaterialProgram.III } },
			{ "ПБ 1559", new List<MaterialProgram> { MaterialProgram.III } },
			{ "ПБ 1560", new List<MaterialProgram> { MaterialProgram.III } },
			{ "ПБ 1561", new List<MaterialProgram> { MaterialProgram.III } },
			{ "ПБ 1562", new List<MaterialProgram> { MaterialProgram.III } },
			{ "ПБ 1563", new List<MaterialProgram> { MaterialProgram.III } },
			{ "ПБ 1564", new List<MaterialProgram> { MaterialProgram.III } },
			{ "ПБ 1565", new List<MaterialProgram> { MaterialProgram.III } },
			{ "ПБ 1566", new List<MaterialProgram> { MaterialProgram.III } },
			{ "ПБ 1567", new List<MaterialProgram> { MaterialProgram.III } },
			{ "ПБ 1568", new List<MaterialProgram> { MaterialProgram.III } },
			{ "ПБ 2051", new List<MaterialProgram> { MaterialProgram.III } },
			{ "ПБ 2052", new List<MaterialProgram> { MaterialProgram.III } },
			{ "ПБИ 1617", new List<MaterialProgram> { MaterialProgram.III } },
			{ "ПБО 2032", new List<MaterialProgram> { MaterialProgram.IV } },
			{ "ПБ 1569", new List<MaterialProgram> { MaterialProgram.IV } },
			{ "ПБ 1570", new List<MaterialProgram> { MaterialProgram.IV } },
			{ "ПБ 1571", new List<MaterialProgram> { MaterialProgram.IV } },
			{ "ПБ 1572", new List<MaterialProgram> { MaterialProgram.IV } },
			{ "ПБ 1573", new List<MaterialProgram> { MaterialProgram.IV } },
			{ "ПБ 1574", new List<MaterialProgram> { MaterialProgram.IV } },
			{ "ПБ 2053", new List<MaterialProgram> { MaterialProgram.IV } },
			{ "ПБ 2054", new List<MaterialProgram> { MaterialProgram.IV } },
			{ "ПБИ 1618", new List<MaterialProgram> { MaterialProgram.IV } },
			{ "ПБО 2033", new List<MaterialProgram> { MaterialProgram.V } },
			{ "ПБ 1575", new List<MaterialProgram> { MaterialProgram.V } },
			{ "ПБ 1576", new List<MaterialProgram> { MaterialProgram.V } },
			{ "ПБ 1577", new List<MaterialProgram> { MaterialProgram.V } },
			{ "ПБ 1578", new List<MaterialProgram> { MaterialProgram.V } },
			{ "ПБ 2055", new List<MaterialProgram> { MaterialProgram.V } },
			{ "ПБ 2056", new List<MaterialProgram> { MaterialProgram.V } },
			{ "ПБИ 1619", new List<MaterialProgram> { MaterialProgram.V } },
			{ "ПБО 2034", new List<MaterialProgram> { MaterialProgram.VI } },
			{ "ПБ 1579", new List<MaterialProgram> { MaterialProgram.VI } },
			{ "ПБ 1580", new List<MaterialProgram> { MaterialProgram.VI } },
			{ "ПБ 1581", new List<MaterialProgram> { MaterialProgram.VI } },
			{ "ПБ 1582", new List<MaterialProgram> { MaterialProgram.VI } },
			{ "ПБ 1583", new List<MaterialProgram> { MaterialProgram.VI } },
			{ "ПБ 1584", new List<MaterialProgram> { MaterialProgram.VI } },
			{ "ПБ 2057", new List<MaterialProgram> { MaterialProgram.VI } },
			{ "ПБ 2058", new List<MaterialProgram> { MaterialProgram.VI } },
			{ "ПБИ 1620", new List<MaterialProgram> { MaterialProgram.VI } },
			{ "ПБО 2035", new List<MaterialProgram> { MaterialProgram.VII } },
			{ "ПБ 1585", new List<MaterialProgram> { MaterialProgram.VII } },
			{ "ПБ 1586", new List<MaterialProgram> { MaterialProgram.VII } },
			{ "ПБ 1587", new List<MaterialProgram> { MaterialProgram.VII } },
			{ "ПБ 1588", new List<MaterialProgram> { MaterialProgram.VII } },
			{ "ПБ 1589", new List<MaterialProgram> { MaterialProgram.VII } },
			{ "ПБ 1590", new List<MaterialProgram> { MaterialProgram.VII } },
			{ "ПБ 2059", new List<MaterialProgram> { MaterialProgram.VII } },
			{ "ПБ 2060", new List<MaterialProgram> { MaterialProgram.VII } },
			{ "ПБИ 1621", new List<MaterialProgram> { MaterialProgram.VII } },
			{ "ПБО 2036", new List<MaterialProgram> { MaterialProgram.VIII } },
			{ "ПБ 1591", new List<MaterialProgram> { MaterialProgram.VIII } },
			{ "ПБ 1592", new List<MaterialProgram> { MaterialProgram.VIII } },
			{ "ПБ 1593", new List<MaterialProgram> { MaterialProgram.VIII } },
			{ "ПБ 1594", new List<MaterialProgram> { MaterialProgram.VIII } },
			{ "ПБ 1595", new List<MaterialProgram> { MaterialProgram.VIII } },
			{ "ПБ 1596", new List<MaterialProgram> { MaterialProgram.VIII } },
			{ "ПБ 1597", new List<MaterialProgram> { MaterialProgram.VIII } },
			{ "ПБ 1598", new List<MaterialProgram> { MaterialProgram.VIII } },
			{ "ПБ 2061", new List<MaterialProgram> { MaterialProgram.VIII } },
			{ "ПБ 2062", new List<MaterialProgram> { MaterialProgram.VIII } },
			{ "ПБИ 1622", new List<MaterialProgram> { MaterialProgram.VIII } },
			{ "ПБО 2037", new List<MaterialProgram> { MaterialProgram.IX } },
			{ "ПБ 1599", new List<MaterialProgram> { MaterialProgram.IX } },
			{ "ПБ 1600", new List<MaterialProgram> { MaterialProgram.IX } },
			{ "ПБ 1601", new List<MaterialProgram> { MaterialProgram.IX } },
			{ "ПБ 1602", new List<MaterialProgram> { MaterialProgram.IX } },
			{ "ПБ 1603", new List<MaterialProgram> { MaterialProgram.IX } },
			{ "ПБ 2063", new List<MaterialProgram> { MaterialProgram.IX } },
			{ "ПБ 2064", new List<MaterialProgram> { MaterialProgram.IX } },
			{ "ПБИ 1623", new List<MaterialProgram> { MaterialProgram.IX } },
			{ "ПБО 2038", new List<MaterialProgram> { MaterialProgram.X } },
			{ "ПБ 1604", new List<MaterialProgram> { MaterialProgram.X } },
			{ "ПБ 1605", new List<MaterialProgram> { MaterialProgram.X } },
			{ "ПБ 1606", new List<MaterialProgram> { MaterialProgram.X } },
			{ "ПБ 2065", new List<MaterialProgram> { MaterialProgram.X } },
			{ "ПБ 2066", new List<MaterialProgram> { MaterialProgram.X } },
			{ "ПБИ 1624", new List<MaterialProgram> { MaterialProgram.X } },
			{ "ПБО 2039", new List<MaterialProgram> { MaterialProgram.XI } },
			{ "ПБ 1607", new List<MaterialProgram> { MaterialProgram.XI } },
			{ "ПБ 1608", new List<MaterialProgram> { MaterialProgram.XI } },
			{ "ПБ 1609", new List<MaterialProgram> { MaterialProgram.XI } },
			{ "ПБ 1610", new List<MaterialProgram> { MaterialProgram.XI } },
			{ "ПБ 2067", new List<MaterialProgram> { MaterialProgram.XI } },
			{ "ПБ 2068", new List<MaterialProgram> { MaterialProgram.XI } },
			{ "ПБИ 1625", new List<MaterialProgram> { MaterialProgram.XI } },
			{ "ПБО 2040", new List<MaterialProgram> { MaterialProgram.XII } },
			{ "ПБ 1611", new List<MaterialProgram> { MaterialProgram.XII } },
			{ "ПБ 1612", new List<MaterialProgram> { MaterialProgram.XII } },
			{ "ПБ 1613", new List<MaterialProgram> { MaterialProgram.XII } },
			{ "ПБ 2069", new List<MaterialProgram> { MaterialProgram.XII } },
			{ "ПБ 2070", new List<MaterialProgram> { MaterialProgram.XII } },
			{ "ПБИ 1626", new List<MaterialProgram> { MaterialProgram.XII } },
			{ "П 1701", new List<MaterialProgram> { MaterialProgram.IP, MaterialProgram.IIP } },
			{ "П 1705", new List<MaterialProgram> { MaterialProgram.IP, MaterialProgram.IIP } },
			{ "П 1710", new List<MaterialProgram> { MaterialProgram.IP, MaterialProgram.IIP } },
			{ "П 1706", new List<MaterialProgram> { MaterialProgram.IP } },
			{ "П 1712", new List<MaterialProgram> { MaterialProgram.IP } },
			{ "П 2071", new List<MaterialProgram> { MaterialProgram.IP } },
			{ "П 2072", new List<MaterialProgram> { MaterialProgram.IP } },
			{ "ПИ 1791", new List<MaterialProgram> { MaterialProgram.IP } },
			{ "ПО 2041", new List<MaterialProgram> { MaterialProgram.IP } },
			{ "ПО 2043", new List<MaterialProgram> { MaterialProgram.IP } },
			{ "ПО 2045", new List<MaterialProgram> { MaterialProgram.IP } },
			{ "П 1707", new List<MaterialProgram> { MaterialProgram.IIP } },
			{ "П 1713", new List<MaterialProgram> { MaterialProgram.IIP } },
			{ "П 2073", new List<MaterialProgram> { MaterialProgram.IIP } },
			{ "П 2074", new List<MaterialProgram> { MaterialProgram.IIP } },
			{ "ПИ 1792", new List<MaterialProgram> { MaterialProgram.IIP } },
			{ "ПО 2042", new List<MaterialProgram> { MaterialProgram.IIP } },
			{ "ПО 2044", new List<MaterialProgram> { MaterialProgram.IIP } },
			{ "ПО 2046", new List<MaterialProgram> { MaterialProgram.IIP } },
			{ "П 1702", new List<MaterialProgram> { MaterialProgram.IIIP } },
			{ "П 1709", new List<MaterialProgram> { MaterialProgram.IIIP } },
			{ "П 1711", new List<MaterialProgram> { MaterialProgram.IIIP } },
			{ "П 1715", new List<MaterialProgram> { MaterialProgram.IIIP } },
			{ "П 1721", new List<MaterialProgram> { MaterialProgram.IIIP } },
			{ "П 1722", new List<MaterialProgram> { MaterialProgram.IIIP } },
			{ "П 1723", new List<MaterialProgram> { MaterialProgram.IIIP } },
			{ "П 1724", new List<MaterialProgram> { MaterialProgram.IIIP } },
			{ "П 2075", new List<MaterialProgram> { MaterialProgram.IIIP } },
			{ "П 2076", new List<MaterialProgram> { MaterialProgram.IIIP } },
			{ "ПИ 1793", new List<MaterialProgram> { MaterialProgram.IIIP } },
			{ "П 1703", new List<MaterialProgram> { MaterialProgram.IVP } },
			{ "П 1708", new List<MaterialProgram> { MaterialProgram.IVP } },
			{ "П 1714", new List<MaterialProgram> { MaterialProgram.IVP } },
			{ "П 1726", new List<MaterialProgram> { MaterialProgram.IVP } },
			{ "П 1786", new List<MaterialProgram> { MaterialProgram.IVP } },
			{ "П 1787", new List<MaterialProgram> { MaterialProgram.IVP } },
			{ "П 1788", new List<MaterialProgram> { MaterialProgram.IVP } },
			{ "П 1789", new List<MaterialProgram> { MaterialProgram.IVP } },
			{ "П 2077", new List<MaterialProgram> { MaterialProgram.IVP } },
			{ "П 2078", new List<MaterialProgram> { MaterialProgram.IVP } },
			{ "ПИ 1794", new List<MaterialProgram> { MaterialProgram.IVP } },
			{ "П 1720", new List<MaterialProgram> { MaterialProgram.VP } },
			{ "П 1704", new List<MaterialProgram> { MaterialProgram.VP } },
			{ "П 1716", new List<MaterialProgram> { MaterialProgram.VP } },
			{ "П 1717", new List<MaterialProgram> { MaterialProgram.VP } },
			{ "П 1718", new List<MaterialProgram> { MaterialProgram.VP } },
			{ "П 1719", new List<MaterialProgram> { MaterialProgram.VP } },
			{ "П 2079", new List<MaterialProgram> { MaterialProgram.VP } },
			{ "П 2080", new List<MaterialProgram> { MaterialProgram.VP } },
			{ "ПИ 1795", new List<MaterialProgram> { MaterialProgram.VP } },
			{ "ЭКГ 1799", new List<MaterialProgram> { MaterialProgram.IEKG } },
			{ "ЭКГ 1800", new List<MaterialProgram> { MaterialProgram.IEKG } },
			{ "ЭКГ 1801", new List<MaterialProgram> { MaterialProgram.IEKG } },
			{ "ЭКГ 1802", new List<MaterialProgram> { MaterialProgram.IEKG } },
			{ "ЭКГ 1803", new List<MaterialProgram> { MaterialProgram.IEKG } },
			{ "ЭКГ 1804", new List<MaterialProgram> { MaterialProgram.IEKG } },
			{ "ЭКГ 1805", new List<MaterialProgram> { MaterialProgram.IEKG } },
			{ "ЭКГ 1806", new List<MaterialProgram> { MaterialProgram.IEKG } },
			{ "ЭКГ 1807", new List<MaterialProgram> { MaterialProgram.IEKG } },
			{ "ЭКГ 1808", new List<MaterialProgram> { MaterialProgram.IEKG } },
			{ "ЭКГ 1809", new List<MaterialProgram> { MaterialProgram.IEKG } },
			{ "ЭКГ 2085", new List<MaterialProgram> { MaterialProgram.IEKG } },
			{ "ЭКГ 2086", new List<MaterialProgram> { MaterialProgram.IEKG } },
			{ "ЭКГИ 1882", new List<MaterialProgram> { MaterialProgram.IEKG } },
			{ "ГО 1974", new List<MaterialProgram> { MaterialProgram.IGO } },
			{ "ГО 1975", new List<MaterialProgram> { MaterialProgram.IGO } },
			{ "ГО 1976", new List<MaterialProgram> { MaterialProgram.IGO } },
			{ "ГО 1977", new List<MaterialProgram> { MaterialProgram.IGO } },
			{ "ГО 1978", new List<MaterialProgram> { MaterialProgram.IGO } },
			{ "ГО 2081", new List<MaterialProgram> { MaterialProgram.IGO } },
			{ "ГО 2082", new List<MaterialProgram> { MaterialProgram.IGO } },
			{ "ГОИ 1979", new List<MaterialProgram> { MaterialProgram.IGO } },
			{ "АБ 1990", new List<MaterialProgram> { MaterialProgram.DPOIAB } },
			{ "АБ 1991", new List<MaterialProgram> { MaterialProgram.DPOIAB } },
			{ "АБ 1992", new List<MaterialProgram> { MaterialProgram.DPOIAB } },
			{ "АБ 1993", new List<MaterialProgram> { MaterialProgram.DPOIAB } },
			{ "АБ 1994", new List<MaterialProgram> { MaterialProgram.DPOIAB } },
			{ "АБ 2083", new List<MaterialProgram> { MaterialProgram.DPOIAB } },
			{ "АБ 2084", new List<MaterialProgram> { MaterialProgram.DPOIAB } },
			{ "АБИ 1995", new List<MaterialProgram> { MaterialProgram.DPOIAB } }
		};

		/// <summary>
		/// Инициализирует экземпляр класса <see cref="EmptySlotsBySubscriptionService"/>
		/// </summary>
		/// <param name="activationNumberProvider">Поставлщик количества доступных мест по подписке</param>
		/// <param name="materialsProvider">Получает коммерческие материалы</param>
		public EmptySlotsBySubscriptionService(IActivationNumberProvider activationNumberProvider, IComercialMaterialsProvider materialsProvider)
		{
			// Both providers are used on every call to GetEmptySlotsCount, so a null is rejected
			// here rather than surfacing later as a NullReferenceException during counting.
			if (activationNumberProvider == null)
			{
				// The exception is thrown before any field is assigned, so no partly built
				// instance escapes.
				throw new ArgumentNullException(nameof(activationNumberProvider));
			}

			// The materials provider is checked separately so that the exception names whichever
			// argument was actually null.
			if (materialsProvider == null)
			{
				throw new ArgumentNullException(nameof(materialsProvider));
			}

			// The fields are readonly and set only in this constructor, so one service instance
			// always works against the same pair of providers.
			this._activationNumberProvider = activationNumberProvider;
			this._materialsProvider = materialsProvider;
		}

		/// <summary>
		/// Возвращает количество свободных мест
		/// </summary>
		/// <param name="courses">Коды и версии материалов из заказа на подписку</param>
		/// <returns>Количестов свободных мест</returns>
		public int GetEmptySlotsCount(IEnumerable<string> courses = null)
		{
			// The total slot count is read from the provider first. A value of exactly zero
			// returns 0 at once, without querying the materials provider, so a subscription with
			// no slots never reports a negative result from this branch.
			if (this._activationNumberProvider.SubscriptionCountCourses == 0)
			{
				// Any other value, including one below zero, falls through to the full count.
				return 0;
			}

			// Holds only the code part of each order entry, because the keys of courseProgramsDict
			// are bare codes without a version.
			List<string> courseList;
			// The parameter defaults to null, which means the caller has no order to add and the
			// count covers only the materials already held.
			if (courses != null)
			{
				// Item1 of the tuple from CatalogueService.GetCodeAndVersion is taken as the code.
				// Duplicates in the order stay in the list here and are removed by the Union
				// below.
				courseList = courses?.Select(x => CatalogueService.GetCodeAndVersion(x).Item1).ToList();
			}
			else
			{
				// An empty list lets the Union below run unchanged, so the result then depends
				// only on the materials provider.
				courseList = new List<string>();
			}

			// One state per program. Keying by program makes a program count once, however many of
			// the merged codes point to it.
			var dict = new Dictionary<MaterialProgram, ProgramMaterialsState>();
			// Collects one slot for each unknown code in the loop, then the per-group slots in the
			// second loop.
			var busySlots = 0;
			// Union merges the already held codes with the order codes and drops repeats by
			// default string equality. For example, if "ПБ 1550" comes from both sources, it is
			// processed once and cannot take two slots.
			foreach (var courseItem in this._materialsProvider.GetComercialMaterialsCodes().Union(courseList))
			{
				// Receives the list of programs for the current code when the lookup succeeds.
				List<MaterialProgram> programs = null;
				// The lookup uses the exact key string, including the space between prefix and
				// number, with the dictionary's default case-sensitive comparer.
				if (!courseProgramsDict.TryGetValue(courseItem, out programs))
				{
					// A code absent from the table is not grouped with anything, so each distinct
					// unknown code takes a whole slot of its own.
					++busySlots;
					// Unknown codes create no program state, so they never affect the grouping
					// below.
					continue;
				}

				// The number of programs that include the code decides whether the material counts
				// as shared. "ПБ 1549" lists twelve programs and "П 1701" lists two, so both are
				// shared. "ПБ 1550" lists only program I, so it is not shared.
				var programsCount = programs.Count;
				// A shared code marks every program it belongs to, so "ПБ 1549" alone creates or
				// updates twelve states.
				foreach (var item in programs)
				{
					// ProgramMaterialsState is a class, so a state taken from dict is the same
					// object that is stored there.
					ProgramMaterialsState state;
					// The first code that touches a program creates its state. Later codes only
					// update the flags on the existing state.
					if (!dict.TryGetValue(item, out state))
					{
						// The type code comes from ProgramsTypeDict. Every MaterialProgram value
						// has an entry there, so the indexer finds each program that
						// courseProgramsDict can yield.
						state = new ProgramMaterialsState { ProgramType = ProgramsTypeDict[item] };
					}

					// Flags are only ever set to true and never cleared, so a program reached by
					// both a shared and an own code ends with both flags set.
					if (programsCount > 1)
					{
						// Records that at least one code reaching this program also belongs to
						// another program.
						state.ContainSharedMaterial = true;
					}
					else
					{
						// Records that the program has at least one code of its own, which later
						// makes it take a slot of its own.
						state.ContainNotSharedMaterials = true;
					}

					// Storing the state is needed for a newly created one. For an existing state
					// it writes back the same reference.
					dict[item] = state;
				}
			}

			foreach (var group in dict.Select(x => x.Value).GroupBy(x => x.ProgramType))
			{
				var busySlotsCount = group.Count(x => x.ContainNotSharedMaterials);
				// With no own code in the group, the group is charged by its shared codes instead.
				if (busySlotsCount == 0)
				{
					// A state exists only after one of its flags has been set. A group with no own
					// codes therefore always has a shared flag, and this branch yields 1 for every
					// non-empty group.
					var containSharedOnly = group.Any(x => x.ContainSharedMaterial);
					// Shared codes alone cost the whole group one slot, however many programs they
					// reach.
					if (containSharedOnly)
					{
						// For example, holding only "ПБ 1549" marks twelve type-0 programs as
						// shared and costs 1 slot, not 12. Holding only "П 1701" marks IP and IIP
						// as shared, which costs 1 slot in type 1.
						busySlotsCount = 1;
					}
				}

				// A group where some programs have own codes pays only for those programs. Its
				// shared codes add nothing on top. For example, "П 1701" plus "П 1706" gives IP an
				// own code, so type 1 costs 1 slot.
				busySlots += busySlotsCount;
			}

			// The result is not clamped, so it drops below zero when the used slots exceed the
			// subscription. For example, a total of 5 with one unknown code, 2 slots in type 0 and
			// 1 in type 1 gives 5 − 4 = 1.
			return this._activationNumberProvider.SubscriptionCountCourses - busySlots;
		}

		/// <summary>
		/// Состояние материалов программы
		/// </summary>
		private class ProgramMaterialsState
		{
			/// <summary>
			/// Признак, что в состав программы входят материалы, общие с другими программами
			/// </summary>
			public bool ContainSharedMaterial { get; set; }

			/// <summary>
			/// Признак, что в состав программы входят материалы только этой программы
			/// </summary>
			public bool ContainNotSharedMaterials { get; set; }

			/// <summary>
			/// Уникальный код программы
			/// </summary>
			public short ProgramType { get; set; }
		}
		
		/// <summary>
		/// Программа
		/// </summary>
		private enum MaterialProgram
		{
			/// <summary>
			/// Программа I Требования промышленной безопасности в химической, нефтехимической и нефтеперерабатывающей промышленности
			/// </summary>
			[Description("Программа I Требования промышленной безопасности в химической, нефтехимической и нефтеперерабатывающей промышленности")]
			I,

			/// <summary>
			/// Программа II Требования промышленной безопасности в нефтяной и газовой промышленности
			/// </summary>
			[Description("Программа II Требования промышленной безопасности в нефтяной и газовой промышленности")]
			II,

			/// <summary>
			/// Программа III Требования промышленной безопасности в металлургической промышленности
			/// </summary>
			[Description("Программа III Требования промышленной безопасности в металлургической промышленности")]
			III,

			/// <summary>
			/// Программа IV Требования промышленной безопасности в горнорудной промышленности
			/// </summary>
			[Description("Программа IV Требования промышленной безопасности в горнорудной промышленности")]
			IV,

			/// <summary>
			/// Программа V Требования промышленной безопасности в угольной промышленности
			/// </summary>
			[Description("Программа V Требования промышленной безопасности в угольной промышленности")]
			V,

			/// <summary>
			/// Программа VI Требования промышленной безопасности в области маркшейдерского обеспечения горных работ
			/// </summary>
			[Description("Программа VI Требования промышленной безопасности в области маркшейдерского обеспечения горных работ")]
			VI,

			/// <summary>
			/// Программа VII Требования промышленной безопасности на объектах газораспределения и газопотребления
			/// </summary>
			[Description("Программа VII Требования промышленной безопасности на объектах газораспределения и газопотребления")]
			VII,

			/// <summary>
			/// Программа VIII Требования промышленной безопасности к оборудованию, работающему под давлением
			/// </summary>
			[Description("Программа VIII Требования промышленной безопасности к оборудованию, работающему под давлением")]
			VIII,

			/// <summary>
			/// Программа IX Требования промышленной безопасности к подъемным сооружениям
			/// </summary>
			[Description("Программа IX Требования промышленной безопасности к подъемным сооружениям")]
			IX,

			/// <summary>
			/// Программа X Требования промышленной безопасности при транспортировании опасных веществ
			/// </summary>
			[Description("Программа X Требования промышленной безопасности при транспортировании опасных веществ")]
			X,

			/// <summary>
			/// Программа XI Требования промышленной безопасности на объектах хранения и переработки растительного сырья
			/// </summary>
			[Description("Программа XI Требования промышленной безопасности на объектах хранения и переработки растительного сырья")]
			XI,

			/// <summary>
			/// Программа XII Требования промышленной безопасности, относящиеся к взрывным работам
			/// </summary>
			[Description("Программа XII Требования промышленной безопасности, относящиеся к взрывным работам")]
			XII,

			/// <summary>
			/// Программа IП. Повышение квалификации руководителей организаций, лиц, назначенных руководителем организации ответственными за обеспечение пожарной безопасности на объектах защиты, в которых могут одновременно находиться 50 и более человек, объектах защиты, отнесенных к категориям повышенной взрывопожароопасности, взрывопожароопасности, пожароопасности
			/// </summary>
			[Description("Программа IП. Повышение квалификации руководителей организаций, лиц, назначенных руководителем организации ответственными за обеспечение пожарной безопасности на объектах защиты, в которых могут одновременно находиться 50 и более человек, объектах защиты, отнесенных к категориям повышенной взрывопожароопасности, взрывопожароопасности, пожароопасности")]
			IP,

			/// <summary>
			/// Программа IIП. Повышение квалификации руководителей эксплуатирующих и управляющих организаций, осуществляющих хозяйственную деятельность, связанную с обеспечением пожарной безопасности на объектах защиты, лиц, назначенных ими ответственными за обеспечение пожарной безопасности
			/// </summary>
			[Description("Программа IIП. Повышение квалификации руководителей эксплуатирующих и управляющих организаций, осуществляющих хозяйственную деятельность, связанную с обеспечением пожарной безопасности на объектах защиты, лиц, назначенных ими ответственными за обеспечение пожарной безопасности")]
			IIP,

			/// <summary>
			/// Программа IIIП. Повышение квалификации ответственных должностных лиц, занимающих должности главных специалистов технического и производственного профиля, должностных лиц, исполняющих их обязанности, на объектах защиты, в которых могут одновременно находиться 50 и более человек, объектах защиты, отнесенных к категориям повышенной взрывопожароопасности, взрывопожароопасности, пожароопасности
			/// </summary>
			[Description("Программа IIIП. Повышение квалификации ответственных должностных лиц, занимающих должности главных специалистов технического и производственного профиля, должностных лиц, исполняющих их обязанности, на объектах защиты, в которых могут одновременно находиться 50 и более человек, объектах защиты, отнесенных к категориям повышенной взрывопожароопасности, взрывопожароопасности, пожароопасности")]
			IIIP,

			/// <summary>
			/// Программа IVП. Повышение квалификации лиц, на которых возложена трудовая функция по проведению противопожарного инструктажа
			/// </summary>
			[Description("Программа IVП. Повышение квалификации лиц, на которых возложена трудовая функция по проведению противопожарного инструктажа")]
			IVP,

			/// <summary>
			/// Программа VП. Профессиональная переподготовка для получения квалификации "Специалист по пожарной профилактике"
			/// </summary>
			[Description("Программа VП. Профессиональная переподготовка для получения квалификации \"Специалист по пожарной профилактике\"")]
			VP,

			/// <summary>
			/// Программа IЭКГ. Повышение квалификации в области сбора, транспортирования, обработки, утилизации, обезвреживания, размещения отходов I - IV классов опасности
			/// </summary>
			[Description("Программа IЭКГ. Повышение квалификации в области сбора, транспортирования, обработки, утилизации, обезвреживания, размещения отходов I - IV классов опасности")]
			IEKG,

			/// <summary>
			/// Программа IГО	Гражданская оборона, предупреждение и ликвидация чрезвычайных ситуаций
			/// </summary>
			[Description("Программа IГО Гражданская оборона, предупреждение и ликвидация чрезвычайных ситуаций")]
			IGO,

			/// <summary>
			/// Программа ДПО IАБ	Террористическая защищенность объектов и территорий
			/// </summary>
			[Description("Программа ДПО IАБ Террористическая защищенность объектов и территорий")]
			DPOIAB
		}
	}
}
