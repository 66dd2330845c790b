// Stand-in for the maker's diagnostics library (Elsazo.CF.Diagnostics): named timings, a stopwatch
// per test and per sub-test, shown in a message box only when ShowDiagnostics is on.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

namespace Elsazo.CF.Diagnostics
{
	public static class StatisticalDiagnostic
	{
		private static Dictionary<string, Dictionary<string, Stopwatch>> m_tests = new Dictionary<string, Dictionary<string, Stopwatch>>();

		public static bool ShowDiagnostics { get; set; }

		public static void AddDiagonisticTest(string testName)
		{
			m_tests[testName] = new Dictionary<string, Stopwatch>();
		}

		/// <summary>Starts the test's own stopwatch (subTest null) or one of its sub-tests.</summary>
		public static void Start(string testName, string subTest)
		{
			if (!m_tests.ContainsKey(testName))
				AddDiagonisticTest(testName);
			m_tests[testName][subTest ?? string.Empty] = Stopwatch.StartNew();
		}

		public static void StartDiagonisticTest(string testName, string subTest)
		{
			AddDiagonisticTest(testName);
			Start(testName, subTest);
		}

		public static void StartSubDiagnostic(string testName, string subTest)
		{
			Start(testName, subTest);
		}

		public static void End(string testName, string subTest)
		{
			Dictionary<string, Stopwatch> test;
			Stopwatch watch;
			if (m_tests.TryGetValue(testName, out test) && test.TryGetValue(subTest ?? string.Empty, out watch))
				watch.Stop();
		}

		public static void DisplayDiagnostics(string testName)
		{
			Dictionary<string, Stopwatch> test;
			if (!ShowDiagnostics || !m_tests.TryGetValue(testName, out test))
				return;
			StringBuilder message = new StringBuilder();
			foreach (KeyValuePair<string, Stopwatch> watch in test)
				message.AppendFormat("{0}: {1} ms\n", watch.Key == string.Empty ? testName : watch.Key, watch.Value.ElapsedMilliseconds);
			MessageBox.Show(message.ToString(), "Diagnostics");
		}
	}
}
