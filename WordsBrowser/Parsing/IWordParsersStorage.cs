using System;
using System.Collections.Generic;
using WordsBrowser.Common;

namespace WordsBrowser.Parsing
{
	public interface IWordParsersStorage
	{
		/// <summary>
		/// Returns only parsers named in parsersInUse, each paired with its name.
		/// </summary>
		IEnumerable<Tuple<string, IWordParser>> GetParsers(IEnumerable<string> parsersInUse);

		/// <summary>
		/// Names are dll names without extension, the same form AddParser and RemoveParser take.
		/// </summary>
		IEnumerable<string> GetAllParsersNames();

		/// <summary>
		/// Adds Parser to storage.
		/// </summary>
		/// <param name="parserName">Name of *.dll with parser. No need to add extension.</param>
		void AddParser(string parserName);

		/// <summary>
		/// Removes Parser from storage.
		/// </summary>
		/// <param name="parserName">Name of *.dll with parser. No need to add extension.</param>
		void RemoveParser(string parserName);
	}
}
